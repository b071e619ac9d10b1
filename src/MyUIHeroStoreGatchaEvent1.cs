/*
 * Handles the event variant of the expensive gacha button. It shifts and widens the buy buttons to
 * make room for an event panel, switches that panel between its On and Off objects, and shows a
 * popup with the time left. The panel flips to Off when the button is pressed and back to On when
 * the countdown ends. The countdown subtracts real elapsed seconds once a second.
 */
using UnityEngine;
using System;

public class MyUIHeroStoreGatchaEvent1 : MonoBehaviour {

    [SerializeField]
    private GameObject buyCheap;
    [SerializeField]
    private GameObject buyCheapBG;
    [SerializeField]
    private GameObject buyExpensive;
    [SerializeField]
    private GameObject buyExpensiveBG;

    [SerializeField]
    private GameObject EventExpensivePanel;
    [SerializeField]
    private GameObject EventExpensiveOn;
    [SerializeField]
    private GameObject EventExpensiveOff;


    /// <summary>
    /// lastInterval and timeNow hold whole UTC seconds counted from DateTime's zero point.
    /// nextGatchaSec is the remaining countdown, and timeOfGatcha is that value clamped at zero.
    /// </summary>
    private long lastInterval;
    private int timeOfGatcha;
    private int nextGatchaSec;
    private long timeNow;

    /// <summary>
    /// 가챠팝업 시작 버튼 배치
    /// </summary>
    public void SetStartGatchaBtnPositionForEvent() {
        
        // Shifts the buttons relative to where they are now, so calling this twice moves them
        // twice. The end method moves them back by the same amount.
        EventExpensiveBtnActive(true);
        buyCheap.transform.localPosition = new Vector3(buyCheap.transform.localPosition.x - 85, buyCheap.transform.localPosition.y, buyCheap.transform.localPosition.z);
        buyCheapBG.transform.localScale = new Vector3(140, buyCheapBG.transform.localScale.y, buyCheapBG.transform.localScale.z);
        buyExpensive.transform.localPosition = new Vector3(buyExpensive.transform.localPosition.x - 115, buyExpensive.transform.localPosition.y, buyExpensive.transform.localPosition.z);
        buyExpensiveBG.transform.localScale = new Vector3(140, buyCheapBG.transform.localScale.y, buyCheapBG.transform.localScale.z);

        if (IsAlreadyEvent()) {
            BtnActive(true);
        }
        else {
            BtnActive(false);
        }
    }

    /// <summary>
    /// Moves the buttons back by the same offsets but leaves both backgrounds at their widened
    /// scale.
    /// </summary>
    public void SetEndGatchaBtnPositionForEvent() {
        
        EventExpensiveBtnActive(false);
        buyCheap.transform.localPosition = new Vector3(buyCheap.transform.localPosition.x + 85, buyCheap.transform.localPosition.y, buyCheap.transform.localPosition.z);
        buyExpensive.transform.localPosition = new Vector3(buyExpensive.transform.localPosition.x + 115, buyExpensive.transform.localPosition.y, buyExpensive.transform.localPosition.z);

    }

    private void EventExpensiveBtnActive(bool _Active) {

        if (_Active) {
            EventExpensivePanel.SetActive(true);
        }
        else {
            EventExpensivePanel.SetActive(false);
        }
    }
    public void SetBtnEventStatReady() {

        BtnActive(false);
    }

    public void SendReadyBtnEvent() {

        BtnActive(true);
    }

    public void AlReadyBtnEvent() {

        PopUpMessageAlReadyEvent();
    }



    /// <summary>
    /// true shows the Off object and hides On, and false does the reverse, so exactly one of the
    /// two is active after any call.
    /// </summary>
    private void BtnActive(bool isAlready) {
        Debug.Log("isAlready : " + isAlready);
        if (isAlready) {
            EventExpensiveOn.SetActive(false);
            EventExpensiveOff.SetActive(true);
        }
        else {
            EventExpensiveOn.SetActive(true);
            EventExpensiveOff.SetActive(false);
        }
    }

    /// <summary>
    /// Always returns false, so the start method always leaves the On object showing.
    /// </summary>
    private bool IsAlreadyEvent() {
         
        bool isAlready = false;

        return isAlready;
    }

    /// <summary>
    /// Records the current second, then calls CheckEvent1Time by name at once and every second
    /// after through InvokeRepeating.
    /// </summary>
    private void CheckEvent1Timer() {

        DateTime computedAt = DateTime.UtcNow;
        timeNow = computedAt.Ticks / TimeSpan.TicksPerSecond;
        lastInterval = timeNow;
        InvokeRepeating("CheckEvent1Time", 0, 1);
    }

    void CheckEvent1Time() {

        if (MyUIHeroStore.Instance != null) {
            DateTime computedAt = DateTime.UtcNow;
            long localNow = computedAt.Ticks / TimeSpan.TicksPerSecond;
            // Elapsed time is measured from the clock rather than assumed to be one second, so a
            // late tick still subtracts the full gap. Example: 120 seconds left and ticks 3
            // seconds apart leaves 117.
            long localInterval = localNow - lastInterval;
            nextGatchaSec -= (int)localInterval;
            lastInterval = localNow;
            Debug.Log("nextGatchaSec : " + nextGatchaSec);
            if ( 0 <= nextGatchaSec ) {
                timeOfGatcha = nextGatchaSec;
            }
            else {
                timeOfGatcha = 0;
            }

            // Once the countdown is clamped to zero, the repeat is cancelled and the button
            // returns to On. While the store instance is null a tick does nothing and lastInterval
            // does not move, so the next live tick catches up.
            if ( timeOfGatcha <= 0 ) {
                CancelInvoke("CheckEvent1Time");
                SetBtnEventStatReady();
            }
        }
    }

    private void PopUpMessageAlReadyEvent() {

        Popup_OK_param tParam = new Popup_OK_param();
        MyEventUnit unit = MyApplication.Instance.MyEventManager.GetEvent(MyEventType.Type3);
        // The event's next-event seconds are cast to int and turned into the popup text.
        tParam._contents = SetEvent1RemainTime((int)unit._nextEventSec);
        
        tParam.Value1_del = null;
        tParam.ContentsOffset_param = 10f;
        tParam.UpdateTransform_param = 0;
        PopupInfo tPopup = new PopupInfo(POPUPTYPE.OK, tParam);
        PopupManager.Instance.Add(tPopup);
        PopupManager.Instance.ShowPopupNext();
    }

    /// <summary>
    /// Fills the localized template from string map entry 9052, after turning its literal
    /// backslash-n pairs into line breaks. It passes hours as {0} and whole minutes plus one as
    /// {1}. Example: 3725 seconds is 1 hour and 2 minutes, passed as 1 and 3; 150 gives 0 and 3,
    /// and anything under 60 gives 0 and 1.
    /// </summary>
    private string SetEvent1RemainTime(int sec) {
        string str = null;
        StringMapData data = DataManager.GetStringMapData(9052);
        str = data.Data.Replace("\\n", "\n");
        if (3600 <= sec) {

            int hour = sec / 3600;
            int minute = (sec % 3600) / 60;
            int second = sec % 60;

            str = string.Format(str, hour, minute + 1);

            Debug.Log("*******************************hour : " + hour);
            Debug.Log("*******************************minute : " + minute + 1);
            Debug.Log("*******************************second : " + second);
        }
        else if (60 <= sec) {

            int minute = sec / 60;
            int second = sec % 60;

            str = string.Format(str, 0, minute + 1);
        }
        else {

            str = string.Format(str, 0, 1);
        }

        return str;
    }

}
