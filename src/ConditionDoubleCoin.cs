/*
 * Stays active only while the owner runs through map patterns of its own character type. It calls
 * End as soon as the pattern under the owner's x position is missing or belongs to another type.
 */
using UnityEngine;

public class ConditionDoubleCoin : ACondition
{
    //-----------------------------------------------------------//
    //-----------------------------------------------------------//
    public ConditionDoubleCoin()
		: base(ConditionType.DoubleCoin)
    {

    }

    protected override void OnMyUpdate()
    {
        // Skipped during the TagIn state, so the condition survives the tag-in.
        if (Owner.StateController.GetCurrCharacterStateType().Equals(CharacterStateType.TagIn))
            return;

        MyPattern currPattern = Play.Instance.MapGenerator.GetPatternAt(Owner.transform.position.x);
        if (null == currPattern)
        {
            End();
            return;
        }

        if (!Owner.InfoController.CharacterType.Equals(currPattern.CharacterType))
        {
            End();
            return;
        }
    }

    //-----------------------------------------------------------//
    //-----------------------------------------------------------//

}
