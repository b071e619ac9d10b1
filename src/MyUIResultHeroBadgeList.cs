/*
 * Shows the heroes' badges, one sprite per CharacterType given.
 */
using System;
using UnityEngine;

public class MyUIResultHeroBadgeList : MyUI
{
	[SerializeField]
	private String _heroSpriteNameTextFormat;

    [SerializeField]
    private UISprite[] _heroBadgeSprites;

    /// <summary>
    /// Slots past the supplied types are hidden. Types past the slot count are ignored. Example:
    /// three slots and two types leave slot 2 disabled. A shown slot's sprite name is the format
    /// with the enum name in {0}.
    /// </summary>
    public void SetHeroBadges(params CharacterType[] characterTypes)
    {
        for (int i = 0; i < _heroBadgeSprites.Length; ++i)
        {
            if (characterTypes.Length <= i)
            {
                _heroBadgeSprites[i].enabled = false;
            }
            else
            {
                _heroBadgeSprites[i].enabled = true;
                _heroBadgeSprites[i].spriteName = string.Format(_heroSpriteNameTextFormat, characterTypes[i].ToString());
            }
        }
    }
}
