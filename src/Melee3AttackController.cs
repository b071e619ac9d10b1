/*
 * Cycles through a serialized list of fire steps, one per attack or jump attack call, so repeated
 * attacks form a combo. A step plays its projectile effects, then its sound through the
 * character's sound map when both the name and the map exist, then its named animation if set,
 * waits its duration and calls End. Each step resets the serial timer, and when OnMyUpdate finds
 * the timer below zero the next attack starts from the first step.
 */
using UnityEngine;
using System.Collections;

public class Melee3AttackController : AAttackController 
{
	[System.Serializable]
	public class FireData
	{
		[SerializeField] private string[] _projectileNames;
		[SerializeField] private float _duration;
		[SerializeField] private string _animName;
		[SerializeField] private string _soundName;

		public IEnumerator GetProjectileNamesEnumerator()
		{
			return _projectileNames.GetEnumerator();
		}

		public float Duration
		{
			get { return _duration; }
		}

		public string AnimName
		{
			get { return _animName; }
		}

		public string SoundName
		{
			get { return _soundName; }
		}
	}
	
	[SerializeField] private float _serialAttackTimeThreshold;

	/// <summary>
	/// Position of the next step; GetNextFireData advances and wraps it, and OnMyUpdate zeroes it
	/// after the timer lapses.
	/// </summary>
	private int _index;
	private float _currTime;
	
	[SerializeField] private FireData[] _attackFireDatas;

	protected override void OnMyUpdate()
	{
		base.OnMyUpdate();

		_currTime -= Time.deltaTime;
		if (_currTime < 0) _index = 0;
	}

	private FireData GetNextFireData()
	{
		FireData fireData = _attackFireDatas[_index];
		_index++;
		if (_index >= _attackFireDatas.Length)
			_index = 0;
		_currTime = _serialAttackTimeThreshold;
		return fireData;
	}

	IEnumerator RunAttackCoroutine(FireData[] fireDatas)
	{
		CharacterSoundMapData soundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		FireData fireData = GetNextFireData();
		IEnumerator en = fireData.GetProjectileNamesEnumerator();
		while (en.MoveNext())
		{
			string projectileName = (string) en.Current;
			Owner.EffectController.PlayEffect(projectileName); 
		}
	
		if (fireData.SoundName != null && string.Empty != fireData.SoundName)
		{
			if (soundMapData != null)
				Owner.EffectController.PlayEffect(soundMapData.GetSoundName(fireData.SoundName));
		}
		
		if (fireData.AnimName != null && string.Empty != fireData.AnimName)
			Owner.AnimationController.PlayAnimationByName(fireData.AnimName);

		yield return new WaitForSeconds(fireData.Duration);
		End();
	}
	
	protected override void OnRunAttack()
	{
		StartCoroutine(RunAttackCoroutine(_attackFireDatas));
	}

	protected override void OnRunJumpAttack()
	{
		StartCoroutine(RunAttackCoroutine(_attackFireDatas));
	}

	protected override void OnStop()
	{
		// Stopping the coroutine mid-wait means its End call never runs.
		CancelInvoke();
		StopAllCoroutines();
	}
}
