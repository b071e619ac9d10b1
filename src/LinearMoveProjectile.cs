/*
 * Moves the object in a straight line at a constant local-space velocity and counts qualifying
 * trigger hits. When the hit budget reaches zero, it calls an optional explode callback. Run
 * resets the budget, keeps the collider off until a delay passes, and may schedule End. End
 * cancels any pending End call, then either stops the attached effect or calls Disable.
 */
using UnityEngine;

public class LinearMoveProjectile : AProjectile
{
	[SerializeField] bool _runAutomatically = true;
	/// <summary>
	/// Qualifying hits allowed before the object explodes. A value of 0 never explodes from hits.
	/// </summary>
	[SerializeField] int _lifeCount;
	[SerializeField] Vector3 _speed;
	[SerializeField] float _triggerEnableTime;	
	[SerializeField] float _triggerDisableTime;
	[SerializeField] bool _applyLayerMask;
	[SerializeField] LayerMask _explodingLayerMask;
	[SerializeField] bool _dontDestroy;
	[SerializeField]AEffect _effect;
	
	DefaultDelegate _onExplodeDel;
	
	int _currLifeCount;
	
	public DefaultDelegate OnExplodeDel{
		set{ _onExplodeDel = value; }
	}
	
	void Start(){
		
		if(_runAutomatically){
			Run();	
		}
		
	}
	
	void End(){
		// Stops the scheduled End from running a second time after an explosion has already ended
		// the projectile early.
		CancelInvoke("End");
		enabled = false;
		
		if(null != _effect){
			_effect.Stop();	
		}
		else{
			Disable();	
		}
		
	}
	
	public void Run(){
		enabled = true;
		
		_currLifeCount = _lifeCount;
		DisableTrigger();
		CancelInvoke("EnableTrigger");
		CancelInvoke("End");
		
		Invoke("EnableTrigger", _triggerEnableTime);
		
		// A zero or negative delay keeps the projectile alive until it runs out of hits.
		if(0 < _triggerDisableTime){
			Invoke("End", _triggerDisableTime);
		}
	}
		
	public void EnableTrigger(){
		if(null != collider){
			collider.enabled = true;
		}
	}
	
	public void DisableTrigger(){
		if(null != collider){
			collider.enabled = false;
		}
	}
	
	void Update(){
		transform.localPosition += _speed * Time.deltaTime;
	}
	
	void OnTriggerEnter(Collider other){
		if(_applyLayerMask == false){
			
			if(0 < _currLifeCount){
				_currLifeCount--;
				
				if(_currLifeCount == 0){
					Explode();	
				}
			}	
		}
		else{
			int layer = 1 << other.gameObject.layer;
			
			// Only hits on layers in the mask use up the budget. For example, layer 8 is tested as
			// bit 256.
			if( (layer & _explodingLayerMask) != 0 && 0 < _currLifeCount){
				_currLifeCount--;
				
				if(_currLifeCount == 0){
					Explode();	
				}
			}
		}
	}
	
	void Explode(){
		if(null != _onExplodeDel){
			_onExplodeDel();	
		}
		
		if(_dontDestroy == false){
			End();	
		}
	}
	
	protected override void OnMyEnable()
	{
		Run();
	}
	
	protected override void OnMyDisable()
	{
		DisableTrigger();
	}
}
