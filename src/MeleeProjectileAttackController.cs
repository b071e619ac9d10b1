/*
 * Picks a melee or ranged attack by casting two rays from the owner along this object's right
 * direction, looking for minions within melee distance. A hit plays the melee step; otherwise a
 * normal attack plays the projectile step and a jump attack plays the jump step. Each step fires
 * its projectile effects, plays a sound either mapped through the character table or used as
 * written, plays an animation by table key or by name, then waits its duration and calls End.
 */
using UnityEngine;
using System.Collections;

public class MeleeProjectileAttackController : AAttackController 
{
	[System.Serializable]
	public class FireData
	{
		[SerializeField] private string[] _projectileNames;
		[SerializeField] private float _duration;
		[SerializeField] private string _animName;
		[SerializeField] private string _soundName;
		[SerializeField] private bool _animNameByTable = true;
		/// <summary>
		/// False plays SoundName as written instead of mapping it, though both branches still
		/// require the character to have a sound map.
		/// </summary>
		[SerializeField] private bool _soundNameByTable = true;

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

		public bool SoundNameByTable
		{
			get { return _soundNameByTable; }
		}
	}
	
	[SerializeField] private float _meleeAttackDistance;
	/// <summary>
	/// Extra heights added on top of the collider's half height for the first and second check
	/// rays.
	/// </summary>
	[SerializeField] private float _meleeAttackCheckRayPosY1;
	[SerializeField] private float _meleeAttackCheckRayPosY2;

	[SerializeField] private FireData _projectileAttackFireData;
	[SerializeField] private FireData _meleeAttackFireData;
	[SerializeField] private FireData _jumpAttackFireData;
	
	IEnumerator RunAttackCoroutine(FireData fireData)
	{
		CharacterSoundMapData soundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		IEnumerator en = fireData.GetProjectileNamesEnumerator();
		while (en.MoveNext())
		{
			string projectileName = (string) en.Current;
			Owner.EffectController.PlayEffect(projectileName); 
		}
		
		if (fireData.SoundNameByTable)
		{
			if (fireData.SoundName != null && string.Empty != fireData.SoundName)
			{
				if (soundMapData != null)
					Owner.EffectController.PlayEffect(soundMapData.GetSoundName(fireData.SoundName));
			}
		}
		else
		{
			if (fireData.SoundName != null && string.Empty != fireData.SoundName)
			{
				if (soundMapData != null)
					Owner.EffectController.PlayEffect(fireData.SoundName);
			}
		}

		if (fireData.AnimNameByTable)
			Owner.AnimationController.PlayAnimation(fireData.AnimName);
		else
			Owner.AnimationController.PlayAnimationByName(fireData.AnimName);

		yield return new WaitForSeconds(fireData.Duration);
		End();
	}

	protected override void OnRunAttack()
	{
		bool existsTarget = IsUseMeleeAttack();
		if (existsTarget)
			StartCoroutine(RunAttackCoroutine(_meleeAttackFireData));
		else
			StartCoroutine(RunAttackCoroutine(_projectileAttackFireData));
	}
	
	private bool IsUseMeleeAttack()
	{    
		// Only colliders on the minion layer count as melee targets.
		int layerMask = 1 << LayerMask.NameToLayer(Common.LayerNameMinion);

		_posCenter1 = Owner.transform.position;
		// Example: an owner at y 0 with a collider half height of 1 and a first offset of 0.3
		// starts the first ray at y 1.3.
		_posCenter1.y += Owner.collider.bounds.extents.y;
		_posCenter1.y += _meleeAttackCheckRayPosY1;
		_ray1 = new Ray(_posCenter1, transform.right);
		
		RaycastHit rayhit;
		// The second ray is only built and cast when the first finds nothing.
		if (Physics.Raycast(_ray1, out rayhit, _meleeAttackDistance, layerMask) == true)
			return true;
		
		_posCenter2 = Owner.transform.position;
		_posCenter2.y += Owner.collider.bounds.extents.y;
		_posCenter2.y += _meleeAttackCheckRayPosY2;
		_ray2 = new Ray(_posCenter2, transform.right);

		if (Physics.Raycast(_ray2, out rayhit, _meleeAttackDistance, layerMask) == true)
			return true;
		return false;
	}

	[SerializeField] private bool showCheckRay;
	
	private Ray _ray1;
	private Ray _ray2;
	private Vector3 _posCenter1;
	private Vector3 _posCenter2;
	/// <summary>
	/// Only rebuilds the two rays into the shared fields; nothing is drawn or cast here.
	/// </summary>
	private void OnGUI()
	{
		if (showCheckRay == false)
			return;

		_posCenter1 = Owner.transform.position;
		_posCenter1.y += Owner.collider.bounds.extents.y;
		_posCenter1.y += _meleeAttackCheckRayPosY1;
		_ray1 = new Ray(_posCenter1, transform.right);
		
		_posCenter2 = Owner.transform.position;
		_posCenter2.y += Owner.collider.bounds.extents.y;
		_posCenter2.y += _meleeAttackCheckRayPosY2;
		_ray2 = new Ray(_posCenter2, transform.right);
	}
	
	protected override void OnRunJumpAttack()
	{
		// A jump attack falls back to the jump step, not the projectile step, when no minion is
		// close.
		bool existsTarget = IsUseMeleeAttack();
		if (existsTarget)
			StartCoroutine(RunAttackCoroutine(_meleeAttackFireData));
		else
			StartCoroutine(RunAttackCoroutine(_jumpAttackFireData));
	}

	protected override void OnStop()
	{
		CancelInvoke();
		StopAllCoroutines();
	}
}
