/*
 * Marker condition of type HeroSpirit with no behavior of its own.
 */
using UnityEngine;

public class CommonConditionHeroSpirit : ACommonCondition
{
	public CommonConditionHeroSpirit() : base(ConditionType.HeroSpirit)	{}
}
