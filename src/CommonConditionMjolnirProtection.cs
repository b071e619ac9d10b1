/*
 * Condition whose only action is to start the MjolnirProtection item when it ends.
 */
using UnityEngine;

public class CommonConditionMjolnirProtection : ACommonCondition
{
	public CommonConditionMjolnirProtection() : base(ConditionType.MjolnirProtection)	{}
	
	protected override void OnEnd ()
	{
		Play.Instance.StartUseItem(ItemType.MjolnirProtection);
	}
}
