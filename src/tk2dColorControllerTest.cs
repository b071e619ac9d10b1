/*
 * Initializes HOTween at start. Pressing the SetColor button passes the inspector values to the
 * controller: the target colour, in duration and ease type, delay, and out duration and ease type.
 */
using Holoville.HOTween;
using UnityEngine;

public class tk2dColorControllerTest : MonoBehaviour {
    [SerializeField]
    private tk2dColorController _controller;

    [SerializeField]
    private Color _color;
    [SerializeField]
    private float _inDuration;
    [SerializeField]
    private EaseType _inEaseType;
    [SerializeField]
    private float _delay;
    [SerializeField]
    private float _outDuration;
    [SerializeField]
    private EaseType _outEaseType;

	// Use this for initialization
	void Start () {
        HOTween.Init();
	}


    void OnGUI()
    {
        if (GUILayout.Button("SetColor"))
        {
            _controller.SetColor(_color, _inDuration, _inEaseType, _delay, _outDuration, _outEaseType);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
