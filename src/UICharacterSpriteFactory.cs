/*
 * Builds UI character sprites from the resource folder and names each instance after its character
 * type. It falls back to the comingsoon asset when none exists for that type.
 */
using UnityEngine;

public class UICharacterSpriteFactory
{
    public static GameObject BuildCharacterSprite(CharacterType characterType)
    {
        GameObject characterSpriteAsset = GetCharacterSpriteAsset(characterType);

        GameObject characterSprite = (GameObject) GameObject.Instantiate(characterSpriteAsset);
        characterSprite.name = characterType.ToString();

        return characterSprite;
    }

    public static GameObject GetCharacterSpriteAsset(CharacterType characterType)
    {
        const string basePath = "RawResources/UI/Characters/Sprites/";
        // The enum name is the asset name, so renaming a CharacterType value makes its lookup miss
        // and fall back to comingsoon.
        string path = basePath + characterType.ToString();
        bool hasResource = ResourceManager.HasResource(path);

        GameObject ret = null;
        if (!hasResource)
        {
            path = basePath + "comingsoon";
        }

        ret = (GameObject) ResourceManager.GetResource(path);

        return ret;
    }
}
