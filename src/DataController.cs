/*
 * Exposes inspector-set movement tuning for one character: gravity, tread and spiderweb jumps, the
 * air control type, tag-in and tag-out movement, and speed rates. It also caches the hero's
 * PlayHeroData from the play data controller at init. The cache stays null when there is no Play
 * instance or no data for the character type, so readers check it for null, as CollisionController
 * does.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DataController : AController
{	
	[SerializeField] private float _gravity;
	/// <summary>
	/// Jumps are set as a height paired with a duration, with a separate pair for tread, spiderweb,
	/// tag-in and tag-out.
	/// </summary>
	[SerializeField] private float _treadJumpHeight;
	[SerializeField] private float _treadJumpDuration;
	[SerializeField] private ControlTypeInAir _controlTypeInAir;
	[SerializeField] private float _spiderwebJumpHeight;
	[SerializeField] private float _spiderwebJumpDuration;
	
	// tag in
	[SerializeField] private Vector3 _tagInStartPosition;
	/// <summary>
	/// The tag-in and tag-out values are only stored and exposed here; the code that reads them
	/// decides how they are used.
	/// </summary>
	[SerializeField] private float _tagInEndX;
	[SerializeField] private float _tagInSpeedX;
	[SerializeField] private float _tagInJumpHeight;
	[SerializeField] private float _tagInJumpDuration;

	// tag out
	[SerializeField] private float _tagOutEndX;
	[SerializeField] private float _tagOutSpeedX;
	[SerializeField] private float _tagOutJumpHeight;
	[SerializeField] private float _tagOutJumpDuration;

	// play hero data
	private PlayHeroData _playHeroData;

	[SerializeField] private float	_waspWingSpeedRate = 2f;
	[SerializeField] private float	_runDeathSpeedRate = 2f;

	public float Gravity
	{
		get { return _gravity; }
	}
	
	public float TreadJumpHeight
	{
		get { return _treadJumpHeight; }
	}
	
	public float TreadJumpDuration
	{
		get { return _treadJumpDuration; }
	}
	
	public ControlTypeInAir ControlTypeInAir
	{
		get { return _controlTypeInAir; }
	}
	
	public float SpiderwebJumpHeight
	{
		get { return _spiderwebJumpHeight; }
	}
	
	public float SpiderwebJumpDuration
	{
		get { return _spiderwebJumpDuration; }
	}

	public Vector3 TagInStartPosition
	{
		get { return this._tagInStartPosition; }
	}

	public float TagInEndX
	{
		get { return this._tagInEndX; }
	}

	public float TagInSpeedX
	{
		get { return this._tagInSpeedX; }
	}

	public float TagInJumpHeight
	{
		get { return this._tagInJumpHeight; }
	}

	public float TagInJumpDuration
	{
		get { return this._tagInJumpDuration; }
	}

	public float TagOutEndX
	{
		get { return this._tagOutEndX; }
	}

	public float TagOutSpeedX
	{
		get { return this._tagOutSpeedX; }
	}

	public float TagOutJumpHeight
	{
		get { return this._tagOutJumpHeight; }
	}

	public float TagOutJumpDuration
	{
		get { return this._tagOutJumpDuration; }
	}

	public PlayHeroData PlayHeroData
	{
		get { return this._playHeroData; }
	}

	public float WaspWingSpeedRate
	{
		get { return _waspWingSpeedRate; }
	}
	
	public float RunDeathSpeedRate
	{
		get { return _runDeathSpeedRate; }
	}

	protected override void OnInit()
	{
		if (null != Play.Instance)
		{
			// The lookup uses InfoController's character type, so the InfoController must already
			// be set up. PlayHeroData stays null until OnInit has run.
			_playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(Owner.InfoController.CharacterType);
		}
	}
}
