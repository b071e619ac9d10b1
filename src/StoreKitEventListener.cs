/*
 * Unity component that only holds state for store operations. It keeps complete and fail callbacks
 * for a general step and for the supported check, purchase, consume and product-list steps, plus
 * the order id, product id, receipt, original JSON and error message of a result. Every delegate
 * property is a plain get and set over a private field, and nothing here calls any of them, so the
 * code driving the store must read and invoke them itself. ErrorMsg is read-only, but
 * m_strErrorMsg is a public field that any caller can write.
 */
using UnityEngine;

public class StoreKitEventListener : MonoBehaviour
{
	public string ErrorMsg
	{
		get
		{
			return this.m_strErrorMsg;
		}
	}

	/// <summary>
	/// CompleteFunc and FailFunc are a general pair, separate from the step-specific pairs below,
	/// and setting one property never changes another.
	/// </summary>
	public DelDataReceiveComplete DelComplete
	{
		get
		{
			return this.CompleteFunc;
		}
		set
		{
			this.CompleteFunc = value;
		}
	}

	public DelDataReceiveFail DelFail
	{
		get
		{
			return this.FailFunc;
		}
		set
		{
			this.FailFunc = value;
		}
	}

	public DelDataReceiveComplete DelSupportedComplete
	{
		get
		{
			return this.SupportedCompleteFunc;
		}
		set
		{
			this.SupportedCompleteFunc = value;
		}
	}

	public DelDataReceiveFail DelSupportedFail
	{
		get
		{
			return this.SupportedFailFunc;
		}
		set
		{
			this.SupportedFailFunc = value;
		}
	}

	public DelDataReceiveComplete DelPurchaseProductComplete
	{
		get
		{
			return this.PurchaseProductCompleteFunc;
		}
		set
		{
			this.PurchaseProductCompleteFunc = value;
		}
	}

	public DelDataReceiveFail DelPurchaseProductFail
	{
		get
		{
			return this.PurchaseProductFailFunc;
		}
		set
		{
			this.PurchaseProductFailFunc = value;
		}
	}

	/// <summary>
	/// Purchase is the only step that has a cancel callback, typed DelDataReceiveCancel, in
	/// addition to complete and fail.
	/// </summary>
	public DelDataReceiveCancel DelPurchaseProductCancel
	{
		get
		{
			return this.PurchaseProductCancelFunc;
		}
		set
		{
			this.PurchaseProductCancelFunc = value;
		}
	}

	public DelDataReceiveComplete DelConsumeProductComplete
	{
		get
		{
			return this.ConsumeProductCompleteFunc;
		}
		set
		{
			this.ConsumeProductCompleteFunc = value;
		}
	}

	public DelDataReceiveFail DelConsumeProductFail
	{
		get
		{
			return this.ConsumeProductFailFunc;
		}
		set
		{
			this.ConsumeProductFailFunc = value;
		}
	}

	public DelDataReceiveComplete DelProductListCompleteFunc
	{
		get
		{
			return this.ProductListCompleteFunc;
		}
		set
		{
			this.ProductListCompleteFunc = value;
		}
	}

	public DelDataReceiveFail DelProductListFailFunc
	{
		get
		{
			return this.ProductListFailFunc;
		}
		set
		{
			this.ProductListFailFunc = value;
		}
	}

	public string m_strOrderID;

	public string m_strProductID;

	public string m_strTransactionReceipt;

	public string m_strOriginalJSon;

	/// <summary>
	/// Starts as an empty string rather than null, so ErrorMsg returns an empty string before any
	/// error is recorded.
	/// </summary>
	public string m_strErrorMsg = string.Empty;

	/// <summary>
	/// The three state fields are private and have no accessors here, so they start and stay at
	/// None unless code inside this class assigns them.
	/// </summary>
	private StoreKitEventListener.E_SupportedState m_eSupported;

	private StoreKitEventListener.E_PurchaseState m_ePurchase;

	private StoreKitEventListener.E_ConsumePurchaseState m_eConsumePurchase;

	private DelDataReceiveComplete CompleteFunc;

	private DelDataReceiveFail FailFunc;

	private DelDataReceiveComplete SupportedCompleteFunc;

	private DelDataReceiveFail SupportedFailFunc;

	private DelDataReceiveComplete PurchaseProductCompleteFunc;

	private DelDataReceiveFail PurchaseProductFailFunc;

	private DelDataReceiveCancel PurchaseProductCancelFunc;

	private DelDataReceiveComplete ConsumeProductCompleteFunc;

	private DelDataReceiveFail ConsumeProductFailFunc;

	private DelDataReceiveComplete ProductListCompleteFunc;

	private DelDataReceiveFail ProductListFailFunc;

	/// <summary>
	/// None is the first member and so the zero value, which is what every unassigned field of
	/// these enum types holds.
	/// </summary>
	public enum E_SupportedState
	{
		None,
		Supported,
		NotSupported
	}

	public enum E_PurchaseState
	{
		None,
		Succeeded,
		Failed
	}

	public enum E_ConsumePurchaseState
	{
		None,
		Succeeded,
		Failed
	}
}
