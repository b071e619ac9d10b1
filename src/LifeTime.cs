/*
 * Destroys its GameObject _lifeTime seconds after Start (5 by default), using a one-shot Invoke.
 */
using UnityEngine;

public class LifeTime : MonoBehaviour
{
    [SerializeField]
    private float _lifeTime = 5f;

    void Start()
    {
        Invoke("OnLifeTime", _lifeTime);
    }

    void OnLifeTime()
    {
        Destroy(gameObject);
    }

}
