/*
 * Plays a combo attack, one fire step per attack call, walking a serialized step list in order and
 * wrapping at the end. Each step fires its projectile effects, an optional sound looked up in the
 * character's sound map and an optional named animation, then waits its duration and calls End.
 * OnMyUpdate counts the serial timer down and sends the combo back to the first step once the
 * timer runs out.
 */
using UnityEngine;
using System.Collections;

public class HulkAttackController : AAttackController 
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

	private int _index;
	private float _currTime;
	
	[SerializeField] private FireData[] _attackFireDatas;

	protected override void OnMyUpdate()
	{
		base.OnMyUpdate();

		_currTime -= Time.deltaTime;
		// Example: with a threshold of 0.5, an attack 0.3 seconds after the last one plays the
		// next step, while an attack after 0.6 seconds restarts at step one.
		if (_currTime < 0) _index = 0;
	}

	private FireData GetNextFireData()
	{
		FireData fireData = _attackFireDatas[_index];
		_index++;
		// With three steps, the fourth attack of an unbroken chain plays the first step again.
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
	
		if (soundMapData != null && fireData.SoundName != null && string.Empty != fireData.SoundName)
			Owner.EffectController.PlayEffect(soundMapData.GetSoundName(fireData.SoundName));
		
		if (fireData.AnimName != null && string.Empty != fireData.AnimName)
			Owner.AnimationController.PlayAnimationByName(fireData.AnimName);

		yield return new WaitForSeconds(fireData.Duration);;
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
		CancelInvoke();
		StopAllCoroutines();
	}
}
