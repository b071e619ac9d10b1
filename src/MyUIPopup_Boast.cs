/*
 * Shows a boast popup naming a friend. From BoastFriend, it sends a boast request to the server
 * for the ids carried in MyUIPopup_Boast_param. The request's success and failure callbacks both
 * end in Close; on success, a message popup is queued first so the manager shows it after this one
 * closes. Close hands control back to MyUIInGamePopupManager by advancing its queue and lowering
 * its open count, then destroys this object.
 */
using Holoville.HOTween;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MyUIPopup_Boast_param
{
  public string _title;
  public string _contents;
  public object ValueDeck_param;
  public Delegate_PopUp_OK Value1_del;
  /// <summary>
  /// _myWid and _friendWid are the sender and receiver ids copied into the boast request; a
  /// _friendWid of 0 makes BoastFriend return without sending.
  /// </summary>
  public int _myWid;
  public int _friendWid;
  public int _score;

  public MyUIPopup_Boast_param()
  {
    this._title = string.Empty;
    this._contents = string.Empty;
    this.ValueDeck_param = null;
    this.Value1_del = (Delegate_PopUp_OK) null;
    this._myWid = 0;
    this._friendWid = 0;
  }
}

public class MyUIPopup_Boast : APopup
{
  [SerializeField]
  private UISprite itemType;
  [SerializeField]
  private UILabel friendName;
  [SerializeField]
  private BoxCollider btnCol;
  public MyUIPopup_Boast_param popup_param;
  private StringBuilder strings = new StringBuilder();

  private void Awake()
  {
  }

  public void Show(object param)
  {
    this.popup_param = param as MyUIPopup_Boast_param;
    FriendInfo friendInfo = MyApplication.Instance.UserInfoManager.GetFriendInfo();
    IEnumerator enumerator = friendInfo.GetUnitInfosEnumerator();
    while (enumerator.MoveNext())
    {
      FriendUnitInfo current = (FriendUnitInfo) enumerator.Current;
    }
    this.friendName.text = "UNKNOWN_NICKNAME";
  }

  /// <summary>
  /// ShowPopupNext only schedules the next popup for the end of the frame, so the count is lowered
  /// before that popup is placed. Destroy likewise takes effect after this frame's updates.
  /// </summary>
  public void Close()
  {
    MyUIInGamePopupManager.Instance.ShowPopupNext();
    MyUIInGamePopupManager.Instance.PopUpDestroyCount();
    UnityEngine.Object.Destroy(this.gameObject);
  }

  private void Update()
  {
    // GetKeyDown is true only on the frame the key is pressed, so holding it closes one popup.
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
    Debug.Log("MyUIPopup_Boast : BoastFriend wid = " + this.popup_param._friendWid);
    if (this.popup_param._friendWid == 0)
      return;
    NetSendBoast netSendBoast = MyApplication.Instance.NetworkManager.NetInOutData.SendBoast();
    netSendBoast.sendUserID = this.popup_param._myWid;
    netSendBoast.receiveUserID = this.popup_param._friendWid;
    netSendBoast.itemIndex = Common.RandomInt(6) + 1;
    // The key is built from the sender and receiver ids, in that order.
    netSendBoast.encriptKey = MyApplication.Instance.NetworkManager.GetCreateEncryptStringKey(new object[2]
    {
      netSendBoast.sendUserID,
      netSendBoast.receiveUserID
    });
    Debug.Log("MyUIPopup_Boast : SendBoast : sendUserID " + netSendBoast.sendUserID);
    Debug.Log("MyUIPopup_Boast : SendBoast : receiveUserID " + netSendBoast.receiveUserID);
    Debug.Log("MyUIPopup_Boast : SendBoast : itemIndex " + netSendBoast.itemIndex);
    MyApplication.Instance.UserInfoManager.SendBoast(new DefaultDelegate(this.SuccessBoast), new DefaultFailedDelegate(this.FailedBoaset));
    // Disabling the button's collider keeps it from being pressed again while the request is
    // pending. It is never re-enabled because both callbacks close the popup.
    this.btnCol.enabled = false;
  }

  private void SuccessBoast()
  {
    Debug.Log("MyUIPopup_Boast : SuccessBoast");
    StringMapData stringMapData = DataManager.GetStringMapData(5949);
    if (stringMapData != null)
    {
      string nickName = MyApplication.Instance.UserInfoManager.GetUserInfo().NickName;
      // The formatted text, with nickname, score and friend name as {0} to {2}, is only logged.
      string str1 = string.Format(stringMapData.Data, nickName, this.popup_param._score.ToString(), this.friendName.text);
      Debug.Log("MyUIPopup_Boast : SuccessBoast SendKakaoMessage = " + str1);
      // Message 5952 is formatted with the literal "UNKNOWN_NICKNAME" for the queued OK popup.
      string str2 = string.Format(DataManager.GetStringMapData(5952).Data, "UNKNOWN_NICKNAME");
      // ShowPopup_Message already closes this popup.
      this.ShowPopup_Message(str2);
    }
    else
      this.Close();
  }

  private void FailedBoaset()
  {
    Debug.Log("MyUIPopup_Boast : FailedBoaset");
    this.Close();
  }

  private void ShowPopup_Message(string msg)
  {
    Debug.Log("MyUIPopup_Boast : FailedBoaset : ShowPopup_Message" + msg);
    MyUIInGamePopupManager.Instance.Add(new MyUIPopupInfo(INGAMEPOPUPTYPE.OK, new Popup_OK_param()
    {
      _contents = msg,
      Value1_del = (Delegate_PopUp_OK) null,
      UpdateTransform_param = 0
    }));
    this.Close();
  }
}
