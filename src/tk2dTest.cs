/*
 * The run button plays the clip named CoinG_pop and registers OnAnimationComplete. That callback
 * logs the finished clip's id beside the id looked up for that name, so the two can be compared.
 */
using UnityEngine;

public class tk2dTest : MonoBehaviour {
    [SerializeField]
    private tk2dAnimatedSprite _animatedSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnAnimationComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        Debug.Log(clipId);
        Debug.Log(sprite.GetClipIdByName("CoinG_pop"));
    }

    void OnGUI()
    {
        if (GUILayout.Button("run"))
        {
            _animatedSprite.Play("CoinG_pop");
            _animatedSprite.animationCompleteDelegate = OnAnimationComplete;
        }
    }
}
