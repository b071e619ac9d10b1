/*
 * Adds a pendulum mode on top of the fly mover. While it is on, base physics is skipped and only
 * the ceiling is checked, and the position is moved from outside. Start and stop switch the camera
 * between following the character and the camera mode, and StopPendular also calls Init.
 */
using UnityEngine;

public class PendularMoveController : FlyMoveController
{
	private bool _isPendular;

	public void StartPendular()
	{
		_isPendular = true;
		Play.Instance.CharacterCameraLinker.SetCameraAttachMode(CharacterCameraLinker.AttachMode.Character);
	}

	public void StopPendular()
	{
		_isPendular = false;
		Init();
		Play.Instance.CharacterCameraLinker.SetCameraAttachMode(CharacterCameraLinker.AttachMode.Camera);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		_isPendular = false;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		_isPendular = false;
	}

	protected override void OnMyUpdate()
	{
		if (_isPendular)
		{
			CheckLimitToHigh();
		}
		else
		{
			base.OnMyUpdate();
		}
	}
}
