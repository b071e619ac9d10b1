/*
 * Base obstacle that reacts to trigger hits from two layers. A hit from the coin layer either
 * turns the obstacle into pooled coins or makes it explode; a special attack makes it explode.
 * Enabling and disabling switch its collider on and off. An explosion either plays a configured
 * list of effects and disables the obstacle, or plays a shared effect, turns off the collider and
 * calls OnExplode, which subclasses override.
 */
using UnityEngine;

public class Obstacle : MyInGameObject
{
    [SerializeField] Collider _collider = null;

    [SerializeField] bool _isEffectExplosion = false;
    [SerializeField] Transform[] _effectExplosionOwners = null;
    [SerializeField] string[] _effectExplosionNames = null;

    [SerializeField] bool _isChangeToCoinOnObstacleCoin = false;
    [SerializeField] CoinType[] _coinTypes = null;
    [SerializeField] Vector3[] _coinOffsets = null;

    #region Optimize
    protected override void OnMyEnable()
    {
        base.OnMyEnable();
        if (null != _collider)
        {
            _collider.enabled = true;
        }
    }

    protected override void OnMyDisable()
    {
        base.OnMyDisable();
        if (null != _collider)
        {
            _collider.enabled = false;
        }
    }
    #endregion Optimize

    void OnTriggerEnter(Collider Col)
    {
        OnMyTriggerEnter(Col);
    }

    /// <summary>
    /// Virtual so that subclasses can route trigger events from other colliders here; hits while
    /// IsEnabled is false are ignored.
    /// </summary>
    virtual protected void OnMyTriggerEnter(Collider Col)
    {
        if (false == IsEnabled) { return; }

        if(LayerMask.NameToLayer(Common.LayerNameObstacleCoin) == Col.gameObject.layer)
        {
            if (_isChangeToCoinOnObstacleCoin)
            {
                ChangeToCoin();
                Disable();
            }
            else
            {
                Explode();
            }
        }
        else if(LayerMask.NameToLayer(Common.LayerNameSpecialAttack) == Col.gameObject.layer)
        {
            Explode();
        }
    }

    void Explode()
    {
        // Each _effectExplosionNames entry plays at the _effectExplosionOwners transform with the
        // same index, so the names array needs at least as many entries as the owners array.
        // OnExplode is not called on this path.
        if (_isEffectExplosion)
        {
            for (int ii = 0; ii < _effectExplosionOwners.Length; ++ii)
            {
                Play.Instance.EffectController.PlayEffect(_effectExplosionNames[ii], null, _effectExplosionOwners[ii]);
            }
            Disable();
        }
        else
        {
            Play.Instance.EffectController.PlayEffect("Obstacle_Explodes");

            if (null != _collider)
            {
                _collider.enabled = false;
            }

            OnExplode();
        }
    }

    virtual protected void OnExplode()
    {
        Disable();
    }

    void ChangeToCoin()
    {
        // One coin type is picked at random and used for every offset, so all coins from one
        // obstacle share a type.
        int index = Common.RandomInt(_coinTypes.Length);
        CoinType type = _coinTypes[index];

        foreach (Vector3 offset in _coinOffsets)
        {
            MyPoolObject pool = Play.Instance.PoolManager.GetObject(type.ToString());
            Play.Instance.TileRoot.AddChild(pool);
            GameObject obj = pool.gameObject;
            
            // Reparented after AddChild, so the final parent is the obstacle's own parent; the
            // offset is added in world space.
            obj.transform.parent = transform.parent;
            obj.transform.position = transform.position + offset;
            CoinItem item = obj.GetComponent<CoinItem>();
            item.ResetGroupId();
            item.IsForceMagnetic = true;

            item.Enable();
        }
    }
}
