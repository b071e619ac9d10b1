/*
 * Carries the arguments for a gatcha-select popup: an untyped value, a character type, hero data
 * and a callback, all empty or none at construction.
 */
using UnityEngine;

public class PopUp_GatchaSelect_param
{
    public object Value1_param;
    public CharacterType _characterType;
    public PlayHeroData _PlayHeroData;

    public Delegate_PopUp_GatchaSelect Value1_del;

    public PopUp_GatchaSelect_param()
    {
        Value1_param = null;
        _characterType = CharacterType.none;
        _PlayHeroData = null;
        Value1_del = null;
    }
}
