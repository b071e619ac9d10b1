/*
 * A button obstacle that reacts when a character-layer collider enters it: it plays the off
 * animation and takes the named obstacle from the pool and enables it. Enabling turns the button's
 * collider on and plays the on animation; disabling only turns the collider off.
 */
using UnityEngine;

public class TriggerButton : Obstacle
{
	[SerializeField] Collider _buttonCollider = null; 
	[SerializeField] tk2dAnimatedSprite _animatedSprite = null;
	[SerializeField] string _onAnimName = null;
	[SerializeField] string _offAnimName = null;
	[SerializeField] string _obstacleName = null;


	protected override void OnMyTriggerEnter (Collider Col)
	{
		// Other layers are ignored. The collider stays on after a hit, so each later character
		// entry spawns another pooled obstacle.
		if (Col.gameObject.layer == LayerMask.NameToLayer (Common.LayerNameCharacter))
		{
			_animatedSprite.Play (_offAnimName);

			MyPoolObject poolObj = Play.Instance.PoolManager.GetObject (_obstacleName);
			MyInGameObject myInGameObj = poolObj.GetComponent <MyInGameObject> ();
			myInGameObj.Enable ();			
		}
	}

	protected override void OnMyEnable ()
	{
		_buttonCollider.enabled = true;
		_animatedSprite.Play (_onAnimName);
	}

	protected override void OnMyDisable ()
	{
		_buttonCollider.enabled = false;
	}
}
