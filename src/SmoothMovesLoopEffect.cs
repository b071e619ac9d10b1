/*
 * Drives a BoneAnimation through start, loop and end clips named by serialized fields. Run plays
 * the start clip and switches to the loop clip after the start clip's length, or plays the loop
 * clip directly. Stop plays the end clip and disables after its length, or disables at once.
 */
using UnityEngine;
using SmoothMoves;

public class SmoothMovesLoopEffect : AEffect
{
    [SerializeField]
    private BoneAnimation _boneAnimation;

    [SerializeField]
    private string _startAnimName;
    [SerializeField]
    private string _loopAnimName;
    [SerializeField]
    private string _endAnimName;

	// Use this for initialization
	void Start () {
	}

    override protected void OnMyEnable()
    {
        _boneAnimation.enabled = true;
        _boneAnimation.renderer.enabled = true;
    }

    override protected void OnMyRun()
    {
        // The names are compared with string.Empty, so only an empty name skips a stage; a null
        // name still takes the branch.
        if (string.Empty != _startAnimName)
        {
            _boneAnimation.Play(_startAnimName);
            Invoke("OnCompleteAnimationStart", _boneAnimation[_startAnimName].length);
        }
        else if (string.Empty != _loopAnimName)
        {
            _boneAnimation.Play(_loopAnimName);
        }
    }

    override protected void OnMyStop()
    {
        if (string.Empty != _endAnimName)
        {
            try
            {
                _boneAnimation.Play(_endAnimName);
                Invoke("OnCompleteAnimationEnd", _boneAnimation[_endAnimName].length);
            }
            catch(System.Exception e) {
                
            }
        }
        else
        {
            Disable();
        }
    }

    override protected void OnMyDisable()
    {
        // Exceptions from stopping or cancelling are caught, so the renderer and the component
        // below are still switched off.
        try {
            _boneAnimation.Stop();

            CancelInvoke();
        }
        catch(System.Exception e) {
                
        }

        _boneAnimation.renderer.enabled = false;
        _boneAnimation.enabled = false;
    }

    void OnCompleteAnimationStart()
    {
        if (string.Empty != _startAnimName)
        {
            _boneAnimation.Play(_loopAnimName);
        }
    }

    void OnCompleteAnimationEnd()
    {
        Disable();
    }
}
