/*
 * Carries a value, two callbacks, a deck and a hero type between callers. The constructor sets
 * every reference to null and the hero type to none.
 */
using P31RestKit;
using UnityEngine;

// 특정 값을 전달하기 위한 꾸러미
public class Popup_ChangeHeroDeck_param
{
    public object Value1_param;
    public Delegate_PopUp_ChangeHeroDeck Value1_del;
    public Delegate_PopUp_ChangeHeroDeckSlot Value2_del;
    public DeckInfo _DeckInfo;
    public HeroType _HeroType;
    public Popup_ChangeHeroDeck_param()
    {
        Value1_param = null;
        Value1_del = null;
        Value2_del = null;
        _HeroType = HeroType.none;
        _DeckInfo = null;
    }
}
