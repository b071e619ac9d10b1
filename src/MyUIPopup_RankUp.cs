/*
 * Shows the player's and a friend's rank and score side by side, loads both profile images from
 * their URLs, replays the rank-change tweens and shows the number of ranks gained. The friend is
 * found by matching _friendWid against the friend list. BoastFriend queues a boast popup for that
 * friend and then closes, so the manager's queue takes it up next.
 */
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MyUIPopup_RankUp_param
{
  public string _title;
  public string _contents;
  public object ValueDeck_param;
  public int _myWid;
  public int _myRank;
  public int _myScore;
  public int _friendWid;
  public int _friendRank;
  public int _friendScore;
  public int _UpRank;
  public Delegate_PopUp_OK Value1_del;

  public MyUIPopup_RankUp_param()
  {
    this._title = string.Empty;
    this._contents = string.Empty;
    this.ValueDeck_param = null;
    this.Value1_del = (Delegate_PopUp_OK) null;
    this._myWid = 0;
    this._myRank = 0;
    this._myScore = 0;
    this._friendWid = 0;
    this._friendRank = 0;
    this._friendScore = 0;
    this._UpRank = 0;
  }
}

public class MyUIPopup_RankUp : APopup
{
  [SerializeField]
  private UITexture myFace;
  [SerializeField]
  private UILabel myName;
  [SerializeField]
  private UILabel myRank;
  [SerializeField]
  private UILabel myScore;
  /// <summary>
  /// Set in Show before the coroutines start, because SetMyFace reads it as soon as it begins.
  /// </summary>
  private string myFaceURL;
  [SerializeField]
  private UITexture friendFace;
  [SerializeField]
  private UILabel friendName;
  [SerializeField]
  private UILabel friendRank;
  [SerializeField]
  private UILabel friendScore;
  private string friendFaceURL;
  [SerializeField]
  private UILabel uiRank;
  [SerializeField]
  private GameObject boastButton;
  [SerializeField]
  private string formats;
  [SerializeField]
  private TweenPosition[] rankingChangeTweens;
  public MyUIPopup_RankUp_param popup_param;
  private FriendUnitInfo friendUnitInfo;
  private StringBuilder strings = new StringBuilder();

  private void Awake()
  {
  }

  public void Show(object param)
  {
    this.popup_param = param as MyUIPopup_RankUp_param;
    this.myFaceURL = MyApplication.Instance.UserInfoManager.GetUserInfo().UserImgUrl;
    this.myName.text = MyApplication.Instance.UserInfoManager.GetUserInfo().NickName;
    this.myRank.text = this.popup_param._myRank.ToString();
    this.myScore.text = this.popup_param._myScore.ToString();
    FriendInfo friendInfo = MyApplication.Instance.UserInfoManager.GetFriendInfo();
    IEnumerator enumerator = friendInfo.GetUnitInfosEnumerator();
    // Stops at the first friend whose Wid matches. With no match, friendUnitInfo, friendFaceURL
    // and the friend name label keep their previous values.
    while (enumerator.MoveNext())
    {
      FriendUnitInfo current = (FriendUnitInfo) enumerator.Current;
      if (current.Wid == this.popup_param._friendWid)
      {
        this.friendUnitInfo = current;
        this.friendFaceURL = current.ImgUrl;
        this.friendName.text = current.NickName;
        break;
      }
    }
    this.friendRank.text = this.popup_param._friendRank.ToString();
    this.friendScore.text = this.popup_param._friendScore.ToString();
    // Both downloads run in parallel as coroutines. Each sets its texture only if its request
    // finished without error, so a failed download leaves the existing texture.
    this.StartCoroutine(this.SetMyFace());
    this.StartCoroutine(this.SetFriendFace());
    foreach (TweenPosition rankingChangeTween in this.rankingChangeTweens)
    {
      // Resetting and then enabling each tween makes it play again from its start on every Show.
      rankingChangeTween.Reset();
      rankingChangeTween.enabled = true;
    }
    // formats receives _UpRank as a string in {0}.
    this.uiRank.text = string.Format(this.formats, this.popup_param._UpRank.ToString());
  }

  private IEnumerator SetMyFace()
  {
    WWW www = new WWW(this.myFaceURL);
    yield return www;
    if (www.error == null)
      this.myFace.mainTexture = www.texture;
  }

  private IEnumerator SetFriendFace()
  {
    WWW www = new WWW(this.friendFaceURL);
    yield return www;
    if (www.error == null)
      this.friendFace.mainTexture = www.texture;
  }

  public void Close()
  {
    Debug.Log("MyUIPopup_RankUp close");
    MyUIInGamePopupManager.Instance.ShowPopupNext();
    MyUIInGamePopupManager.Instance.PopUpDestroyCount();
    UnityEngine.Object.Destroy(this.gameObject);
  }

  private void Update()
  {
    if (!Input.GetKeyDown(KeyCode.Escape))
      return;
    this.Close();
  }

  protected override void OverridedCancelBtn()
  {
    this.Close();
  }

  private void BoastFriend()
  {
    // With a _friendWid of 0, nothing is queued and the popup stays open.
    if (this.popup_param._friendWid == 0)
      return;
    MyUIInGamePopupManager.Instance.Add(new MyUIPopupInfo(INGAMEPOPUPTYPE.BOAST, new MyUIPopup_Boast_param()
    {
      _myWid = this.popup_param._myWid,
      _friendWid = this.popup_param._friendWid,
      _score = this.popup_param._myScore
    }));
    // Closing after Add lets Close's ShowPopupNext dequeue the boast entry at the end of the
    // frame, unless other entries were queued before it.
    this.Close();
  }
}
