/*
 * Shows an on-screen Run button that plays the configured bone animation by name. It then logs the
 * name, frame rate and length of the animation at index 0.
 */
using UnityEngine;
using SmoothMoves;

public class SmoothMovesTest : MonoBehaviour {

    [SerializeField]
    private BoneAnimation _boneAnimation;
    [SerializeField]
    private string _animName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUILayout.Button("Run"))
        {
            _boneAnimation.Play(_animName);
            Debug.Log(_boneAnimation[0].name);
            Debug.Log(_boneAnimation[0].fps);
            Debug.Log(_boneAnimation[0].length);
        }
    }
}
