/*
 * Keeps this object alive across scene loads once Start runs.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

    void Start() 
    {
        DontDestroyOnLoad(this);
    }
}
