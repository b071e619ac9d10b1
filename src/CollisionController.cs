/*
 * Turns physics contacts into state inputs for the owning character. CharacterController hits
 * against land send Wall and Land inputs. Trigger entries reported by a CollisionDetector are
 * sorted by layer and then by tag into treading, damage, item pickups and spiderweb jumps. A
 * second collider is switched on by SetInvincibleWithAttack and switched off whenever the
 * component is enabled or disabled. Subclasses change the land-hit rules by overriding
 * OverridedOnControllerColliderHit.
 */
using UnityEngine;

public class CollisionController : AController
{
	[SerializeField] private CollisionDetector _collisionDetector;
	[SerializeField] private Collider _colliderInvincible;
	private Minion _attackingMinion;

	protected override void OnInit()
	{
		// The detector's trigger callback is wired here, so triggers are not handled until OnInit
		// has run.
		_collisionDetector.OnTriggerEnterDel = OnMyTriggerEnter;
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// The Unity message forwards to a virtual method, so subclasses can replace the rule
		// without declaring the message again.
		OverridedOnControllerColliderHit(hit);
	}

	protected virtual void OverridedOnControllerColliderHit(ControllerColliderHit hit)
	{
		if (LayerMask.NameToLayer(Common.LayerNameLand) == hit.gameObject.layer)
		{
			// Exact equality with Vector3.left means only a normal pointing straight along
			// negative x counts as a wall, and a slanted face does not. Both checks run, so one
			// hit can send Wall and then Land.
			if (hit.normal == Vector3.left)
			{
				Owner.StateController.Input(StateInputType.Wall, null);
			}
			
			if (Owner.MoveController.IsLanded())
			{
				Owner.StateController.Input(StateInputType.Land, null);
			}
		}
	}

	public void SetNormal()
	{
		_colliderInvincible.enabled = false;
	}

	public void SetInvincibleWithAttack()
	{
		_colliderInvincible.enabled = true;
	}

	protected override void OnEnable()
	{
		SetNormal();
	}

	protected override void OnDisable()
	{
		// Drops any Invoke calls scheduled on this component before it goes inactive.
		CancelInvoke();
		SetNormal();
	}

	private void OnMyTriggerEnter(Collider other)
	{
		if (LayerMask.NameToLayer(Common.LayerNameMinionTread) == other.gameObject.layer)
		{
			// A tread collider only counts while the character is in the air, so touching one on
			// the ground does nothing.
			if (!Owner.MoveController.IsLanded())
			{
				Owner.StateController.Input(StateInputType.Tread, null);
			}
		}
		else if (LayerMask.NameToLayer(Common.LayerNameMinion) == other.gameObject.layer)
		{
			// The Minion component is read from the trigger's parent object and sent as the
			// BeAttacked payload; obstacles send null instead.
			Minion minion = other.gameObject.transform.parent.GetComponent<Minion>();
			Owner.StateController.Input(StateInputType.BeAttacked, minion);
		}
		else if (LayerMask.NameToLayer(Common.LayerNameObs) == other.gameObject.layer)
		{
			Owner.StateController.Input(StateInputType.BeAttacked, null);
		}
		else if (LayerMask.NameToLayer(Common.LayerNameItem) == other.gameObject.layer)
		{
			if (Common.TagNameCoin == other.gameObject.tag)
			{
				// Picking up a coin sends no input here. It only starts the MoreCoin gatcha when
				// hero data exists and its index is positive.
				if (Owner.DataController.PlayHeroData != null && 0 < Owner.DataController.PlayHeroData.GatchaMoreCoinIndex)
				{
					Play.Instance.StartUseGatcha(GatchaType.MoreCoin);
				}
			}
			else if (Common.TagNameHeroToken == other.gameObject.tag)
			{
				HeroTokenItem heroTokenItem = other.gameObject.GetComponent<HeroTokenItem>();
				// The HeroToken input always goes to this owner. The doubleCoin and trial effects
				// apply only when the play manager's current character has the token's character
				// type.
				Owner.StateController.Input(StateInputType.HeroToken, heroTokenItem.CharacterType);
				
				Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
				if (character.InfoController.CharacterType == heroTokenItem.CharacterType)
				{
					if (heroTokenItem.HeroTokenType == HeroTokenType.doubleCoin)
					{
						character.ConditionController.AddCondition(new ConditionDoubleCoin());
					}
					if (heroTokenItem.HeroTokenType == HeroTokenType.trial)
					{
						character.InfoController.UsedTrialCount++;
					}
				}

                MyUIInGameTutorial.ShowTutorial(TutorialType.HeroToken, null);
            }
			else if (Common.TagNameInvincible == other.gameObject.tag)
			{
				InvincibleItem item = other.gameObject.GetComponent<InvincibleItem>();
				Play.Instance.ConditionController.AddCondition(new CommonConditionInvincible(item.ConditionDuration, item.AdditionalInvincibleDuration));
				Play.Instance.PlayInfo.ContentsScoreInvincibleCount++;
			}
			else if (Common.TagNameMagnetic == other.gameObject.tag)
			{
				MagneticItem item = other.gameObject.GetComponent<MagneticItem>();
				Play.Instance.ConditionController.AddCondition(new CommonConditionMagnetic(item.ConditionDuration));
				Play.Instance.PlayInfo.ContentsScoreMagneticCount++;
			}
			else if (Common.TagNameRecharger == other.gameObject.tag)
			{
				Play.Instance.PlayInfo.ContentsScoreRechargerCount++;
                MyUIInGameTutorial.ShowTutorial(TutorialType.Recharger, null);
				if (Owner.DataController.PlayHeroData != null && 0 < Owner.DataController.PlayHeroData.GatchaSAGaugeChargeIndex)
				{
					Play.Instance.StartUseGatcha(GatchaType.SAGaugeCharge);
				}
            }
			else if (Common.TagNameSpiderweb == other.gameObject.tag)
			{
				// The spiderweb jump input is sent only when the play-wide condition controller
				// reports a hit; otherwise an error is logged and nothing else happens.
				if (Play.Instance.ConditionController.HitSpiderwebJump())
				{
					Owner.StateController.Input(StateInputType.SpiderwebJump, null);
				}
				else
				{
					LogManager.LogError("It must be not happened!");
				}
			}
		}
	}

	private void OnBeAttackedDelay()
	{
		// BeAttacked is sent again only while the stored attacking minion exists and is not dead.
		if (null != _attackingMinion && !_attackingMinion.IsDead())
		{
			Owner.StateController.Input(StateInputType.BeAttacked, null);
		}
	}
}
