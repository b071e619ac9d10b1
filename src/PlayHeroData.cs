/*
 * A serializable per-hero record of purchase state, trial count, and one gatcha index per gatcha
 * type. An index of 0 means the hero lacks that gatcha. Any other index is looked up in the
 * Gatcha1 or Gatcha2 table chosen by GatchaDataType. The numeric getters then scale the looked-up
 * value: percents become fractions and run-death becomes pixels.
 */
using UnityEngine;

[System.Serializable]
public class PlayHeroData
{
	[SerializeField] CharacterType _characterType;
	[SerializeField] GatchaDataType _gatchaDataType;
	[SerializeField] int _gatchaSAGaugeChargeIndex;
	[SerializeField] int _gatchaRunDeathIndex;
	[SerializeField] int _gatchaKeepMagneticIndex;
	[SerializeField] int _gatchaKeepInvincibleIndex;
	[SerializeField] int _gatchaKeepHeroIndex;
	[SerializeField] int _gatchaMoreCoinIndex;
	[SerializeField] int _gatchaSAGaugeHeroIndex;
	[SerializeField] int _gatchaObstacleSAIndex;
	[SerializeField] int _gatchaMostCoinIndex;
	[SerializeField] int _gatchaObstacleCoinIndex;
	[SerializeField] bool _isPurchased;
	[SerializeField] int _trialCount;

	public CharacterType CharacterType
	{
		get
		{
			return _characterType;
		}
	}

	public GatchaDataType GatchaDataType 
	{
		get
		{
			return _gatchaDataType;
		}
		set
		{
			_gatchaDataType = value;
		}
	}

	/// <summary>
	/// True when any of the ten indices is greater than zero.
	/// </summary>
	public bool HasGatcha ()
	{
		if (0 < GatchaKeepHeroIndex ||
		    0 < GatchaKeepInvincibleIndex ||
		    0 < GatchaKeepMagneticIndex ||
		    0 < GatchaMoreCoinIndex ||
		    0 < GatchaMostCoinIndex ||
		    0 < GatchaObstacleCoinIndex ||
		    0 < GatchaObstacleSAIndex ||
		    0 < GatchaRunDeathIndex ||
		    0 < GatchaSAGaugeChargeIndex ||
		    0 < GatchaSAGaugeHeroIndex)
		{
			return true;
		}

		return false;
	}

	public int GatchaSAGaugeChargeIndex
	{
		get
		{
			return _gatchaSAGaugeChargeIndex;
		}
		set
		{
			_gatchaSAGaugeChargeIndex = value;
		}
	}

	public int GatchaRunDeathIndex
	{
		get
		{
			return _gatchaRunDeathIndex;
		}
		set
		{
			_gatchaRunDeathIndex = value;
		}
	}

	public int GatchaKeepMagneticIndex
	{
		get
		{
			return _gatchaKeepMagneticIndex;
		}
		set
		{
			_gatchaKeepMagneticIndex = value;
		}
	}	

	public int GatchaKeepInvincibleIndex
	{
		get
		{
			return _gatchaKeepInvincibleIndex;
		}
		set
		{
			_gatchaKeepInvincibleIndex = value;
		}
	}

	public int GatchaKeepHeroIndex
	{
		get
		{
			return _gatchaKeepHeroIndex;
		}
		set
		{
			_gatchaKeepHeroIndex = value;
		}
	}

	public int GatchaMoreCoinIndex
	{
		get
		{
			return _gatchaMoreCoinIndex;
		}
		set
		{
			_gatchaMoreCoinIndex = value;
		}
	}

	public int GatchaSAGaugeHeroIndex
	{
		get
		{
			return _gatchaSAGaugeHeroIndex;
		}
		set
		{
			_gatchaSAGaugeHeroIndex = value;
		}
	}

	public int GatchaObstacleSAIndex
	{
		get
		{
			return _gatchaObstacleSAIndex;
		}
		set
		{
			_gatchaObstacleSAIndex = value;
		}
	}

