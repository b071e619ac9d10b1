/*
 * Routes trigger hits from CollisionDetector components into the owner's state controller. The
 * base class enables and disables its detector along with the controller. On every update it
 * reports a fall death while the owner is at or below FallDeathY. The normal subclass maps the
 * attack layer to being attacked, and the special-attack and obstacle-coin layers to a one-shot
 * death.
 */
using UnityEngine;

public abstract class AMinionCollisionController : AMinionController {
	[SerializeField] private CollisionDetector _collisionDetector;

	protected AMinionCollisionController() {
	}

	protected override void OnMyEnable() {
		_collisionDetector.Enable();
	}

	protected override void OnMyDisable() {
		_collisionDetector.Disable();
	}

	protected CollisionDetector CollisionDetector {
		get {
			return _collisionDetector;
		}
	}

	protected override void OnMyUpdate() {
		// Check Fall Dead
		if(Owner.transform.position.y <= Owner.DataController.FallDeathY) {
			Owner.StateController.InputFallDeath();
		}
	}
}

// Normal Minion
public class MinionNormalCollisionController : AMinionCollisionController {
	public MinionNormalCollisionController() {
	}
	
	protected override void OnInit() {
		// Hooked in OnInit, after Owner is set, because the handler reads Owner.StateController.
		CollisionDetector.OnTriggerEnterDel = OnMyTriggerEnter;
	}
	
	private void OnMyTriggerEnter(Collider other) {
		if(LayerMask.NameToLayer(Common.LayerNameAttack) == other.gameObject.layer) {
			Owner.StateController.InputBeAttacked();
		}
		else if(LayerMask.NameToLayer(Common.LayerNameSpecialAttack) == other.gameObject.layer
		        || LayerMask.NameToLayer(Common.LayerNameObstacleCoin) == other.gameObject.layer) {
			Owner.StateController.InputOneShotDeath();
		}
	}

	private void OnControllerColliderHit(ControllerColliderHit hit) {
	}
}
