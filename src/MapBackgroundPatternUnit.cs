/*
 * One unit of a MapBackgroundPattern row. Its serialized Size sets how far to the right the next
 * unit is placed, and ArrangeIndex records its slot in the row as set by MapBackgroundPattern.
 */
using UnityEngine;

public class MapBackgroundPatternUnit : MonoBehaviour
{
    ////////////////////////////////////////////////////////////////////////////////////////////		
    // serializeable var
    //

    [SerializeField]
    private Vector3 _size;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // var, property
    //

    

    private int _arrangeIndex;

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // property
    //

    public Vector3 Size 
    {
        get { return _size; }
    }

    public int ArrangeIndex
    {
        get { return _arrangeIndex; }
        set { _arrangeIndex = value; }
    }
}
