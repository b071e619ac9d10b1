/*
 * Flies at a set velocity and may start adding gravity after a delay. When that gravity is on, it
 * may snap onto the Land layer once a downward ray finds ground. Trigger hits are counted down as
 * in the linear projectiles. When the count reaches zero, or when the trigger-disable timer fires,
 * an ExplosionInfo is chosen by layer mask, its effect and sound are played, and the object ends.
 * _curSpeed is the working copy of _speed; Run resets it and Update changes it.
 */
using UnityEngine;

public class GravityLinearMoveProjectile : AProjectile {
	[SerializeField] bool _runAutomatically = true;
	[SerializeField] bool _checkLand = true;
	[SerializeField] public AEffect _effect;
	[SerializeField] int _lifeCount;
	[SerializeField] Vector3 _speed;
	[SerializeField] float _triggerEnableTime;	
	[SerializeField] float _triggerDisableTime;
	[SerializeField] bool _applyLayerMask;
	[SerializeField] LayerMask _explodingLayerMask;
	[SerializeField] bool _dontDestroy;
	[SerializeField] float _enableGravityTime;
	[SerializeField] float _gravity;
	
	/// <summary>
	/// The velocity actually applied each frame. Run copies it from _speed, and gravity and landing
	/// change its y part.
	/// </summary>
	Vector3 _curSpeed;
	
	/// <summary>
	/// Stays false until the EnableGravity invoke fires.
	/// </summary>
	bool _gravityEnabled;
	
	[SerializeField] float _checkLandLayLength;	
	/// <summary>
	/// Looked up by exact mask equality in FindExplosionInfo.
	/// </summary>
	[SerializeField] ExplosionInfo[] _explosionList;
	
	ExplosionInfo _curExplosionInfo;
	
	
	DefaultDelegate _onExplodeDel;

	int _currLifeCount;

	public DefaultDelegate OnExplodeDel {
		set {
			_onExplodeDel = value;
		}
	}

	void Start() {

		if (_runAutomatically) {
			Run();
		}

	}
	void End() {
		enabled = false;
		// Cancels the timer so that a projectile ended by a hit does not later play a second
		// explosion.
		CancelInvoke("TriggerDisableTimeDel");

		if (null != _effect) {
			_effect.Stop();
		}
		else {
			Disable();
		}

	}
	public void Run() {
		
		_gravityEnabled = false;
		_curSpeed = _speed;
		
		enabled = true;

		_currLifeCount = _lifeCount;
		DisableTrigger();
		CancelInvoke("EnableTrigger");
		CancelInvoke("EnableGravity");
		
		Invoke("EnableTrigger", _triggerEnableTime);

		if (0f < _triggerDisableTime) {
			Invoke( "TriggerDisableTimeDel", _triggerDisableTime );
		}
		
		// A zero or negative delay means gravity is never enabled.
		if(0f < _enableGravityTime){
			Invoke("EnableGravity", _enableGravityTime);	
		}
	}
	
	void PlayEffect_Explosion(){
		
		if(null != _curExplosionInfo){
			if(false == string.IsNullOrEmpty(_curExplosionInfo._explosionEffectName)){
				Play.Instance.EffectController.PlayEffect(_curExplosionInfo._explosionEffectName, null, transform, true);	
			}
			
			if(false == string.IsNullOrEmpty(_curExplosionInfo._explosionSoundName)){
				Play.Instance.EffectController.PlayEffect(_curExplosionInfo._explosionSoundName, null);	
			}
		}
		
	}
	
	/// <summary>
	/// When the timer fires, the explosion is chosen as if land had been hit, whatever is actually
	/// below.
	/// </summary>
	void TriggerDisableTimeDel(){
		_curExplosionInfo = FindExplosionInfo(1 << LayerMask.NameToLayer(Common.LayerNameLand));
		PlayEffect_Explosion();
		End();
	}

	public void EnableTrigger() {
		if (null != collider) {
			collider.enabled = true;
		}
	}

	public void DisableTrigger() {
		if (null != collider) {
			collider.enabled = false;
		}
	}
	void Update() {
		if(_gravityEnabled){
			// Adds this frame's gravity change to the vertical speed.
			_curSpeed.y += Time.deltaTime * _gravity;
			
			if(_checkLand){
				int layer = 1 << LayerMask.NameToLayer(Common.LayerNameLand);
				
				Vector3 pos = transform.position;
				
				// Raises the ray's start by half its length, so the ray covers half the length
				// above the object and half below. For example, a length of 2 at y=5 casts from
				// y=6 down to y=4.
				pos.y += (_checkLandLayLength / 2);
				
				RaycastHit hit;
				Ray ray = new Ray(pos,  Vector3.down);
				
				// Only the Land layer is tested. A hit moves the object to the contact point and
				// zeroes vertical speed, and gravity pulls it down again on the next frame.
				if(Physics.Raycast(ray, out hit, _checkLandLayLength, layer)){
					// Snaps onto the ground and stops vertical motion.
					transform.position = hit.point;
					_curSpeed.y = 0;
				}
			}
		}
		
		transform.localPosition += _curSpeed * Time.deltaTime;
	}
	void OnTriggerEnter(Collider other) {
		if (_applyLayerMask == false) {

			if (0 < _currLifeCount) {
				_currLifeCount--;

				if (_currLifeCount == 0) {
					// Without layer filtering, every explosion uses the Land entry, whatever was
					// hit.
					_curExplosionInfo = FindExplosionInfo(1 << LayerMask.NameToLayer(Common.LayerNameLand));
					PlayEffect_Explosion();
					Explode();
				}
			}

		}
		else {
			int layer = 1 << other.gameObject.layer;

			if ((layer & _explodingLayerMask) != 0 && 0 < _currLifeCount) {
				_currLifeCount--;

				if (_currLifeCount == 0) {
					// With layer filtering, the entry is chosen by the single-layer mask of the
					// object that was hit.
					_curExplosionInfo = FindExplosionInfo(1 << other.gameObject.layer);
					PlayEffect_Explosion();
					Explode();
				}

			}
		}
	}
	
	ExplosionInfo FindExplosionInfo(LayerMask layer){
		foreach(ExplosionInfo data in _explosionList){
			// Matches only when the mask equals the key exactly, so an entry covering several
			// layers never matches a single-layer key. The first match wins; if none matches, null
			// is returned and no effect plays.
			if(data._explodingLayerMask == layer){
				return data;	
			}	
		}
		
		return null;
	}

	void Explode() {
		if (null != _onExplodeDel) {
			_onExplodeDel();
		}

		if (_dontDestroy == false) {
			End();
		}
	}
	
	void EnableGravity(){
		_gravityEnabled = true;	
	}
	
	protected override void OnMyEnable()
	{
		Run();
	}
	
	protected override void OnMyDisable()
	{
		DisableTrigger();
	}
	
	[System.Serializable]
	public class ExplosionInfo{
		[SerializeField] public LayerMask _explodingLayerMask;
		
		[SerializeField] public string _explosionEffectName = string.Empty;
		[SerializeField] public string _explosionSoundName = string.Empty;
	}
}
