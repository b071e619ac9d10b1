/*
 * Shows the caution renderer for a given duration, then hides it and calls the supplied end
 * callback. Disable also cancels a pending timed end, so a caller can abort the run without the
 * callback firing.
 */
using UnityEngine;

public class ObstacleRocketType1Caution : MonoBehaviour
{
	[SerializeField] private Renderer _renderer;

	private Vector3 _originalLocalPosition;
	private DefaultDelegate _onEndDelegate;

	private void Awake()
	{
		this._originalLocalPosition = this.transform.localPosition;
	}

	public void Run(float duration, DefaultDelegate onEndDelegate)
	{
		this._onEndDelegate = onEndDelegate;

		this.Enable();
		// Invoke by method name schedules OnEndRun after duration seconds; renaming that method
		// would stop the timer from firing.
		this.Invoke("OnEndRun", duration);
	}

	private void OnEndRun()
	{
		this.Disable();

		if ( null != this._onEndDelegate )
		{
			this._onEndDelegate();
		}
	}

	public void Enable()
	{
		this._renderer.enabled = true;
	}

	public void Disable()
	{
		this.CancelInvoke("OnEndRun");
		this._renderer.enabled = false;
	}
}
