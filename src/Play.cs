/*
 * The central play-scene component, reached through the static Instance. It exposes the scene's
 * managers and owns the per-run PlayInfo and the shared CommonConditionController. Each frame it
 * updates conditions, then effects, then calls the OnUpdate hook. Subclasses fill in the virtual
 * hooks. The base class supplies character swapping, item application, gauge and score changes,
 * and coin combo effects.
 */
using UnityEngine;

public class Play : MonoBehaviour
{
	static Play _instance;

	[SerializeField] PlayCharacterManager _playCharacterManager;
	[SerializeField] Transform _mainCameraContainertransform;
	[SerializeField] MyPoolManager _poolManager;
	[SerializeField] TileRoot _tileRoot;
	[SerializeField] PlayDataController _playDataController;
	[SerializeField] CommonEffectController _effectController;
	[SerializeField] MapGenerator _mapGenerator = null;
    [SerializeField]
    protected CharacterCameraLinker _characterCameraLinker = null;

	public static Play Instance
	{
		get
		{
			return _instance;
		}
	}

	public TileRoot TileRoot
	{
		get
		{
			return _tileRoot;
		}
	}

	public PlayDataController PlayDataController
	{
		get
		{
			return _playDataController;
		}
	}

	public PlayCharacterManager PlayCharacterManager
	{
		get
		{
			return _playCharacterManager;
		}
	}

	public Transform MainCameraContainerTransform
	{
		get
		{
			return _mainCameraContainertransform;
		}
	}

    public MyPoolManager PoolManager
	{
		get
		{
			return _poolManager;
		}
	}

	public CommonEffectController EffectController
	{
		get
		{
			return _effectController;
		}
	}

	public MapGenerator MapGenerator
	{
		get
		{
			return _mapGenerator;
		}
	}
		
	PlayInfo _playInfo = new PlayInfo ();
	CommonConditionController _conditionController = new CommonConditionController ();
	bool _isMoveForward = true;

	public PlayInfo PlayInfo {get {return _playInfo;}}
	public CommonConditionController ConditionController {get {return _conditionController;}}
    public CharacterCameraLinker CharacterCameraLinker
    {
        get
        {
            return _characterCameraLinker;
        }
    }
	
	/// <summary>
	/// Instance is set before DataManager.Init and OnAwake, so code they run can already reach
	/// Play.Instance. The magnet flags are static, so they are reset here rather than carried over
	/// from earlier use.
	/// </summary>
	void Awake ()
	{
		_instance = this;
		DataManager.Init ();

		AItem.isMagnetic = false;
		AItem.isFlyMagnetic = false;

		OnAwake ();
	}

	protected virtual void OnAwake ()
	{
	}

	void Start ()
	{
		OnStart ();
	}

	protected virtual void OnStart ()
	{
		PoolManager.Init ();
	}
	
	void Update ()
	{
		ConditionController.Update ();
		EffectController.MyUpdate ();

		OnUpdate ();
	}

	protected virtual void OnUpdate ()
	{
	}

	void OnDestroy ()
	{
		// After this, Play.Instance returns null. The network manager is re-enabled only while the
		// application singleton is still valid.
		_instance = null;

		if (MyApplication.isValidSingleton ())
			MyApplication.Instance.NetworkManager.enabled = true;
	}

	public virtual bool IsPlaying ()
	{
		return false;
	}

	public virtual void HandleNonPlayingPause ()
	{
	}

	/// <summary>
	/// Called by subclasses each frame. Any state other than run resets the move-forward flag. The
	/// character is then checked against the left-behind and fall-death limits, and the run
	/// distance in meters is taken from the camera container's x position.
	/// </summary>
	protected void UpdateCharacter ()
	{
		var playerCharacter = _playCharacterManager.CurrCharacter;
		var distFromPlayerCharacterToScreenLeft = playerCharacter.transform.position.x - _mainCameraContainertransform.position.x;

		if (playerCharacter.StateController.GetCurrCharacterStateType () != CharacterStateType.run)
		{
			_isMoveForward = true;
		}

		// Left-behind is tested first, so a character that is both too far left and too low gets
		// only GetLeftBehind this frame.
		if ( distFromPlayerCharacterToScreenLeft <= _playDataController.CharacterGetLeftBehindX )
		{
			playerCharacter.StateController.Input ( StateInputType.GetLeftBehind, null );
		}
		else if ( playerCharacter.transform.position.y <= _playDataController.CharacterFallDeathY )
		{
			playerCharacter.StateController.Input ( StateInputType.FallDeath, null );
		}

		// For example, a camera x of 6400 with PixelPerMeter 64 gives a distance of 100.
		_playInfo.Distance = _mainCameraContainertransform.position.x / _playDataController.PixelPerMeter;
	}

	/// <summary>
	/// Applies each purchased item flag. Most add a condition; Bless Marvel instead recharges the
	/// gauge and fires the item-start hook.
	/// </summary>
	protected void ApplyItem ()
	{
		if (_playDataController.ItemWaspWing)
		{
			var wasp = DataManager.GetItemData (ItemType.WaspWing);
			// Duration is PixelPerMeter times the item parameter; for example, 64 × 50 gives 3200.
			float waspApplyTime = _playDataController.PixelPerMeter * wasp.Parameter;
			_conditionController.AddCondition (new CommonConditionWaspWing (waspApplyTime));
		}

		if (_playDataController.ItemCaptainShield)
		{
			_conditionController.AddCondition (new CommonConditionCaptainShield ());
		}

		if (_playDataController.ItemHeroSpirit)
		{
			_conditionController.AddCondition (new CommonConditionHeroSpirit ());
		}

		if (_playDataController.ItemBlessMarvel)
		{
			var bless = DataManager.GetItemData (ItemType.BlessMarvel);
			// The parameter is a percent, so 30 adds 0.3 to the gauge.
			RechargeSpecialAttackGauge (bless.Parameter/100.0f);

			StartUseItem (ItemType.BlessMarvel);
		}

		if (_playDataController.ItemMjolnirProtection)
		{
			_conditionController.AddCondition (new CommonConditionMjolnirProtection ());
		}
	}

