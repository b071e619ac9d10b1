using UnityEngine;

public class Popup_Event_Naming_param {}

public class Popup_Event_Naming : MyUIRoot {
	[SerializeField] private Vector2 _contentsMargin;

	public Popup_Event_Naming_param popup_param	= null;
	   
	void Awake() {
	}


	public void Show(object param) {

		popup_param	= param as Popup_Event_Naming_param;

		if (popup_param == null){
			LogManager.LogError("Popup_Event_Naming_param Casting Error");
			return;
		}

		SetUI();
	}


	void CancelBtn() {
		Close();
	} 

	void OnBtn1() {
		Close();
	}

	/// <summary>
	/// Clearing popupVisible_namingEvent marks the naming event notice as no longer on screen.
	/// </summary>
	public void Close() {
		PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		MyApplication.Instance.UserInfoManager.GetGameEventInfo().popupVisible_namingEvent = false;
		GameObject.Destroy(gameObject);
	}


	/// <summary>
	/// GetKeyDown is true only on the frame the key is pressed, so a held key closes one popup
	/// and not the ones shown after it.
	/// </summary>
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Close();
		}
	}

	void SetUI() {
	}
}
