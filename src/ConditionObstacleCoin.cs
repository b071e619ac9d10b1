/*
 * A marker condition of type ObstacleCoin with no behaviour of its own. It carries only its type
 * and stays active until End is called.
 */
using UnityEngine;

public class ConditionObstacleCoin : ACondition
{
    //-----------------------------------------------------------//
    //-----------------------------------------------------------//

    //-----------------------------------------------------------//
    public ConditionObstacleCoin()
		: base(ConditionType.ObstacleCoin)
    {

    }

    //-----------------------------------------------------------//
    //-----------------------------------------------------------//
}
