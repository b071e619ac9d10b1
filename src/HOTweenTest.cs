/*
 * Tweens this object's localPosition over _time seconds with the chosen ease.
 */
using UnityEngine;
using Holoville.HOTween;


public class HOTweenTest : MonoBehaviour
{
    [SerializeField]
    private Vector3 _pos;

    [SerializeField]
    private float _time;

    [SerializeField]
    private EaseType _easeType;

	void Start ()
    {
        HOTween.Init();
        // The third Prop argument makes _pos relative. Example: starting at (2,0,0) with _pos
        // (1,0,0), the object ends at (3,0,0).
        HOTween.To(transform, _time, new TweenParms()
            .Prop("localPosition", _pos, true)
            .Ease(_easeType));
	}
	
	void Update ()
    {
	
	}
}
