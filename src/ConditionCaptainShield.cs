/*
 * A marker condition of type CaptainShield with no behaviour of its own; it ends only through End.
 */
using UnityEngine;

public class ConditionCaptainShield : ACondition
{
    public ConditionCaptainShield()
        : base(ConditionType.CaptainShield)
    {

    }

}
