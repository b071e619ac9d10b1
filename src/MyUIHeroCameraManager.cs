/*
 * This finds the hero object named after a character type under the hero group, or under this
 * object when no group is set. If none exists it falls back to a placeholder, and it can return
 * the camera child inside the hero.
 */
using UnityEngine;

public class MyUIHeroCameraManager : MonoBehaviour 
{
	[SerializeField] private Transform _heroGroup;
	[SerializeField] private Transform _commingSoonTransform;
	[SerializeField] private string _cameraName;

	public GameObject GetHeroObject(CharacterType characterType)
	{
		var heroGroup = _heroGroup;
		if (null == heroGroup) 
		{
			heroGroup = transform;
		}
		var hero = heroGroup.FindChild (characterType.ToString ());
        if (null == hero)
        {
            hero = _commingSoonTransform;
        }
		return hero.gameObject;
	}

	public Camera GetHeroCamera(CharacterType characterType)
	{
		GameObject go = GetHeroObject (characterType);
		// If the hero has no child named _cameraName, this is null and reading its camera throws.
		Transform cameraTransform = go.transform.FindChild (_cameraName);
		return cameraTransform.camera;
	}
}
