/*
 * Holds per-character identity set in the inspector, namely the hero type, character type and body
 * transform. It also holds run-time values that other controllers read and write, such as the
 * trial count, running distance, start position and armed flag. Enabling the component resets only
 * IsArmed to true.
 */
using UnityEngine;

public class InfoController : AController
{
	[SerializeField] private HeroType _heroType;
	[SerializeField] private CharacterType _characterType;
	[SerializeField] private Transform _body;

	private int _usedTrialCount = 0;
	private float _runningDistance = 0f;

	private Vector3 _currStartPos = Vector3.zero;

	private bool _isArmed = true;

	public Vector3 CurrStartPos
	{
		get { return this._currStartPos; }
		set { this._currStartPos = value; }
	}

	public int UsedTrialCount
	{
		get { return this._usedTrialCount; }
		set { this._usedTrialCount = value; }
	}
	
	public float RunningDistance
	{
		get { return _runningDistance; }
		set { _runningDistance = value; }
	}

	public Transform Body
	{
		get { return this._body; }
	}

	public HeroType HeroType
	{
		get { return this._heroType; }
	}

	public CharacterType CharacterType
	{
		get { return this._characterType; }
	}

	public bool IsArmed
	{
		get { return this._isArmed; }
		set { this._isArmed = value; }
	}

	protected override void OnEnable()
	{
		_isArmed = true;
	}
}
