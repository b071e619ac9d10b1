/*
 * Holds a rate-me popup whose no and cancel buttons close it through MyUIInGamePopupManager's
 * queue; Show only stores the parameter.
 */
using System;
using UnityEngine;

public class MyUIPopup_RateMe_param
{
  public string _title;

  public MyUIPopup_RateMe_param()
  {
    this._title = string.Empty;
  }
}

public class MyUIPopup_RateMe : APopup
{
  public MyUIPopup_RateMe_param popup_param;

  private void Start()
  {
  }

  private void Update()
  {
  }

  public void Show(object param)
  {
    this.popup_param = param as MyUIPopup_RateMe_param;
  }

  /// <summary>
  /// Schedules the next queued popup, lowers the open count, then destroys this object.
  /// </summary>
  public void Close()
  {
    Debug.Log("MyUIPopup_RateMe Close");
    MyUIInGamePopupManager.Instance.ShowPopupNext();
    MyUIInGamePopupManager.Instance.PopUpDestroyCount();
    UnityEngine.Object.Destroy(this.gameObject);
  }

  private void OnYesBtn()
  {
    Debug.Log("THE RATING WEBSITE WAS ATTEMPTED TO BE OPENED ");
  }

  private void OnNoBtn()
  {
    this.Close();
  }

  private void OnCancelBtn()
  {
    this.Close();
  }
}
