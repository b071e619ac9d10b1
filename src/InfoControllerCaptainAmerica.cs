/*
 * Tracks a thrown boomerang. InitBoomerang disarms the character and gives the projectile a return
 * callback. That callback arms the character again and plays a catch animation, chosen by whether
 * the character is landed.
 */
using UnityEngine;

public class InfoControllerCaptainAmerica : InfoController, IBoomerangController
{
	[SerializeField] private string _getBoomerangAnimNameAtLand;
	[SerializeField] private string _getBoomerangAnimNameAtAir;

	public void InitBoomerang(BoomerangProjectile boomerang)
	{
		IsArmed = false;
		boomerang.Init(Owner.transform, OnReturnAttackBoomerang);
	}

	private void OnReturnAttackBoomerang()
	{
		IsArmed = true;
		if (Owner.MoveController.IsLanded())
		{
			Owner.AnimationController.PlayAnimationByName("Captain_Attack2", true, true);
		}
		else
		{
			Owner.AnimationController.PlayAnimationByName("Captain_Attack2Jump", true, true);
		}
	}
}
