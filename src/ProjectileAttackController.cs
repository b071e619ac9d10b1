/*
 * Plays every fire step of the selected array in one attack: each step fires its projectile
 * effects, an optional mapped sound and an optional animation by table key or by name, then waits
 * its duration before the next, and End follows the last step. Normal and jump attacks read
 * separate arrays.
 */
using UnityEngine;
using System.Collections;

public class ProjectileAttackController : AAttackController 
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

	[SerializeField] private FireData[] _attackFireDatas;
	[SerializeField] private FireData[] _jumpAttackFireDatas;
	
	IEnumerator RunAttackCoroutine(FireData[] fireDatas)
	{
		CharacterSoundMapData soundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);

		foreach (FireData fireData in fireDatas)
		{
			IEnumerator en = fireData.GetProjectileNamesEnumerator();
			while (en.MoveNext())
			{
				string projectileName = (string) en.Current;
				Owner.EffectController.PlayEffect(projectileName); 
			}
		
			if (soundMapData != null && fireData.SoundName != null && string.Empty != fireData.SoundName)
				Owner.EffectController.PlayEffect(soundMapData.GetSoundName(fireData.SoundName));
		
			// Null or empty names skip the animation, so a step can add effects without starting a
			// new animation.
			if (string.IsNullOrEmpty(fireData.AnimName) == false)
			{
				if (fireData.AnimNameByTable)
					Owner.AnimationController.PlayAnimation(fireData.AnimName);
				else
					Owner.AnimationController.PlayAnimationByName(fireData.AnimName);
			}

			yield return new WaitForSeconds(fireData.Duration);
		}
			
		// With an empty array no wait happens, so End runs inside the same StartCoroutine call
		// that began the attack.
		End();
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
