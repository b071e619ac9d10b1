/*
 * Instantiates the prefab ResourceManager returns for a character type and returns its Character
 * component, which is null if the prefab lacks one.
 */
using UnityEngine;

public class CharacterFactory {
	
	public static Character Build(CharacterType characterType) {

        GameObject characterPrefab = ResourceManager.GetCharacter(characterType);

        GameObject characterGO = (GameObject)GameObject.Instantiate(characterPrefab);
        Character character = characterGO.GetComponent<Character>();

        return character;
    }
}
