/*
 * Fills a hero store detail panel for one character type. It sets the price labels, the lock state
 * of the purchase buttons and two preview cards that describe the hero's perks. SetPreview stores
 * the type first, because SetPrice and the character data lookup both read it back through
 * CurrentCharacterType. Prices come from character data, unless the user's goods list holds both a
 * gold and a cash entry for the hero; then those entries are used. A type that can't be bought
 * gets locked, hidden buttons and no preview cards.
 */
using System.Collections;
using UnityEngine;

public class MyUIHeroStoreGachaPreview : MyUIHeroStoreHeroDetailInfo {
    [SerializeField] private GameObject _purchaseButtons;
    [SerializeField] private GameObject _HeroSaleText;

    [SerializeField] private MyUIHeroStoreGachaPreviewUnit _gatchaPreview_1;
    [SerializeField] private MyUIHeroStoreGachaPreviewUnit _gatchaPreview_2;

    [SerializeField] private MyUIButtonLock _buyHeroByGoldButtonLock;
    [SerializeField] private MyUIButtonLock _buyHeroByCashButtonLock;

    [SerializeField] private GameObject _skipMissionByCrystalButton;
    [SerializeField] private UILabel _skipMissionByCrystalButtonPrice;

    [SerializeField] private UILabel _buyHeroByGoldButtonPrice;

    /// <summary>
    /// Starts as Agent until SetPreview or the property setter changes it. The setter alone only
    /// changes the type and does not refresh labels or buttons.
    /// </summary>
    CharacterType _CurrentCharacterType = CharacterType.Agent;
    public CharacterType CurrentCharacterType {
        get { return _CurrentCharacterType; }
        set { _CurrentCharacterType = value; }
    }

    public void SetPreview(CharacterType characterType) {
        _CurrentCharacterType = characterType;

        // Prices are written before the buyable check, so the labels are refreshed even for a type
        // whose buttons get hidden below.
        SetPrice();

        CharacterData characterData = DataManager.GetCharacterData(CurrentCharacterType);

        if (characterData.Buyable)
        {
            UnlockBuyHeroByGoldButton();
            UnLockskipMissionByCrystalButton();

            _purchaseButtons.SetActive(true);

            _gatchaPreview_1.gameObject.SetActive(true);
            _gatchaPreview_2.gameObject.SetActive(true);
            
        }
        else
        {
            LockBuyHeroByGoldButton();
            LockskipMissionByCrystalButton();

            _purchaseButtons.SetActive(false);

            _gatchaPreview_1.gameObject.SetActive(false);
            _gatchaPreview_2.gameObject.SetActive(false);

            // Returning here skips the switch, so a type that can't be bought leaves the cards'
            // previous text in place while they stay hidden.
            return;
        }

        // Each listed type fills both cards with a title key, a description key and a sprite name,
        // and some keys are reused across types. A buyable type that is not listed falls to
        // default, which hides both cards and the sale text.
        switch (CurrentCharacterType) {
            case CharacterType.WinterSoldier:
                _gatchaPreview_1.SetGachaPreview("SUPER_SERUM", "SERUM_DESCRIPTION", "Gacha_KeepHero");
                _gatchaPreview_2.SetGachaPreview("VIBRANIUM_SHIELD", "VIBRANIUM_DESCRIPTION", "Gacha_KeepInvincible");

                break;
            case CharacterType.Falcon:
                _gatchaPreview_1.SetGachaPreview("STARK_FORTUNE", "STARK_DESCRIPTION", "Gacha_MoreCoin");
                _gatchaPreview_2.SetGachaPreview("MJOLNIR_MIGHT", "MJOLNIR_DESCRIPTION", "Gacha_ObstacleCoin");

                break;
            case CharacterType.RedHulk:
                _gatchaPreview_1.SetGachaPreview("BRUCE_BANNER", "BRUCE_DESCRIPTION", "Gacha_ObstacleSA");
                _gatchaPreview_2.SetGachaPreview("GAMMA_CHARGE", "GAMMA_DESCRIPTION", "Gacha_SAGaugeCharge");

                break;
            case CharacterType.SpiderMan:
                _gatchaPreview_1.SetGachaPreview("PULSE_GLOVES", "PULSE_DESCRIPTION", "Gacha_KeepMagnetic");
                _gatchaPreview_2.SetGachaPreview("WIDOW_KISS", "WIDOW_DESCRIPTION", "Gacha_MostCoin");

                break;
            case CharacterType.Thor:
                _gatchaPreview_1.SetGachaPreview("MJOLNIR_MIGHT", "MJOLNIR_DESCRIPTION", "Gacha_ObstacleCoin");
                _gatchaPreview_2.SetGachaPreview("VALKYRIE_ITEM", "VALKYRIE_DESCRIPTION", "Gacha_RunDeath");

                break;
            case CharacterType.MsMarvel:
                _gatchaPreview_1.SetGachaPreview("MARVEL_POWER", "MARVEL_DESCRIPTION", "Gacha_SAGaugeHero");
                _gatchaPreview_2.SetGachaPreview("GAMMA_CHARGE", "GAMMA_DESCRIPTION", "Gacha_SAGaugeCharge");

                break;
            case CharacterType.HawkEye:
                _gatchaPreview_1.SetGachaPreview("WIDOW_KISS", "WIDOW_DESCRIPTION", "Gacha_MostCoin");
                _gatchaPreview_2.SetGachaPreview("PULSE_GLOVES", "PULSE_DESCRIPTION", "Gacha_KeepMagnetic");

                break;
            default:
                _gatchaPreview_1.gameObject.SetActive(false);
                _gatchaPreview_2.gameObject.SetActive(false);
                _HeroSaleText.SetActive(false);
                break;
        }
    }

