/*
 * UILabel version of the frame counter: Update counts frames, and a once-a-second timer writes the
 * count to _label and resets it.
 */
using UnityEngine;

public class MyUIFps : MonoBehaviour
{
    [SerializeField]
    UILabel _label;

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
        _label.text = "" + count;

        count = 0;
    }
}
