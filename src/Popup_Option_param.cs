/*
 * Holds an object value and an option callback, both null until set.
 */
using UnityEngine;


public class Popup_Option_param
{
    public object Value1_param;
    public Delegate_PopUp_Option Value1_del;

    public Popup_Option_param()
    {
        this.Value1_param = null;
        this.Value1_del = null;
    }

}
