/*
 * Moves a character through a CharacterController. Each update turns force into vertical speed,
 * applies any pending add-force as the new speed, and moves by the level-based horizontal speed
 * and the vertical speed. It then enforces an optional height ceiling, sends Fall at the top of a
 * rise, and works out vertical speed again from the real displacement. Subclasses override
 * OnMyUpdate and the virtual hooks. Other code drives it through SetForce, SetAddForce,
 * LimitToHighMark and SetSpeedXRate.
 */
using UnityEngine;

public class MoveController : AController
{
	[SerializeField]
	private CharacterController _characterController;

	[SerializeField]
	private float _speedX;

	[SerializeField]
	private float[] _speedXForLevel;

	[SerializeField]
	private float _speedLevelWeight;

	/// <summary>
	/// A 1-based index into _speedXForLevel, so SpeedX needs a value from 1 to the table length.
	/// </summary>
	private int _speedLevel = 1;

	private float _speedXRate = 1f;

	private float _currForce;

	private float _currSpeed;

	private float _addForce;

	private float _highMark;

	private bool _isAddForce;

	private bool _isLimitToHighMark;

	private bool _isCheckTread;

	private Vector3 _lastPos;

	private CharacterType type1;

	public CharacterController CharacterController
	{
		get
		{
			return _characterController;
		}
	}

	public int SpeedLevel
	{
		set
		{
			_speedLevel = value;
		}
	}

	public float SpeedX
	{
		get
		{
			// For example, level 2 with the table [300, 400] and a rate of 1.5 gives 600.
			return _speedXForLevel[_speedLevel - 1] * _speedXRate;
		}
	}

	public float SpeedXRate
	{
		get
		{
			return _speedXRate;
		}
	}

	public bool IsAddForce
	{
		get
		{
			return _isAddForce;
		}
		set
		{
			_isAddForce = value;
		}
	}

	public float CurrForce
	{
		get
		{
			return _currForce;
		}
		set
		{
			_currForce = value;
		}
	}

	public float AddForce
	{
		get
		{
			return _addForce;
		}
		set
		{
			_addForce = value;
		}
	}

	public float CurrSpeed
	{
		get
		{
			return _currSpeed;
		}
		set
		{
			_currSpeed = value;
		}
	}

	public Vector3 LastPos
	{
		get
		{
			return _lastPos;
		}
		set
		{
			_lastPos = value;
		}
	}

	public float HighMark
	{
		get
		{
			return _highMark;
		}
		set
		{
			_highMark = value;
		}
	}

	public bool IsCheckTread
	{
		get
		{
			return _isCheckTread;
		}
		set
		{
			_isCheckTread = value;
		}
	}

	protected override void OnInit()
	{
		_lastPos = _characterController.transform.position;
	}

	public void Init()
	{
		_lastPos = _characterController.transform.position;
		ResetSpeedXRate();
	}

	protected override void OnMyUpdate()
	{
		float currSpeed = _currSpeed;
		if (_isAddForce)
		{
			// A pending add-force replaces the speed rather than adding to it, and force is added
			// after that. For example, SetAddForce(500), a force of -1000 and a delta of 0.02 give
			// a speed of 480 this frame.
			_currSpeed = _addForce;
			_isAddForce = false;
		}
		_addForce = 0f;
		float num = _currForce * Time.deltaTime;
		_currSpeed += num;
		Vector3 motion = new Vector3(SpeedX, _currSpeed, 0f);
		_characterController.Move(motion * Time.deltaTime);
		CheckLimitToHigh();
		// Catches the frame where the character stops rising, which is the top of a jump.
		if (currSpeed > 0f && _currSpeed <= 0f)
		{
			Owner.StateController.Input(StateInputType.Fall);
		}
		if (type1 != Owner.InfoController.CharacterType)
		{
			type1 = Owner.InfoController.CharacterType;
		}
		// The speed is overwritten with the measured displacement divided by deltaTime, so a move
		// blocked by ground or ceiling leaves a speed of zero.
		_currSpeed = (_characterController.transform.position.y - _lastPos.y) / Time.deltaTime;
		_lastPos = _characterController.transform.position;
	}

	protected void CheckLimitToHigh()
	{
		if (_isLimitToHighMark && _characterController.transform.position.y > _highMark)
		{
			// For Falcon the position is not clamped here; its SetStateFromLimitToHigh override
			// does it.
			if (Owner.InfoController.CharacterType != CharacterType.Falcon)
			{
				Vector3 position = _characterController.transform.position;
				position.y = _highMark;
				_characterController.transform.position = position;
				Debug.Log("*******");
			}
			SetStateFromLimitToHigh();
		}
	}

	public virtual void SetStateFromLimitToHigh()
	{
	}

	public void ResetSpeedXRate()
	{
		_speedXRate = 1f;
	}

	public void SetSpeedXRate(float speedXRate)
	{
		_speedXRate = speedXRate;
	}

	public void AdditionalMove(Vector3 motion)
	{
		_characterController.Move(motion);
	}

	public void SetForce(float force)
	{
		_currForce = force;
		// The field is set here and then the subclass hook gets the same value.
		SetCurrentForce(force);
	}

	public void SetAddForce(float force)
	{
		_addForce = force;
		// Takes effect on the next OnMyUpdate, where it replaces the vertical speed.
		_isAddForce = true;
	}

	public virtual void SetCurrentSpeed()
	{
	}

	public virtual void SetCurrentForce(float _force)
	{
	}

	public void LimitToHighMark(float highMark)
	{
		_highMark = highMark;
		_isLimitToHighMark = true;
	}

	public void UnlimitHighMark()
	{
		_isLimitToHighMark = false;
	}

	public virtual bool IslandAttackRange()
	{
		return false;
	}

	public virtual bool IsCheckHighLanded()
	{
		return false;
	}

	public bool IsLanded()
	{
		// Reflects the result of the last Move call.
		return _characterController.isGrounded;
	}

	public bool IsHighLanded()
	{
		return IsCheckHighLanded();
	}
}
