/*
 * Shows one deck position. An empty position gets an outline sprite numbered from the slot index
 * and its button is turned off. A filled position gets the hero's own sprite, pushed back by the
 * deck depth, and its button is turned on. Taps are forwarded with the stored hero type.
 */
using System;
using System.Text;

using UnityEngine;
using System.Collections.Generic;


public class MyUIMainLobbyHeroDeckSlot : MyUI
{

	public UIButtonMessage message;	
	public int Index;
	
	[SerializeField]
	private UISprite _DeckHero;

	private CharacterType _characterType;

	/// <summary>
	/// This buffer is shared, so it is cleared before each sprite name is built.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();


	public CharacterType CharacterType
	{
		get { return _characterType; }
	}

	void Awake()
	{

	}	
	public void SetHeroDeck(int _deckIndex, CharacterType _CurrentHeroId, int _DeckDepth)
	{
		this._characterType = _CurrentHeroId;

		if(_CurrentHeroId == CharacterType.none)
		{
			_sb.Remove(0, _sb.Length);
			// For an empty slot, index 0 gives "shape01" and index 3 gives "shape04".
			_sb.Append("shape0");
			_sb.Append((_deckIndex+1).ToString());//플러스 1을 해줘야함 덱은 0부터임..이미 1에서 시작하는 변수들이 많아서 넘버링때문에 0부터 시작하는 포문을 바꾸기 부담..
			_DeckHero.spriteName = _sb.ToString();
			_DeckHero.MakePixelPerfect();
			_DeckHero.transform.localScale = new Vector3(_DeckHero.transform.localScale.x*1, _DeckHero.transform.localScale.y *1,1);
			// Turning off UIButtonMessage stops taps on an empty slot from reaching
			// OnBtnHeroSelect.
			GetComponent<UIButtonMessage>().enabled = false;
			
		}
		else
		{
			_sb.Remove(0, _sb.Length);
			_sb.Append(_CurrentHeroId.ToString());
			_DeckHero.spriteName = _sb.ToString();
			_DeckHero.MakePixelPerfect();

			// Only z changes, and it becomes the negated depth; for example, depth 10 gives z -10.
			_DeckHero.gameObject.transform.localPosition = new Vector3(_DeckHero.gameObject.transform.localPosition.x, _DeckHero.gameObject.transform.localPosition.y, _DeckDepth * -1);
			Debug.Log("Hero Deck Set Sprite Position");
			GetComponent<UIButtonMessage>().enabled = true;
		}
	}
	
	private void OnBtnHeroSelect()
	{
		MessageTarget.SendMessage("OnSelectHero", _characterType);

	}
}
