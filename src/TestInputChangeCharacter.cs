/*
 * Draws a debug IMGUI panel while a Play instance exists, with one button per relay deck unit that
 * switches heroes and one that forces a special attack.
 */
using UnityEngine;

public class TestInputChangeCharacter : MonoBehaviour
{
    void OnGUI()
    {
        if (null == Play.Instance)
        {
            return;
        }

        GUILayout.Space(150);
        GUILayout.Label("Change Hero : PlayDataController -> RelayDeck");
        
        foreach (RelayDeckUnit unit in Play.Instance.PlayDataController.RelayDeckUnitList)
        {
            if(GUILayout.Button(""+unit._characterType.ToString(), GUILayout.Width(150)))
            {
                // Sends a HeroToken input carrying the unit's type through the current character's
                // state controller.
                Play.Instance.PlayCharacterManager.CurrCharacter.StateController.Input(StateInputType.HeroToken, unit._characterType);
            }
        }

        if(GUILayout.Button("Special Attack", GUILayout.Width(150)))
        {
            Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
            // Replaces the current state directly rather than sending it as an input.
            character.StateController.ReplaceState(CharacterStateType.SpecialAttack);
        }
    }
}
