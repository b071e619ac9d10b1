/*
 * Runs a three-stage combo: the first two attacks within the serial threshold each play one fire
 * step, and the third plays every step from the third onward in order before resetting. Each step
 * fires its projectile effects and a mapped sound; the single steps and the first finisher step
 * also start an animation by table key or by name. Normal and jump attacks use separate arrays but
 * share the stage index and timer, which OnMyUpdate counts down so the combo restarts at stage 0.
 */
using UnityEngine;
using System.Collections;

public class Projectile3AttackController : AAttackController 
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

	protected override void OnMyUpdate()
	{
		base.OnMyUpdate();

		_currTime -= Time.deltaTime;
		// Example: with a threshold of 1, attacks at 0, 0.6 and 1.2 seconds give stage 0, stage 1
		// and then the finisher; a gap of over 1 second restarts at stage 0.
		if (_currTime < 0) _index = 0;
	}

	IEnumerator RunAttackCoroutine(FireData[] fireDatas)
	{
		CharacterSoundMapData soundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		if (_index < 2)
		{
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
		}
		else
		{
			// Counts steps so the first two, which the opening stages use, are skipped.
			int innerCount = 0;
			foreach (FireData fireData in fireDatas)
			{
				innerCount++;
				if (innerCount > 2)
				{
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
		
					// Later finisher steps add effects and sound over the third step's animation.
					if (innerCount <= 3)
					{
						if (fireData.AnimNameByTable)
							Owner.AnimationController.PlayAnimation(fireData.AnimName);
						else
							Owner.AnimationController.PlayAnimationByName(fireData.AnimName);
					}

					yield return new WaitForSeconds(fireData.Duration);
				}
			}
			
			// Resets the combo directly after the finisher without touching the timer.
			_index = 0;
		}
		End();
	}

	private FireData GetNextFireData(FireData[] fireDatas)
	{
		FireData fireData;

		// Stops advancing at 2, the value that sends the next attack to the finisher.
		if (_index < 2)
		{
			fireData = fireDatas[_index];
			_index++;
		}
		else
		{
			fireData = fireDatas[_index];
		}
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
