/*
 * A singleton that parks itself at a fixed offset from the main camera container and hands
 * obstacle trigger requests to its serialized InGameTriggerRayObser.
 */
using UnityEngine;

public class InGameTriggerManager : MonoBehaviour {

	[SerializeField]
	InGameTriggerRayObser _IngameTriggerRayObserve;
	static InGameTriggerManager mInstance;
	public static InGameTriggerManager instance {
		
		get{
			if( mInstance == null )
			{
				if(mInstance == null)
				{
					// Creates a bare GameObject with this component when no instance exists yet.
					mInstance = new GameObject("InGameTriggerManager").AddComponent<InGameTriggerManager>();
				}
			}
			return mInstance;
		}
	}
	
	void Awake(){
		if(mInstance == null){
			mInstance = this;
		}
		
		
	}

	// Use this for initialization
	void Start () {
		// Places the manager 620 units right of and 600 units above the container, then parents it
		// there. Parenting keeps the world position, so the offset then moves with the camera.
		gameObject.transform.position = 	new Vector3(Play.Instance.MainCameraContainerTransform.position.x + 620f, Play.Instance.MainCameraContainerTransform.position.y + 600f, Play.Instance.MainCameraContainerTransform.position.z);
		gameObject.transform.parent = Play.Instance.MainCameraContainerTransform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetTrigger(ObstacleType _Type)
	{
		_IngameTriggerRayObserve.PlayTrigger(_Type);
	}
}
