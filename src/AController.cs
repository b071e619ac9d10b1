/*
 * Base for a character's components. Init stores the owning Character and calls OnInit, and Enable
 * and Disable toggle a flag and call their hooks. MyUpdate calls OnMyUpdate only while that flag
 * is set, so per-frame work is driven by Character.Update rather than by each component's own
 * Update.
 */
using UnityEngine;

public abstract class AController : MonoBehaviour
{
    Character _owner;
    bool _isEnabled = false;

	//--------------------------------------------------------//

	protected AController()
    {
    }

	//--------------------------------------------------------//

	public Character Owner { get { return _owner; } }

    void Awake()
    {
        // Turns off Unity's GUI layout pass for this component.
        useGUILayout = false;
    }

    public bool IsEnabled { get { return _isEnabled; } }

    public void Init(Character owner)
    {
        _owner = owner;

        OnInit();
    }

    protected virtual void OnInit()
    {
    }

    public void Enable()
    {
        _isEnabled = true;

        OnEnable();
    }

    protected virtual void OnEnable()
    {
    }

    public void Disable()
    {
        _isEnabled = false;

        OnDisable();
    }

    protected virtual void OnDisable()
    {
    }

    public void MyUpdate()
    {
        if (!_isEnabled) return;

        OnMyUpdate();
    }

    protected virtual void OnMyUpdate()
    {
    }
}
