/*
 * A marker condition of type ObstacleSA with no behaviour of its own. It carries only its type and
 * stays active until End is called.
 */
using UnityEngine;

public class ConditionObstacleSA : ACondition
{
    //-----------------------------------------------------------//
    //-----------------------------------------------------------//

    //-----------------------------------------------------------//
    public ConditionObstacleSA()
		: base(ConditionType.ObstacleSA)
    {

    }

    //-----------------------------------------------------------//
    //-----------------------------------------------------------//
}
