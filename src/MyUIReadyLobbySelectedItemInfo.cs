/*
 * Shows the detail panel for the selected power-up item and gates its purchase. SetInfo records
 * the item type and sends a tap analytics action for the known types. It then sets the icon, finds
 * the store goods entry whose name equals the item type's name, caches that entry's index, coin
 * price and account, and fills the labels. OnBtnBuy later checks the user's owned amount and gold
 * against the cached price, and passes this panel to the message target only when neither check
 * stops it.
 */
using UnityEngine;
using System.Collections;

public class MyUIReadyLobbySelectedItemInfo : MyUIReadyLobbySelectedInfo
{
	[SerializeField]
	private UISprite 	_iconSprite;

	[SerializeField]
	private UILabel		_titleLabel;
		
	[SerializeField]
	private UILabel		_contentsLabel;
	
	[SerializeField]
	private UILabel		_priceLabel;
	
	[SerializeField]
	private string		_titleTextFormat;
	
	[SerializeField]
	private string		_priceTextFormat;
	
	/// <summary>
	/// Set from the matched goods entry in SetInfo and exposed through the upper-case properties.
	/// </summary>
	private int goodsIndex = 0;
	private int priceCoin = 0;
	private int itemAccount = 0;
	
    [SerializeField]
    private GameObject buyBtn;
    
	private ItemType	_itemType;
	public ItemType ItemType
	{
		get { return _itemType; }
		set { _itemType = value; }
	}
	
	public int GOODSINDEX
	{
		get { return goodsIndex; }
		set 
		{ 
			goodsIndex = value; 
		}
	}
	
	public int PRICECOIN
	{
		get { return priceCoin; }
		set 
		{ 
			priceCoin = value; 
		}
	}
	
	public int INTEMACCOUNT
	{
		get { return itemAccount; }
		set 
		{ 
			itemAccount = value; 
		}
	}
	
	private bool BuyableHeroSpirit = true;
	
	
    /// <summary>
    /// Toggles the collider and all four NGUI button components together, so the button neither
    /// takes clicks nor shows press feedback while disabled.
    /// </summary>
    public void BuyButtonEnable()
    {
        buyBtn.collider.enabled = true;
        buyBtn.GetComponent<UIButtonOffset>().enabled = true;
        buyBtn.GetComponent<UIButtonScale>().enabled = true;
        buyBtn.GetComponent<UIButton>().enabled = true;
        buyBtn.GetComponent<UIButtonMessage>().enabled = true;
    }
    
    public void BuyButtonDisable()
    {
    	
        buyBtn.collider.enabled = false;
        buyBtn.GetComponent<UIButtonOffset>().enabled = false;
        buyBtn.GetComponent<UIButtonScale>().enabled = false;
        buyBtn.GetComponent<UIButton>().enabled = false;
        buyBtn.GetComponent<UIButtonMessage>().enabled = false;
    }
	
    public void SetInfo(ItemType itemType)
    {
		BuyableHeroSpirit = true;
		this.ItemType = itemType;

		if (itemType == ItemType.WaspWing)
		{
			MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_WaspWing", string.Empty, string.Empty);
		}		
        else if (itemType == ItemType.CaptainShield)
        {
            MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_CaptainShield", string.Empty, string.Empty);		
		}
        else if (itemType == ItemType.BlessMarvel)
        {
            MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_MarvelBless", string.Empty, string.Empty);		
		}
        else if (itemType == ItemType.MjolnirProtection)
        {
            MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_MjolnirProtect", string.Empty, string.Empty);		
		}
		else if (itemType == ItemType.HeroSpirit) 
		{
            MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_HeroSpirit", string.Empty, string.Empty);
		}
        
		
		_iconSprite.spriteName = itemType.ToString();
		
        ItemData itemData = DataManager.GetItemData(itemType);
        // Reset to zero so an item without a goods entry gets a price of zero, which OnBtnBuy
        // treats as needing no gold check.
        PRICECOIN = 0;
        GoodsUnitInfo unitInfo = FindGoodsUnitByName(itemType.ToString());
        if (unitInfo != null) {
        	GOODSINDEX = unitInfo.GoodsIndex;
            PRICECOIN = unitInfo.PriceCoin;
			INTEMACCOUNT = unitInfo.Account;
		}
        
        ShowItemInformation(itemData, unitInfo);
    }
    

    
    
