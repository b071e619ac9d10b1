/*
 * Applies the color effect to a tk2d animated sprite and stores its color at init as the one to
 * restore. On disable it kills any tween and resets that color.
 */
using UnityEngine;

public class ColorController2DToolkit : ColorController
{
	[SerializeField] private tk2dAnimatedSprite _BodySprite;

	protected override void OnInit()
	{
		_originalColor = _BodySprite.color;
	}

	protected override void OnDisable()
	{
		if (null != _currTweener)
		{
			_currTweener.Kill();
		}
		SetColor(_originalColor);
	}

	public override void SetColor(Color32 cr)
	{
		_BodySprite.color = cr;
	}

	public override Object GetTargetObject()
	{
		return _BodySprite;
	}
}
