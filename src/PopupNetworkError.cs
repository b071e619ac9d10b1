/*
 * Shows modal error dialogs for version, maintenance and network failures through
 * NetworkPopUpManager, with dialog text taken from the string table. A single static flag,
 * bNetworkErrorPopup, is set whenever one of these dialogs is shown. While the flag is set, the
 * network and error-code variants return without showing anything. Both ShowNetworkErrorPopup
 * overloads go through showNetworkErrorPopup. On the connection variant, dismissing the dialog may
 * reset the app if the network has come back. On the protocol variant, dismissing always resets
 * the app.
 */
using System;
using UnityEngine;

public static class PopupNetworkError
{
	/// <summary>
	/// Shared guard against stacked dialogs. In this class it is cleared only by ForgetErrorPopup,
	/// the version dialog's button, the maintenance dialog's button and
	/// DismissConnectionErrorPopup.
	/// </summary>
	public static bool bNetworkErrorPopup;

	/// <summary>
	/// Nothing in this class clears the guard after the error-code dialog, whose button delegate
	/// comes from the caller, so this is the way to reopen it.
	/// </summary>
	public static void ForgetErrorPopup()
	{
		bNetworkErrorPopup = false;
	}

	public static void ShowVersionCheckErrorPopup()
	{
		Debug.LogError("NetworkERRORPopUp > ShowVersionCheckErrorPopup.");
		// The version and maintenance dialogs set the guard without checking it, so they appear
		// even while another dialog holds it.
		PopupNetworkError.bNetworkErrorPopup = true;
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		popup_OK_param._contents = DataManager.GetStringMapData(5971).Data;
		popup_OK_param._ButtonLabelText = DataManager.GetStringMapData(5103).Data;
		popup_OK_param.Value1_del = delegate
		{
			MyApplication.Instance.GotoMarketUpdate(null);
			PopupNetworkError.bNetworkErrorPopup = false;
		};
		NetworkPopupInfo popup_Info = new NetworkPopupInfo(NETWORKPOPUPTYPE.OK, popup_OK_param);
		NetworkPopUpManager.Instance.ShowPopup(popup_Info);
	}

	public static void ShowInspectionCheckErrorPopup()
	{
		Debug.LogError("NetworkERRORPopUp > ShowInspectionCheckErrorPopup.");
		PopupNetworkError.bNetworkErrorPopup = true;
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		popup_OK_param._contents = DataManager.GetStringMapData(5106).Data;
		popup_OK_param._ButtonLabelText = DataManager.GetStringMapData(5102).Data;
		popup_OK_param.Value1_del = delegate
		{
			Debug.Log("Applicatio Quit By Check Inspection");
			// Application.Quit is ignored in the Unity editor, so there the reset below runs and
			// the guard reopens.
			Application.Quit();
			PopupNetworkError.bNetworkErrorPopup = false;
		};
		NetworkPopupInfo popup_Info = new NetworkPopupInfo(NETWORKPOPUPTYPE.OK, popup_OK_param);
		NetworkPopUpManager.Instance.ShowPopup(popup_Info);
	}

	public static void ShowNetworkErrorPopup(Action onComplete = null)
	{
		// A failure that arrives while a dialog is already up is dropped, and that call's
		// onComplete is never invoked.
		if (PopupNetworkError.bNetworkErrorPopup)
		{
			return;
		}
		Debug.LogError(string.Format("NetworkERRORPopUp > Connection: {0}", Application.internetReachability));
		PopupNetworkError.bNetworkErrorPopup = true;
		// Dismissing goes through DismissConnectionErrorPopup, then onComplete.
		PopupNetworkError.showNetworkErrorPopup(delegate
		{
			PopupNetworkError.DismissConnectionErrorPopup();
			if (onComplete != null) onComplete();
		});
	}

	public static void ShowNetworkErrorPopup(AProtocol protocol)
	{
		if (PopupNetworkError.bNetworkErrorPopup)
		{
			return;
		}
		Debug.LogError(string.Format("NetworkERRORPopUp > Protocol: {0} - {1}", protocol.ProtocolType, protocol.GetError()));
		PopupNetworkError.bNetworkErrorPopup = true;
		PopupNetworkError.showNetworkErrorPopup(delegate
		{
			// The reset path never clears the guard, so later network dialogs stay suppressed from
			// here on.
			PopupNetworkError.ForceApplicationReset();
		});
	}

	private static void DismissConnectionErrorPopup()
	{
		// Starts the progress bar only if it isn't already playing, so an existing one is not
		// started twice.
		if (null != PopupManager.Instance && !PopupManager.Instance.IsPlayProgressBar)
		{
			PopupManager.Instance.StartProgress();
		}
		PopupNetworkError.bNetworkErrorPopup = false;
		Debug.Log(string.Format("NetworkERRORPopUp > Connection: Status is '{0}' after dialog dismissal.", Application.internetReachability));
		// If the network is still unreachable, the guard stays false, so the next failure can show
		// the dialog again, and onComplete runs afterwards.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Debug.Log("Network status became reachable, forcing app restart.");
			// The guard is set again before the reset, so any ShowNetworkErrorPopup call made
			// during the restart returns early.
			PopupNetworkError.bNetworkErrorPopup = true;
			PopupNetworkError.ForceApplicationReset();
		}
	}

	public static void ShowNetworkErrorCodePopup(int ErrorCode, Delegate_PopUp_OK onComplete)
	{
		if (PopupNetworkError.bNetworkErrorPopup)
		{
			return;
		}
		Debug.LogError("ShowNetworkErrorCodePopup : Connect State " + Application.internetReachability.ToString());
		PopupNetworkError.bNetworkErrorPopup = true;
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		// The text is built here, not taken from the string table; for example, code 404 gives
		// "Connect Failed \nCode : 404".
		popup_OK_param._contents = "Connect Failed \nCode : " + ErrorCode.ToString();
		popup_OK_param._ButtonLabelText = DataManager.GetStringMapData(5102).Data;
		popup_OK_param.Value1_del = onComplete;
		popup_OK_param.UpdateTransform_param = 0;
		NetworkPopupInfo popup_Info = new NetworkPopupInfo(NETWORKPOPUPTYPE.OK, popup_OK_param);
		NetworkPopUpManager.Instance.ShowPopup(popup_Info);
	}

	private static void ForceApplicationReset()
	{
		Debug.Log("Restarting game.");
		MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
	}

	private static void showNetworkErrorPopup(Delegate_PopUp_OK onRetry)
	{
		// PopupManager may not exist yet, hence the null check before ending its progress bar.
		if (null != PopupManager.Instance)
		{
			PopupManager.Instance.EndProgress();
		}
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		popup_OK_param._contents = DataManager.GetStringMapData(5963).Data;
		popup_OK_param._ButtonLabelText = DataManager.GetStringMapData(5102).Data;
		popup_OK_param.Value1_del = onRetry;
		popup_OK_param.UpdateTransform_param = 0;
		NetworkPopupInfo popup_Info = new NetworkPopupInfo(NETWORKPOPUPTYPE.OK, popup_OK_param);
		NetworkPopUpManager.Instance.ShowPopup(popup_Info);
	}
}
