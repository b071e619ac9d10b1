/*
 * Plays one fire step per attack call, cycling through the array for the attack kind with an index
 * shared by normal and jump attacks. Each step fires its projectile effects, a mapped sound when
 * the character has a sound map, and an animation passed extra false and true arguments, then
 * waits its duration and calls End.
 */
using UnityEngine;
using System.Collections;

public class ProjectileSeqAttackControllerRedHulk : AAttackController 
{
	[System.Serializable]
	public class FireData 
	{
		[SerializeField] private string[] _projectileNames;
		[SerializeField] private float _duration;
		[SerializeField] private string _animName;
		[SerializeField] private string _soundName;
		[SerializeField] private bool _animNameByTable = true;
		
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

		public bool AnimNameByTable
		{
			get { return _animNameByTable; }
		}

		public string SoundName
		{
			get { return _soundName; }
		}
	}

	private int _index;
	[SerializeField] private float _serialAttackTimeThreshold;

	private float _currTime;	
	[SerializeField] private FireData[] _attackFireDatas;
	[SerializeField] private FireData[] _jumpAttackFireDatas;
	
	IEnumerator RunAttackCoroutine(FireData[] fireDatas)
	{
		CharacterSoundMapData soundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		FireData fireData = GetNextFireData(fireDatas);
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
		
		// Apart from these two extra arguments, the step logic matches the plain sequential
		// controller.
		if (fireData.AnimNameByTable)
			Owner.AnimationController.PlayAnimation(fireData.AnimName, false, true);
		else
			Owner.AnimationController.PlayAnimationByName(fireData.AnimName, false, true);
		yield return new WaitForSeconds(fireData.Duration);
		End();
	}

	private FireData GetNextFireData(FireData[] fireDatas)
	{
		// Incremented before use: with two steps and _index at zero, attacks play elements 1, 0
		// and 1 in turn.
		_index++;
		if (_index >= fireDatas.Length)
			_index = 0;
		FireData fireData = fireDatas[_index];
		_currTime = _serialAttackTimeThreshold;
		return fireData;
	}

	protected override void OnRunAttack()
	{
		StartCoroutine(RunAttackCoroutine(_attackFireDatas));
	}
	
	protected override void OnRunJumpAttack()
	{
		StartCoroutine(RunAttackCoroutine(_jumpAttackFireDatas));
	}

	protected override void OnStop()
	{
		CancelInvoke();
		StopAllCoroutines();
	}
}
