/*
 * Shows a transition by playing a bone animation with its renderer and camera enabled, then turns
 * all three off after _transitionDuration seconds; Start turns them off at load.
 */
using UnityEngine;

public class MySectionTransition : MonoBehaviour
{
    [SerializeField]
    private float _transitionDuration;
    [SerializeField]
    private SmoothMoves.BoneAnimation _transitionAnimation;
    [SerializeField]
    private Renderer _renderer;
    [SerializeField]
    private Camera _camera;

    public MySectionTransition()
    {

    }

    private void Start()
    {
        StopTransition();
    }

    public void StartTransition()
    {
        // Cancelling first drops a pending StopTransition, so a restart mid-transition runs for
        // the full duration again.
        CancelInvoke();
        _transitionAnimation.Play();
        _renderer.enabled = true;
        _camera.enabled = true;
        Invoke("StopTransition", _transitionDuration);
    }

    public void StopTransition()
    {
        _transitionAnimation.Stop();
        _renderer.enabled = false;
        _camera.enabled = false;
    }
}
