/*
 * Lifecycle base for effect components. Enable stores the callback, marks the effect enabled, then
 * runs OnMyEnable and OnMyRun. Stop only calls OnMyStop and leaves IsEnabled true. Disable runs
 * OnMyDisable, clears the flag, then calls the stored callback if one was given.
 */
using UnityEngine;

public abstract class AEffect : MonoBehaviour
{
    bool _isEnabled = false;

    DefaultDelegate _onDisableDel;

    public void Enable(DefaultDelegate onDisableDel)
    {
        _onDisableDel = onDisableDel;

        _isEnabled = true;
        OnMyEnable();
        Run();
    }

    public void Run()
    {
        OnMyRun();
    }

    public void Stop()
    {
        OnMyStop();
    }

    public void Disable()
    {
        OnMyDisable();

        _isEnabled = false;

        if (null != _onDisableDel)
            _onDisableDel();
    }

    virtual protected void OnMyEnable()
    {
    }

    virtual protected void OnMyRun()
    {
    }

    virtual protected void OnMyStop()
    {
    }

    virtual protected void OnMyDisable()
    {
    }

    public bool IsEnabled()
    {
        return _isEnabled;
    }
}
