/*
 * Ends an object once it has moved _distance away from its position at Start, measured in local or
 * world space according to _isLocal. Past that point it calls Stop on the assigned effect, or
 * destroys its own GameObject when no effect is set.
 */
using UnityEngine;

public class LifeDistance : MonoBehaviour
{
    [SerializeField]
    private float _distance;

    [SerializeField]
    private bool _isLocal;

    [SerializeField]
    private AEffect _effect;

    private Vector3 _startPos;

    void Start()
    {
        if (_isLocal)
        {
            _startPos = transform.localPosition;
        }
        else
        {
            _startPos = transform.position;
        }
    }

    void Update()
    {
        float distance = 0f;

        if (_isLocal)
        {
            distance = Vector3.Distance(_startPos, transform.localPosition);
        }
        else
        {
            distance = Vector3.Distance(_startPos, transform.position);
        }


        // The check runs every frame, so with an effect assigned, Stop is called again on each
        // frame the object stays past the limit.
        if (distance >= _distance)
        {
            if (null != _effect)
            {
                _effect.Stop();
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
