/*
 * Effect unit that spawns a new projectile from its asset on each play and places it with
 * SetTransform; no reference is kept, so stopping and IsPlaying use the base behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileEffectUnit : ATransformEffectUnit
{
	protected override void OnPlay(Transform owner, Transform cameraContainer)
	{
		AProjectile projectile = (AProjectile)GameObject.Instantiate(_projectileAsset);
		SetTransform(owner, cameraContainer, projectile.transform);
	}
	
	[SerializeField]
	private AProjectile _projectileAsset;
}
