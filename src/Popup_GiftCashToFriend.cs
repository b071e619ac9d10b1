/*
 * Shows five purchase slots filled from the user's recharge info and sends each of the five
 * buttons to BuyNetwork with its slot index. Show stores the parameter and calls SetText, which
 * walks every recharge unit and maps product ids 60001 to 60005 onto slots 0 to 4, writing cash
 * and price labels from the matching cash data. BuyGoodsCallBack refreshes the status-bar cash,
 * queues an OK popup and closes this one. BuyGoodsCallBackFailed queues a failure OK popup and
 * leaves this one open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopUp_GiftCashToFriend_param
{
    public string _title;
    public string _contents;

    public PopUp_GiftCashToFriend_param()
    {
        this._title = string.Empty;
        this._contents = string.Empty;
    }
}

public class Popup_GiftCashToFriend : APopup
{
    [SerializeField]
    private UILabel[] _Btn_Label;
    [SerializeField]
    private UILabel[] _Contents_Label;

    public PopUp_GiftCashToFriend_param popup_param;

    /// <summary>
    /// Slot k (0–4) receives the product id 60001+k from SetText; a slot with no matching unit
    /// keeps 0.
    /// </summary>
    int[] goodsBuyIndex = new int[5]; //실제 아이템 인덱스 값

    private void Awake()
    {
    }

    public void Show(object param)
    {
        // SetText does not read popup_param, so the labels are filled even when the cast yields
        // null.
        popup_param = param as PopUp_GiftCashToFriend_param;

        SetText();
    }

    public void Close()
    {
        // Order: show the next queued popup, decrement the manager's count, then destroy this
        // object.
        PopupManager.Instance.ShowPopupNext();
        PopupManager.Instance.PopUpDestroyCount();

        Destroy(this.gameObject);
    }

    private void Update()
    {
        // GetKeyDown is true only on the frame the key is pressed, so holding it closes one
        // popup and not the ones shown after it.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Close();
        }
    }

    void SetText()
    {
        RechargeInfo rechargeInfo = MyApplication.Instance.UserInfoManager.GetRechargeInfo();

        IEnumerator itor = rechargeInfo.GetUnitInfosEnumerator();

        int value = 0;


        while (itor.MoveNext())
        {
            RechargeUnitInfo info = (RechargeUnitInfo)(itor.Current);

            // Trace: a unit with ProductId 60003 matches only at i = 60003, giving slot 2. Id
            // 60006 is turned away by the second check, so only indexes 0–4 are used. Both label
            // arrays must therefore hold at least five entries. A repeated product id overwrites
            // its slot.
            for (int i = 60001; i < 60007; i++)
            {
                if (info.ProductId == i && info.ProductId < 60006)
                {
                    value = info.ProductId;
                    Debug.Log(value);

                    goodsBuyIndex[i - 60001] = value;
                    Debug.Log(info.GameBalance);

                    // Cash data is looked up by the unit's GameBalance; the button label shows its
                    // Cash and the contents label its Price.
                    CashData cashData = DataManager.GetCashData(info.GameBalance);

                    Debug.Log(i - 60001);
                    _Btn_Label[i - 60001].text = cashData.Cash.ToString();
                    _Contents_Label[i - 60001].text = cashData.Price.ToString();
                }
            }
        }
    }

    #region Btn

    /// <summary>
    /// Buttons 1–5 pass slot 0–4, the same index SetText used for labels and goodsBuyIndex.
    /// </summary>
    protected override void OverridedOnBtn1()
    {

        BuyNetwork(0);
    }

    protected override void OverridedOnBtn2()
    {
        BuyNetwork(1);
    }

    protected override void OverridedOnBtn3()
    {
        BuyNetwork(2);
    }

    protected override void OverridedOnBtn4()
    {
        BuyNetwork(3);
    }

    protected override void OverridedOnBtn5()
    {
        BuyNetwork(4);
    }

    void BuyNetwork(int index)
    {
    }

    #endregion

    protected override void OverridedCancelBtn()
    {
        Close();
    }

    /// <summary>
    /// Cash is refreshed before the result popup is queued. Close then calls ShowPopupNext a second
    /// time after the one below.
    /// </summary>
    void BuyGoodsCallBack()
    {
        //Cash 갱신
        MyUICommon.Instance.SetStatusBarCashInfo();

        // 구입완료
        Popup_OK_param param = new Popup_OK_param();
        param._title = "Success";
        param._contents = "aaaa";
        param.UpdateTransform_param = 0;

        PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);

        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();
        Close();
    }

    /// <summary>
    /// Unlike the success path this does not call Close, so the purchase popup stays up under the
    /// failure message.
    /// </summary>
    void BuyGoodsCallBackFailed()
    {
        Debug.Log("Failed");

        Popup_OK_param param = new Popup_OK_param();
        param._title = "Failed";
        param._contents = "aaaa";
        param.UpdateTransform_param = 0;

        PopupInfo info = new PopupInfo(POPUPTYPE.OK, param);
        PopupManager.Instance.Add(info);
        PopupManager.Instance.ShowPopupNext();

    }
}
