/*
 * Throws a hook rope and swings on it. Throw attaches the hook to the owner and enters Fly.
 * LateUpdate then moves the hook along hook_throw_Angle until its world y passes
 * hook_throw_MaxHeight. OnRopeLocked detaches the hook, zeroes the mover's forces, starts pendular
 * mode and calls the locked delegate. While Locked, the rope is shortened or lengthened through
 * the current pendular state until the length budget runs out. Two cooldowns, restored by Invoke
 * by method name, gate Throw.
 */
using System;
using UnityEngine;

public class RopeController : AController
{
	public enum RopeState
	{
		None,
		Fly,
		Locked
	}

	private RopeState ropeState;

	[SerializeField]
	private GameObject ropeObject;

	[SerializeField]
	private LineRenderer ropeRenderer;

	private Action ropeLockedDelegate;

	private float recude_RemainLength;

	[SerializeField]
	private Vector3 posOffset = Vector3.zero;

	[SerializeField]
	private float hook_throw_Angle = 50f;

	[SerializeField]
	private float hook_throw_Speed = 3000f;

	[SerializeField]
	private float hook_throw_MaxHeight = 10f;

	[SerializeField]
	private float hook_string_Cooltime = 0.1f;

	[SerializeField]
	private float hook_action_Cooltime = 0.1f;

	[SerializeField]
	private float hook_length_Min = 3f;

	[SerializeField]
	private float hook_length_AdjustSpeed = 1f;

	private bool throw_enabled = true;

	private bool action_enabled = true;

	public RopeState CurrentState
	{
		get
		{
			return ropeState;
		}
	}

	public GameObject RopeObject
	{
		get
		{
			return ropeObject;
		}
	}

	private void Start()
	{
		// Takes the owner from the Character on the same GameObject, and the line stays hidden
		// until a throw.
		Init(GetComponent<Character>());
		ropeRenderer.enabled = false;
	}

	private void LateUpdate()
	{
		switch (ropeState)
		{
		case RopeState.None:
			break;
		case RopeState.Fly:
			updateFly(Time.deltaTime);
			updateRopeRenderer();
			break;
		case RopeState.Locked:
			updateLocked();
			updateRopeRenderer();
			break;
		}
	}

	public void directLockedRope()
	{
		if (ropeState == RopeState.Fly)
		{
			Vector3 position = Vector3.right;
			// The direction is right rotated about z by the angle; for example, 50° gives (cos50,
			// sin50).
			position = Quaternion.Euler(0f, 0f, hook_throw_Angle) * position;
			position.Normalize();
			Vector3 b = position * hook_throw_MaxHeight;
			// Jumps the hook the whole max-height distance along the direction at once, then locks
			// it.
			ropeObject.transform.localPosition += b;
			OnRopeLocked();
		}
	}

	private void updateFly(float deltaTime)
	{
		if (ropeState == RopeState.Fly)
		{
			Vector3 position = Vector3.right;
			position = Quaternion.Euler(0f, 0f, hook_throw_Angle) * position;
			position.Normalize();
			// For example, at a speed of 3000 and a delta of 0.02, the hook moves 60 units a
			// frame.
			Vector3 b = position * hook_throw_Speed * deltaTime;
			ropeObject.transform.localPosition += b;
			// Checks the hook's world y against the max height, while the steps above move it in
			// local space.
			if (ropeObject.transform.position.y > hook_throw_MaxHeight)
			{
				OnRopeLocked();
			}
		}
	}

	private void OnRopeLocked()
	{
		// Throwing stays blocked until hook_string_Cooltime has passed.
		throw_enabled = false;
		Invoke("enable_string_cootime", hook_string_Cooltime);
		Owner.MoveController.SetForce(0f);
		Owner.MoveController.SetAddForce(0f);
		ropeState = RopeState.Locked;
		// Unparented so the hook stays fixed in the world while the owner swings.
		ropeObject.transform.parent = null;
		float a = Vector3.Distance(Owner.transform.position, ropeObject.transform.position);
		// The budget is |distance - hook_length_Min|. For example, a distance of 10 and a minimum
		// of 3 give 7, which at an adjust speed of 1 lasts about 7 seconds.
		recude_RemainLength = Mathf.Abs(a - hook_length_Min);
		startPendularMoveControler();
		if (ropeLockedDelegate != null)
		{
			ropeLockedDelegate();
		}
	}

	private void startPendularMoveControler()
	{
		PendularMoveController pendularMoveController = Owner.MoveController as PendularMoveController;
		if (null != pendularMoveController)
		{
			pendularMoveController.StartPendular();
		}
	}

	private void stopPendularMoveControler()
	{
		PendularMoveController pendularMoveController = Owner.MoveController as PendularMoveController;
		if (null != pendularMoveController)
		{
			pendularMoveController.StopPendular();
		}
	}

	private void updateLocked()
	{
		float num = Vector3.Distance(Owner.transform.position, ropeObject.transform.position);
		float num2 = hook_length_AdjustSpeed * Time.deltaTime;
		recude_RemainLength -= num2;
		// Adjusting stops once the budget drops below zero.
		if (!(recude_RemainLength < 0f))
		{
			NewCharacterStateControlPendular newCharacterStateControlPendular = Owner.StateController.GetCurrCharacterState() as NewCharacterStateControlPendular;
			if (newCharacterStateControlPendular != null)
			{
				// The rope is shortened while it is longer than the minimum and lengthened once it
				// is at or below it.
				if (num > hook_length_Min)
				{
					newCharacterStateControlPendular.ReduceRope(num2);
				}
				else
				{
					newCharacterStateControlPendular.ExtendRope(num2);
				}
			}
		}
	}

	public bool Throw()
	{
		if (!throw_enabled)
		{
			return false;
		}
		if (!action_enabled)
		{
			return false;
		}
		ropeRenderer.enabled = true;
		ropeObject.transform.parent = Owner.transform;
		ropeObject.transform.localPosition = Vector3.zero;
		ropeState = RopeState.Fly;
		action_enabled = false;
		// Cancels a pending Reset from DestoryByTime so the rope is not hidden in the middle of a
		// throw.
		CancelInvoke("Reset");
		base.Invoke("enable_action_cootime", hook_action_Cooltime);
		return true;
	}

	private void enable_string_cootime()
	{
		throw_enabled = true;
	}

	private void enable_action_cootime()
	{
		action_enabled = true;
	}

	public void SetRopeLockedDelegate(Action ropeLockedDelegate)
	{
		this.ropeLockedDelegate = ropeLockedDelegate;
	}

	public void DestoryByTime(float time)
	{
		// Setting None stops the updates at once, while the visuals stay until the scheduled
		// Reset.
		ropeState = RopeState.None;
		CancelInvoke("Reset");
		Invoke("Reset", time);
	}

	public void Reset()
	{
		ropeState = RopeState.None;
		ropeRenderer.enabled = false;
		ropeObject.transform.parent = Owner.transform;
		ropeObject.transform.localPosition = Vector3.zero;
		ropeRenderer.SetPosition(0, Vector3.zero);
		ropeRenderer.SetPosition(1, Vector3.zero);
	}

	private void updateRopeRenderer()
	{
		// The line starts at the owner shifted by posOffset and ends at the hook.
		ropeRenderer.SetPosition(0, posOffset + Owner.transform.position);
		ropeRenderer.SetPosition(1, ropeObject.transform.position);
	}
}
