/*
 * Pooled ground tile that stays hidden and without collision until conditions reveal it. Taking it
 * from the pool hides it and starts a polling coroutine, and returning it hides it and stops that
 * coroutine. Every 0.1 seconds while the tile is hidden, an invincible current character within
 * _startUpdateShowRange on x reveals it. Otherwise an active spiderweb jump switches on the
 * spiderweb collision detector instead.
 */
using UnityEngine;
using System.Collections;

public class GapLandTile : MyInGameObject
{
    [SerializeField]
    Collider _collider;

    [SerializeField]
    Renderer[] _renderers;

    [SerializeField]
    float _startUpdateShowRange;

    [SerializeField]
    CollisionDetector _spiderwebCollisionDetector;

    void Awake()
    {
        _spiderwebCollisionDetector.OnTriggerEnterDel = OnHitSpiderweb;
    }


    void OnHitSpiderweb(Collider other)
    {
    }


    protected override void OnMyDisable()
    {
        Hide();
        // A coroutine started by name can only be stopped by name, so both hooks use the string
        // "UpdateShow".
        StopCoroutine("UpdateShow");
    }

    protected override void OnMyEnable()
    {
        Hide();
        StartCoroutine("UpdateShow");

    }

    public void Show()
    {
        _collider.enabled = true;

        foreach (var r in _renderers)
        {
            r.enabled = true;
        }
    }

    public void Hide()
    {
        _collider.enabled = false;

        foreach (var r in _renderers)
        {
            r.enabled = false;
        }

        _spiderwebCollisionDetector.Disable();
    }

    IEnumerator UpdateShow()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            Character character = Play.Instance.PlayCharacterManager.CurrCharacter;
            // _collider.enabled serves as the shown flag. After Show the loop keeps ticking but
            // does nothing until Hide runs again.
            if (null != character && !_collider.enabled)
            {
                if (character.ConditionController.IsInvincible())
                {
                    // The distance is signed. A tile 8 units ahead with a range of 10 gives 8 < 10
                    // and is shown; a tile behind the character gives a negative value and is
                    // shown as well.
                    float distance = transform.position.x - character.transform.position.x;

                    if (distance < _startUpdateShowRange)
                    {
                        Show();
                    }
                }
                else if (Play.Instance.ConditionController.IsSpiderwebJump())
                {
                    _spiderwebCollisionDetector.Enable();
                }
            }
        }
    }


}
