/*
 * Adds a fly mode on top of the base mover. StartFly places the owner at its tag-in start
 * position, shifted by the camera container's x, and turns on wave flight. StopFly returns to base
 * physics. The flag is cleared on enable and on disable.
 */
using UnityEngine;

public class FlyMoveController : MoveController
{
	[SerializeField]
	private float _waveMoveY;

	[SerializeField]
	private float _waveMoveAmplitude;

	[SerializeField]
	private float _waveMovePeriod;

	private bool _isFly;

	public bool IsFly
	{
		get
		{
			return _isFly;
		}
	}

	public void StartFly()
	{
		Vector3 tagInStartPosition = Owner.DataController.TagInStartPosition;
		tagInStartPosition.x += Play.Instance.MainCameraContainerTransform.position.x;
		Owner.transform.position = tagInStartPosition;
		_isFly = true;
	}

	public void StopFly()
	{
		_isFly = false;
		Init();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		_isFly = false;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		_isFly = false;
	}

	protected override void OnMyUpdate()
	{
		if (!_isFly)
		{
			base.OnMyUpdate();
		}
		else
		{
			// The target y is sin(x / period) * amplitude + _waveMoveY. The move is by the
			// difference from the current y, so the character follows the curve wherever it
			// starts. For example, at x=0 the target is _waveMoveY.
			float time = Mathf.Sin(Owner.transform.position.x / _waveMovePeriod) * _waveMoveAmplitude + _waveMoveY;
			AdditionalMove(new Vector3(SpeedX * Time.deltaTime, time - Owner.transform.position.y, 0f));
		}
	}
}
