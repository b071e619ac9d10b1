/*
 * Turns the Escape or Menu key into a pause toggle during play or an exit prompt in the main
 * lobby. Instance finds a controller in the scene or creates one on a new GameObject, and Init
 * keeps it across scene loads. The prompt's OK button quits after a short delay, and its cancel
 * button clears bShowExitPopup so the next key press opens it again.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIKeyEventController : MonoBehaviour
{
	private static UIKeyEventController s_Instance = null;

	public static UIKeyEventController Instance()
	{
		if (UIKeyEventController.s_Instance == null)
		{
			UIKeyEventController.s_Instance = (UnityEngine.Object.FindObjectOfType(typeof(UIKeyEventController)) as UIKeyEventController);
			if (UIKeyEventController.s_Instance)
			{
				UIKeyEventController.s_Instance.Init();
			}
		}
		if (UIKeyEventController.s_Instance == null)
		{
			GameObject gameObject = new GameObject(typeof(UIKeyEventController).ToString());
			UIKeyEventController.s_Instance = (gameObject.AddComponent(typeof(UIKeyEventController)) as UIKeyEventController);
			UIKeyEventController.s_Instance.Init();
		}
		return UIKeyEventController.s_Instance;
	}

	private void Awake()
	{
		UIKeyEventController.Instance();
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor; this names the object
	/// after the type.
	/// </summary>
	private void Reset()
	{
		base.gameObject.name = typeof(UIKeyEventController).ToString();
	}

	private void Init()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			this.ProccessKeyEvent();
		}
	}

	private void ProccessKeyEvent()
	{
		// Play.Instance converts to true when a play object exists; during a PlayShopInfo play the
		// key is ignored.
		bool flag = Play.Instance;
		if (flag && Play.Instance is PlayShopInfo)
		{
			return;
		}
		// Outside play, the lobby prompt toggles only when UIRootName is the main lobby, no popup
		// is counted and more than 0.5 seconds have passed since the last popup time.
		if (flag)
		{
			this.ToggleInGamePause();
		}
		else if (MyApplication.Instance.InfoManager.GetInfo("UIRootName") == (object)"MyUIMainLobby" && PopupManager.Instance.PopUpCount == 0 && Time.time - PopupManager.Instance.LastPopupTime > 0.5f)
		{
			this.ToggleQuitGamePopup();
		}
	}

	private void ToggleInGamePause()
	{
		if (null == MyUIInGame.instance)
		{
			return;
		}
		if (!MyUIInGame.instance.IsPaused)
		{
			MyUIInGame.instance.OnBtnPause();
		}
		else
		{
			MyUIInGame.instance.OnEndPausePopup();
		}
	}

	private void ToggleQuitGamePopup()
	{
		if (null == PopupManager.Instance)
		{
			return;
		}
		if (!this.bShowExitPopup)
		{
			this.bShowExitPopup = true;
			this.ShowExitPopup();
		}
		else
		{
			this.bShowExitPopup = false;
			this.CloseExitPopup();
		}
	}

	private void ShowExitPopup()
	{
		Popup_OK_Cancel_param popup_OK_Cancel_param = new Popup_OK_Cancel_param();
		StringMapData stringMapData = DataManager.GetStringMapData(6506);
		popup_OK_Cancel_param._contents = stringMapData.Data;
		popup_OK_Cancel_param.Value1_del = delegate()
		{
			LogManager.Log(LogLevel.normal, "Exit By BackKey Event", null);
			base.StartCoroutine("QuitFunction");
		};
		popup_OK_Cancel_param.Value2_del = delegate()
		{
			this.bShowExitPopup = false;
		};
		popup_OK_Cancel_param.UpdateTransform_param = 0;
		PopupInfo info = new PopupInfo(POPUPTYPE.OK_CANCEL, popup_OK_Cancel_param);
		PopupManager.Instance.Add(info);
		PopupManager.Instance.ShowPopupNext();
	}

	private IEnumerator QuitFunction()
	{
		// The UI camera stops handling input during the 0.1 second wait before quitting.
		UICamera.currentCamera.enabled = false;

		yield return new WaitForSeconds(0.1f);

		Application.Quit();
	}

	private void CloseExitPopup()
	{
		GameObject currentPopup = PopupManager.Instance.GetCurrentPopup();
		if (null != currentPopup)
		{
			// Takes for granted that the current popup carries a Popup_OK_Cancel component.
			currentPopup.GetComponent<Popup_OK_Cancel>().Close();
		}
	}

	/// <summary>
	/// True while the exit prompt is taken to be open; set on show and cleared on toggle or cancel.
	/// </summary>
	private bool bShowExitPopup;
}
