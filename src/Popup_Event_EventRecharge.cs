/*
 * Runs a one-product cash recharge popup as a chain of asynchronous requests to UserInfoManager.
 * OnBtn1 loads recharge unit 0 into unitInfo, starts the progress indicator and checks the
 * recharge. Each success callback starts the next request, from the product lookup to the
 * end-of-purchase call, and each step has its own failure handler. Every failure handler
 * re-enables the buy button, queues an OK popup with a stored message, closes this popup and ends
 * progress, while cancel only re-enables the button and ends progress.
 */
using UnityEngine;


public class Popup_Event_EventRecharge : MyUIRoot {

	public Popup_Event_EventRecharge_param popup_param	= null;
	   
	[SerializeField] private GameObject m_Buy_btn_1;

	/// <summary>
	/// Set in OnBtn1 and read when the payment is reported, so the completion event carries the tag
	/// of the button that started the purchase.
	/// </summary>
	private string m_DmoLog_Tag_purchaseComplete	= string.Empty;

	/// <summary>
	/// Filled by OnBtn1; the later callbacks read its product code, balance and amount, so they
	/// depend on OnBtn1 having run first.
	/// </summary>
	public EventRechargeItemInfo unitInfo;

	void Awake() {
	}


	public void Show(object param) {

		popup_param	= param as Popup_Event_EventRecharge_param;

		// On a failed cast the popup stays open with its UI untouched.
		if (popup_param == null){
			LogManager.LogError("Popup_Event_EventRecharge_param Casting Error");
			return;
		}

		SetUI();
	}


	void CancelBtn() {
		ShowNextPopup();
		Close();
	}

	/// <summary>
	/// Advances whichever of the in-game and general popup managers exists, so the popup can close
	/// from either context; both advance when both exist.
	/// </summary>
	private void ShowNextPopup() {
		if (null != MyUIInGamePopupManager.Instance) {
			MyUIInGamePopupManager.Instance.ShowPopupNext();
			MyUIInGamePopupManager.Instance.PopUpDestroyCount();
		}

		if (null != PopupManager.Instance) {
			PopupManager.Instance.ShowPopupNext();
			PopupManager.Instance.PopUpDestroyCount();
		}
	} 

	public void Close() {
		GameObject.Destroy(gameObject);
	}


	void SetUI() {
		if (popup_param != null){

		}
	}

	void OnBtn1()
    {
		Debug.Log("[EventRecharge] OnBtn1 \n");
        unitInfo = MyApplication.Instance.UserInfoManager.GetEventRecharge().GetRechargeUnitInfo(0);

        // With no unit, nothing is sent and no progress indicator is started, so there is nothing
        // to end.
        if (unitInfo == null)
            return;

		Debug.Log("[EventRecharge] unitInfo \n");
        MyApplication.Instance.SendDMOgameAction("result", "event_Purchase1", string.Empty, string.Empty);
        m_DmoLog_Tag_purchaseComplete = "event_Purchase1_complete";
        // Each failure handler, the cancel handler and BuyGoodsCallBack end this progress
        // indicator.
        PopupManager.Instance.StartProgress();

        MyApplication.Instance.UserInfoManager
            .GetCheckRechargeCashInfo(unitInfo.ProductId, new RechargeCashDelegate(TryPGNetBuyCash), new RechargeCashFailedDelegate(BuyGoodsCallBackFailed1));
	}

	 private void SetBuyButtonEnable(bool bEnable) {
        m_Buy_btn_1.SetActive(bEnable);
    }

	private void TryPGNetBuyCash()
    {
		Debug.Log("[EventRecharge] TryPGNetBuyCash \n");
        // Looks the product up by its PG product code; this is the only step in the chain with a
        // cancel path.
        MyApplication.Instance.UserInfoManager.GetPurchaseProductInfo(unitInfo.PGProductCode, new RechargeCashDelegate(GetPGPurchaseProduct), 
            new RechargeCashFailedDelegate(BuyGoodsCallBackFailed2), new RechargeCashCanceledDelegate(BuyGoodsCallBackCanceled));
    }

	private void GetPGPurchaseProduct()
    {
		Debug.Log("[EventRecharge] GetPGPurchaseProduct \n");
        AndroidMng.Instance().LogToGUI("GetPGPurchaseProduct : success", name);

        MyApplication.Instance.UserInfoManager
            .GetEndPurchaseComplete(unitInfo.PGProductCode, new RechargeCashDelegate(GetSuccessBuyCash), new RechargeCashFailedDelegate(BuyGoodsCallBackFailed3));
	}

	private void GetSuccessBuyCash()
    {
		Debug.Log("[EventRecharge] GetSuccessBuyCash \n");
    }

