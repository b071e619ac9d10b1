/*
 * Shows the review result popup; Close advances whichever of the in-game and general popup queues
 * exists and destroys the object, and Escape, cancel and the button all close it. The button then
 * passes Value1_param to Value1_del if one was given.
 */
using UnityEngine;

public class Popup_Event_Review_Result_param {

    public Popup_Event_Review_Result_param()
    {
        Value1_del                      = null;
        Value2_del                      = null;
        Value3_del                      = null;

        Value1_param 					= null;
        Value2_param 					= null;
        Value3_param 					= null;
    }
        
	public Delegate_Event_Review_Result      Value1_del;
	public Delegate_Event_Review_Result      Value2_del;
	public Delegate_Event_Review_Result      Value3_del;

	public object						Value1_param;
	public object						Value2_param;
	public object                       Value3_param;
}

public class Popup_Event_Review_Result : MyUIRoot {

	[SerializeField] private Vector2 _contentsMargin;

	public Popup_Event_Review_Result_param 		popup_param	= null;

	void Awake() {
	}


	public void Show(object param) {

		popup_param = param as Popup_Event_Review_Result_param;

		if (popup_param == null){
			LogManager.LogError("Popup_Event_Review_Result_param Casting Error");
			return;
		}

		SetUI();
	}


	void CancelBtn() {
		Close();
	} 

	public void Close() {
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
		GameObject.Destroy(gameObject);
	}


	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Close();
		}
	}

	void SetUI() {
		if (popup_param != null){

		}
	}

	void OnBtn1() {

		// Close comes first, but Destroy waits until the end of the frame, so popup_param is still
		// readable and the delegate below still runs.
		Close();

		if (popup_param != null){

			if (popup_param.Value1_del != null){
				popup_param.Value1_del(popup_param.Value1_param);
			}

            else
            {
                Debug.Log(string.Empty);
            }

        }

	}

}
