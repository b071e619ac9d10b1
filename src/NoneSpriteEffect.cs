/*
 * Shows its renderers on Enable and hides them on Disable. Disable runs either when the _lifeTime
 * timer set by Run fires or when Stop is called.
 */
using UnityEngine;

public class NoneSpriteEffect : AEffect
{
    [SerializeField]
    private Renderer[] _renderers;
    [SerializeField]
    private float _lifeTime = 1.0f;

    override protected void OnMyEnable()
    {
        foreach (Renderer renderer in _renderers)
            renderer.enabled = true;
    }

    override protected void OnMyRun()
    {
        Invoke("OnEndLifeTime", _lifeTime);
    }

    override protected void OnMyStop()
    {
        // Cancelling first stops the pending timer from calling Disable again later.
        CancelInvoke("OnEndLifeTime");
        Disable();
    }

    override protected void OnMyDisable()
    {
        foreach (Renderer renderer in _renderers)
            renderer.enabled = false;
    }

    void OnEndLifeTime()
    {
        Disable();
    }
}
