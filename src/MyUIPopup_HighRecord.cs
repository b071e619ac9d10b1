/*
 * Shows the old and new high scores passed in MyUIPopup_HighRecord_param, both rendered with the
 * same inspector format string. Close advances MyUIInGamePopupManager's queue.
 */
using System;
using System.Text;
using UnityEngine;

public class MyUIPopup_HighRecord_param
{
  public string _title;
  public string _contents;
  public int _OldHighScore;
  public int _NewHighScore;
  public object ValueDeck_param;
  public Delegate_PopUp_OK Value1_del;

  public MyUIPopup_HighRecord_param()
  {
    this._title = string.Empty;
    this._contents = string.Empty;
    this._OldHighScore = 0;
    this._NewHighScore = 0;
    this.ValueDeck_param = null;
    this.Value1_del = (Delegate_PopUp_OK) null;
  }
}

public class MyUIPopup_HighRecord : APopup
{
  public MyUIPopup_HighRecord_param popup_param;
  [SerializeField]
  private UILabel myOldHighScore;
  [SerializeField]
  private UILabel myNewHighScore;
  [SerializeField]
  private string stringFormats;
  private StringBuilder strings = new StringBuilder();

  private void Awake()
  {
  }

  public void Show(object param)
  {
    this.popup_param = param as MyUIPopup_HighRecord_param;
    this.myOldHighScore.text = string.Format(this.stringFormats, this.popup_param._OldHighScore);
    this.myNewHighScore.text = string.Format(this.stringFormats, this.popup_param._NewHighScore);
  }

  public void Close()
  {
    Debug.Log("MyUIPopup_HighRecord Close");
    // Escape, the cancel button and any other Close call share this path: schedule the next popup,
    // lower the open count, then destroy this object.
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
