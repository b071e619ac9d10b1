/*
 * Hero deck slot picker for one hero type. Show titles the popup from a hero-type-to-name table
 * built in Awake, then fills one slot per hero in the deck. Empty slots hide their icon, locked
 * slots (enum string "-1") show a lock and reveal the buy button, and the rest show a deck sprite.
 * Tapping a filled slot reports the hero type and slot index through Value2_del and closes. The
 * buy path calls SetHeroDeckListInfo, then finds the first locked slot, looks up its goods entry,
 * checks gold, buys it and reports through Value1_del.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Popup_HeroDeck : MyUIRoot
{
    [SerializeField]
    string[] _heroTypeText;
    [SerializeField]
    HeroType[] _heroType;

    [SerializeField]
    GameObject[] _CursorPosition;
    [SerializeField]
    UISprite[] _DeckHero;
    [SerializeField]
    UILabel _title;

    [SerializeField]
    MyUICursor _cursor;

    [SerializeField]
    Transform BuySlot;
    [SerializeField]
    Transform CancelButton;
	
    /// <summary>
    /// Awake pairs _heroType[i] with _heroTypeText[i], so _heroTypeText must be at least as long as
    /// _heroType, and a repeated hero type makes Dictionary.Add throw.
    /// </summary>
    Dictionary<HeroType, string> _heroName = new Dictionary<HeroType,string>();

    /// <summary>
    /// Hero in each slot. SetHeroDeck fills it, and slot taps and the buy path read it. Show must
    /// supply no more heroes than Common.DeckSlotNumber and _DeckHero has entries, or the indexing
    /// throws.
    /// </summary>
    CharacterType[] m_CharaterType = new CharacterType[Common.DeckSlotNumber];

    /// <summary>
    /// Goods index and coin price of the slot being bought. CallBackSetHeroDeckSlot finds them, and
    /// the purchase callback reuses them for analytics.
    /// </summary>
    int GOODSINDEX = 0;
    int priceCoin = 0;

    void Awake(){
        for(int i = 0; i < _heroType.Length; i++)
        {
            _heroName.Add(_heroType[i], _heroTypeText[i]);
        }
    }

    public Popup_ChangeHeroDeck_param popup_param;
    public void Show(object param)
    {
        popup_param = param as Popup_ChangeHeroDeck_param;
        SetTypeText(popup_param._HeroType);
        // Each element is unboxed as int, so the enumerator must yield boxed ints; slot numbers
        // follow its order, starting at 0.
        System.Collections.IEnumerator slotenum = popup_param._DeckInfo.GetHeroesEnumerator ();
        int slotnum = 0;
        while (slotenum.MoveNext()){
            SetHeroDeck (slotnum++, (CharacterType)(int)slotenum.Current);
        }
    }
    void SetBuyBtnActive ()
    {
        // Moves the cancel button to x 65 to make room for the buy slot.
        CancelButton.localPosition = new Vector3 (65f, CancelButton.localPosition.y, CancelButton.localPosition.z);
        BuySlot.gameObject.SetActive (true);
    }
    void SetTypeText(HeroType _heroTypeParam)
    {
        if( _heroName.ContainsKey(_heroTypeParam) )
        {
            _title.text = _heroName[_heroTypeParam];
        }
        else
        {
            _title.text = "None Hero Type";
        }
    }

    public void Close()
    {
        PopupManager.Instance.ShowPopupNext();
        PopupManager.Instance.PopUpDestroyCount();
		Destroy(this.gameObject);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) == true)
        {
			Close();
        }
    }

    public void SetHeroDeck(int _deckIndex, CharacterType _CurrentHeroId)
    {
        m_CharaterType[_deckIndex] = _CurrentHeroId;
        string spriteName = string.Empty;
        _DeckHero [_deckIndex].enabled = true;
        if(_CurrentHeroId == CharacterType.none)
        {
            _DeckHero [_deckIndex].enabled = false;
        }
        else if (_CurrentHeroId.ToString().Equals ("-1")) {
            spriteName = "icon_lock_s";
            _DeckHero [_deckIndex].spriteName = spriteName;
            _DeckHero [_deckIndex].MakePixelPerfect ();
            SetBuyBtnActive ();
        }
        else
        {
            spriteName = "deck_" + _CurrentHeroId.ToString ();
            _DeckHero[_deckIndex].spriteName = spriteName;
            _DeckHero[_deckIndex].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Maps the hero type and 0-based slot to the matching unlock goods; any other type, or a slot
    /// outside 0..3, gives none.
    /// </summary>
    GoodsBuyDeck GetGoodsBuyDeckType (HeroType _CurrentHeroType, int _slotIndex)
    {
        GoodsBuyDeck _type = GoodsBuyDeck.none;
        if (_CurrentHeroType == HeroType.jump) {
            switch (_slotIndex) {
            case 0:
                _type = GoodsBuyDeck.UnlockJump1deck;
                break;
            case 1:
                _type = GoodsBuyDeck.UnlockJump2deck;
                break;
            case 2:
                _type = GoodsBuyDeck.UnlockJump3deck;
                break;
            case 3:
                _type = GoodsBuyDeck.UnlockJump4deck;
                break;
            }
        } else if (_CurrentHeroType == HeroType.smash) {
            switch (_slotIndex) {
            case 0:
                _type = GoodsBuyDeck.UnlockSmash1deck;
                break;
            case 1:
                _type = GoodsBuyDeck.UnlockSmash2deck;
                break;
            case 2:
                _type = GoodsBuyDeck.UnlockSmash3deck;
                break;
            case 3:
                _type = GoodsBuyDeck.UnlockSmash4deck;
                break;
            }
        } else if (_CurrentHeroType == HeroType.fly) {
            switch (_slotIndex) {
            case 0:
                _type = GoodsBuyDeck.UnlockFly1deck;
                break;
            case 1:
                _type = GoodsBuyDeck.UnlockFly2deck;
                break;
            case 2:
                _type = GoodsBuyDeck.UnlockFly3deck;
                break;
            case 3:
                _type = GoodsBuyDeck.UnlockFly4deck;
                break;
            }
        }
        return _type;
    }

    void OnBtn1(GameObject go){
        SetCursorData (go, 0);
    }

    void OnBtn2(GameObject go){
        SetCursorData (go, 1);
    }

    void OnBtn3(GameObject go){
        SetCursorData (go, 2);
    }

    void OnBtn4(GameObject go){
        SetCursorData (go, 3);
    }

    /// <summary>
    /// Taps on empty and locked slots are ignored and the popup stays open.
    /// </summary>
    void SetCursorData (GameObject go, int _deckIndex)
    {
        if (m_CharaterType [_deckIndex] != CharacterType.none &&
            m_CharaterType [_deckIndex].ToString() != "-1") {
            _cursor.transform.localPosition = go.transform.localPosition;
            if (popup_param != null) {
                if (popup_param.Value2_del != null) {
                    popup_param.Value2_del (popup_param._HeroType, _deckIndex);
                }
            }
            Close ();
        }
    }

    void OnBtn5(){
        MyUIHeroStore.Instance.MyHeroStoreStartProgress();
        MyApplication.Instance.SendDMOgameAction ("store", "GUI_Tap_Shop_Deck_Purchase_Yes", string.Empty, string.Empty);
        // On success the purchase continues in CallBackSetHeroDeckSlot; on failure the store
        // progress indicator ends.
        MyApplication.Instance.UserInfoManager.SetHeroDeckListInfo(CallBackSetHeroDeckSlot, CallBackSetHeroDeckSlotFailed);
    }

    void CallBackSetHeroDeckSlot ()
    {
        int _slotIndex = 0;
        // Stops at the first locked slot. If no slot is locked, the index ends at the array length
        // and GetGoodsBuyDeckType returns none.
        for (; _slotIndex < m_CharaterType.Length; _slotIndex++) {
            CharacterType _currentHeroDeck = m_CharaterType [_slotIndex];
            if (_currentHeroDeck.ToString().Equals ("-1")) {
                break;
            }
        }
        GoodsBuyDeck _type = GetGoodsBuyDeckType (popup_param._HeroType, _slotIndex);

        GoodsInfo _goodsInfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo ();
        System.Collections.IEnumerator etor;
        etor = _goodsInfo.GetGoodsEnumeratorList();
        // Scans all goods, so when several deck entries match, the last one wins. With no match,
        // GOODSINDEX and priceCoin keep their earlier values, which are 0 before any purchase.
        while (etor.MoveNext()) {
            GoodsUnitInfo unit;
            unit = (GoodsUnitInfo)etor.Current;
            if(unit.Type == GoodsType.Deck)
            {
                if (unit.ItemIndex == (int)_type) {
                    GOODSINDEX = unit.GoodsIndex;
                    priceCoin = unit.PriceCoin;
                }
            }
        }
        int userCoinCount = MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney;
        // A price of 0 skips the gold check. Example: a price of 300 with 250 gold sends the
        // gold-charge event, opens the buy-gold popup and closes.
        if (priceCoin != 0) {
            if (userCoinCount < priceCoin) {
                MyApplication.Instance.SendDMOgameAction("all", "GUI_GoldCharge", string.Empty, string.Empty);
                MyUIHeroStore.Instance.MyHeroStoreEndProgress();
                PopupManager.Instance.DefaultBuyGoldPopUp();
                Close();
                return;
            }
        }
        MyApplication.Instance.UserInfoManager.GetBuyGoodsInfoFromHeroDeck(GOODSINDEX, OnBtnBuyGoodsHeroCallBack, OnBtnBuyGoodsHeroDeckCallBackFailed);
    }

    void OnBtnBuyGoodsHeroCallBack()
    {
        MyUICommon.Instance.SetStatusBarCashInfo();
        TaldaTix.itemInfo itemInfoForAnalytics = new TaldaTix.itemInfo(GOODSINDEX.ToString(), "1");
        // Reports the gold spent as a negative amount, so a price of 300 is sent as -300.
        MyApplication.Instance.SendDMOinAppCurrencyAction("gold", (float)priceCoin * -1.0f, "GUI_Tap_Shop_Deck_Purchase_Complete", itemInfoForAnalytics, "nonconsumable", 0);
        if (popup_param != null) {
            if( popup_param.Value1_del != null)
            {
                popup_param.Value1_del(popup_param._HeroType);
            }
        }
        Close();
    }

    void CallBackSetHeroDeckSlotFailed ()
    {
        MyUIHeroStore.Instance.MyHeroStoreEndProgress();
        Debug.Log ("Failed Scene Load");
    }
    void OnBtnBuyGoodsHeroDeckCallBackFailed()
    {
        MyUIHeroStore.Instance.MyHeroStoreEndProgress();
        Debug.Log ("Failed");
    }

    void OnBtn6(){
        MyApplication.Instance.SendDMOgameAction ("store", "GUI_Tap_Shop_Deck_Purchase_No", string.Empty, string.Empty);
        Close();
    }

    void CancelBtn()
    {
        Close();
    }
}
