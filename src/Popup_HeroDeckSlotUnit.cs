/*
 * One deck slot. SetHeroDeck stores the character type and either shows the HeroBadge_ sprite with
 * its button and panel, or hides all three for none. UnSelectSlot sends UnSelectHero with the
 * stored type to MessageTarget.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Popup_HeroDeckSlotUnit : MyUI {

	[SerializeField]
	UISprite _DeckHero =null;

	[SerializeField]
	GameObject _Panel = null;

	// 해당되는 슬롯에 들어와있는 정보
	CharacterType _characterType = 0;
	public UIButtonMessage m_MessageComponent=null;

	StringBuilder _sb = new StringBuilder ();

    public CharacterType CharacterType{
        get{
            return _characterType;
        }
    }
	
	// 슬롯에 캐릭터 정보를 할당한다
	public void SetHeroDeck (CharacterType _CurrentHeroId) {
		_characterType = _CurrentHeroId;
		if(_CurrentHeroId == CharacterType.none) {
			DisableCheck ();
		} else {
			EnableCheck();
			
			_sb.Remove(0, _sb.Length);
			_sb.Append("HeroBadge_");
			_sb.Append(_CurrentHeroId.ToString());
			_DeckHero.spriteName = _sb.ToString();
			_DeckHero.MakePixelPerfect();
		}
	}
	
	// 덱에 들어갈 찬스
	public void EnableCheck () {
		_DeckHero.enabled = true;
		// The UIButtonMessage is switched on and off together with the badge, so an empty slot's
		// button sends nothing.
		m_MessageComponent.GetComponent<UIButtonMessage>().enabled = true;
		_Panel.SetActive(true);
	}
	
	// 덱에 안들어갈 찬스
	public void DisableCheck () {
		_DeckHero.enabled = false;
		m_MessageComponent.GetComponent<UIButtonMessage>().enabled = false;
		_Panel.SetActive(false);
	}
	
	// 선택된 상태를 취소시킨다
	void UnSelectSlot() {
		MessageTarget.SendMessage("UnSelectHero", _characterType);
	}
}
