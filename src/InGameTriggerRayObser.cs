/*
 * Spawns obstacle effects on the ground below this object. PlayTrigger stores the requested type
 * and casts rays straight down against the "Land" layer, stepping the ray origin sideways until
 * one hits. SetFX then instantiates the prefab matching the stored type at the hit.
 */
using UnityEngine;


public class InGameTriggerRayObser : MonoBehaviour {
	RaycastHit Rhit;

	bool _OnTrigger = true;
	public bool TriggerToggle
	{
		get
		{
			return _OnTrigger;
		}
		set
		{
			_OnTrigger = value;
		}
	}

	ObstacleType _CurrentType;
	public GameObject GO_Obs_FallingFire;
	public GameObject Go_Obs_TeslaField;
	public GameObject Go_Obs_Rocket1;



	// Use this for initialization
	void Start () {
		
	}
	
	public void PlayTrigger(ObstacleType _Type) {

		_CurrentType = _Type;

		// Bit mask that limits the raycast to the layer named "Land".
		int layerMask = 1<<LayerMask.NameToLayer("Land");

		Vector3 _CurPos = transform.position;
		// Steps x by Common.DefaultTileWidth per miss, at most 100 tries. If the first hit comes
		// on the third try, the origin is start x + 2 × DefaultTileWidth. After 100 misses nothing
		// is spawned.
		for(int i = 0; i < 100; i++)
		{
			Ray ray = 	new Ray(_CurPos, -transform.up);
			if(Physics.Raycast(ray,out Rhit,float.PositiveInfinity, layerMask))
			{
				SetFX(Rhit.transform, Rhit.point);
				break;
			}
			{
				// Runs only on a miss, because a hit breaks out of the loop first.
				_CurPos.x += Common.DefaultTileWidth;


			}

			
		}


	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void SetFX(Transform _Transform, Vector3 pos)
	{
		// All spawned pieces get depth -10, whatever the hit point's z.
		pos.z = -10f;
		switch(_CurrentType)
		{
		case ObstacleType.Distance_FallingFire:
			GameObject GO_Obs_FallingFirePiece =  Instantiate(GO_Obs_FallingFire) as GameObject;
			GO_Obs_FallingFirePiece.transform.parent = _Transform;
			GO_Obs_FallingFirePiece.transform.localScale = Vector3.one;
			GO_Obs_FallingFirePiece.transform.position = pos;
			break;
		case ObstacleType.Trigger_TeslaField:
			GameObject GO_Obs_TeslaField =  Instantiate(Go_Obs_TeslaField) as GameObject;
			GO_Obs_TeslaField.transform.parent = _Transform;
			GO_Obs_TeslaField.transform.localScale = Vector3.one;
			GO_Obs_TeslaField.transform.position = pos;
			break;
		case ObstacleType.Firing_Rocket1:
			GameObject GO_Obs_Rocket1 =  Instantiate(Go_Obs_Rocket1) as GameObject;
			// The rocket ignores the hit point. It needs an active object named "RocketDummy" and
			// sits at local (0,0,-10) under it.
			GO_Obs_Rocket1.transform.parent = GameObject.Find("RocketDummy").transform;
			GO_Obs_Rocket1.transform.localPosition = new Vector3(0,0,-10);
			break;
		}
	}
}
