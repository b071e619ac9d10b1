/*
 * Keeps one type tab highlighted and tells MessageTarget which hero type to show through
 * "OnBtnHeroType". Awake highlights the first button. Each handler sends its HeroType, where none
 * means all types, then highlights the pressed button by comparing GameObjects.
 */
using UnityEngine;


public class MyUIHeroStoreTypeTab : MyUI
{
	[SerializeField]
	private MyUIHeroStoreTypeTabButton[] _uiTypeTabButtons;
	
	
	private void Awake()
	{
		_uiTypeTabButtons[0].TurnOn();
		// Every button after the first starts turned off.
		for (int i = 1; i < _uiTypeTabButtons.Length; ++i)
		{
			_uiTypeTabButtons[i].TurnOff();
		}
	}
	
	
	private void OnBtnAllType(GameObject btnObj)
	{
		this.MessageTarget.SendMessage("OnBtnHeroType", HeroType.none);
		UpdateTypeTabButtons(btnObj);
	}
	
	
	private void OnBtnFlyType(GameObject btnObj)
	{
		this.MessageTarget.SendMessage("OnBtnHeroType", HeroType.fly);
		UpdateTypeTabButtons(btnObj);
	}
	
	
	private void OnBtnJumpType(GameObject btnObj)
	{
		this.MessageTarget.SendMessage("OnBtnHeroType", HeroType.jump);
		UpdateTypeTabButtons(btnObj);
	}
	
	
	private void OnBtnSmashType(GameObject btnObj)
	{
		this.MessageTarget.SendMessage("OnBtnHeroType", HeroType.smash);
		UpdateTypeTabButtons(btnObj);
	}
	
	
	private void UpdateTypeTabButtons(GameObject btnObj)
	{
		foreach (MyUIHeroStoreTypeTabButton typeTabButton in _uiTypeTabButtons)
		{	
			if (typeTabButton.gameObject == btnObj)
			{
				typeTabButton.TurnOn();
			}
			else
			{
				typeTabButton.TurnOff();
			}
		}
	}
}