	public int GatchaMostCoinIndex
	{
		get
		{
			return _gatchaMostCoinIndex;
		}
		set
		{
			_gatchaMostCoinIndex = value;
		}
	}

	public int GatchaObstacleCoinIndex
	{
		get
		{
			return _gatchaObstacleCoinIndex;
		}
		set
		{
			_gatchaObstacleCoinIndex = value;
		}
	}

	public bool IsPurchased
	{
		get
		{
			return _isPurchased;
		}
		set
		{
			_isPurchased = value;
		}
	}

	public int TrialCount 
	{
		get
		{
			return _trialCount;
		}
		// The value is clamped to 0–5; for example, setting 7 stores 5 and setting -2 stores 0.
		set
		{
			_trialCount = value;
			
			if (_trialCount < 0)
			{
				_trialCount = 0;
			}
			else if (_trialCount > 5)
			{
				_trialCount = 5;
			}
		}
	}

	public float GetGatchaSAGaugeCharge ()
	{
		float value = GetGatchaValue (GatchaType.SAGaugeCharge, _gatchaSAGaugeChargeIndex);
		// The table value is a percent, so 25 becomes 0.25.
		return value / 100.0f;
	}
	
	public float GetGatchaRunDeath ()
	{
		float value = GetGatchaValue (GatchaType.RunDeath, _gatchaRunDeathIndex);
		// The value is multiplied by PixelPerMeter; for example, 10 with 64 gives 640. This reads
		// the Play singleton, so it needs a live play scene.
		return value * Play.Instance.PlayDataController.PixelPerMeter;
	}

	public float GetGatchaKeepMagnetic ()
	{
		float value = GetGatchaValue (GatchaType.KeepMagnetic, _gatchaKeepMagneticIndex);
		// The Keep values are returned unscaled, as stored in the table.
		return value ;
	}

	public float GetGatchaKeepInvincible ()
	{
		float value = GetGatchaValue (GatchaType.KeepInvincible, _gatchaKeepInvincibleIndex);
		return value ;
	}

	public float GetGatchaKeepHero ()
	{
		float value = GetGatchaValue (GatchaType.KeepHero, _gatchaKeepHeroIndex);
		return value ;
	}
	
	public float GetGatchaMoreCoin ()
	{
		float value = GetGatchaValue (GatchaType.MoreCoin, _gatchaMoreCoinIndex);
		return value / 100.0f;
	}

	/// <summary>
	/// The boolean gatchas only test whether the index is non-zero; no table value is read.
	/// </summary>
	public bool GetGatchaSAGaugeHero ()
	{
		if (0 == _gatchaSAGaugeHeroIndex)
		{
			return false;
		}

		return true;
	}
	
	public bool GetGatchaObstacleSA ()
	{
		if (0 == _gatchaObstacleSAIndex)
		{
			return false;
		}
		
		return true;
	}
	
	public bool GetGatchaMostCoin ()
	{
		if (0 == _gatchaMostCoinIndex)
		{
			return false;
		}
		
		return true;
	}

	public bool GetGatchaObstacleCoin ()
	{
		if (0 == _gatchaObstacleCoinIndex)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// An index of 0 returns 0 before any table lookup, so a hero without the gatcha never reaches
	/// DataManager. A GatchaDataType other than Gatcha1 or Gatcha2 also gives 0.
	/// </summary>
	float GetGatchaValue (GatchaType gatchaType, int index)
	{
		if (0 == index)
		{
			return 0.0f;
		}

		float value = 0.0f;

		switch (_gatchaDataType)
		{
		case GatchaDataType.Gatcha1:
			var gatcha1Data = DataManager.GetGatcha1Data (gatchaType);
			value = gatcha1Data.GetValue (index);
			break;
		case GatchaDataType.Gatcha2:
			var gatcha2Data = DataManager.GetGatcha2Data (gatchaType);
			value = gatcha2Data.GetValue (index);
			break;
		}

		return value;
	}
}
