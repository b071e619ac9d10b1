/*
 * Each press of the Shake button starts two shakes at once on the target's localPosition, one
 * built from Vector3.right and one from Vector3.up.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HOTweenTest2 : MonoBehaviour
{
    [SerializeField]
    private GameObject _target;

    void OnGUI()
    {
        if (GUILayout.Button("Shake"))
        {
            // Duration is 1 second. The two trailing 0.1 values pass straight to HOTween's Shake.
            HOTween.Shake(_target.transform, 1, new TweenParms().Prop("localPosition", Vector3.right).Prop("y", 3f), 0.1f, 0.1f);
            HOTween.Shake(_target.transform, 1, new TweenParms().Prop("localPosition", Vector3.up).Prop("y", 3f), 0.1f, 0.1f);
        }
    }
    
    void OnEnd()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
