/*
 * A marker condition of type MjolnirProtection. It carries only its type, has no behaviour of its
 * own and stays active until End is called.
 */
using UnityEngine;

public class ConditionMjolnirProtection : ACondition
{
    //-----------------------------------------------------------//
    //-----------------------------------------------------------//


    //-----------------------------------------------------------//
    public ConditionMjolnirProtection()
        : base(ConditionType.MjolnirProtection)
    {

    }

    //-----------------------------------------------------------//
    //-----------------------------------------------------------//

}
