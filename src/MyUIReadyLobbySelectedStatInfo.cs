/*
 * Shows the detail panel for one upgradeable character stat and routes its upgrade purchase.
 * SetInfo reads the user's current level for the stat and decides whether a next level exists
 * below the inspector-set limit. It then enables the buy button or shows the max label, and fills
 * the title, description, price, current-to-next value and level labels from the stat tables.
 * Finally it caches the goods index, coin price and account of the store entry for the next level;
 * OnBtnUpgrade checks that price against the user's gold before passing the panel to the message
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using CharacterStatGoodsItmeType = CharacterStatType;

public class MyUIReadyLobbySelectedStatInfo : MyUIReadyLobbySelectedInfo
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
	private UISprite    _iconGoldSprite;
	
	[SerializeField]
	private string		_titleTextFormat;
	
	[SerializeField]
	private string		_priceTextFormat;
	
	[SerializeField]
	private UILabel 	_valueLabel;
	
	[SerializeField]
	private UILabel		_levelLabel;
	
	[SerializeField]
	private UILabel     _MaxLabel;
	
	[SerializeField]
	private string		_levelTextFormat;
	
    [SerializeField]
    private GameObject buyBtn;
    
	/// <summary>
	/// Levels below this value have a next level to buy; at or above it the panel shows the max
	/// state.
	/// </summary>
	[SerializeField]
	private int LimiteLevel;
	
	private int goodsIndex = 0;
	private int priceCoin = 0;
	private int itemAccount = 0;
	
	/// <summary>
	/// level is the user's current level; hasNextLevel is the level whose data and price are shown,
	/// which is level plus one below LimiteLevel and level itself at or above it.
	/// </summary>
	private int level;
	private int hasNextLevel;
		
	

	private CharacterStatType _characterStatType;
	
	/// <summary>
	/// Reused across SetInfo calls and cleared before each use to build the value text.
	/// </summary>
	private StringBuilder sb = new StringBuilder();
	
	public CharacterStatType CharacterStatType
	{
		get { return _characterStatType; }
		set { _characterStatType = value; }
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
	
    public void BuyButtonEnable()
    {
		Debug.Log("BuyButtonEnable");
        buyBtn.collider.enabled = true;
        buyBtn.GetComponent<UIButtonOffset>().enabled = true;
        buyBtn.GetComponent<UIButtonScale>().enabled = true;
        buyBtn.GetComponent<UIButton>().enabled = true;
        buyBtn.GetComponent<UIButtonMessage>().enabled = true;
    }
    
    public void BuyButtonDisable()
    {
		Debug.Log("BuyButtonDisable");
        buyBtn.collider.enabled = false;
        buyBtn.GetComponent<UIButtonOffset>().enabled = false;
        buyBtn.GetComponent<UIButtonScale>().enabled = false;
        buyBtn.GetComponent<UIButton>().enabled = false;
        buyBtn.GetComponent<UIButtonMessage>().enabled = false;
    }

	/// <summary>
	/// A cached price of zero skips the gold check; otherwise gold below the price opens the gold
	/// purchase popup and stops here.
	/// </summary>
	private void OnBtnUpgrade(GameObject btnObj)
	{       
        int money = MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney;
        if (PRICECOIN != 0 && money < PRICECOIN)
        {
            MyApplication.Instance.SendDMOgameAction("all", "GUI_GoldCharge", string.Empty, string.Empty);
            PopupManager.Instance.DefaultBuyGoldPopUp();
     
            return;
        }
		
		MessageTarget.SendMessage("OnBtnBuySelectedStat", this);
	}

	/// <summary>
	/// Returns the coin price of the first goods entry whose type value equals the stat's enum
	/// value and whose item index equals the given level, or zero when none matches.
	/// </summary>
	private int SetStorePrice(int level,CharacterStatGoodsItmeType _type)
	{
		GoodsInfo goodsInfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
		System.Collections.IEnumerator enumerator = goodsInfo.GetGoodsEnumeratorList();
		int price = 0;
		
		while (enumerator.MoveNext())
		{
			GoodsUnitInfo unit = (GoodsUnitInfo)enumerator.Current;
			if ((int)unit.Type == (int)_type && 
                unit.ItemIndex == level)
			{
				price = unit.PriceCoin;
				break;
			}
		}
		
		return price;
	}
	
	public void SetInfo(CharacterStatType characterStatType)
	{	
		this.CharacterStatType = characterStatType;
        level = 0;
        _MaxLabel.enabled = false;
		
		if (characterStatType == CharacterStatType.Gain_crystal)
		{
            // The tap action is sent only while BuyActionFlag is not set.
            if(!MyUIReadyLobby.Instance.BuyActionFlag) MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_CoinLevelup", string.Empty, string.Empty);
            level = MyApplication.Instance.UserInfoManager.GetUserInfo().OreRateLevel;				
		}
		else if (characterStatType == CharacterStatType.Keep_item)
		{              
            if(!MyUIReadyLobby.Instance.BuyActionFlag) MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_ItemLevelup", string.Empty, string.Empty);
			level = MyApplication.Instance.UserInfoManager.GetUserInfo().ItemTimeLevel;				
		}
		else if (characterStatType == CharacterStatType.Keep_activity)
		{               
            if(!MyUIReadyLobby.Instance.BuyActionFlag) MyApplication.Instance.SendDMOgameAction("ready", "GUI_Tap_Ready_HeroLevelup", string.Empty, string.Empty);
			level = MyApplication.Instance.UserInfoManager.GetUserInfo().PlayTimeLevel;				
		}   

        // Cleared on every call, so a set flag silences the tap action for a single SetInfo only.
        MyUIReadyLobby.Instance.BuyActionFlag = false;
        
		hasNextLevel = 0;
		BuyButtonDisable();
		Debug.Log(string.Format("Current stat level for '{0}': {1}", characterStatType, level));
		
		// With LimiteLevel 10, level 4 gives hasNextLevel 5 and an active buy button; level 10
		// gives hasNextLevel 10, a disabled button and the max label in place of the price.
		if(level < LimiteLevel)
		{        
			hasNextLevel = level + 1;
			BuyButtonEnable();

			_MaxLabel.enabled = false;
			_priceLabel.enabled = true;
			_iconGoldSprite.enabled = true;
		}
	    else
        {
			hasNextLevel = level;
			BuyButtonDisable();

			_MaxLabel.enabled = true;
			_priceLabel.enabled = false;
			_iconGoldSprite.enabled = false;
        }
		
		CharacterStatData statData = DataManager.GetCharacterStatData(hasNextLevel);
		CharacterStatData statDataLevel;
		string statValue = "0";
		int price= 0;
		// At level 0 the current value stays "0" and the price is the next level's Upgrade_Cost.
		// Above 0 the current value comes from that level's row and the price from the store entry
		// for hasNextLevel, which is zero when none matches.
		if (level != 0)
        {
			statDataLevel = DataManager.GetCharacterStatData(level);
			switch(characterStatType)
			{
			case CharacterStatType.Gain_crystal:
				statValue = statDataLevel.Gain_crystal.ToString();
				price = SetStorePrice(hasNextLevel,CharacterStatGoodsItmeType.Gain_crystal);
				break;
			case CharacterStatType.Keep_activity:
				statValue = statDataLevel.Keep_activity.ToString();
				price = SetStorePrice(hasNextLevel,CharacterStatGoodsItmeType.Keep_activity);
				break;
			case CharacterStatType.Keep_item:
				statValue = statDataLevel.Keep_item.ToString();
				price = SetStorePrice(hasNextLevel,CharacterStatGoodsItmeType.Keep_item);
				break;
			}
		}
        else
        {
            price = statData.Upgrade_Cost;
        }

        CharacterStatUIData statUIData = DataManager.GetCharacterStatUIData(characterStatType);
		_titleLabel.text = string.Format(_titleTextFormat, statUIData.GetCharacterStat());
		_contentsLabel.text = statUIData.GetCharacterStatDetails();
		_priceLabel.text = string.Format(_priceTextFormat, price);
		_iconSprite.spriteName = characterStatType.ToString();

		// Builds the text as current value, localized arrow, then next value, each passed through
		// the stat's unit format; at max level both sides show the same level's value.
		sb.Remove(0, sb.Length);
		string statValueNext = null;
		switch(characterStatType)
		{
		case CharacterStatType.Gain_crystal:
			statValueNext = statData.Gain_crystal.ToString();
			break;
		case CharacterStatType.Keep_activity:
			statValueNext = statData.Keep_activity.ToString();
			break;
		case CharacterStatType.Keep_item:
			statValueNext = statData.Keep_item.ToString();
			break;
		}
		sb.Append(string.Format(statUIData.GetUnit(), statValue));
		sb.Append(' ' + Localization.Localize("LABEL_ARROW") + ' ');
		sb.Append(string.Format(statUIData.GetUnit(), statValueNext));
		_valueLabel.text = sb.ToString();
		
		_levelLabel.text =  Localization.Localize("LEVEL_ABBREVIATION") + string.Format(_levelTextFormat, level);
        // Scans all goods entries for the upgrade goods matching this stat at item index
        // hasNextLevel; when several match, the last one's values stay cached.
        GoodsInfo goodsInfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        System.Collections.IEnumerator enumerator = goodsInfo.GetGoodsEnumeratorList();
        while(enumerator.MoveNext())
        {
            GoodsUnitInfo unit = (GoodsUnitInfo)enumerator.Current;
            // Stats are matched by enum name: Gain_crystal pairs with UserLevelUpgrade_OreRate,
            // Keep_activity with UserLevelUpgrade_PlayTime and Keep_item with
            // UserLevelUpgrade_ItemTime.
            if (characterStatType.ToString() == CharacterStatGoodsItmeType.Gain_crystal.ToString() && 
               unit.Type == GoodsType.UserLevelUpgrade_OreRate && unit.ItemIndex == hasNextLevel)
            {
                GOODSINDEX = unit.GoodsIndex;
                PRICECOIN = unit.PriceCoin;
				INTEMACCOUNT = unit.Account;
            }
            if (characterStatType.ToString() == CharacterStatGoodsItmeType.Keep_activity.ToString() && 
               unit.Type == GoodsType.UserLevelUpgrade_PlayTime && unit.ItemIndex == hasNextLevel)
            {
                GOODSINDEX = unit.GoodsIndex;
                PRICECOIN = unit.PriceCoin;
				INTEMACCOUNT = unit.Account;
            }
            if (characterStatType.ToString() == CharacterStatGoodsItmeType.Keep_item.ToString() && 
               unit.Type == GoodsType.UserLevelUpgrade_ItemTime && unit.ItemIndex == hasNextLevel)
            {
                GOODSINDEX = unit.GoodsIndex;
                PRICECOIN = unit.PriceCoin;
				INTEMACCOUNT = unit.Account;
            }
        }

	}
}
