/*
 * A marker condition of type RunDeath with no behaviour of its own. It carries only its type and
 * stays active until End is called.
 */
using UnityEngine;

public class ConditionRunDeath : ACondition
{
	//-----------------------------------------------------------//
	//-----------------------------------------------------------//


	//-----------------------------------------------------------//
	public ConditionRunDeath()
		: base(ConditionType.RunDeath)
	{
		
	}

	//-----------------------------------------------------------//
	//-----------------------------------------------------------//

}
