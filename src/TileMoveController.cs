/*
 * Moves its own transform by _speed per second every frame, while the start, stop, pause and
 * resume calls also start or stop the map background.
 */
using UnityEngine;

public class TileMoveController : MonoBehaviour
{
    [SerializeField]
    private MapBackgroundManager _mapBackgroundManager;
    [SerializeField]
    private Vector3 _speed;
    private bool _isMoving;

    public TileMoveController()
    {
    }

    public void StartMove(Vector3 speed)
    {
        _speed = speed;
        _isMoving = true;
        _mapBackgroundManager.StartMove();
    }

    public void StartMove()
    {
        _isMoving = true;
        _mapBackgroundManager.StartMove();
    }

    public void StopMove()
    {
        // Zeroing _speed is what halts the per-frame translation; PauseMove and ResumeMove only
        // flip _isMoving and the background and keep _speed.
        _speed = Vector3.zero;
        _isMoving = false;
        _mapBackgroundManager.StopMove();
    }

    public void PauseMove()
    {
        _isMoving = false;
        _mapBackgroundManager.StopMove();
    }

    public void ResumeMove()
    {
        _isMoving = true;
        _mapBackgroundManager.StartMove();
    }

    private void Update()
    {
        // Scaled by frame time, in local space, so a speed of (-6, 0, 0) moves 0.1 units in one
        // frame at 60 frames per second.
        transform.Translate(_speed * Time.deltaTime);
    }

    private void FixedUpdate()
    {
    }
}
