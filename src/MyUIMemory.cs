/*
 * Writes the managed heap size from System.GC.GetTotalMemory(false) to _label once a second,
 * without forcing a collection.
 */
using UnityEngine;
using System;

public class MyUIMemory : MonoBehaviour
{
    [SerializeField]
    UILabel _label;

    void Start()
    {
        InvokeRepeating("OnTimer", -1f, 1f);
    }

    void OnTimer()
    {
        _label.text = "" + System.GC.GetTotalMemory(false);
    }
}
