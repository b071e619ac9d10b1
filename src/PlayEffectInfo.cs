/*
 * Bookkeeping for one scheduled effect: it holds the unit, its end callback and an owner
 * transform, and starts RemainTime at the unit's Delay as a settable countdown value.
 */
using UnityEngine;

public class PlayEffectInfo
{
	public AEffectUnit _effectUnit;
	public DelegateString _onEndPlayDel;
	public float _remainTime;

	public PlayEffectInfo(AEffectUnit effectUnit, DelegateString onEndPlayDel)
	{
		_effectUnit = effectUnit;
		_onEndPlayDel = onEndPlayDel;
		// Copied once at construction; later changes to the unit's delay do not reach this entry.
		_remainTime = effectUnit.Delay;
	}
	
	public AEffectUnit EffectUnit
	{
		get
		{
			return _effectUnit;
		}
	}
	
	public DelegateString OnEndPlayDel
	{
		get
		{
			return _onEndPlayDel;
		}
	}

	public float RemainTime
	{
		get
		{
			return _remainTime;
		}
		set
		{
			_remainTime = value;
		}
	}

	public Transform OwnerTransform
	{
		get
		{
			return _ownerTransform;
		}
		set
		{
			_ownerTransform = value;
		}
	}

	private Transform _ownerTransform;
}
