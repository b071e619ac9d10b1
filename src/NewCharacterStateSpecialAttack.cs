/*
 * Special-attack state that hands control to the special attack controller with a completion
 * callback, brackets the attack with the ObstacleCoin gacha when the hero has it, and returns to
 * Run on landing once the attack has stopped.
 */
using UnityEngine;

public class NewCharacterStateSpecialAttack : ANewCharacterState
{
	public NewCharacterStateSpecialAttack() : base(CharacterStateType.SpecialAttack) {}
	
	protected override void OnRun()
	{
		Owner.SpecialAttackController.Run(OnEndSpecialAttack);

		//転送ガチャ
		if (Owner.DataController.PlayHeroData.GetGatchaObstacleCoin ()) {
			Play.Instance.StartUseGatcha(GatchaType.ObstacleCoin);
		}
	}

	void OnEndSpecialAttack(bool needLand)
	{
		//転送ガチャ
		if (Owner.DataController.PlayHeroData.GetGatchaObstacleCoin ()) {
			Play.Instance.EndUseGatcha(GatchaType.ObstacleCoin);
		}
		// If needLand is true, the fall animation plays and a later land input switches to Run; if
		// false, the state switches to Run at once.
		if(needLand == true)
		{
			Owner.AnimationController.PlayAnimation("jumpdown1");
		}
		else
		{
			ReplaceState(CharacterStateType.Run);
		}
	}
	
	protected override void OnInputLand (object param)
	{
		//Just magnet owner with currently Attack-ing item.
		if(Owner.SpecialAttackController.IsAttacking == true)
		{
			return;
		}
		
		ReplaceState(CharacterStateType.Run);
	}
	
	protected override void OnInputLandStay (object param)
	{
		//Just magnet owner with currently Attack-ing item.
		if(Owner.SpecialAttackController.IsAttacking == true)
		{
			return;
		}
		
		ReplaceState(CharacterStateType.Run);
	}
}
