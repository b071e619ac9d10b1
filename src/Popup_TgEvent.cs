/*
 * Event notice popup that shows two strings from its parameter and a checkbox. Confirming closes
 * it only when the box is ticked, saving the current time under EventType1. Cancel, Escape and
 * Close always dismiss it and notify whichever popup managers exist.
 */
using System;
using UnityEngine;

public class Popup_TgEvent_param
{
	public string _checkLabel;
	public string _contents;

	public Popup_TgEvent_param()
	{
		this._checkLabel = string.Empty;
		this._contents = string.Empty;
	}
}

public class Popup_TgEvent : MyUIRoot
{
	[SerializeField]
	private UILabel _contentsLabel;
	[SerializeField]
	private UILabel _CheckLabel;
	[SerializeField]
	private UICheckbox _EventCheck;
	public Popup_TgEvent_param popup_param;

	public void Show(object param)
	{
		this.popup_param = (param as Popup_TgEvent_param);
		this.SetText();
	}

	public void Close()
	{
		if (null != PopupManager.Instance)
		{
			PopupManager.Instance.ShowPopupNext();
			PopupManager.Instance.PopUpDestroyCount();
		}
		if (null != NetworkPopUpManager.Instance)
		{
			NetworkPopUpManager.Instance.OnClosePopup(base.gameObject);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.Close();
		}
	}

	private void SetText()
	{
		this._CheckLabel.text = this.popup_param._checkLabel;
		this._contentsLabel.text = this.popup_param._contents;
	}

	private void OnBtn1()
	{
		this.UICheckBoxRecevier();
	}

	private void CancelBtn()
	{
		this.Close();
	}

	private void UICheckBoxRecevier()
	{
		if (this._EventCheck.isChecked)
		{
			// Saved with DateTime.ToString, so the text follows the current culture's format. If
			// the box is unticked, the popup stays open.
			SaveManager.SetString("EventType1", DateTime.Now.ToString());
			this.Close();
		}
	}
}
