/*
 * Changes the land rule for this character: a wall hit still sends Wall, but Land is sent only
 * while the state is FlyForceFall, so touching ground in other states does not end them.
 */
using UnityEngine;

public class CollisionControllerFalcon : CollisionController
{
	protected override void OverridedOnControllerColliderHit(ControllerColliderHit hit)
	{
		if (LayerMask.NameToLayer(Common.LayerNameLand) == hit.gameObject.layer)
		{
			if (hit.normal == Vector3.left)
			{
				Owner.StateController.Input(StateInputType.Wall, null);
			}
			
			if (Owner.MoveController.IsLanded() && Owner.StateController.GetCurrCharacterStateType() == CharacterStateType.FlyForceFall)
			{
				Owner.StateController.Input(StateInputType.Land, null);
			}
		}
	}
}
