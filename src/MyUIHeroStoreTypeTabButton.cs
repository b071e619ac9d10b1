/*
 * Switches between the on sprite and the off sprite to mark whether this type tab is active.
 */
using UnityEngine;


public class MyUIHeroStoreTypeTabButton : MyUI
{
	[SerializeField]
	private UISprite _onSprite;
	[SerializeField]
	private UISprite _offSprite;
	
	
	public void TurnOn()
	{
		_onSprite.enabled = true;
		_offSprite.enabled = false;
	}
	
	
	public void TurnOff()
	{
		_onSprite.enabled = false;
		_offSprite.enabled = true;
	}
	
}
