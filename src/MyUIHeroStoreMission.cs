/*
 * Fills the mission panel of the hero store's detail view for one hero and sets its purchase
 * buttons. SetMissions looks up the hero's missions and fills each row's text from the mission
 * contents, using the target and the player's progress. It marks a row done when progress reaches
 * the target, then passes the marks to SetChecks. SetChecks refreshes both prices and locks or
 * unlocks the gold and crystal buttons according to Buyable. Prices come from CharacterData unless
 * the user's goods info holds both a gold entry and a cash entry for the hero.
 */
using UnityEngine;

public class MyUIHeroStoreMission : MyUIHeroStoreHeroDetailInfo
{
    [SerializeField] GameObject _purchaseButtons;
    
    [SerializeField]
    private MyUIHeroStoreMissionUnit[] _uiMissionUnits;

    [SerializeField]
    private MyUIButtonLock _buyHeroByGoldButtonLock;
    [SerializeField]
    private MyUIButtonLock _buyHeroByCashButtonLock;

    [SerializeField]
    private GameObject _skipMissionByCrystalButton;
    [SerializeField]
    private UILabel _skipMissionByCrystalButtonPrice;
    [SerializeField]
    private UILabel _buyHeroByGoldButtonPrice;
    
    /// <summary>
    /// Starts as Agent, and SetMissions sets it only for buyable heroes. SetPrice and SetChecks
    /// read it, so they show whichever hero was last set.
    /// </summary>
    private CharacterType _CurrentCharacterType = CharacterType.Agent; 
    public CharacterType CurrentCharacterType
    {
        get { return _CurrentCharacterType;}   
        set { _CurrentCharacterType = value; }   
    }
    
    
    /// <summary>
    /// Precondition: checks needs at least as many entries as _uiMissionUnits, since checks[i] is
    /// read for each unit.
    /// </summary>
    public void SetChecks(params bool[] checks)
    {
        SetPrice();
        
        for (int i = 0; i < _uiMissionUnits.Length; i++)
        {
            _uiMissionUnits[i].SetCheck(checks[i]);
        }
        
        bool no = true;
        
        CharacterData defaultCharaData = DataManager.GetCharacterData(CurrentCharacterType);
        // With no set to true, a buyable hero unlocks both buttons, and any other hero locks both.
        if (no && defaultCharaData.Buyable)
        {
            UnlockBuyHeroByGoldButton();
            UnLockskipMissionByCrystalButton();
        }
        else if (defaultCharaData.Buyable)
        {
            LockBuyHeroByGoldButton();
            UnLockskipMissionByCrystalButton();
        }
        else
        {
            LockBuyHeroByGoldButton();
            LockskipMissionByCrystalButton();
        }
    }
    
    public void SetMissions(CharacterType characterType)
    {
        CharacterData charaData = DataManager.GetCharacterData(characterType);
        // Non-buyable heroes hide all three mission rows and the purchase buttons, then return
        // before _CurrentCharacterType changes.
        if(false == charaData.Buyable)
        {
            _uiMissionUnits[0].disable();
            _uiMissionUnits[1].disable();
            _uiMissionUnits[2].disable();
            _purchaseButtons.SetActive(false);
            
            return;
        }
        
        _uiMissionUnits[0].enable();
        _uiMissionUnits[1].enable();
        _uiMissionUnits[2].enable();
        _purchaseButtons.SetActive(true);

        DoubleKeyDataGroup characterMissionDataGroup = DataManager.CharacterMissionDataManager.GetDoubleKeyDataGroupByKey1(characterType);
        
        _CurrentCharacterType = characterType;
        int[] playerCharacterMissionData = MyApplication.Instance.UserInfoManager.GetCharacterMissionData(characterType);
        
        bool[] checks = new bool[3];
        
        // Entries are taken in enumeration order and matched to player progress by position. The
        // group must have at most three entries, and the progress array needs at least as many.
        var it = characterMissionDataGroup.GetEnumerator();
        int i = 0;
        while (it.MoveNext())
        {
            var characterMissionData = (System.Collections.Generic.KeyValuePair<object, DoubleKeyData>)it.Current;
            var characterMission = characterMissionData.Value as CharacterMissionData;
            
            MissionData missionData = DataManager.GetMissionData(characterMission.ID2);
            string missionContent = missionData.GetContents();
            // The contents string receives the target as {0} and the player's progress as {1}.
            string displayMissionContent = string.Format(missionContent, characterMission.MissionParam, playerCharacterMissionData[i]);
            _uiMissionUnits[i].SetMission(displayMissionContent);
                
            // Reaching the target counts as done: with a target of 3, progress of 3 or more checks
            // the box.
            if (characterMission.MissionParam <= playerCharacterMissionData[i])
            {
                checks[i] = true;
            }
            else
            {
                checks[i] = false;
            }
            ++i;
        }

        SetChecks(checks);
    }

    public void DisabledSkipMissionByCrystalButton()
    {
        _skipMissionByCrystalButton.SetActive(false);
    }

    public void EnabledSkipMissionByCrystalButton()
    {
        _skipMissionByCrystalButton.SetActive(true);
    }

    public void LockBuyHeroByGoldButton()
    {
        _buyHeroByGoldButtonLock.Lock();
    }

    public void UnlockBuyHeroByGoldButton()
    {
        _buyHeroByGoldButtonLock.Unlock();
    }

    public void LockskipMissionByCrystalButton()
    {
        _buyHeroByCashButtonLock.Lock();
    }

    public void UnLockskipMissionByCrystalButton()
    {
        _buyHeroByCashButtonLock.Unlock();
    }

    public void SetPrice()
    {
        CharacterData characterData = DataManager.GetCharacterData(CurrentCharacterType);

        int gold = characterData.Price_G;
        int crystal = characterData.Price_C;

        // Find the hero gold and cash
        GoodsUnitInfo hero_golds, hero_crystals;
        // Gold and crystal prices both come from the goods info only when both entries are found;
        // otherwise both keep their CharacterData prices.
        if (FindHeroPrices(CurrentCharacterType, out hero_golds, out hero_crystals))
        {
            gold = hero_golds.PriceCoin;
            crystal = hero_crystals.PriceCash;
            Debug.Log(string.Format("Found gold={0}, crystal={1} for '{2}'.", gold, crystal, CurrentCharacterType));
        }

        _buyHeroByGoldButtonPrice.text = gold.ToString();
        _skipMissionByCrystalButtonPrice.text = crystal.ToString();
    }

    private bool FindHeroPrices(CharacterType hero, out GoodsUnitInfo gold, out GoodsUnitInfo crystal)
    {
        var good_info = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        
        var it = good_info.GetGoodsEnumeratorList();
        GoodsUnitInfo tmp_golds = null, tmp_crystals = null;
        while (it.MoveNext())
        {
            var tmp = (GoodsUnitInfo)(it.Current);
            // Goods are matched by ItemIndex against the hero's enum value. If several entries
            // share a type, the last one found wins.
            if (tmp.ItemIndex == (int)hero)
            {
                if (tmp.Type == GoodsType.Hero_Gold) tmp_golds = tmp;
                if (tmp.Type == GoodsType.Hero_Cash) tmp_crystals = tmp;
            }
        }

        if (tmp_golds != null && tmp_crystals != null)
        {
            gold = tmp_golds;
            crystal = tmp_crystals;
            return true;
        }

        gold = null;
        crystal = null;
        return false;
    }
}
