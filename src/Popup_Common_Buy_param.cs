/*
 * Parameter holder with the same fields as Popup_Common_param, but with delegates of type
 * Delegate_CommonPopUp_Buy. The constructor sets strings to empty, objects and delegates to null,
 * and numbers to zero.
 */
using UnityEngine;

public class Popup_Common_Buy_param
{
	public string _title;

	public string _contents;

	public object Value1_param;

	public object Value2_param;

	public object Value3_param;

	public int UpdateTransform_param;

	public float ContentsOffset_param;

	public float TitleOffset_param;

	public Delegate_CommonPopUp_Buy Value1_del;

	public Delegate_CommonPopUp_Buy Value2_del;

	public Delegate_CommonPopUp_Buy Value3_del;

	public Popup_Common_Buy_param()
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