    /// <summary>
    /// Scans every goods entry without stopping, so when several share the name the last one wins;
    /// returns null if none match.
    /// </summary>
    private GoodsUnitInfo FindGoodsUnitByName(string name) 
    {
		GoodsInfo goodsInfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
		System.Collections.IEnumerator enumerator = goodsInfo.GetGoodsEnumeratorList();
		GoodsUnitInfo rtn = null;
			
		while(enumerator.MoveNext())
		{
            GoodsUnitInfo unit = (GoodsUnitInfo)enumerator.Current;
			if (unit.GoodsName.Equals(name))
            {
                rtn = unit;            
                Debug.Log(string.Format("Found goods unit '{0}' for '{1}'.", unit.GoodsIndex, name));
            }
		}
		return rtn;
    }
    
    
    /// <summary>
    /// The price shown is the store coin price when a goods entry exists, otherwise the item data
    /// price; the tooltip is a format string that receives the item parameter as {0}.
    /// </summary>
    private void ShowItemInformation(ItemData data, GoodsUnitInfo unitInfo) 
    {
        string titleName = data.GetName();
		string param = data.Parameter.ToString();
		string price = data.Price.ToString();
        if (unitInfo != null)
        {
            price = unitInfo.PriceCoin.ToString();
		}
		_titleLabel.text = string.Format(_titleTextFormat, titleName);
		_contentsLabel.text = string.Format(data.GetTooltip(), param);
		_priceLabel.text = string.Format(_priceTextFormat, price);
	}
    private int SetStorePrice(ItemType itemType)
    {
        GoodsInfo goodsInfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        System.Collections.IEnumerator enumerator = goodsInfo.GetGoodsEnumeratorList();
        int price = 0;
        while (enumerator.MoveNext())
        {
            GoodsUnitInfo unit = (GoodsUnitInfo)enumerator.Current;
            if (unit.Type == GoodsType.ItemPowerUpKit && unit.ItemIndex == (int)itemType)
            {
                price = unit.PriceCoin;
                break;
            }
        }
        return price;
      
    }

    
    /// <summary>
    /// Walks the user's owned items to find the entry for the selected type; the two checks below
    /// run only for that entry, so an item the user has never owned goes straight to the purchase
    /// message.
    /// </summary>
    private void OnBtnBuy(GameObject btnObj)
    {       
        ItemListInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().ItemListInfo;
        System.Collections.IEnumerator itemInfoDicEnumerator = userInfo.GetItemInfoDicEnumerator();
        while (itemInfoDicEnumerator.MoveNext())
        {
            System.Collections.Generic.KeyValuePair<ItemType, ItemInfo> itemInfo = (System.Collections.Generic.KeyValuePair<ItemType, ItemInfo>)itemInfoDicEnumerator.Current;
            ItemInfo itemValue = itemInfo.Value;
            if (itemValue.ItemType == this.ItemType)
            {
                Debug.Log("unit.Amount : " + itemValue.Amount);
                // An owned amount of 99 or more stops the purchase and queues an OK popup with a
                // string-table message instead.
                if (itemValue.Amount >= 99)
                {
                    Popup_OK_param popUpOK = new Popup_OK_param();
                    StringMapData stringOK = DataManager.GetStringMapData(5946);
                    popUpOK._contents = stringOK.Data.ToString();
                    popUpOK.Value1_del = null;
					popUpOK.UpdateTransform_param = 0;
                    PopupInfo infoOK = new PopupInfo(POPUPTYPE.OK, popUpOK);
                    PopupManager.Instance.Add(infoOK);
                    PopupManager.Instance.ShowPopupNext();
                    return;
                }

                int userMoney = MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney;
                // A cached price of zero skips this check. For example, with a price of 300 and
                // 250 gold the gold purchase popup opens and nothing is bought, while with 300
                // gold the purchase message is sent.
                if (PRICECOIN != 0 && userMoney < PRICECOIN)
                {
                    MyApplication.Instance.SendDMOgameAction("all", "GUI_GoldCharge", string.Empty, string.Empty);
                    PopupManager.Instance.DefaultBuyGoldPopUp();
             
                    return;
                }
            }
        }
		
		// Reached only when no check returned early; the receiver gets this panel together with
		// its cached goods index, price and account.
		MessageTarget.SendMessage("OnBtnBuySelectedItem", this);
	}
    
}
