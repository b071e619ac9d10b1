/*
 * Shows a web page in an event popup with a countdown to the next charge of event Type1. Show sets
 * the static visible flag and opens the page when a parameter is given. While time remains, it
 * redraws the countdown every second through InvokeRepeating until UpdateLeftTime sees zero and
 * cancels the repeat. Close clears the flag, hides the web view, advances the popup queue and
 * destroys the object; the button also removes the queued trial token popup and opens the hero
 * store.
 */
using UnityEngine;

public class Popup_Event_TG_EnchantHero_param
{
    public string _webURL = string.Empty;
    public System.Action onClose;
}

public class Popup_Event_TG_EnchantHero : MyUIRoot
{
    public Popup_Event_TG_EnchantHero_param popup_param = null;
    [SerializeField] private UILabel nextChargeTimeLeft;
    private static bool bVisible = false;
    public static bool IsVisible
    {
        get { return bVisible; }
    }

    void Awake()
    {
    }

    public long GetLeftTime()
    {
        // Returns -1 when there is no event, which Show treats as no time left.
        MyEventUnit myEvent = MyApplication.Instance.MyEventManager.GetEvent(MyEventType.Type1);
        if (myEvent == null)
            return -1;
        return myEvent._nextEventSec + 60;
    }

    public void Show(object param)
    {
        bVisible = true;
        popup_param = param as Popup_Event_TG_EnchantHero_param;
        SetUI();

        long seconds = GetLeftTime();
        // With no time left (0 or -1), the finished text is shown and no timer starts.
        if (seconds > 0)
        {
            UpdateLeftTime();
            InvokeRepeating("TimeCount", 1.0f, 1.0f);
        }
        else
        {
            string prefix = DataManager.GetStringMapData(9044).Data;
            nextChargeTimeLeft.text = prefix + DataManager.GetStringMapData(9057).Data;
        }
    }

    void TimeCount()
    {
        long timeCount = GetLeftTime();
        if (timeCount >= 0)
        {
            timeCount--;
            if (timeCount <= 0)
                timeCount = 0;
            UpdateLeftTime();
        }
    }

    void UpdateLeftTime()
    {
        string prefix = DataManager.GetStringMapData(9044).Data;
        long seconds = GetLeftTime();
        if (seconds == 0)
        {
            nextChargeTimeLeft.text = prefix + DataManager.GetStringMapData(9057).Data;
            CancelInvoke("TimeCount");
        }
        else
        {
            System.TimeSpan span = System.TimeSpan.FromSeconds(seconds);
            string strHourFormat = DataManager.GetStringMapData(9048).Data;
            string strMinFormat = DataManager.GetStringMapData(9049).Data;
            string strSecFormat = DataManager.GetStringMapData(14).Data;
            // Hours is only the hour part of the span, without days; for example, 3725 s shows 1
            // hour 2 minutes, and anything under a minute, such as 45 s, shows 1 minute.
            if (span.Hours > 0)
                nextChargeTimeLeft.text = prefix + string.Format(strHourFormat, span.Hours) + string.Format(strMinFormat, span.Minutes);
            else if (span.Minutes > 0)
                nextChargeTimeLeft.text = prefix + string.Format(strHourFormat, span.Hours) + string.Format(strMinFormat, span.Minutes);
            else
                nextChargeTimeLeft.text = prefix + string.Format(strMinFormat, 1);
        }

    }

    public void Close()
    {
        bVisible = false;

        GetComponent<MyWebView>().Hide();

        if (null != PopupManager.Instance)
        {
            PopupManager.Instance.ShowPopupNext();
            PopupManager.Instance.PopUpDestroyCount();
        }

        GameObject.Destroy(gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }

    void SetUI()
    {
        if (popup_param != null)
        {
            GetComponent<MyWebView>().Show(popup_param._webURL);
        }
    }

    void OnBtn1()
    {
        PopupManager.Instance.Remove(POPUPTYPE.EVENT_TG_TRIALTOKEN);
        MyApplication.Instance.SendDMOgameAction("main", "GUI_Tap_Lobby_HeroShop", string.Empty, string.Empty);

        // The store shows the event-buyable hero type when there is one, otherwise the lobby's
        // current hero.
        if (MyUIHeroStore.Instance.GetEventBuyAbleCharacterType() != CharacterType.none)
        {
            MyUIHeroStore.Instance.SelectCurrentHero(MyUIHeroStore.Instance.GetEventBuyAbleCharacterType());
        }
        else
        {
            MyUIHeroStore.Instance.SelectCurrentHero(MyUIMainLobby.Instance.CurrentCharacterType);
        }

        MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIHeroStore");
        MyUICommon.Instance.ShowUIRoot(MyUIHeroStore.Instance);
        Close();
    }
    private void CancelBtn()
    {
        // onClose runs only on cancel; Escape and the button close without it.
        if (popup_param.onClose != null)
            popup_param.onClose();
        Close();
    }
}
