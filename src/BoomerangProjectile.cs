/*
 * Sends a projectile out along its local x axis with a HOTween tween, then steers it back each
 * frame toward a point kept at a fixed offset from its owner. It stops at that point and calls the
 * owner's return callback. Init must run first, because the return phase reads the owner transform
 * and offset it stores. Each enable runs Run, which registers the projectile with the owner's
 * boomerang controller and resets speed and life. The collider is switched on and off by delayed
 * Invoke calls, and trigger hits count down a life value that can end the flight early.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public abstract class AProjectile : MyInGameObject
{
}

public class BoomerangProjectile : AProjectile
{
    /// <summary>
    /// Update does per-frame work only in returnBoomerang; the outward flight is moved entirely by
    /// the tween.
    /// </summary>
    private enum State
    {
        none,

        flyBoomerang,
        returnBoomerang,
    }

    /// <summary>
    /// Number of trigger hits the projectile absorbs, copied into _currLifeCount by Run; at zero or
    /// below, hits never count down.
    /// </summary>
    [SerializeField]
    private int _lifeCount;

    [SerializeField]
    private float _distance;
    [SerializeField]
    private float _moveDuration;
    [SerializeField]
    private EaseType _moveEaseType;
    [SerializeField]
    private float _returnDuration;
    [SerializeField]
    private EaseType _returnEaseType;
    
    [SerializeField]
    private float _triggerEnableTime;
    /// <summary>
    /// A value of zero or less skips the scheduled disable, so the trigger stays on once
    /// EnableTrigger runs.
    /// </summary>
    [SerializeField]
    private float _triggerDisableTime;
    
    [SerializeField]
    private float _maxHomingSpeedY;

    [SerializeField]
    private float _homingSpeed;
    /// <summary>
    /// Added to the return speed every second; e.g. speed 10 and accel 5 reach 15 after one second
    /// of return.
    /// </summary>
    [SerializeField]
    private float _homingSpeedAccel;
    
    [SerializeField]
    private CharacterType _ownerCharacterType;
    
    [SerializeField]
    private AEffect _effect;
    bool _isReturning = false;

    private DefaultDelegate _onReturnDel;
    private Transform _ownerTransform;
    private float _currHomingSpeed;
    private int _currLifeCount;
    
    private State _state = State.none;
    
    private Vector3 _offset;

    /// <summary>
    /// The offset makes the return target the same spot relative to the owner: owner at (0,0) and
    /// projectile at (1,0.5) give offset (-1,-0.5), so with the owner at (10,0) the target is
    /// (11,0.5).
    /// </summary>
    public void Init(Transform ownerTransform, DefaultDelegate onReturnDel)
    {
        this._ownerTransform = ownerTransform;
        this._onReturnDel = onReturnDel;		
        
        this._offset = ownerTransform.position - this.transform.position; 
    }
	
    private void Start()
    {

    }

    private void Run()
    {
        Character ownerCharacter = Play.Instance.PlayCharacterManager.GetCharacter(this._ownerCharacterType);
        // The cast throws InvalidCastException if the owner's InfoController does not implement
        // IBoomerangController.
        IBoomerangController boomerangController = (IBoomerangController)ownerCharacter.InfoController;
        boomerangController.InitBoomerang(this);
        
        this._state = State.flyBoomerang;
        this._currHomingSpeed = this._homingSpeed;
        this._currLifeCount = this._lifeCount;
        // The trigger starts off and is switched on after _triggerEnableTime seconds; Invoke looks
        // the methods up by name.
        this.DisableTrigger();
        Invoke("EnableTrigger", this._triggerEnableTime);
        if (0.0f < this._triggerDisableTime)
        {
            Invoke("DisableTrigger", this._triggerDisableTime);
        }
        // The target is in local space, so _distance is measured in the parent's space; e.g. local
        // x 2 with distance 8 tweens to x 10.
        Vector3 targetPos = this.transform.localPosition;
        targetPos.x += this._distance;
        HOTween.To(this.transform, this._moveDuration, new TweenParms().
            Prop("localPosition", targetPos, false).Ease(this._moveEaseType).
            OnStepComplete(new TweenDelegate.TweenCallback(this.OnEndMove)));
    }
    
    /// <summary>
    /// Called when the tween step ends and hands movement over to UpdateReturnBoomerang.
    /// </summary>
    private void OnEndMove()
    {
        this._state = State.returnBoomerang;
    }
    
    private void Update()
    {
        switch (this._state)
        {
        case State.returnBoomerang:
            this.UpdateReturnBoomerang();
            break;
        }
    }
    
    private void UpdateReturnBoomerang()
    {
        Vector3 targetPos = this._ownerTransform.position - this._offset;
        Vector3 dif = targetPos - this.transform.position;
        float move = this._currHomingSpeed * Time.deltaTime;
        
        // If this frame's step would reach or pass the target, the projectile snaps onto it and
        // ends the return, so it never oscillates around the target.
        if (dif.magnitude <= move)
        {
            this.transform.position = targetPos;
            this.OnEndReturn();
        }
        else
        {
            Vector3 moveVec = dif / dif.magnitude * this._currHomingSpeed * Time.deltaTime;
            this.transform.position += moveVec;
        }
        // Acceleration is applied after the move, so the higher speed first takes effect on the
        // next frame.
        this._currHomingSpeed += this._homingSpeedAccel * Time.deltaTime;
    }
    
    private void OnEndReturn()
    {
        if (null != this._onReturnDel)
        {
            this._onReturnDel();
        }
        
        // When an effect is set, stopping it is the only end step taken here; without one the
        // object disables itself.
        if (null != this._effect)
        {
            this._effect.Stop();
        }
        else
        {
            this.Disable();
        }
    }

    private void EnableTrigger()
    {
        if (null != collider)
        {
            this.collider.enabled = true;
        }
    }

    private void DisableTrigger()
    {
        if (null != collider)
        {
            this.collider.enabled = false;
        }
    }    
    
    private void MyUpdate()
    {
        Vector3 lPos = this.transform.localPosition;
        float dif = this._ownerTransform.localPosition.y - lPos.y;
        float move = this._maxHomingSpeedY * Time.deltaTime;
        if (Mathf.Abs(dif) > move)
        {
            dif = move;
        }
        lPos.y += dif;
        this.transform.localPosition = lPos;
    }

    private void OnTriggerEnter(Collider other)
    {
        // A hit that brings the count to zero notifies the owner and disables the projectile
        // through Explode, without reaching the layer check below.
        if (0 < this._currLifeCount)
        {
            --this._currLifeCount;
            if (0 == this._currLifeCount)
            {
                if (null != this._onReturnDel)
                {
                    this._onReturnDel();
                }
                this.Explode();
                return;
            }
        }
        
        // Contact with the character layer ends the flight only while _isReturning is true.
        if (this._isReturning && other.gameObject.layer == LayerMask.NameToLayer(Common.LayerNameCharacter))
        {
            if (null != this._onReturnDel)
            {
                this._onReturnDel();
            }
            this.Disable();
            return;
        }
    }
    
    private void Explode()
    {
        this.Disable();
    }
    
    protected override void OnMyEnable()
    {
        this.Run();        
    }
    
    protected override void OnMyDisable()
    {
        this.DisableTrigger();        
    }
}
