using UnityEngine;

/// <summary>
/// Destroys its object once _AliveTime seconds have passed.
/// </summary>
public class SetDestroyGameObject : MonoBehaviour {
    private float _CurrentTime = 0f;
    [SerializeField]
    private float _AliveTime = 3f;

    private bool _isAliveFlag = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        _CurrentTime += Time.deltaTime;
        if (_AliveTime < _CurrentTime && _isAliveFlag)
        {
            // Flag stops Destroy being called again in the frames before the object is gone.
            _isAliveFlag = false;
			GameObject.Destroy( gameObject );
        }
	}
}