	public virtual void ChangeCharacterRandom ()
	{
		var nextCharacter = PlayCharacterManager.GetRandomHero ();
		ChangeCharacter (nextCharacter);
	}

    /// <summary>
    /// Before switching, the outgoing character's running distance is accumulated. When the target
    /// is Agent, NickFury or MariaHill, a result event is also sent with that distance and the
    /// hero's name. The new character starts at CharacterStartPos shifted by the camera container's
    /// x.
    /// </summary>
    public virtual void ChangeCharacter (CharacterType characterType)
	{
		var currCharacter = PlayCharacterManager.CurrCharacter;
		
		if (null != currCharacter)
		{
			if (characterType == CharacterType.Agent ||
			    characterType == CharacterType.NickFury ||
			    characterType == CharacterType.MariaHill)
			{
				MyApplication.Instance.SendDMOgameAction ("result", "hero_character", currCharacter.GetRunningDistance ().ToString (), currCharacter.GetHeroName ());
			}

			currCharacter.AddRunningDistance ();
		}

		var charater = PlayCharacterManager.ChangeCharacter ( characterType );

		Vector3 tile = _playDataController.CharacterStartPos;

		tile.x += _mainCameraContainertransform.position.x;

		charater.transform.position = tile;

		charater.TagIn ();
	}

	public virtual void ChangeCharacterToShield ()
	{
		// The gauge is set, not added to, from the Mjolnir share. It becomes 0 when no protection
		// is active.
		_playInfo.SpecialAttackGauge = GetMjolnirProtection ();
        ChangeCharacter (_playDataController.StartCharacterType);
		Debug.Log ("ChangeCharacterToShield");
	}

	public virtual void DieCharacter ()
	{
	}

	public virtual void RechargeTimeLimitGauge ()
	{
		var character = _playCharacterManager.CurrCharacter;

		if (null == character)
		{
			Debug.Log ("RechargeTimeLimitGauge error. shield character.");
			return;
		}

		character.TimeLimitController.RechargeTime ();
	}

	public virtual void RechargeSpecialAttackGauge (float rechargeValue)
	{
		_playInfo.SpecialAttackGauge += rechargeValue;
	}

	public virtual void ConsumeSpecialAttackGauge ()
	{
		_playInfo.SpecialAttackGauge = 0.0f;
	}

	public bool IsAbleToUseSpecialAttack ()
	{
		// True only when the gauge equals 1.0 exactly, so both 0.99 and 1.01 give false.
		if ( _playInfo.SpecialAttackGauge == 1.0f )
		{
			return true;
		}

		return false;
	}

	public virtual void AddScore (float score)
	{
		_playInfo.Score += score;
	}
	
	public virtual void ObtainCoinGroup ()
	{		
		_playInfo.CoinGroupObtainCount++;	
		_playInfo.CoinGroupComboCount++;
		
		// The effect is chosen by combo count: counts 1 to 9 play "CoinSet1" to "CoinSet9", and 10
		// or more play "CoinSetMax".
		if (10 <= _playInfo.CoinGroupComboCount)
		{
			PlayCharacterManager.CurrCharacter.EffectController.PlayEffect ("CoinSetMax", null);
		}
		else if (0 < _playInfo.CoinGroupComboCount)
		{
			PlayCharacterManager.CurrCharacter.EffectController.PlayEffect (string.Format ("CoinSet{0}", _playInfo.CoinGroupComboCount), null);
		}
	}

	public virtual void BreakCoinGroupCombo ()
	{		
		_playInfo.CoinGroupComboCount = 0;
	}

	/// <summary>
	/// Consumes the protection and returns its parameter as a fraction; for example, 50 gives 0.5.
	/// RemoveCondition only marks the condition ended, so a second call in the same frame still
	/// finds it present.
	/// </summary>
	public float GetMjolnirProtection ()
	{
		if (_conditionController.IsMjolnirProtection ())
		{
			_conditionController.RemoveCondition (ConditionType.MjolnirProtection);
			var mjolnir = DataManager.GetItemData (ItemType.MjolnirProtection);

			Debug.Log ("MjolnirProtection " + mjolnir.Parameter);
			
			return mjolnir.Parameter/100f;
		}

		return 0.0f;
	}

	/// <summary>
	/// These public entry points forward to protected hooks, which do nothing in this class.
	/// </summary>
	public void StartUseItem (ItemType itemType)
	{
		OnStartUseItem (itemType);
	}

	public void EndUseItem (ItemType itemType)
	{
		OnEndUseItem (itemType);
	}

	protected virtual void OnStartUseItem (ItemType itemType) {}
	protected virtual void OnEndUseItem (ItemType itemType) {}

	public void StartUseGatcha (GatchaType gatchaType)
	{
		OnStartUseGatcha (gatchaType);
	}

	public void EndUseGatcha (GatchaType gatchaType)
	{
		OnEndUseGatcha (gatchaType);
	}

	protected virtual void OnStartUseGatcha (GatchaType gatchaType) {}
	protected virtual void OnEndUseGatcha (GatchaType gatchaType) {}
}
