/*
 * Runs a looping color flash on a target through HOTween. Each cycle fades to the unit's color,
 * waits, fades back to the original color, then waits LoopDelay and starts again until the loop
 * count passes Loop. Subclasses supply the target object and how its color is set, and must fill
 * _originalColor. Stop kills the running tween and restores the color at once, while StopLoop lets
 * the current cycle finish and then ends the effect.
 */
using UnityEngine;
using Holoville.HOTween;

public abstract class ColorController : AController
{
	protected Color _originalColor;
	protected int _currLoopCount;
	protected ColorEffectUnit _colorEffectUnit;
	protected Tweener _currTweener;

	public void PlayColorEffect(ColorEffectUnit unit)
	{
		_currLoopCount = 0;
		_colorEffectUnit = unit;
		FadeInColorEffect();
	}

	public void Stop()
	{
		if (null != _currTweener)
		{
			_currTweener.Kill();
		}
		SetColor(_originalColor);
	}

	public void StopLoop()
	{
		_currLoopCount = _colorEffectUnit.Loop;
	}

	private void FadeInColorEffect()
	{
		if (null != _currTweener)
		{
			_currTweener.Kill();
		}
		_currTweener = HOTween.To(GetTargetObject(), _colorEffectUnit.FadeInColorDuration, new TweenParms().Prop("color", _colorEffectUnit.Color, false).Ease(_colorEffectUnit.FadeInColorEaseType).OnComplete(FadeOutColorEffect));
	}

	private void FadeOutColorEffect()
	{
		if (null != _currTweener)
		{
			_currTweener.Kill();
		}
		// The fade-out also uses the fade-in duration and ease. It completes into
		// OnEndFadeOutColorEffect, which counts the loop and schedules the next cycle.
		_currTweener = HOTween.To(GetTargetObject(), _colorEffectUnit.FadeInColorDuration, new TweenParms().Prop("color", _originalColor, false).Delay(_colorEffectUnit.DelayBetweenFadeInOut).Ease(_colorEffectUnit.FadeInColorEaseType).OnComplete(OnEndFadeOutColorEffect));
	}

	private void OnEndFadeOutColorEffect()
	{
		_currLoopCount++;
		// Example: with Loop 2, counts 1 and 2 go on and count 3 stops, so three cycles run. A
		// Loop of 0 or less never stops by itself. StopLoop sets the count to Loop, so the next
		// increment passes it.
		if (0 < _colorEffectUnit.Loop && _colorEffectUnit.Loop < _currLoopCount)
		{
			return;
		}
		// Invoke finds the method by its name string, so renaming FadeInColorEffect would end the
		// loop without an error.
		Invoke("FadeInColorEffect", _colorEffectUnit.LoopDelay);
	}

	public abstract void SetColor(Color32 cr);
	public abstract Object GetTargetObject();
}