    public void DisabledSkipMissionByCrystalButton() {
        _skipMissionByCrystalButton.SetActive(false);
    }

    public void EnabledSkipMissionByCrystalButton() {
        _skipMissionByCrystalButton.SetActive(true);
    }

    public void LockBuyHeroByGoldButton() {
        _buyHeroByGoldButtonLock.Lock();
    }

    public void UnlockBuyHeroByGoldButton() {
        _buyHeroByGoldButtonLock.Unlock();
    }

    /// <summary>
    /// The crystal-named lock pair works on _buyHeroByCashButtonLock. The
    /// _skipMissionByCrystalButton object itself is only shown or hidden by the Enabled/Disabled
    /// methods above.
    /// </summary>
    public void LockskipMissionByCrystalButton() {
        _buyHeroByCashButtonLock.Lock();
    }

    public void UnLockskipMissionByCrystalButton() {
        _buyHeroByCashButtonLock.Unlock();
    }

    public void SetPrice() {
        CharacterData characterData = DataManager.GetCharacterData(CurrentCharacterType);
        int goldPrice = characterData.Price_G;
        int crystalPrice = characterData.Price_C;
        GoodsUnitInfo foundPriceGold, foundPriceCrystal;
        // Character data prices are the fallback, and both are replaced only when FindHeroPrices
        // finds a gold and a cash goods entry. Example: data gives 5000 and 50 and the goods give
        // PriceCoin 4000 and PriceCash 40, so the labels read 4000 and 40.
        if (FindHeroPrices(CurrentCharacterType, out foundPriceGold, out foundPriceCrystal)) {
            goldPrice = foundPriceGold.PriceCoin;
            crystalPrice = foundPriceCrystal.PriceCash;
            Debug.Log(string.Format("Found gold={0}, crystal={1} for '{2}'.", goldPrice, crystalPrice, CurrentCharacterType));
        }
        _buyHeroByGoldButtonPrice.text = goldPrice.ToString();
        _skipMissionByCrystalButtonPrice.text = crystalPrice.ToString();
    }

    /// <summary>
    /// Scans every goods entry and keeps those whose ItemIndex equals the hero's enum value: a
    /// Hero_Gold entry for gold and a Hero_Cash entry for crystal. A later match overwrites an
    /// earlier one of the same type.
    /// </summary>
    bool FindHeroPrices(CharacterType hero, out GoodsUnitInfo gold, out GoodsUnitInfo crystal) {
        GoodsInfo Info = MyApplication.Instance.UserInfoManager.GetGoodsInfo();
        IEnumerator enumerator = Info.GetGoodsEnumeratorList();
        GoodsUnitInfo foundPriceGold = null;
        GoodsUnitInfo foundPriceCrystal = null;
        while (enumerator.MoveNext()) {
            GoodsUnitInfo current = (GoodsUnitInfo)enumerator.Current;
            if (current.ItemIndex == (int)hero) {
                if (current.Type == GoodsType.Hero_Gold)
                    foundPriceGold = current;
                if (current.Type == GoodsType.Hero_Cash)
                    foundPriceCrystal = current;
            }
        }
        // Both entries must be found for success. With only one, both outs are set to null and
        // false is returned, so callers never get half a result.
        if (foundPriceGold != null && foundPriceCrystal != null) {
            gold = foundPriceGold;
            crystal = foundPriceCrystal;
            return true;
        }
        gold = null;
        crystal = null;
        return false;
    }
}
