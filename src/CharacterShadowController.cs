/*
 * Keeps a shadow sprite under its owner: the sprite animation plays only while the component is
 * enabled, and each update casts a ray down onto the land layer to place the shadow.
 */
using UnityEngine;

public class CharacterShadowController : AController {
	
	[SerializeField]
	tk2dAnimatedSprite _animatedSprite;
	
	protected override void OnEnable ()
	{
		if(null != _animatedSprite){
			_animatedSprite.Play();
		}
	}
	
	protected override void OnDisable ()
	{
		if(null != _animatedSprite){
			_animatedSprite.Stop();
		}
	}
	
	protected override void OnMyUpdate(){
		
		Vector3 startPos = Owner.transform.position;
		startPos.y += 100f;
		
		int layer = 1 << LayerMask.NameToLayer(Common.LayerNameLand);
		RaycastHit hit;
		
		Ray ray = new Ray(startPos, -this.transform.up);

		if(Physics.Raycast(ray, out hit, Common.ScreenHeight * 2f, layer)){
			transform.position = hit.point;
		}else{
			// With no ground hit, the shadow moves down another 2×ScreenHeight on every such
			// frame.
			transform.position += Vector3.up * Common.ScreenHeight * -2f;
		}
	}
}
