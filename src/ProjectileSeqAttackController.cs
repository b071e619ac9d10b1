/*
 * Plays one fire step per attack call, cycling through the array for that attack kind: projectile
 * effects, a mapped sound when a sound map exists, and an animation by table key or by name, then
 * a wait of the step's duration and End. Normal and jump attacks share one index.
 */
using UnityEngine;
using System.Collections;

public class ProjectileSeqAttackController : AAttackController 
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
		
		if (fireData.AnimNameByTable)
			Owner.AnimationController.PlayAnimation(fireData.AnimName);
		else
			Owner.AnimationController.PlayAnimationByName(fireData.AnimName);

		yield return new WaitForSeconds(fireData.Duration);;
		End();
	}

	private FireData GetNextFireData(FireData[] fireDatas)
	{
		// The index moves before the read, so starting from zero the first attack plays element 1;
		// with three steps the order runs 1, 2, 0, 1.
		_index++;
		// Because the index is shared, this check against the passed array also pulls the index
		// back when switching to a shorter array.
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
		// Stopping mid-wait leaves this coroutine's End uncalled.
		CancelInvoke();
		StopAllCoroutines();
	}
}
