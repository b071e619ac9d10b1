/*
 * Holds the play parameters set in the Inspector: pool paths, durations, scores, item flags, hero
 * gatcha data and the relay deck. ApplyInfo overwrites part of them from values stored in the
 * application's InfoManager. Most fields change only when their key is present, so absent keys
 * leave the Inspector values in place. The stat getters turn a stored level into a value through
 * DataManager's stat table, and level 0 means no stat. DeckCharacterTypes is filled only by
 * ApplyInfo, so it stays empty until that runs or a list is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayDataController : MonoBehaviour {

	// Defined in Inspector
	[SerializeField] MyPoolManager2.LoadPathData[]	 _commonPoolObjectLoadPathDatas	= null;
	[SerializeField] CharacterPoolObjectLoadPathData[]	 _characterPoolObjectLoadPathDatas = null;
	[SerializeField] int      _characterStatGainCrystalLevel							= 0;
	[SerializeField] int	  _characterStatKeepActivityLevel						= 0;
	[SerializeField] int	  _characterStatKeepItemLevel							= 0;
	[SerializeField] float	  _captainShieldAdditionalInvincibleDuration			= 1.5f;
	[SerializeField] float	  _waspWingAdditionalInvincibleDuration					= 1.5f;
	[SerializeField] float	  _tagInAdditionalInvincibleDuration					= 1.5f;
	[SerializeField] bool     _itemWaspWing											= false;
	[SerializeField] bool     _itemCaptainShield									= false;
	[SerializeField] bool     _itemBlessMarvel										= false;
	[SerializeField] bool     _itemMjolnirProtection									= false;
	[SerializeField] bool     _itemHeroSpirit										= false;
	[SerializeField] bool     _itemSpiderwebJump									= false;
	/// <summary>
	/// ApplyInfo and SetPlayHeroData edit these entries in place, looking each one up by its
	/// CharacterType.
	/// </summary>
	[SerializeField] PlayHeroData[] _playHeroDatas							= null;
	/// <summary>
	/// SetRelayDeckData replaces this list as a whole. ApplyInfo copies its entries' types, in
	/// order, into the deck list.
	/// </summary>
	[SerializeField] List<RelayDeckUnit> _relayDeck							= null;
	[SerializeField] int      _contentsScoreInvincible								= 50;
	[SerializeField] int      _contentsScoreMagnetic								= 50;
	[SerializeField] int      _contentsScoreRecharger								= 100;
	[SerializeField] int      _contentsScoreHeroToken								= 300;
	[SerializeField] float    _SAGaugeHero 											= 0f;
	[SerializeField] float	  _waspWingSpeedRate									= 0f;
	[SerializeField] float	  _runDeathSpeedRate									= 0f;
	[SerializeField] float	  _rollDuration											= 0.5f;
	[SerializeField] float	  _rollLandDuration										= 0.3f;
	[SerializeField] int      _commonResourcePoolObjectNumber						= 0;
	[SerializeField] int      _tileResourcePoolObjectNumber							= 0;
	[SerializeField] CharacterType 	_startCharacterType;
	[SerializeField] UnityEngine.Vector3 	_characterStartPos						= UnityEngine.Vector3.zero;
	[SerializeField] float    _characterFallDeathY									= 0f;
	[SerializeField] float    _characterGetLeftBehindX								= 0f;
	[SerializeField] Vector3  _chaseCameraSpeed										= Vector3.zero;
	[SerializeField] int      _pixelPerMeter										= 0;
	[SerializeField] float 	  _heroTokenInterval									= 0;
	[SerializeField] float 	  _inGameButtonShowDuration								= 0;
	[SerializeField] float 	  _mostCoinDuration										= 0;
	[SerializeField] bool	  _reverseTouch											= false;
	[SerializeField] bool	  _isShowMargin											= false;

	// Import from Info
	List<CharacterType> _deckCharacterTypes = new List<CharacterType>();
	/// <summary>
	/// Set only in ApplyInfo. The key is removed from InfoManager when it is read, so a later
	/// ApplyInfo leaves this value unchanged.
	/// </summary>
	bool _isGuestPlay = false;
	public bool ItemWaspWing 			{get {return _itemWaspWing;			}}
	public bool ItemCaptainShield 		{get {return _itemCaptainShield;	}}
	public bool ItemBlessMarvel		 	{get {return _itemBlessMarvel;		}}
	public bool ItemMjolnirProtection 	{get {return _itemMjolnirProtection;}}
	public bool ItemHeroSpirit 			{get {return _itemHeroSpirit;		}}
	public bool ItemSpiderwebJump 		{get {return _itemSpiderwebJump;	}}

	public int CharacterStatGainCrystalLevel{get {return _characterStatGainCrystalLevel;}}
	public int CharacterStatKeepActivityLevel{get {return _characterStatKeepActivityLevel;}}
	public int CharacterStatKeepItemLevel{get {return _characterStatKeepItemLevel;}}

	public float GetGainCrystal()
	{
		// Level 0 returns 0 without a table lookup. Other levels read that level's row, and
		// Gain_crystal is divided by 100, so a stored 15 yields 0.15.
		if (_characterStatGainCrystalLevel == 0)	return 0;
		CharacterStatData characterStatData = DataManager.GetCharacterStatData (_characterStatGainCrystalLevel);
		return characterStatData.Gain_crystal / 100f;
	}

	public float GetKeepActivity()
	{
		if (_characterStatKeepActivityLevel == 0)	return 0;
		// Unlike GetGainCrystal, the table value is returned unscaled, and GetKeepItem below does
		// the same.
		CharacterStatData characterStatData = DataManager.GetCharacterStatData (_characterStatKeepActivityLevel);
		return characterStatData.Keep_activity;
	}

	public float GetKeepItem()
	{
		if (_characterStatKeepItemLevel == 0)	return 0;
		CharacterStatData characterStatData = DataManager.GetCharacterStatData (_characterStatKeepItemLevel);
		return characterStatData.Keep_item;
	}

	public float WaspWingSpeedRate		{get {return _waspWingSpeedRate;  }}
	public float RunDeathSpeedRate		{get {return _runDeathSpeedRate;  }}
	public float CaptainShieldAdditionalInvincibleDuration	{get {return _captainShieldAdditionalInvincibleDuration; }}
	public float WaspWingAdditionalInvincibleDuration		{get {return _waspWingAdditionalInvincibleDuration; }}
	public float TagInAdditionalInvincibleDuration		{get {return _tagInAdditionalInvincibleDuration; }}
	public float SAGaugeHero			{get {return _SAGaugeHero;  }}
	/// <summary>
	/// The setter replaces the list reference. ApplyInfo clears and refills whichever list is held,
	/// so a list assigned here is changed by the next ApplyInfo.
	/// </summary>
	public List<CharacterType> DeckCharacterTypes		{get {return _deckCharacterTypes;  }set{_deckCharacterTypes = value;}}
	public List<RelayDeckUnit> RelayDeckUnitList		{get {return _relayDeck;  		 }}
	public int CommonResourcePoolObjectNumber			{get {return _commonResourcePoolObjectNumber;  }}
	public int TileResourcePoolObjectNumber				{get {return _tileResourcePoolObjectNumber;    }}
	public CharacterType 	StartCharacterType			{get {return _startCharacterType;  }}
	public UnityEngine.Vector3 CharacterStartPos 		{get {return _characterStartPos;   }}
	public float CharacterFallDeathY 					{get {return _characterFallDeathY; }}
	public float CharacterGetLeftBehindX 				{get {return _characterGetLeftBehindX; }}
	public Vector3 ChaseCameraSpeed 					{get {return _chaseCameraSpeed;    }set{_chaseCameraSpeed = value;}}
	public int PixelPerMeter							{get {return _pixelPerMeter;	   }}
	public float HeroTokenInterval						{get {return _heroTokenInterval;   }}
	public bool ReverseTouch							{get {return _reverseTouch;  	   }}
	public float InGameButtonShowDuration				{get {return _inGameButtonShowDuration;   }}
	public float MostCoinDuration						{get {return _mostCoinDuration;   }}
	public int ContentsScoreInvincible					{get {return _contentsScoreInvincible;  }}
	public int ContentsScoreMagnetic					{get {return _contentsScoreMagnetic;     }}
	public int ContentsScoreRecharger					{get {return _contentsScoreRecharger;    }}
	public int ContentsScoreHeroToken					{get {return _contentsScoreHeroToken;    }}
	public float RollDuration							{get {return _rollDuration;      }}
	public float RollLandDuration						{get {return _rollLandDuration;  }}
	public bool IsShowMargin							{get {return _isShowMargin;   	 }}
	public bool IsGuestPlay								{get {return _isGuestPlay; 		 }}

	public RelayDeckUnit GetRelayDeckData(int index)
	{
		// An index at or past Count returns null instead of throwing.
		if (_relayDeck.Count <= index)	return null;
		return _relayDeck [index];
	}
	public RelayDeckUnit GetRelayDeckData(CharacterType characterType)
	{
		// Returns the first unit whose type matches, or null when none does.
		foreach ( var relayDeckUnit in _relayDeck)
		{
			if (relayDeckUnit._characterType == characterType)
				return relayDeckUnit;
		}
		return null;
	}

	public void SetRelayDeckData(RelayDeck relayDeck)
	{
		// The deck's own unit list is kept as the reference, not copied, so later changes through
		// either are shared.
		_relayDeck = relayDeck.unit;
	}

	public int GetNumPlayHeroData()
	{
		// For this one-dimensional array, GetLength(0) equals its Length.
		return _playHeroDatas.GetLength (0);
	}

	public PlayHeroData GetPlayHeroData(int index)
	{
		if(index < GetNumPlayHeroData ())
		{
			return _playHeroDatas[index];
		}
		else
		{
			return null;
		}
	}

	public PlayHeroData GetPlayHeroData(CharacterType characterType)
	{
		// Returns the first entry with the matching type, or null when none does.
		foreach ( var playHeroItem in _playHeroDatas)
		{
			if (playHeroItem.CharacterType == characterType)
				return playHeroItem;
		}
		return null;
	}

	public void SetPlayHeroData(CharacterType characterType, PlayHeroData playHeroData)
	{
		// Forwards every field of the given data to the overload below. The target entry is chosen
		// by characterType, not by the passed object's own CharacterType.
		SetPlayHeroData (characterType,
						playHeroData.GatchaDataType,
						playHeroData.GatchaSAGaugeChargeIndex,
						playHeroData.GatchaRunDeathIndex,
						playHeroData.GatchaKeepMagneticIndex,
						playHeroData.GatchaKeepInvincibleIndex,
						playHeroData.GatchaKeepHeroIndex,
						playHeroData.GatchaMoreCoinIndex,
						playHeroData.GatchaSAGaugeHeroIndex,
						playHeroData.GatchaObstacleSAIndex,
						playHeroData.GatchaMostCoinIndex,
						playHeroData.GatchaObstacleCoinIndex,
						playHeroData.IsPurchased,
						playHeroData.TrialCount);
	}

	public void SetPlayHeroData(CharacterType characterType ,GatchaDataType gatchaDataType, 
		int gatchaSAGaugeChargeIndex ,
		int gatchaRunDeathIndex  ,
		int gatchaKeepMagneticIndex ,
		int gatchaKeepInvincibleIndex,
		int gatchaKeepHeroIndex,
		int gatchaMoreCoinIndex  ,
		int gatchaSAGaugeHeroIndex,
		int gatchaObstacleSAIndex  ,
		int gatchaMostCoinIndex   ,
		int gatchaObstacleCoinIndex,
		bool	isPurchased ,
		int	trialCount 
		)
	{
		// The entry found by type is edited in place, so any caller holding it from
		// GetPlayHeroData sees the new values.
		PlayHeroData playHeroData = GetPlayHeroData (characterType);
		playHeroData.GatchaDataType = gatchaDataType;
		playHeroData.GatchaSAGaugeChargeIndex = gatchaSAGaugeChargeIndex;
		playHeroData.GatchaRunDeathIndex = gatchaRunDeathIndex;
		playHeroData.GatchaKeepMagneticIndex = gatchaKeepMagneticIndex;
		playHeroData.GatchaKeepInvincibleIndex =  gatchaKeepInvincibleIndex;
		playHeroData.GatchaKeepHeroIndex = gatchaKeepHeroIndex;
		playHeroData.GatchaMoreCoinIndex = gatchaMoreCoinIndex;
		playHeroData.GatchaSAGaugeHeroIndex = gatchaSAGaugeHeroIndex;
		playHeroData.GatchaObstacleSAIndex = gatchaObstacleSAIndex;
		playHeroData.GatchaMostCoinIndex = gatchaMostCoinIndex;
		playHeroData.GatchaObstacleCoinIndex = gatchaObstacleCoinIndex;
		playHeroData.IsPurchased = isPurchased;
		playHeroData.TrialCount = trialCount;
	}

	public void ApplyInfo()
	{
		InfoManager infoManager = MyApplication.Instance.InfoManager;

		if (infoManager.ContainsKey ("StartCharacterType"))
		{
			// Read first, so the deck list built below ends with the saved start type.
			_startCharacterType = (CharacterType)(int)infoManager.GetInfo ("StartCharacterType");
		}

		RelayDeck deck_Relay = (RelayDeck)MyApplication.Instance.InfoManager.GetInfo ("Deck_Relay");
		// With no saved deck, the Inspector's relay deck is kept.
		if (deck_Relay != null)	SetRelayDeckData (deck_Relay);

		// The deck is the relay units' types in order, followed by the start type. For example,
		// relay units A, B and start C give A, B, C.
		_deckCharacterTypes.Clear ();
		foreach ( var relayDeckUnit in _relayDeck)
		{
			_deckCharacterTypes.Add (relayDeckUnit._characterType);
		}
		_deckCharacterTypes.Add (_startCharacterType);


		// heroGatcha data
		for (int characterTypeNumber = 20; characterTypeNumber < 40; characterTypeNumber++) 
		{
			CharacterType characterType = (CharacterType)characterTypeNumber;
			if (characterType == CharacterType.Punisher)
				continue;
			PlayHeroData playHeroData = (PlayHeroData)infoManager.GetInfo (characterType + "_Gatcha");
			if (playHeroData != null)	
			{
				Debug.Log ("HeroGatchaData set : " + characterType);
				SetPlayHeroData (characterType, playHeroData);
			}
		}

		// characterStat
		if (infoManager.ContainsKey (CharacterStatType.Gain_crystal.ToString ()))
		{
			_characterStatGainCrystalLevel = (int)infoManager.GetInfo (CharacterStatType.Gain_crystal.ToString ());
			Debug.Log ("CharacterStat applied. : " + CharacterStatType.Gain_crystal + ", level : " + _characterStatGainCrystalLevel);
		}
		if (infoManager.ContainsKey (CharacterStatType.Keep_item.ToString ()))
		{
			_characterStatKeepItemLevel = (int)infoManager.GetInfo (CharacterStatType.Keep_item.ToString ());
			Debug.Log ("CharacterStat applied. : " + CharacterStatType.Keep_item + ", level : " + _characterStatKeepItemLevel);
		}
		if (infoManager.ContainsKey (CharacterStatType.Keep_activity.ToString ()))
		{
			_characterStatKeepActivityLevel = (int)infoManager.GetInfo (CharacterStatType.Keep_activity.ToString ());
			Debug.Log ("CharacterStat applied. : " + CharacterStatType.Keep_activity + ", level : " + _characterStatKeepActivityLevel);
		}


		// item
		if (infoManager.ContainsKey (ItemType.WaspWing.ToString ()))
		{
			_itemWaspWing = (bool)infoManager.GetInfo (ItemType.WaspWing.ToString ());
			Debug.Log ("Item applied. : " + ItemType.WaspWing + ", value : " + _itemWaspWing);
		}
		if (infoManager.ContainsKey (ItemType.CaptainShield.ToString ()))
		{
			_itemCaptainShield = (bool)infoManager.GetInfo (ItemType.CaptainShield.ToString ());
			Debug.Log ("Item applied. : " + ItemType.CaptainShield + ", value : " + _itemCaptainShield);
		}
		if (infoManager.ContainsKey (ItemType.BlessMarvel.ToString ()))
		{
			_itemBlessMarvel = (bool)infoManager.GetInfo (ItemType.BlessMarvel.ToString ());
			Debug.Log ("Item applied. : " + ItemType.BlessMarvel + ", value : " + _itemBlessMarvel);
		}
		if (infoManager.ContainsKey (ItemType.MjolnirProtection.ToString ()))
		{
			_itemMjolnirProtection = (bool)infoManager.GetInfo (ItemType.MjolnirProtection.ToString ());
			Debug.Log ("Item applied. : " + ItemType.MjolnirProtection + ", value : " + _itemMjolnirProtection);
		}
		if (infoManager.ContainsKey (ItemType.HeroSpirit.ToString ()))
		{
			_itemHeroSpirit = (bool)infoManager.GetInfo (ItemType.HeroSpirit.ToString ());
			Debug.Log ("Item applied. : " + ItemType.HeroSpirit + ", value : " + _itemHeroSpirit);
		}

		// Read again after the deck was built; with no saved value the start type is drawn at
		// random from two, and that draw replaces the last entry of the deck list built above.
		if (infoManager.ContainsKey ("StartCharacterType"))
		{
			_startCharacterType = (CharacterType)(int)infoManager.GetInfo ("StartCharacterType");
		}
		else
		{
			int randomStart = Common.RandomInt (2);
			switch (randomStart)
			{
			case 0:
				_startCharacterType = CharacterType.NickFury;   break;
			case 1:
				_startCharacterType = CharacterType.MariaHill;  break;
			}
			_deckCharacterTypes[_deckCharacterTypes.Count - 1] = _startCharacterType;
		}

		if (infoManager.ContainsKey ("reverseTouch"))
		{
			// Read but not removed, so the flag is applied again on every ApplyInfo.
			_reverseTouch = (bool)infoManager.GetInfo ("reverseTouch");
		}
		if (infoManager.ContainsKey (Common.InfoKeyIsGuestPlay))
		{
			// RemoveInfo returns the stored value and drops the key, so the guest flag, like
			// displayframe below, is applied only once per stored value.
			_isGuestPlay = (bool)infoManager.RemoveInfo (Common.InfoKeyIsGuestPlay);
		}
		if (infoManager.ContainsKey ("displayframe"))
        {
            int displayframe = (int)infoManager.RemoveInfo("displayframe");

            // 0 hides the margin and 1 shows it. Any other value logs an error and leaves
            // _isShowMargin as it was.
            switch (displayframe)
            {
                case 0:
                    _isShowMargin		= false;    break;
                case 1:
                    _isShowMargin		= true;    break;
                default:
                    Debug.LogError("Network value error. displayframe (0 or 1) : " + displayframe);    break;
            }
        }
	}
}
