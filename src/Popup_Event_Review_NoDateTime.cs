/*
 * Runs the same review flow as the dated review popup, but without date labels or caller
 * callbacks: the button opens the store review page, records the review as written and requests
 * the reward. On success the result popup is shown through the in-game manager and this one
 * closes, leaving the queue to that popup; on failure or cancel both popup queues advance before
 * closing.
 */
using UnityEngine;


public class Popup_Event_Review_NoDateTime_param {
    public Popup_Event_Review_NoDateTime_param()
    {
        onPressBtn_OK = null;
        onPressBtn_Cancel = null;
    }

    public Popup_Event_Review_NoDateTime    onPressBtn_OK;
    public Popup_Event_Review_NoDateTime    onPressBtn_Cancel;


}

public class Popup_Event_Review_NoDateTime : MyUIRoot {
    
    public Popup_Event_Review_NoDateTime_param popup_param = null;


	void Awake() {
	}


	public void Show(object param) {

		popup_param	= param as Popup_Event_Review_NoDateTime_param;

		// On a failed cast the popup stays open with nothing set up.
		if (popup_param == null){
			LogManager.LogError("PPopup_Event_Review_param Casting Error");
			return;
		}

		SetUI();
	}


	void CancelBtn() {

        ShowNextPopup();
        Close();
	} 

    /// <summary>
    /// Each manager advances only if its instance exists.
    /// </summary>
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
        }
    }

	void OnBtn1() {
        if (popup_param != null)
        {
            Debug.Log("Review : OnBtn1");

            MyApplication.Instance.GotoMarketReview();

            LogManager.Log(LogLevel.normal, "CheckPopUpEventReview Review Complete");
            SaveManager.SetReviewWrite();

            MyApplication.Instance.NetworkManager.Net_ReviewEventReward(delegate()
            {
                Debug.Log("Review : ReviewEventReward : Success ");

                Popup_Event_Review_Result_param paramPopupResult = new Popup_Event_Review_Result_param();
                MyUIPopupInfo popUpItem = new MyUIPopupInfo(INGAMEPOPUPTYPE.EVENT_REVIEW_RESULT, paramPopupResult);
                MyUIInGamePopupManager.Instance.ShowPopup(popUpItem);

                Close();
            },
            delegate()
            {
                // Destroy is deferred to the end of the frame, so the log line after Close still
                // runs.
                ShowNextPopup();
                Close();
                Debug.Log("Review : ReviewEventReward : Failed ");
               
        });
        }
	}
}
