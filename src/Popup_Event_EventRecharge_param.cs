/*
 * Empty parameter type for the event recharge popup; it carries no data.
 */
using UnityEngine;


public class Popup_Event_EventRecharge_param
{
}
