/*
 * Loads a pattern prefab by name from the Map/Patterns resource path and instantiates it,
 * returning null when no asset is found and otherwise the instance's Pattern component.
 */
using UnityEngine;

public class PatternFactory
{
	public static Pattern BuildPattern(string name)
	{
		GameObject patternAsset = (GameObject) ResourceManager.GetResource("Map/Patterns/" + name);
        if (null == patternAsset)
        {
            return null;
        }

        GameObject patternGO = (GameObject)GameObject.Instantiate(patternAsset);
		Pattern pattern = patternGO.GetComponent<Pattern>();
		
		return pattern;
	}
}
