/*
 * Passes Unity's six physics callbacks (trigger and collision enter, stay and exit) to delegates
 * that other code assigns through properties. This lets a listener react to this object's contacts
 * without being a MonoBehaviour on it. Each callback does nothing while its delegate is null.
 * Enable and Disable switch this behaviour and the object's collider together.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
    private DelegateCollider _onTriggerEnterDel;
    private DelegateCollider _onTriggerStayDel;
    private DelegateCollider _onTriggerExitDel;
    private DelegateCollision _onCollisionEnterDel;
    private DelegateCollision _onCollisionStayDel;
    private DelegateCollision _onCollisionExitDel;

    public CollisionDetector()
    {
    }

    public void Enable()
    {
        collider.enabled = true;
        enabled = true;
    }

    public void Disable()
    {
        // With the collider off, the trigger and collision callbacks below stop arriving, so the
        // assigned delegates stay silent until Enable.
        enabled = false;
        collider.enabled = false;
    }

    /// <summary>
    /// Plain assignment replaces the previous handler. Using += on a property goes through get and
    /// then set, so it keeps both handlers.
    /// </summary>
    public DelegateCollider OnTriggerEnterDel
    {
        set { _onTriggerEnterDel = value; }
        get { return _onTriggerEnterDel; }
    }

    public DelegateCollider OnTriggerStayDel
    {
        set { _onTriggerStayDel = value; }
        get { return _onTriggerStayDel; }
    }

    public DelegateCollider OnTriggerExitDel
    {
        set { _onTriggerExitDel = value; }
        get { return _onTriggerExitDel; }
    }

    public DelegateCollision OnCollisionEnterDel
    {
        set { _onCollisionEnterDel = value; }
        get { return _onCollisionEnterDel; }
    }

    public DelegateCollision OnCollisionStayDel
    {
        set { _onCollisionStayDel = value; }
        get { return _onCollisionStayDel; }
    }

    public DelegateCollision OnCollisionExitDel
    {
        set { _onCollisionExitDel = value; }
        get { return _onCollisionExitDel; }
    }

    /// <summary>
    /// Unity calls these methods by name, so renaming them stops delivery. The null checks let a
    /// detector exist with no listener attached.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (_onTriggerEnterDel != null)
        {
            _onTriggerEnterDel(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (_onTriggerStayDel != null)
        {
            _onTriggerStayDel(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (_onTriggerExitDel != null)
        {
            _onTriggerExitDel(other);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (_onCollisionEnterDel != null)
        {
            _onCollisionEnterDel(collision);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (_onCollisionStayDel != null)
        {
            _onCollisionStayDel(collision);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (_onCollisionExitDel != null)
        {
            _onCollisionExitDel(collision);
        }
    }
}
