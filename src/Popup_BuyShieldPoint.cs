/*
 * Exchanges premium cash for shield points. It works like the gold popup, but reads ShieldPoint
 * goods with GoodsIndex 11 to 15 into slots 0 to 4 and caps the energy total at 999. It has no
 * isBuying flag and no Escape handling. SetText fills the price, amount and label per slot from
 * energy data. BuyNetwork either opens a confirm dialog, whose OK sends GetBuyGoodsShield, or
 * opens the cash shop and closes. The callbacks show the result, send analytics, close the popup
 * and end the progress bar.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopUp_BuyShieldPoint_param
{
	public string _title;

	public string _contents;

	public PopUp_BuyShieldPoint_param()
	{
		this._title = string.Empty;
		this._contents = string.Empty;
	}
}
public class Popup_BuyShieldPoint : APopup
{
	[SerializeField]
	private UILabel[] _Btn_Label;

	[SerializeField]
	private UILabel[] _Contents_Label;

	public PopUp_BuyShieldPoint_param popup_param;

	/// <summary>
	/// Parallel per-slot arrays; a slot with no matching goods keeps zeros.
	/// </summary>
	private int[] goodsBuyIndex = new int[5];

	private int[] goodsPrice = new int[5];

	private int[] goodsAfterShieldPoint = new int[5];

	/// <summary>
	/// Remembers the tapped slot for the success callback.
	/// </summary>
	private int currentGoodsIndex;

	private void Awake()
	{
	}

	public void Show(object param)
	{
		this.popup_param = (param as PopUp_BuyShieldPoint_param);
		this.SetText();
	}

	public new void Close()
	{
		PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void SetText()
	{
		GoodsInfo goodsInfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
		IEnumerator goodsEnumeratorList = goodsInfo.GetGoodsEnumeratorList();
		int num = 0;
		while (goodsEnumeratorList.MoveNext())
		{
			GoodsUnitInfo goodsUnitInfo = (GoodsUnitInfo)goodsEnumeratorList.Current;
			if (goodsUnitInfo.Type == GoodsType.ShieldPoint)
			{
				for (int i = 11; i < 16; i++)
				{
					// The slot is GoodsIndex - 11; for example, GoodsIndex 13 fills slot 2, which
					// button 3 buys.
					if (goodsUnitInfo.GoodsIndex == i)
					{
						num = goodsUnitInfo.GoodsIndex;
						this.goodsBuyIndex[i - 11] = num;
						EnergyData energyData = DataManager.GetEnergyData(goodsUnitInfo.Account);
						this._Btn_Label[i - 11].text = energyData.Cash.ToString();
						this.goodsPrice[i - 11] = energyData.Cash;
						this._Contents_Label[i - 11].text = energyData.Energy.ToString();
						this.goodsAfterShieldPoint[i - 11] = energyData.Energy;
					}
				}
			}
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
		this.currentGoodsIndex = index;
		int cash = MyApplication.Instance.UserInfoManager.GetUserInfo().Cash;
		int hasEnergy = MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy;
		if (cash >= this.goodsPrice[index])
		{
			// Example: 990 held plus 20 bought gives 1010, which is over 999, so it returns with
			// no dialog.
			int num = this.goodsAfterShieldPoint[index] + hasEnergy;
			if (num > 999)
			{
				return;
			}
			Popup_OK_Cancel_param popup_OK_Cancel_param = new Popup_OK_Cancel_param();
			popup_OK_Cancel_param._contents = string.Format(DataManager.GetStringMapData(5964).Data, this.goodsPrice[index]).ToString();
			// The captured index fixes which slot OK buys.
			popup_OK_Cancel_param.Value1_del = delegate
			{
				PopupManager.Instance.StartProgress();
				MyApplication.Instance.SendDMOgameAction("all", "Account_Buy_Energy_Popup_Yes", string.Empty, string.Empty);
				MyApplication.Instance.UserInfoManager.GetBuyGoodsShield(this.goodsBuyIndex[index], new DefaultDelegate(this.BuyGoodsCallBack), new DefaultFailedDelegate(this.BuyGoodsCallBackFailed));
			};
			// No only logs an event; this popup stays open.
			popup_OK_Cancel_param.Value2_del = delegate
			{
				MyApplication.Instance.SendDMOgameAction("all", "Account_Buy_Energy_Popup_No", string.Empty, string.Empty);
			};
			PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK_CANCEL, popup_OK_Cancel_param);
			PopupManager.Instance.ShowPopup(popup_Info);
		}
		else
		{
			// Unlike the gold popup, no game action is sent before the cash shop opens.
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
		StringMapData stringMapData = DataManager.GetStringMapData(5925);
		popup_OK_param._contents = stringMapData.Data;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(popup_Info);
		PopupManager.Instance.ShowPopupNext();
		MyUICommon.Instance.SetStatusBarCashInfo();
		// Both the cash and shield displays change after a purchase, so both are refreshed.
		MyUICommon.Instance.SetStatusBarShieldPoint();
		// The negated price is logged as the crystal spend; for example, 30 becomes -30.
		float num = (float)this.goodsPrice[this.currentGoodsIndex] * -1f;
		int num2 = this.goodsAfterShieldPoint[this.currentGoodsIndex];
		TaldaTix.itemInfo item = new TaldaTix.itemInfo(this.goodsBuyIndex[this.currentGoodsIndex].ToString(), num2.ToString());
		MyApplication.Instance.SendDMOinAppCurrencyAction("crystal", num, "Buy_Energy_complete", item, "consumable", 0);
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		int cash = userInfo.Cash;
		TaldaTix.itemInfo item2 = new TaldaTix.itemInfo("energy", num2.ToString());
		MyApplication.Instance.SendDMOCurrencyAction("crystal", num, "energy", item2, "consumable", cash, null);
		this.Close();
		PopupManager.Instance.EndProgress();
	}

	private void BuyGoodsCallBackFailed()
	{
		// Shows the failure message, then the same teardown as success.
		Popup_OK_param popup_OK_param = new Popup_OK_param();
		StringMapData stringMapData = DataManager.GetStringMapData(5954);
		popup_OK_param._contents = stringMapData.Data;
		popup_OK_param.UpdateTransform_param = 0;
		PopupInfo popup_Info = new PopupInfo(POPUPTYPE.OK, popup_OK_param);
		PopupManager.Instance.Add(popup_Info);
		PopupManager.Instance.ShowPopupNext();
		this.Close();
		PopupManager.Instance.EndProgress();
	}
}
