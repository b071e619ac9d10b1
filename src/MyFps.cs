/*
 * Shows frames per second on the attached GUIText. Update counts frames, and a once-a-second timer
 * writes the count and resets it, so 58 frames in a second show "58".
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class MyFps : MonoBehaviour
{
    int count;

    void Start()
    {
        InvokeRepeating("OnTimer", -1f, 1);
    }

    void Update()
    {
        count++;
    }

    void OnTimer()
    {
        guiText.text = "" + count;

        count = 0;
    }
}
