/*
 * Event popup that shows a web page from the parameter's URL in an attached web view, plus a
 * countdown to the next charge of the Type2 event. Show opens the page, then either starts a
 * once-per-second TimeCount repeat or shows the ready text. Each tick reads the remaining seconds
 * from the event manager again and redraws the label, cancelling the repeat at zero. A static
 * value reports whether a popup is open. Close hides the web view, advances the popup queue when a
 * manager exists and destroys the object.
 */
using UnityEngine;
using System;

public class PopUp_Event_TG_TrialToken_param {
    public string _webURL;

    public PopUp_Event_TG_TrialToken_param()
    {
        _webURL = string.Empty;
    }

}
public class PopUp_Event_TG_TrialToken : MyUIRoot
{
    public PopUp_Event_TG_TrialToken_param popup_param;

    /// <summary>
    /// Shared by all instances; Show sets it and Close clears it.
    /// </summary>
    static bool bVisible = false;
    public static bool IsVisible
    {
        get { return bVisible; }
    }
    [SerializeField]
    UILabel nextChargeTimeLeft;

    void Awake()
    {
    }

    public long GetLeftTime()
    {
        MyEventUnit loginEventuNit = MyApplication.Instance.MyEventManager.GetEvent(MyEventType.Type2);
        if (loginEventuNit == null)
        {
            return 0;
        }
        // Adds 60 seconds to the event's remaining seconds; with no Type2 event the result is 0.
        return loginEventuNit._nextEventSec + 60L;
    }

    public void Show(object param)
    {
        bVisible = true;
        popup_param = param as PopUp_Event_TG_TrialToken_param;
        SetUI();

        long _timeLeftTime = GetLeftTime();

        if (_timeLeftTime > 0)
        {
            UpdateLeftTime();
            InvokeRepeating("TimeCount", 1.0f, 1.0f);
        }
        else
        {
            string _timeText = DataManager.GetStringMapData(9045).Data;            
            nextChargeTimeLeft.text = _timeText + DataManager.GetStringMapData(9058).Data;
        }
    }

    void TimeCount()
    {
        long _timeLeftTime = GetLeftTime();

        if (_timeLeftTime >= 0)
        {
            _timeLeftTime--;
            if (_timeLeftTime <= 0)
            {
                _timeLeftTime = 0;
            }
            UpdateLeftTime();
        }
    }

    void UpdateLeftTime()
    {
        string _timeText = DataManager.GetStringMapData(9045).Data;
        long leftTime = GetLeftTime();

        // Only an exact 0 ends the countdown. Because GetLeftTime adds 60, this is reached when no
        // Type2 event exists or the sum is exactly 0.
        if (leftTime == 0)
        {
            nextChargeTimeLeft.text = _timeText + DataManager.GetStringMapData(9058).Data;
            CancelInvoke("TimeCount");
            return;
        }

        // Example: 3725 seconds gives Hours 1 and Minutes 2, formatted with strings 9048 and 9049.
        // TimeSpan.Hours is only the hour component, so 90000 seconds (1 day 1 hour) reads as 1
        // hour.
        TimeSpan ts = TimeSpan.FromSeconds(leftTime);
        string minutesFormat = DataManager.GetStringMapData(9048).Data;
        string secondsFormat = DataManager.GetStringMapData(9049).Data;
        string oneMinuteLater = DataManager.GetStringMapData(14).Data;

        if (ts.Hours > 0)
        {
            nextChargeTimeLeft.text = _timeText + string.Format(minutesFormat, ts.Hours) + string.Format(secondsFormat, ts.Minutes);
        }
        else if (ts.Minutes > 0)
        {
            nextChargeTimeLeft.text = _timeText + string.Format(minutesFormat, ts.Hours) + string.Format(secondsFormat, ts.Minutes);
        }
        else
        {
            // Under a minute, the label shows the value 1 in the seconds format.
            nextChargeTimeLeft.text = _timeText + string.Format(secondsFormat, 1);
        }
    }
    public void Close()
    {
        bVisible = false;
        GetComponent<MyWebView>().Hide();
        // Closing still works when no popup manager exists.
        if (null != PopupManager.Instance)
        {
            PopupManager.Instance.ShowPopupNext();
            PopupManager.Instance.PopUpDestroyCount();
        }
		Destroy(this.gameObject);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) == true)
        {
			Close();
        }
    }

    void SetUI()
    {
        if (null != popup_param)
        {
            GetComponent<MyWebView>().Show(popup_param._webURL);
        }
    }

    /// <summary>
    /// The character type is copied before ShowUIRoot, so the ready lobby opens with the main
    /// lobby's selection.
    /// </summary>
    void OnBtn1() // 게임 시작하기
    {
        PopupManager.Instance.Remove(POPUPTYPE.EVENT_TG_ENCHANTHERO);
        LogManager.Log(LogLevel.temp, "OnBtnStartGame", null);
        MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_Ready", string.Empty, string.Empty);

        MyUIReadyLobby.Instance.CurrentCharacterType = MyUIMainLobby.Instance.CurrentCharacterType;

        MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIReadyLobby");
        MyUICommon.Instance.ShowUIRoot(MyUIReadyLobby.Instance);

        Close();
    }

    void CancelBtn()
    {
        Close();
    }
}
