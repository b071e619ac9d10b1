/*
 * Generic dialog with one, two or three buttons, configured by Popup_Common_param. Show stores the
 * param and sets the title and contents text. SetUI then scales the background to fit the contents
 * label, with a per-layout minimum. It also moves both labels by serialized and per-call offsets
 * and activates only the chosen layout's button panel. Each button closes the dialog, then calls
 * its matching delegate with its matching value.
 */
using System;
using UnityEngine;

public class Popup_Common_param
{
	public string _title;

	public string _contents;

	public object Value1_param;

	public object Value2_param;

	public object Value3_param;

	/// <summary>
	/// Layout index; SetUI uses it to pick both the entry in _minSizes and the button panel to
	/// show.
	/// </summary>
	public int UpdateTransform_param;

	/// <summary>
	/// Added to the serialized vertical offset for each label.
	/// </summary>
	public float ContentsOffset_param;

	public float TitleOffset_param;

	public Delegate_CommonPopUp Value1_del;

	public Delegate_CommonPopUp Value2_del;

	public Delegate_CommonPopUp Value3_del;

	public Popup_Common_param()
	{
		this._title = string.Empty;
		this._contents = string.Empty;
		this.Value1_param = null;
		this.Value2_param = null;
		this.Value3_param = null;
		this.UpdateTransform_param = 0;
		this.ContentsOffset_param = 0f;
		this.TitleOffset_param = 0f;
		this.Value1_del = null;
		this.Value2_del = null;
		this.Value3_del = null;
	}
}
public class Popup_Common : APopup
{
	[SerializeField]
	private Vector2 _contentsMargin;

	[SerializeField]
	private Vector2 _contentsOffset;

	[SerializeField]
	private Vector2 _titleOffset;

	[SerializeField]
	private Vector2[] _minSizes;

	[SerializeField]
	private UIPanel[] _buttonsPanels;

	[SerializeField]
	private UILabel _oneButtonLabel;

	[SerializeField]
	private UILabel[] _twoButtonLabels;

	[SerializeField]
	private UILabel[] _threeButtonLabels;

	[SerializeField]
	private UISprite _bgSprite;

	[SerializeField]
	private UILabel _contentsLabel;

	[SerializeField]
	private UILabel _titleLabel;

	public Popup_Common_param popup_param;

	private void Awake()
	{
	}

	public void Show(object param)
	{
		// With a param of another type, the cast gives null and SetUI does nothing.
		this.popup_param = (param as Popup_Common_param);
		this.SetText();
		this.SetUI();
	}

	public new void Close()
	{
		PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.Close();
		}
	}

	private void SetUI()
	{
		if (this.popup_param != null)
		{
			int updateTransform_param = this.popup_param.UpdateTransform_param;
			Vector2 vector = this._minSizes[updateTransform_param];
			Vector3 localScale = this._bgSprite.transform.localScale;
			// Example: label scale 20 with relativeSize 10, plus 1.5 × a margin of 40, gives 260;
			// against a minimum of 300, the width becomes 300.
			localScale.x = this._contentsLabel.transform.localScale.x * this._contentsLabel.relativeSize.x + this._contentsMargin.x * 1.5f;
			localScale.y = this._contentsLabel.transform.localScale.y * this._contentsLabel.relativeSize.y + this._contentsMargin.y;
			if (localScale.x < vector.x)
			{
				localScale.x = vector.x;
			}
			if (localScale.y < vector.y)
			{
				localScale.y = vector.y;
			}
			this._bgSprite.transform.localScale = localScale;
			Vector3 localPosition = this._contentsLabel.transform.localPosition;
			// Offsets are added to the label's current position, so each SetUI call moves the
			// label further; Show calls it once.
			localPosition.y += this._contentsOffset.y;
			localPosition.y += this.popup_param.ContentsOffset_param;
			this._contentsLabel.transform.localPosition = localPosition;
			Vector3 localPosition2 = this._titleLabel.transform.localPosition;
			localPosition2.y += this._titleOffset.y;
			localPosition2.y += this.popup_param.TitleOffset_param;
			this._titleLabel.transform.localPosition = localPosition2;
			for (int i = 0; i < this._buttonsPanels.Length; i++)
			{
				// The selected panel is activated without a null check; the others are checked
				// before being hidden.
				if (i == updateTransform_param)
				{
					this._buttonsPanels[i].gameObject.SetActive(true);
				}
				else if (null != this._buttonsPanels[i])
				{
					this._buttonsPanels[i].gameObject.SetActive(false);
				}
			}
		}
	}

	private void SetText()
	{
		this._titleLabel.text = this.popup_param._title;
		this._contentsLabel.text = this.popup_param._contents;
	}

	protected override void OverridedOnBtn1()
	{
		// Close runs first, so the next dialog is queued before the callback; Unity defers Destroy
		// to the end of the frame, so the code below still runs.
		this.Close();
		if (this.popup_param != null)
		{
			if (this.popup_param.Value1_del != null)
			{
				this.popup_param.Value1_del(this.popup_param.Value1_param);
			}
			else
			{
				Debug.Log(string.Empty);
			}
		}
	}

	protected override void OverridedOnBtn2()
	{
		this.Close();
		if (this.popup_param != null && this.popup_param.Value2_del != null)
		{
			this.popup_param.Value2_del(this.popup_param.Value2_param);
		}
	}

	protected override void OverridedOnBtn3()
	{
		this.Close();
		if (this.popup_param != null && this.popup_param.Value3_del != null)
		{
			this.popup_param.Value3_del(this.popup_param.Value3_param);
		}
	}
}
