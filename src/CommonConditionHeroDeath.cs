/*
 * Marker condition of type HeroDeath with no behavior of its own.
 */
using UnityEngine;

public class CommonConditionHeroDeath : ACommonCondition
{
	public CommonConditionHeroDeath() : base(ConditionType.HeroDeath)	{}
}
