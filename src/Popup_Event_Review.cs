/*
 * Shows a review event popup with its term and result dates; the button opens the store review
 * page and requests the review reward. Success opens the review result popup through the in-game
 * popup manager and closes this one without advancing the queue, which is left to the result
 * popup's Close. Failure and cancel advance both popup queues before closing. The caller's OK and
 * cancel delegates are optional.
 */
using UnityEngine;


public class Popup_Event_Review_param {
    public Popup_Event_Review_param()
    {
        onPressBtn_OK         = null;
        onPressBtn_Cancel     = null;
    }

    public Delegate_Event_Review    onPressBtn_OK;
    public Delegate_Event_Review    onPressBtn_Cancel;


}

public class Popup_Event_Review : MyUIRoot {

    public Popup_Event_Review_param popup_param = null;
    [SerializeField] private UILabel control_DurationDate = null;
    [SerializeField] private UILabel control_ResultDate = null;


	void Awake() {
	}


	public void Show(object param) {

		popup_param	= param as Popup_Event_Review_param;

		if (popup_param == null){
			LogManager.LogError("PPopup_Event_Review_param Casting Error");
			return;
		}

		SetUI();
	}


	void CancelBtn() {

        // Requires Show to have set popup_param; the cancel delegate runs before the queues
        // advance.
        if (popup_param.onPressBtn_Cancel != null)
        {
            popup_param.onPressBtn_Cancel();
        }

        ShowNextPopup();
		Close();
	} 

    private void ShowNextPopup()
    {
        // 다음 팝업 출력
        if (null != MyUIInGamePopupManager.Instance)
        {
            MyUIInGamePopupManager.Instance.ShowPopupNext();
            MyUIInGamePopupManager.Instance.PopUpDestroyCount();
        }

        if (null != PopupManager.Instance)
        {
            PopupManager.Instance.ShowPopupNext();
            PopupManager.Instance.PopUpDestroyCount();
        }
    }

	public void Close() {
		GameObject.Destroy(gameObject);
	}


	void SetUI() {
        if (popup_param != null)
        {
            // The start date carries the year, while the end date has only month and day, and the
            // two are joined by a tilde.
            string format = "yyyy.MM.dd";
            string formatB = "MM.dd";
            string announcementDate         = MyApplication.Instance.UserInfoManager.GetGameEventInfo().revieweventresultdate.ToString(format);
            string eventDuration_startDate  = MyApplication.Instance.UserInfoManager.GetGameEventInfo().revieweventterm_from.ToString(format);
            string eventDuration_endDate    = MyApplication.Instance.UserInfoManager.GetGameEventInfo().revieweventterm_to.ToString(formatB);
            control_DurationDate.text = eventDuration_startDate + "~" + eventDuration_endDate;
            control_ResultDate.text   = announcementDate;
        }
    }

	void OnBtn1() {
        if (popup_param != null)
        {
            Debug.Log("Review : OnBtn1");

            MyApplication.Instance.GotoMarketReview();

            LogManager.Log(LogLevel.normal, "CheckPopUpEventReview Review Complete");
            // The review is recorded as written before the reward request's result is known.
            SaveManager.SetReviewWrite();

            MyApplication.Instance.NetworkManager.Net_ReviewEventReward(delegate()
            {
                Debug.Log("Review : ReviewEventReward : Success ");
                
                Popup_Event_Review_Result_param paramPopupResult = new Popup_Event_Review_Result_param();
                MyUIPopupInfo popUpItem = new MyUIPopupInfo(INGAMEPOPUPTYPE.EVENT_REVIEW_RESULT, paramPopupResult);
                MyUIInGamePopupManager.Instance.ShowPopup(popUpItem);

                // The OK delegate runs only after the reward succeeded and the result popup is
                // shown.
                if (popup_param.onPressBtn_OK != null)
                {
                    popup_param.onPressBtn_OK();
                }
                
                Close();
            },
            delegate()
            {
                // On failure no result popup appears, so this popup advances the queues itself.
                Debug.Log("Review : ReviewEventReward : Failed ");
                ShowNextPopup();
                Close();
            });
        }
	}
}
