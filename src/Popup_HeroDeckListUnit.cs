/*
 * One cell of the hero list. It stores a character type and a deck state, picks the hero sprite
 * and one of four panels for that state, and sends its character type upward by SendMessage.
 * SetHeroListPage sets the data and redraws through SetHeroList, which the list also calls after
 * changing GetDeckState.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// 히어로리스트에 들어갈 기본적인 단위
public class Popup_HeroDeckListUnit : MyUI {
		
	[SerializeField]
    UISprite _ListHero = null;
	
	/// <summary>
	/// At least four panels are needed: index 0 is for NONE, 1 for SELECTED, 2 for UNSELECTED and 3
	/// for BUYABLED, and DisableCheck hides all four.
	/// </summary>
	[SerializeField]
	GameObject[] _Panel = null;

	MyDeckState m_MyDeckState = 0;
	
	CharacterType m_characterType = 0;

	StringBuilder _sb = new StringBuilder ();
	
	string myHeroName = string.Empty;
	
    public MyDeckState GetDeckState{
		get{
			return m_MyDeckState;
		}
		set{
			m_MyDeckState = value;
		}
	}
	
	public CharacterType CharacterType{
        get{
            return m_characterType;
        }
    }
	
	// Context : 리스트의 상태를 업데이트한다
	public void SetHeroListPage(CharacterType _CurrentHeroId, MyDeckState _deckState){
		m_MyDeckState = _deckState;
		
		// For NONE the character type and hero name keep their earlier values, so a padding cell
		// only shows panel 0 with the sprite disabled.
		if(m_MyDeckState != MyDeckState.NONE) {
			m_characterType = _CurrentHeroId;

			string _name = _CurrentHeroId.ToString();

			SetMyListImage(_name);
		}
		
		
		SetHeroList();
	}

	void SetMyListImage(string _heroName) {
		myHeroName = _heroName;
		_sb.Remove(0, _sb.Length);
		_sb.Append(myHeroName);
		_sb.Append("_s");
		_ListHero.spriteName = _sb.ToString();
		_ListHero.MakePixelPerfect();
    }
	
	public void SetHeroList () {

		DisableCheck();
		
		_ListHero.color = new Color(1f, 1f, 1f);
		
		_sb.Remove(0, _sb.Length);
		_sb.Append(myHeroName);
		_sb.Append("_s");
		_ListHero.spriteName = _sb.ToString();
		_ListHero.MakePixelPerfect();
		
		switch(m_MyDeckState) {
			case MyDeckState.NONE:
				_Panel[0].SetActive(true);
				break;
			case MyDeckState.SELECTED:
				_ListHero.enabled = true;
				_sb.Remove(0, _sb.Length);
				_sb.Append(myHeroName);
				_sb.Append("_storeselect");
				_ListHero.spriteName = _sb.ToString();
				_ListHero.MakePixelPerfect();
				// Scaling is applied after MakePixelPerfect, so the selected sprite ends at 0.75
				// of the size that call sets; for example, a scale of (100, 80) becomes (75, 60).
				Vector3 _vec = _ListHero.transform.localScale;
				_ListHero.transform.localScale = new Vector3(_vec.x*0.75f, _vec.y*0.75f, 1f);
				_Panel[1].SetActive(true);
				break;
			case MyDeckState.UNSELECTED:
				_ListHero.enabled = true;
				_Panel[2].SetActive(true);
				break;
		case MyDeckState.BUYABLED:
			// BUYABLED dims the sprite to half brightness, and the white color set earlier in
			// SetHeroList undoes this on the next redraw.
			_ListHero.color = new Color(0.5f, 0.5f, 0.5f);
			_ListHero.enabled = true;
			_Panel[3].SetActive(true);
			break;
		}

	
	}

	// 비활성화 시키는 기능
	public void DisableCheck () {
		for(int i=0; i<4; i++) {
			_Panel[i].SetActive(false);
		}
		_ListHero.enabled = false;
	}

	// 선택된 상태를 취소한다
	void UnSelectListHero() {
		MessageTarget.SendMessage("UnSelectHero", m_characterType);
	}
	
	// 선택된 상태로 만들어라
	void SelectListHero() {
		MessageTarget.SendMessage("SelectHero", m_characterType);
	}

	void SelectListHeroBuyAble() {
		MessageTarget.SendMessage("BuyabledHero", m_characterType);
	}
}
