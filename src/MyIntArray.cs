/*
 * Serializable wrapper around an int array with indexed read and count. GetIntValue throws
 * IndexOutOfRangeException outside 0 to count minus one, and the enumerator yields boxed ints.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyIntArray
{
    [SerializeField]
    private int[] _array;

    public IEnumerator GetArrayEnumerator()
    {
        return _array.GetEnumerator();
    }

    public int GetIntValue(int index)
    {
        return _array[index];
    }

    public int GetArrayCount()
    {
        return _array.Length;
    }

}
