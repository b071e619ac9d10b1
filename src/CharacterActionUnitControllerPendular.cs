/*
 * Holds inspector-set tuning for a pendular action unit: animation names for holding and
 * releasing, release forces, a tap height and angle, and a per-level table of rotation limits and
 * speeds. Other code reads these through read-only properties and gets a level's row from
 * FindProperty.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class CharacterActionUnitControllerPendular : CharacterActionUnitControllerNormal {
	[System.Serializable]
	public class Property {
		/// <summary>
		/// Level is kept as a string and matched against the integer level's ToString, so "2"
		/// matches level 2 but "02" does not.
		/// </summary>
		public string	level = "0";
		public float	rotate_Limit = 120f;
		public float	rotate_InitSpeed = 200f;
		public float	rotate_addSpeed = 400f;
	}
	
	[SerializeField] private float		tapCheckAngle = 90f;
	[SerializeField] private string		animationNameHold = string.Empty;
	[SerializeField] private string		animationNameTapRelease = string.Empty;
	[SerializeField] private string		animationNameSwingRelease = string.Empty;
	[SerializeField] private string		animationNameGroundTapRelease = string.Empty;

	[SerializeField] private float		tapReleaseAddForce = 400f;
	[SerializeField] private float		swingReleaseAddForce = 400f;

	[SerializeField] private float		tapHeight = 150f;

	[SerializeField] private List<Property>		propertyByLevel = new List<Property>();

	public override CharacterActionUnitType GetCharacterActionUnitType (){ return CharacterActionUnitType.pendular; }
	
	public float TapCheckAngle{ get{ return tapCheckAngle; }}
	public string AnimationNameHold{ get{ return animationNameHold; }}
	public string AnimationNameTapRelease{ get{ return animationNameTapRelease; }}
	public string AnimationNameSwingRelease{ get{ return animationNameSwingRelease; }}
	public string AnimationNameGroundTapRelease{ get{ return animationNameGroundTapRelease; }}
	public float TapReleaseAddForce{ get{ return tapReleaseAddForce; }}
	public float SwingReleaseAddForce{ get{ return swingReleaseAddForce; }}
	public float TapHeight{ get{ return tapHeight; }}

	public Property FindProperty(int level)
	{
		// List.Find returns the first match, so if two rows share a level the earlier one wins; if
		// no row matches it returns null.
		Property prop = propertyByLevel.Find( (Property _findProp) =>
		{
			return _findProp.level == level.ToString();
		});

		return prop;
	}
}
