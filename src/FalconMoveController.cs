/*
 * Moves a character that falls under force like the base mover while it is not flying. On each
 * such step it also checks the land layer below to work out whether the character is low enough
 * for a landing attack. When it passes the height ceiling in an allowed state, it snaps to the
 * ceiling and is sent a Land input. Other code reads these flags through IslandAttackRange and
 * IsCheckHighLanded. While flying, the fly mover's wave motion takes over.
 */
using UnityEngine;

public class FalconMoveController : FlyMoveController
{
	[SerializeField]
	private float _landAttackRange;

	private bool _islandAttackRange;

	private bool _isHighLanded;

	public float LandAttackRange
	{
		get
		{
			return _landAttackRange;
		}
		set
		{
			_landAttackRange = value;
		}
	}

	protected override void OnMyUpdate()
	{
		if (Owner.StateController.GetCurrCharacterStateType() == CharacterStateType.FlyForceFall)
		{
			// In the forced-fall state, each frame queues a downward add-force, which becomes the
			// vertical speed on the next step, and sends Land.
			SetAddForce(-1000f);
			Owner.StateController.Input(StateInputType.Land);
		}
		if (!IsFly)
		{
			// The speed before the step is kept so that the change from rising to not rising can
			// be caught and turned into a Fall input.
			float currSpeed = CurrSpeed;
			if (IsAddForce)
			{
				CurrSpeed = AddForce;
				IsAddForce = false;
			}
			AddForce = 0f;
			float num = CurrForce * Time.deltaTime;
			CurrSpeed += num;
			Vector3 motion = new Vector3(SpeedX, CurrSpeed, 0f);
			CharacterController.Move(motion * Time.deltaTime);
			CheckLimitToHigh();
			CheckLimitToLandAttack();
			if (currSpeed > 0f && CurrSpeed <= 0f)
			{
				Owner.StateController.Input(StateInputType.Fall);
			}
			// After Move, the speed is replaced by the real vertical velocity taken from the
			// change in position, so a blocked move leaves the speed at zero.
			float num2 = (base.CharacterController.transform.position.y - LastPos.y) / Time.deltaTime;
			CurrSpeed = num2;
			LastPos = base.CharacterController.transform.position;
		}
		else
		{
			base.OnMyUpdate();
		}
	}

	protected void CheckLimitToLandAttack()
	{
		float num = RayForCheckLimitLandAttack();
		// The flag is set when y is below _landAttackRange plus the ground reference. For example,
		// a ground hit at y=-200 gives -160, so with a range of 100 the flag is true below y=-60.
		// If the reference were negative-free, y+1 would be used instead.
		if (base.CharacterController.transform.position.y < _landAttackRange + ((!(num < 0f)) ? num : (base.CharacterController.transform.position.y + 1f)))
		{
			_islandAttackRange = true;
		}
		else
		{
			_islandAttackRange = false;
		}
	}

	private float RayForCheckLimitLandAttack()
	{
		Vector3 position = Owner.transform.position;
		// The ray starts at the fixed height 320 at the owner's x and is cast along the
		// controller's down vector for up to twice the screen height, hitting only the land layer.
		position.y = 320f;
		int layerMask = 1 << LayerMask.NameToLayer(Common.LayerNameLand);
		RaycastHit hitInfo;
		if (Physics.Raycast(new Ray(position, -base.transform.up), out hitInfo, Common.ScreenHeight * 2f, layerMask))
		{
			position = hitInfo.point;
		}
		else
		{
			// On a miss, the result becomes 320 minus twice the screen height, plus 40.
			position += Vector3.up * Common.ScreenHeight * -2f;
		}
		return position.y + 40f;
	}

	public override void SetStateFromLimitToHigh()
	{
		_isHighLanded = false;
		// The ceiling clamp and the Land input happen only outside the tag-out, tag-in and
		// special-attack states. The base CheckLimitToHigh skips its own clamp for Falcon, so this
		// is where the clamp happens.
		if (Owner.StateController.GetCurrCharacterStateType() != CharacterStateType.TagOutTimeOut && Owner.StateController.GetCurrCharacterStateType() != CharacterStateType.TagOutBeAttacked && Owner.StateController.GetCurrCharacterStateType() != CharacterStateType.TagIn && Owner.StateController.GetCurrCharacterStateType() != CharacterStateType.SpecialAttack)
		{
			_isHighLanded = true;
			Vector3 position = base.CharacterController.transform.position;
			position.y = HighMark;
			base.CharacterController.transform.position = position;
			Owner.StateController.Input(StateInputType.Land);
		}
	}

	public override void SetCurrentSpeed()
	{
		CurrSpeed = 0f;
	}

	public override void SetCurrentForce(float _force)
	{
		CurrForce = _force;
	}

	public void LimitToLandAttackRange(float lowMark)
	{
		_landAttackRange = lowMark;
	}

	public override bool IslandAttackRange()
	{
		return _islandAttackRange;
	}

	public override bool IsCheckHighLanded()
	{
		return _isHighLanded;
	}
}
