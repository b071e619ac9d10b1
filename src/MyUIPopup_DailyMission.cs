/*
 * Shows the player's current daily mission text and its reward, either an item or an amount of
 * gold, read from MyUIPopup_DailyMission_param. The mission line comes from the user's mission
 * code and count through DataManager. Close advances MyUIInGamePopupManager's queue like the other
 * in-game popups.
 */
using Holoville.HOTween;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MyUIPopup_DailyMission_param
{
  public string _title;
  public string _contents;
  public int _ItemNumber;
  public int _ItemAmount;
  public ItemType _ItemType;
  public object ValueDeck_param;
  public Delegate_PopUp_OK Value1_del;

  public MyUIPopup_DailyMission_param()
  {
    this._title = string.Empty;
    this._contents = string.Empty;
    this._ItemNumber = 0;
    this._ItemAmount = 0;
    this._ItemType = ItemType.none;
    this.ValueDeck_param = null;
    this.Value1_del = (Delegate_PopUp_OK) null;
  }
}

public class MyUIPopup_DailyMission : APopup
{
  [SerializeField]
  private UISprite _ItemSprite;
  [SerializeField]
  private UILabel _ItemTitle;
  [SerializeField]
  private UILabel _contentsLabel;
  public MyUIPopup_DailyMission_param popup_param;
  private StringBuilder strings = new StringBuilder();

  private void Awake()
  {
  }

  public void Show(object param)
  {
    this.popup_param = param as MyUIPopup_DailyMission_param;
    Debug.Log("MyUIPopup_DailyMission in");
    UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
    DailyMissionData dailyMissionData = DataManager.GetDailyMissionData((DailyMissionType) userInfo.MissionInfo.DailyMissionCode);
    string contents = dailyMissionData.GetContents();
    // {0} takes the mission's MissionParam and {1} takes 2 minus DailyMissionCount, so a count of
    // 0 gives 2 and a count of 1 gives 1.
    string str = string.Format(contents, dailyMissionData.MissionParam, 2 - userInfo.MissionInfo.DailyMissionCount);
    this._contentsLabel.text = str;
    // A reward type other than none shows that item's sprite, named after the enum value, and its
    // data name; otherwise the gold sprite and _ItemAmount are shown.
    if (this.popup_param._ItemType != ItemType.none)
    {
      this.strings.Remove(0, this.strings.Length);
      this.strings.Append(this.popup_param._ItemType.ToString());
      this._ItemSprite.spriteName = this.strings.ToString();
      // Both branches fix the sprite at 100 by 100 rather than using its pixel size.
      this._ItemSprite.transform.localScale = new Vector3(100f, 100f, 1f);
      this._ItemTitle.text = DataManager.GetItemData(this.popup_param._ItemType).GetName();
    }
    else
    {
      this.strings.Remove(0, this.strings.Length);
      this.strings.Append("gold05");
      this._ItemSprite.spriteName = this.strings.ToString();
      this._ItemSprite.transform.localScale = new Vector3(100f, 100f, 1f);
      // Adding a char to a string concatenates it, so 500 gives "500 " followed by the localized
      // text.
      this._ItemTitle.text = this.popup_param._ItemAmount.ToString() + ' ' + Localization.Localize("GOLD_OBTAINED");
    }
  }

  public void Close()
  {
    Debug.Log("MyUIPopup_DailyMission close");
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
}
