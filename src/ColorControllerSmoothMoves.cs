/*
 * Applies the color effect to a SmoothMoves bone animation. It reads the mesh color at init as the
 * original and writes colors through SetMeshColor; on disable it kills the tween and restores that
 * color.
 */
using UnityEngine;
using SmoothMoves;

public class ColorControllerSmoothMoves : ColorController
{
	[SerializeField] private BoneAnimation _BoneAnimation;

	protected override void OnInit()
	{
		_originalColor = _BoneAnimation.mMeshColor;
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
		_BoneAnimation.SetMeshColor(cr);
	}

	public override Object GetTargetObject()
	{
		return _BoneAnimation;
	}
}
