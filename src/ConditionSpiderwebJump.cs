/*
 * A marker condition of type SpiderwebJump with no behaviour of its own; it carries only its type
 * and stays until End is called.
 */
using UnityEngine;

public class ConditionSpiderwebJump : ACondition
{
    //-----------------------------------------------------------//
    //-----------------------------------------------------------//
    public ConditionSpiderwebJump()
		: base(ConditionType.SpiderwebJump)
    {

    }

    //-----------------------------------------------------------//
    //-----------------------------------------------------------//

}
