/*
 * An effect whose Enable and Run do nothing. Stop calls Disable, which destroys the whole
 * GameObject.
 */
using UnityEngine;

public class GameObjectEffect : AEffect
{
    override protected void OnMyEnable()
    {
    }

    override protected void OnMyRun()
    {
    }

    override protected void OnMyStop()
    {
        Disable();
    }

    override protected void OnMyDisable()
    {
        Destroy(gameObject);
    }
}
