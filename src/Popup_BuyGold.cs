/*
 * Exchanges premium cash for gold. SetText scans the user's goods for Gold entries with GoodsIndex
 * 1 to 5 and fills slot GoodsIndex-1 with price, gold amount and label text from coin data. A
 * button calls BuyNetwork with its slot. If cash covers the price and gold stays within 999999, a
 * confirm dialog opens, and its OK button sends GetBuyGoodsGold. If cash does not cover the price,
 * the cash shop opens and this popup closes. The callbacks show the result, send analytics, close
 * the popup and end the progress bar.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopUp_BuyGold_param
{
	public string _title;

	public string _contents;

	public PopUp_BuyGold_param()
	{
		this._title = string.Empty;
		this._contents = string.Empty;
	}
}
public class Popup_BuyGold : APopup
{
	[SerializeField]
	private UILabel[] _Btn_Label;

	[SerializeField]
	private UILabel[] _Contents_Label;

	[SerializeField]
	private string stringFormatContents;

	public PopUp_BuyGold_param popup_param;

	public GameObject freeButton;

	/// <summary>
	/// Parallel arrays indexed by slot 0 to 4; a slot with no matching goods keeps zeros.
	/// </summary>
	private int[] goodsBuyIndex = new int[5];

	private int[] goodsPrice = new int[5];

	private int[] goodsAfterGold = new int[5];

	/// <summary>
	/// Set when a button is tapped and read by the success callback to find what was bought.
	/// </summary>
	private int currentGoodsIndex;

	/// <summary>
	/// True while the confirm dialog is open; only its No button clears it, because the Yes path
	/// ends by closing this popup.
	/// </summary>
	private bool isBuying;

	private void Awake()
	{
		if (this.freeButton != null)
		{
			this.freeButton.SetActive(false);
		}
	}

	public void Show(object param)
	{
		this.popup_param = (param as PopUp_BuyGold_param);
		this.SetText();
	}

	public new void Close()
	{
		PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
		// Escape cannot close this popup while the confirm dialog is waiting on top of it.
		if (!this.isBuying && Input.GetKeyDown(KeyCode.Escape))
		{
			this.Close();
		}
	}

	private void SetText()
	{
		GoodsInfo goodsInfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
		IEnumerator goodsEnumeratorList = goodsInfo.GetGoodsEnumeratorList();
		int num = 0;
		while (goodsEnumeratorList.MoveNext())
		{
			GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)goodsEnumeratorList.Current;
			if (goodsUnitInfo.Type == GoodsType.Gold)
			{
				// Only GoodsIndex 1 to 5 is used; for example, GoodsIndex 3 fills slot 2, which
				// button 3 buys, and other indices are ignored.
				for (int i = 1; i < 6; i++)
				{
					if (goodsUnitInfo.GoodsIndex == i)
					{
						num = goodsUnitInfo.GoodsIndex;
						this.goodsBuyIndex[i - 1] = num;
						CoinData coinData = DataManager.GetCoinData(goodsUnitInfo.Account);
						this._Btn_Label[i - 1].text = coinData.Cash.ToString();
						this.goodsPrice[i - 1] = coinData.Cash;
						this.goodsAfterGold[i - 1] = coinData.Coin;
						this._Contents_Label[i - 1].text = string.Format(this.stringFormatContents, coinData.Coin);
					}
				}
			}
		}
	}

	public void OnBtnTapjoy()
	{
		Debug.Log("Tapjoy Button Pressed!");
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
		this.currentGoodsIndex = index;
		int cash = MyApplication.Instance.UserInfoManager.GetUserInfo().Cash;
		int gameMoney = MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney;
		// Example: with price 30, cash 50 leads to the confirm dialog, while cash 20 leads to the
		// cash shop.
		if (cash >= this.goodsPrice[index])
		{
			int num = this.goodsAfterGold[index] + gameMoney;
			// Example: gold 995000 plus 10000 is over the cap, so it returns silently with no
			// dialog and isBuying unchanged.
			if (num > 999999)
			{
				return;
			}
			Popup_OK_Cancel_param popup_OK_Cancel_param = new Popup_OK_Cancel_param();
			popup_OK_Cancel_param._contents = string.Format(DataManager.GetStringMapData(5964).Data, this.goodsPrice[index]).ToString();
			// The lambda captures index, so OK buys the slot that was tapped even if
			// currentGoodsIndex changes in the meantime.
			popup_OK_Cancel_param.Value1_del = delegate
			{
				PopupManager.Instance.StartProgress();
				MyApplication.Instance.SendDMOgameAction("all", "Account_Buy_Gold_Popup_Yes", string.Empty, string.Empty);
				MyApplication.Instance.UserInfoManager.GetBuyGoodsGold(this.goodsBuyIndex[index], new DefaultDelegate(this.BuyGoodsCallBack), new DefaultFailedDelegate(this.BuyGoodsCallBackFailed));
			};
			popup_OK_Cancel_param.Value2_del = delegate
			{
				MyApplication.Instance.SendDMOgameAction("all", "Account_Buy_Gold_Popup_No", string.Empty, string.Empty);
				this.isBuying = false;
			};
			PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK_CANCEL, popup_OK_Cancel_param);
			this.isBuying = true;
			PopupManager.Instance.ShowPopup(popup_Info);
		}
		else
		{
			MyApplication.Instance.SendDMOgameAction("all", "GUI_CrystallCharge", string.Empty, string.Empty);
			PopupManager.Instance.DefaultBuyCash();
			this.Close();
		}
	}

	protected override void OverridedCancelBtn()
	{
		this.Close();
	}

	private void BuyGoodsCallBack()
	{
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		StringMapData stringMapData = DataManager.GetStringMapData(5926);
		popup_OK_param._contents = stringMapData.Data;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(popup_Info);
		PopupManager.Instance.ShowPopupNext();
		MyUICommon.Instance.SetStatusBarCashInfo();
		// The price is negated as a float, so a price of 30 is logged as a crystal spend of -30.
		float num = (float)this.goodsPrice[this.currentGoodsIndex] * -1f;
		int num2 = this.goodsAfterGold[this.currentGoodsIndex];
		TaldaTix.itemInfo item = new TaldaTix.itemInfo(this.goodsBuyIndex[this.currentGoodsIndex].ToString(), num2.ToString());
		MyApplication.Instance.SendDMOinAppCurrencyAction("crystal", num, "Buy_Gold_complete", item, "consumable", 0);
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		int cash = userInfo.Cash;
		TaldaTix.itemInfo item2 = new TaldaTix.itemInfo("gold", num2.ToString());
		MyApplication.Instance.SendDMOCurrencyAction("crystal", num, "gold", item2, "consumable", cash, null);
		this.Close();
		PopupManager.Instance.EndProgress();
	}

	private void BuyGoodsCallBackFailed()
	{
		// Shows the failure message, then the same teardown as success, without analytics or
		// status-bar refresh.
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		StringMapData stringMapData = DataManager.GetStringMapData(5953);
		popup_OK_param._contents = stringMapData.Data;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(popup_Info);
		PopupManager.Instance.ShowPopupNext();
		this.Close();
		PopupManager.Instance.EndProgress();
	}
}
