/*
 * Sets the screen to the serialized _width by _height in full screen, once, when the object wakes.
 */
using UnityEngine;

public class FixResolutionRate : MonoBehaviour {

    [SerializeField]
    int _width;

    [SerializeField]
    int _height;

    void Awake()
    {
        Screen.SetResolution(_width, _height, true);
    }
}