	private void BuyGoodsCallBack()
    {
		Debug.Log("[EventRecharge] BuyGoodsCallBack \n");
        SetBuyButtonEnable(true);
        AndroidMng.Instance().LogToGUI("BuyGoodsCallBack : success", name);
        MyUICommon.Instance.SetStatusBarCashInfo();

        Popup_OK_param okParam = new Popup_OK_param();
        okParam._contents = DataManager.GetStringMapData(5965).Data;
        okParam.UpdateTransform_param = 0;
        PopupInfo info = new PopupInfo(POPUPTYPE.OK, okParam);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();

        string country = AndroidMng.Instance().CountryCode;
        string currency = CurrencyMapping.CurrencyForCountry(country);
        // The item is reported with the product code and the game balance as text; the amount is
        // negated, so a RechargeAmount of 100 is sent as -100.
        TaldaTix.itemInfo item = new TaldaTix.itemInfo(unitInfo.PGProductCode, unitInfo.GameBalance.ToString());
        MyApplication.Instance.SendDMOpaymentAction(currency, country, unitInfo.RechargeAmount*-1, item, m_DmoLog_Tag_purchaseComplete, "durable");


        // Destroy takes effect at the end of the frame, so EndProgress and UpdateHero still run
        // after Close.
        Close();
        PopupManager.Instance.EndProgress();
        UpdateHero();
    }

	private void UpdateHero()
    {
		Debug.Log("[EventRecharge] UpdateHero \n");
		// Once the hero list is refreshed, the hero store, the lobby hero list and the status bar
		// cash are redrawn from it.
		MyApplication.Instance.UserInfoManager.GetRefreshHeroList(() => {
			MyUIHeroStore.Instance.RefreshHeroListFromInviteFriends();
			MyUIMainLobby.Instance.UpdateLobbyHeroListInfoFromHeroStore();
			MyUICommon.Instance.SetStatusBarCashInfo();
		});
    }

	/// <summary>
	/// Handles failure of the recharge check; like the other failure handlers, it shows the same
	/// stored message before closing.
	/// </summary>
	private void BuyGoodsCallBackFailed1() {
		Debug.Log("[EventRecharge] BuyGoodsCallBackFailed1 \n");
        SetBuyButtonEnable(true);
        Popup_OK_param okParam = new Popup_OK_param();

        StringMapData data = DataManager.GetStringMapData(5950);
        okParam._contents = data.Data;
        okParam.UpdateTransform_param = 0;
        PopupInfo info = new PopupInfo(POPUPTYPE.OK, okParam);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
        Close();
        PopupManager.Instance.EndProgress();
	}

	private void BuyGoodsCallBackFailed2()
    {
		Debug.Log("[EventRecharge] BuyGoodsCallBackFailed2 \n");
        SetBuyButtonEnable(true);
        Popup_OK_param okParam = new Popup_OK_param();

        StringMapData data = DataManager.GetStringMapData(5950);
        okParam._contents = data.Data;
        okParam.UpdateTransform_param = 0;
        PopupInfo info = new PopupInfo(POPUPTYPE.OK, okParam);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
        Close();
        PopupManager.Instance.EndProgress();
    }

	/// <summary>
	/// Cancel leaves this popup open and shows no message; only the button and the progress
	/// indicator are restored.
	/// </summary>
	private void BuyGoodsCallBackCanceled()
    {
		Debug.Log("[EventRecharge] Cash : BuyGoodsCallBackCanceled \n");
        SetBuyButtonEnable(true);
        PopupManager.Instance.EndProgress();
    }
	private void BuyGoodsCallBackFailed3() {
		Debug.Log("[EventRecharge] BuyGoodsCallBackFailed3 \n");
        SetBuyButtonEnable(true);
        Popup_OK_param okParam = new Popup_OK_param();

        StringMapData data = DataManager.GetStringMapData(5950);
        okParam._contents = data.Data;
        okParam.UpdateTransform_param = 0;
        PopupInfo info = new PopupInfo(POPUPTYPE.OK, okParam);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
        Close();
        PopupManager.Instance.EndProgress();
    }
	private void BuyGoodsCallBackFailed4() {
		Debug.Log("[EventRecharge] BuyGoodsCallBackFailed4 \n");
        SetBuyButtonEnable(true);
        Popup_OK_param okParam = new Popup_OK_param();

        StringMapData data = DataManager.GetStringMapData(5950);
        okParam._contents = data.Data;
        okParam.UpdateTransform_param = 0;
        PopupInfo info = new PopupInfo(POPUPTYPE.OK, okParam);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
        Close();
        PopupManager.Instance.EndProgress();
    }
}
