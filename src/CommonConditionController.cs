/*
 * Keeps at most one condition per condition type and drives each one's lifecycle. AddCondition
 * ends any existing condition of that type and starts the new one. RemoveCondition only marks a
 * condition as ended. Update advances live conditions and then ends and drops the marked ones. The
 * Is… queries check only that a key is present, so a condition that is marked ended still counts
 * until the next Update. Several methods also read the current character's own condition
 * controller through the Play singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonConditionController 
{
	Dictionary <ConditionType, ACommonCondition> _conditionDic = new Dictionary<ConditionType, ACommonCondition> ();

	public void AddCondition (ACommonCondition condition)
	{
		// The old instance is taken out and ended before the new one runs, so two conditions of
		// one type never share the dictionary.
		if (_conditionDic.ContainsKey (condition.ConditionType))
		{
			ACommonCondition origin = null;
			_conditionDic.TryGetValue (condition.ConditionType, out origin);
			_conditionDic.Remove (condition.ConditionType);
			origin.End ();
		}

		condition.Run ();
		_conditionDic.Add (condition.ConditionType, condition);
	}

	/// <summary>
	/// Removal is deferred: the entry stays in place until the next Update calls End on it. A type
	/// that is not present is ignored.
	/// </summary>
	public void RemoveCondition (ConditionType conditionType)
	{
		ACommonCondition conditiion = null;
		_conditionDic.TryGetValue (conditionType, out conditiion);

		if (null != conditiion)
		{
			conditiion.SetEnded ();
		}
	}


	public void Update ()
	{
		// Ended types are collected first, because removing from a Dictionary while enumerating it
		// throws InvalidOperationException.
		List <ConditionType> removeList = new List<ConditionType> ();
		
		foreach (var pair in _conditionDic)
		{			
			var condition = pair.Value;

			if (false == condition.IsEnded)
			{
				condition.MyUpdate ();
			}

			// This is checked again after MyUpdate, so a condition that ends during its own update
			// is removed in the same frame.
			if (true == condition.IsEnded)
			{
				removeList.Add (condition.ConditionType);
			}
		}

		foreach (var conditionType in removeList)
		{
			var condition = _conditionDic [conditionType];
			condition.End ();
			_conditionDic.Remove (conditionType);
		}
	}

	public bool IsInvincible ()
	{
		if (_conditionDic.ContainsKey (ConditionType.Invincible))
			return true;

		return false;
	}

	public bool IsMagnetic ()
	{
		if (_conditionDic.ContainsKey (ConditionType.Magnetic))
			return true;
		
		return false;
	}

	public bool IsSpiderwebJump ()
	{
		if (_conditionDic.ContainsKey (ConditionType.SpiderwebJump))
			return true;
		
		return false;
	}

	public bool IsHeroDeath ()
	{
		if ( _conditionDic.ContainsKey( ConditionType.HeroDeath ) )
			return true;
		
		return false;
	}

	public bool IsHeroSpiritRun ()
	{
		if ( _conditionDic.ContainsKey( ConditionType.HeroSpiritRun ) )
			return true;
		
		return false;
	}


	public bool IsWaspWing ()
	{
		if (_conditionDic.ContainsKey (ConditionType.WaspWing))
			return true;

		return false;
	}

	public bool IsMjolnirProtection ()
	{
		if (_conditionDic.ContainsKey (ConditionType.MjolnirProtection))
			return true;
		
		return false;
	}

	public bool IsCaptainShield ()
	{
		if (_conditionDic.ContainsKey (ConditionType.CaptainShield))
			return true;

		return false;
	}

	/// <summary>
	/// An attack is ignored when either Invincible or WaspWing is present.
	/// </summary>
	public bool IsIgnoreAttack ()
	{
		if (IsInvincible ())
		{
			return true;
		}

		if (IsWaspWing ())
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the condition that absorbed the hit, or none. ObstacleSA wins, and empties the
	/// gauge, when the current character is not Hulk, has ObstacleSA, and the gauge is exactly 1.0.
	/// Otherwise an active CaptainShield is tried.
	/// </summary>
	public ConditionType BeAttacked ()
	{
		var currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;

		if (CharacterType.Hulk != currCharacter.InfoController.CharacterType &&
			currCharacter.ConditionController.ContainsCondition (ConditionType.ObstacleSA) &&
			Play.Instance.PlayInfo.SpecialAttackGauge == 1.0f)
		{
			Play.Instance.ConsumeSpecialAttackGauge ();

			Debug.Log ("ObstacleSA");

			return ConditionType.ObstacleSA;
		}

		if (IsCaptainShield ())
		{
			// A false result means the shield was spent on this hit, so CaptainShield is reported.
			// If invincibility or wasp wing is active, the shield is kept and none is returned.
			if (HitCaptainShield () == false)
			{
				return ConditionType.CaptainShield;
			}
		}
				
		return ConditionType.none;
	}

	public bool HitSpiderwebJump ()
	{
		if (_conditionDic.ContainsKey (ConditionType.SpiderwebJump))
		{
			RemoveCondition (ConditionType.SpiderwebJump);

			Debug.Log ("SpiderwebJump");

			return true;
		}

		return false;
	}

	/// <summary>
	/// Always ensures a HeroDeath condition exists. A present HeroSpirit is then consumed and
	/// reported as the saver.
	/// </summary>
	public ConditionType Death ()
	{
		if (false == _conditionDic.ContainsKey (ConditionType.HeroDeath))
		{
			AddCondition (new CommonConditionHeroDeath ());
		}

		if (_conditionDic.ContainsKey (ConditionType.HeroSpirit))
		{
			RemoveCondition (ConditionType.HeroSpirit);

			Debug.Log ("HeroSpirit");
			
			return ConditionType.HeroSpirit;
		}

		return ConditionType.none;
	}

	public ConditionType HeroDeath ()
	{
		var currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;

		if (currCharacter.ConditionController.ContainsCondition (ConditionType.RunDeath))
		{
			Debug.Log ("RunDeath");
			
			return ConditionType.RunDeath;
		}

		return ConditionType.none;
	}

	/// <summary>
	/// Returns true when the shield is kept because another protection already covers the hit. It
	/// returns false after marking the shield ended.
	/// </summary>
	public bool HitCaptainShield ()
	{
		var currCharacter = Play.Instance.PlayCharacterManager.CurrCharacter;
		
		if (currCharacter.ConditionController.IsInvincible () == false &&
		    IsWaspWing () == false &&
		    IsInvincible () == false)
		{
			RemoveCondition (ConditionType.CaptainShield);

			Debug.Log ("CaptainShield");
			
			return false;
		}
		
		return true;
	}
}
