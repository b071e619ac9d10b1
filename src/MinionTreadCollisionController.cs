/*
 * Collision handling for a minion that can be stomped. Besides the base body detector, a second
 * tread detector watches for the character touching the minion's head. A head hit plays a squash
 * effect, kills the minion at once and increments MinionJumpDeathCount. Body hits go to defense or
 * to being attacked depending on _isDefence, and special attacks or obstacle coins kill outright.
 */
using UnityEngine;

// Attached on Tread type Minion
public class MinionTreadCollisionController : AMinionCollisionController {
	// Tread Detector
	[SerializeField] private CollisionDetector _treadDetector;
	[SerializeField] private bool _isDefence = false;

	public MinionTreadCollisionController() {
	}

	protected override void OnMyEnable() {
		// The base call keeps the body detector toggled with the controller; without it only the
		// tread detector would change.
		base.OnMyEnable();
		_treadDetector.Enable();
	}

	protected override void OnMyDisable() {
		base.OnMyDisable();
		_treadDetector.Disable();
	}

	protected override void OnInit() {
		_treadDetector.OnTriggerEnterDel = OnHeadTriggerEnter;
		CollisionDetector.OnTriggerEnterDel = OnMyTriggerEnter;
	}
	
	private void OnMyTriggerEnter(Collider other) {
		// If AttackBox is Collision 
		if(LayerMask.NameToLayer(Common.LayerNameAttack) == other.gameObject.layer) {
			if(true == _isDefence) {
				Owner.StateController.InputDefense();
			}
			else {
				Owner.StateController.InputBeAttacked();
			}
		}
		else if(LayerMask.NameToLayer(Common.LayerNameSpecialAttack) == other.gameObject.layer
		        || LayerMask.NameToLayer(Common.LayerNameObstacleCoin) == other.gameObject.layer) {
			Owner.StateController.InputOneShotDeath();
		}
	}

	/** 몬스터의 머리(Head) Detector가 콜리젼할 때 호출 */
	private void OnHeadTriggerEnter(Collider other) {
		//캐릭터만 감지한다.
		if(LayerMask.NameToLayer(Common.LayerNameCharacter) == other.gameObject.layer) {
			Play.Instance.EffectController.PlayEffect("Minion_Squash", null);
			Owner.StateController.InputOneShotDeath();
			Play.Instance.PlayInfo.MinionJumpDeathCount++;
			Debug.Log("MINION SQUASH!!");

		}
	}
}
