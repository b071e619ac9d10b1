/*
 * Keeps the character's active conditions in two maps keyed by type. The keep map is filled at
 * init from the hero's gatcha data. The timed map is filled by AddCondition, updated every frame,
 * and loses each condition once it reports ended. Disabling clears only the timed map. Queries
 * check one map or both.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConditionController : AController
{
	private Dictionary<ConditionType, ACondition> _conditionKeepDic = new Dictionary<ConditionType, ACondition>();
	private Dictionary<ConditionType, ACondition> _conditionDic = new Dictionary<ConditionType, ACondition>();

	protected override void OnInit()
	{
		// With no Play instance or no hero data, no keep conditions are added.
		if (null == Play.Instance)
		{
			return;
		}
		
		PlayHeroData playHeroData = Play.Instance.PlayDataController.GetPlayHeroData(Owner.InfoController.CharacterType);
		if (playHeroData == null)
		{
			return;
		}
		if (playHeroData.GetGatchaRunDeath() > 0f)
		{
			AddConditionKeep(new ConditionRunDeath());
		}
		if (playHeroData.GetGatchaObstacleSA())
		{
			AddConditionKeep(new ConditionObstacleSA());
		}
		if (playHeroData.GetGatchaObstacleCoin())
		{
			AddConditionKeep(new ConditionObstacleCoin());
		}
	}

	private void AddConditionKeep(ACondition condition)
	{
		// Dictionary.Add throws on a duplicate type; OnInit adds each of its three types at most
		// once per call.
		_conditionKeepDic.Add(condition.ConditionType, condition);
	}

	protected override void OnDisable()
	{
		_conditionDic.Clear();
	}

	public void AddCondition(ACondition condition)
	{
		// Only one timed condition per type is kept: adding a type that is already present ends
		// the old one and replaces it.
		if (_conditionDic.ContainsKey(condition.ConditionType))
		{
			ACondition prevCondition = null;
			_conditionDic.TryGetValue(condition.ConditionType, out prevCondition);
			_conditionDic.Remove(condition.ConditionType);
			// The new condition runs after the old one of the same type ends, so End on the old
			// one does not undo state that the new one sets.
			prevCondition.End();
		}
		// The new condition runs after the old one of the same type ends, so End on the old one
		// does not undo state that the new one sets.
		condition.Run(Owner);
		_conditionDic.Add(condition.ConditionType, condition);				
	}

	public void RemoveCondition(ConditionType conditionType)
	{
		ACondition condition = null; 
		// The timed map is searched first, so a type present in both maps loses only its timed
		// entry on this call.
		_conditionDic.TryGetValue(conditionType, out condition);
		if (condition != null)
		{
			_conditionDic.Remove(conditionType);
			condition.End();
			return;
		}
		
		_conditionKeepDic.TryGetValue(conditionType, out condition);
		if (condition != null)
		{
			_conditionKeepDic.Remove(conditionType);
			condition.End();
			return;
		}
	}

	protected override void OnMyUpdate()
	{
		// Keys are collected and removed after the loop because changing a Dictionary during
		// foreach would throw.
		List<ConditionType> removeKeyList = new List<ConditionType>();
		foreach(KeyValuePair<ConditionType, ACondition> kv in _conditionDic)
		{
			ACondition condition = kv.Value;
			condition.MyUpdate();
			if (condition.IsEnded)
			{
				removeKeyList.Add(condition.ConditionType);
				condition.End();
			}
		}
		
		foreach(ConditionType type in removeKeyList)
		{
			_conditionDic.Remove(type);
		}
	}

	public bool IsInvincible()
	{
		// IsInvincible and IsMagnetic look only at the timed map, while ContainsCondition also
		// looks at the keep map.
		if (_conditionDic.ContainsKey(ConditionType.Invincible))
		{
			return true;
		}
		return false;
	}

	public bool IsMagnetic()
	{
		if (_conditionDic.ContainsKey(ConditionType.Magnetic))
		{
			return true;
		}
		return false;
	}

	public bool ContainsCondition(ConditionType conditionType)
	{
		if (_conditionDic.ContainsKey(conditionType))
		{
			return true;
		}
		if (_conditionKeepDic.ContainsKey(conditionType))
		{
			return true;
		}
		return false;
	}

	public bool IsMostCoin()
	{
		return ContainsCondition(ConditionType.MostCoin);
	}
	
	public bool IsDoubleCoin()
	{		
		return ContainsCondition(ConditionType.DoubleCoin);
	}
}
