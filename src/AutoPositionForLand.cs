using UnityEngine;

/// <summary>
/// Each frame snaps this object's height onto the nearest object on the "Land" layer.
/// </summary>
public class AutoPositionForLand : MonoBehaviour {
	
	RaycastHit Rhit;

	void Awake () 
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//물리엔진에 레이캐스팅에 쏠 광선
   		int unitLayerMask = 1 << LayerMask.NameToLayer("Land");
		Ray ray   = new Ray(transform.position, -transform.up);	   //아래로
		Ray ray2   = new Ray(transform.position,  transform.up);    //위로
	
		//아래에 Land가 있는지
		if (Physics.Raycast(ray, out Rhit, Mathf.Infinity, unitLayerMask))
		{
			// It uses the hit collider's transform y, not the hit point, so the pivot of the land
			// object decides the height.
			transform.position = new Vector3( transform.position.x, Rhit.transform.position.y, transform.position.z);
		}
		
		//위에 Land가 있는지
		else if(Physics.Raycast(ray2, out Rhit, Mathf.Infinity, unitLayerMask))
		{
			transform.position = new Vector3( transform.position.x, Rhit.transform.position.y, transform.position.z);

		}
		
		//전부 없을시 타운아래로
		else
		{
			// With no land either way, the object drops 1000 units every frame, sending it out of
			// view.
			transform.position = new Vector3( transform.position.x, transform.position.y-1000.0f, transform.position.z);
		}
	}
}
