/*
 * Flips a target object once: Start sets it to the opposite of _isActive, and after _time seconds
 * OnTimer sets it to _isActive.
 */
using UnityEngine;

public class ActiveTimer : MonoBehaviour
{
    [SerializeField] private GameObject _activeTarget;
    [SerializeField] private bool _isActive = false;
    [SerializeField] private float _time;

    void Start()
    {
        _activeTarget.SetActive(!_isActive);

        Invoke("OnTimer", _time);
    }

    void OnTimer()
    {
        _activeTarget.SetActive(_isActive);
    }
}
