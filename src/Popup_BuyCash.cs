/*
 * Sells premium cash through in-app purchase packages. SetText copies the packages from
 * AbstractPurchaseController into a local list and fills one price label and one balance label per
 * package, in list order. Buttons 1 to 5 call BuyNetwork with indices 0 to 4. BuyNetwork checks
 * the index and a 999999 balance cap, then disables the buttons, starts the progress bar and hands
 * the purchase to the controller. Both purchase callbacks re-enable the buttons, queue an OK
 * dialog, close this popup and end the progress bar. Only the success callback also refreshes the
 * status bar and sends payment and currency analytics.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.InApp;
using UnityEngine;

/// <summary>
/// Show stores this object, but nothing in this popup reads its title or contents.
/// </summary>
public class PopUp_BuyCash_param
{
	public string _title;

	public string _contents;

	public PopUp_BuyCash_param()
	{
		this._title = string.Empty;
		this._contents = string.Empty;
	}
}
public class Popup_BuyCash : APopup
{
	[SerializeField]
	private UILabel[] _Btn_Label;

	[SerializeField]
	private BoxCollider[] _Btn_Buy;

	[SerializeField]
	private UILabel[] _Contents_Label;

	[SerializeField]
	private string textFormat1;

	[SerializeField]
	private string textFormat2;

	public PopUp_BuyCash_param popup_param;

	public GameObject freeButton;

    /// <summary>
    /// Holds the packages in the same order as the labels, so button i buys the package shown in
    /// slot i.
    /// </summary>
    private List<PurchasePackage> packages = new List<PurchasePackage>();

	private void Awake()
	{
		if (this.freeButton != null)
		{
			this.freeButton.SetActive(false);
		}
	}

	public void Show(object param)
	{
		this.popup_param = (param as PopUp_BuyCash_param);
		this.SetText();
		this.SetBuyButtonEnable(true);
	}

	public void SetBuyButtonEnable(bool enable)
	{
		for (int i = 0; i < this._Btn_Buy.Length; i++)
		{
			this._Btn_Buy[i].enabled = enable;
		}
	}

	public void OnBtnTapjoy()
	{
		Debug.Log("Tapjoy Button Pressed!");
	}

	/// <summary>
	/// The popup queue and destroy count are advanced before teardown; if a RootPopUpAnim is
	/// attached, it closes the popup instead of an immediate Destroy.
	/// </summary>
	public new void Close()
	{
		PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		RootPopUpAnim component = base.GetComponent<RootPopUpAnim>();
		if (null != component)
		{
			component.Close();
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// GetKeyDown is true only on the frame the key is pressed, so Close runs once per press.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.Close();
		}
	}

	private void SetText()
	{
		// Unity's overloaded == is true for a destroyed component, so nothing is filled in after
		// destruction.
		if (null == this)
		{
			return;
		}
		this.packages.Clear();
        int pkgIndex = 0;
        // The label arrays must have at least as many entries as the controller has packages.
        foreach (PurchasePackage package in AbstractPurchaseController.Instance.Packages)
        {
            this.packages.Add(package);
			this._Btn_Label[pkgIndex].text = package.Price;
			this._Contents_Label[pkgIndex].text = package.GameBalance.ToString();
			pkgIndex++;
		}
	}

	protected override void OverridedOnBtn1()
	{
		this.BuyNetwork(0);
	}

	protected override void OverridedOnBtn2()
	{
		this.BuyNetwork(1);
	}

	protected override void OverridedOnBtn3()
	{
		this.BuyNetwork(2);
	}

	protected override void OverridedOnBtn4()
	{
		this.BuyNetwork(3);
	}

	protected override void OverridedOnBtn5()
	{
		this.BuyNetwork(4);
	}

	private void BuyNetwork(int index)
	{
        // Buttons whose slot has no package end here; for example, with 3 packages, button 5 gives
        // index 4, which is at least 3, so it only logs.
        if (index >= this.packages.Count)
        {
            Debug.LogWarning(string.Format("[BuyCash] Index {0} out of range (N={1}).", index, this.packages.Count));
            return;
        }
        PurchasePackage package = this.packages[index];
        int cash = MyApplication.Instance.UserInfoManager.GetUserInfo().Cash;
        int amount = package.GameBalance + cash;
        // Example: cash 995000 plus a 10000 package gives 1005000, which is over the cap, so it
        // returns with only a log, and the buttons stay enabled.
        if (amount > 999999)
        {
            Debug.Log(string.Format("[BuyCash] Skipping overabundant purchase. {0} + {1} > 999999.", cash, package.GameBalance));
            return;
        }
        // The buttons stay disabled until a purchase callback runs, so a second tap cannot start
        // another purchase while one is pending.
        SetBuyButtonEnable(false);
        PopupManager.Instance.StartProgress();
        AbstractPurchaseController.Instance.PurchasePackage(
            package,
            new PurchaseDelegate(BuyGoodsCallBack),
            new PurchaseDelegate(BuyGoodsCallBackFailed)
        );
	}

	protected override void OverridedCancelBtn()
	{
		this.SetBuyButtonEnable(true);
		this.Close();
	}

	private void BuyGoodsCallBack(PurchasePackage package)
	{
		this.SetBuyButtonEnable(true);
		AndroidMng.Instance().LogToGUI("BuyGoodsCallBack : success", base.name);
		MyUICommon.Instance.SetStatusBarCashInfo();
		AndroidMng.Instance().LogToGUI("SendPaymentInfo", base.name);
		// These fixed values go only to SendPaymentInfo; the DMO event below uses the device
		// country and the currency mapped from it.
		string countryCode = "google";
		string currencyCode = "KRW";
		float price = package.RechargeAmount;
		AndroidMng.Instance().SendPaymentInfo(countryCode, price, currencyCode);

		Popup_OK_param popup_OK_param = new Popup_OK_param();
		StringMapData stringMapData = DataManager.GetStringMapData(5912);
		popup_OK_param._contents = stringMapData.Data;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(popup_Info);
		PopupManager.Instance.ShowPopupNext();
		string country = AndroidMng.Instance().CountryCode;
		string currency = CurrencyMapping.CurrencyForCountry(country);
		TaldaTix.itemInfo item = new TaldaTix.itemInfo(package.ProductCode, package.GameBalance.ToString());
		// The recharge amount is negated, so the spend is recorded as a negative value.
		MyApplication.Instance.SendDMOpaymentAction(currency, country, package.RechargeAmount * -1f, item, "Buy_Crystal_complete", "consumable");
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		int currencyAmountBefore = userInfo.Cash;
		float gameBalance = package.GameBalance;
		TaldaTix.itemInfo crystalItem = new TaldaTix.itemInfo("crystal", gameBalance.ToString());
		MyApplication.Instance.SendDMOCurrencyAction("crystal", gameBalance, "currency", crystalItem, "consumable", currencyAmountBefore, null);
		// Close queues the next dialog before the progress bar ends, so the success dialog added
		// above is shown.
		this.Close();
		PopupManager.Instance.EndProgress();
	}

	private void BuyGoodsCallBackFailed(PurchasePackage package)
	{
		// Same teardown as success, but with a failure message and no analytics or status-bar
		// refresh.
		Debug.Log("Cash : BuyGoodsCallBackFailed");
		this.SetBuyButtonEnable(true);
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		StringMapData stringMapData = DataManager.GetStringMapData(5950);
		popup_OK_param._contents = stringMapData.Data;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(popup_Info);
		PopupManager.Instance.ShowPopupNext();
		this.Close();
		PopupManager.Instance.EndProgress();
	}
}
