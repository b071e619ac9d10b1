/*
 * Attack controller whose attack and jump attack hooks do nothing.
 */
using UnityEngine;

public class MeleeAttackController : AAttackController 
{
	protected override void OnRunAttack()
	{
		
	}

	protected override void OnRunJumpAttack()
	{
		
	}
}
