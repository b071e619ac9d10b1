/*
 * Keeps asking the owner's state controller to switch character. Each update sends a hero-token
 * input for hero types, otherwise a tag-out time-out input, and the condition never ends itself.
 */
using UnityEngine;

public class ConditionChangeCharacter : ACondition
{
    CharacterType _characterType;
    bool _isHero;

    public ConditionChangeCharacter(CharacterType characterType)
		: base(ConditionType.ChangeCharacter)
    {
        _characterType = characterType;

        // An unknown character type, or one whose HeroType is Normal, counts as a non-hero.
        CharacterData characterData = DataManager.GetCharacterData(characterType);
        if (null == characterData)
        {
            _isHero = false;
            return;
        }

        if (characterData.HeroType.Equals(HeroType.Normal))
        {
            _isHero = false;
        }
        else
        {
            _isHero = true;
        }
    }

    protected override void OnMyUpdate()
    {
        if (_isHero)
        {
            Owner.StateController.Input(StateInputType.HeroToken, _characterType);
        }
        else
        {
            Owner.StateController.Input(StateInputType.TagOutTimeOut, false);
        }
    }
}
