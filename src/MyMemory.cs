/*
 * Every second writes System.GC.GetTotalMemory(false) to the attached GUIText: managed heap bytes,
 * counted without forcing a collection.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(GUIText))]
public class MyMemory : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("OnTimer", -1f, 1);
    }

    void OnTimer()
    {
        guiText.text = "" + System.GC.GetTotalMemory(false);
    }
}
