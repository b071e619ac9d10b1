/*
 * Shows its renderer while enabled and hides it while disabled, without calling the base enable
 * hooks.
 */
using UnityEngine;

public class ItemHeadIconObstacleSA :  MyInGameObject
{
	[SerializeField]
	private Renderer _renderer;
    protected override void OnMyEnable()
    {
		_renderer.enabled = true;
    }

    protected override void OnMyDisable()
    {
		_renderer.enabled = false;
    }
	
	void Update()
	{
	}
}
