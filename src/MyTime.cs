/*
 * Scene singleton reporting the seconds between its own consecutive Update calls, taken from
 * Time.time. Instance is set in Awake and cleared on destroy, so it is null outside that span.
 */
using UnityEngine;

public class MyTime : MonoBehaviour
{
    static MyTime _instance;

    public static MyTime Instance { get { return _instance; } }

    float   _oldTime;

    float _deltaTime;

    public float DeltaTime { get { return _deltaTime; } }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {
        _oldTime = Time.time;
        _deltaTime = 0f;
    }

    void Update()
    {
        // Updates at 1.00 and 1.02 give 0.02; the value is 0 until the first Update.
        _deltaTime = Time.time - _oldTime;
        _oldTime = Time.time;
    }
}
