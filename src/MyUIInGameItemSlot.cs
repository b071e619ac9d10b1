/*
 * Base in-game item slot that drives an icon sprite and three tweens. Focus starts the cursor
 * colour and icon scale tweens, and ShortFocus ends them after one second through Invoke.
 * Disappear ends focus and starts the position tween. Enable and Disable reset all three tweens
 * and show or hide the icon.
 */
using UnityEngine;
public class MyUIInGameItemSlot : MyUI {
	[SerializeField] UISprite _iconSprite;
	[SerializeField] TweenColor _cursorTweenColor;
	[SerializeField] TweenScale _iconTweenScale;
	[SerializeField] TweenPosition _iconTweenPosition;

	public UISprite IconSprite
	{
		get { return _iconSprite; }
	}
	public virtual void ShortFocus()
	{
		StartFocus();
		// Scheduled after StartFocus because StartFocus cancels pending invokes; reversing the
		// order would cancel this one.
		Invoke("EndFocus", 1.0f);
	}

	public virtual void StartFocus()
	{
		// Drops an EndFocus still pending from an earlier ShortFocus: a ShortFocus at 0 s followed
		// by StartFocus at 0.5 s keeps the focus until EndFocus is called.
		CancelInvoke();
		_cursorTweenColor.Reset();
		_cursorTweenColor.enabled = true;

		_iconTweenScale.Reset();
		_iconTweenScale.enabled = true;
	}

	public virtual void EndFocus()
	{
		_cursorTweenColor.Reset();
		_cursorTweenColor.enabled = false;
		
		_iconTweenScale.Reset();
		_iconTweenScale.enabled = false;
	}

	public virtual void Disappear()
	{
		EndFocus();
		// The position tween is started without a reset, so it continues from wherever it was
		// left.
		_iconTweenPosition.enabled = true;
	}

	public virtual void Disable()
	{
		_iconSprite.enabled = false;

		_cursorTweenColor.Reset();
		_cursorTweenColor.enabled = false;
		
		_iconTweenScale.Reset();
		_iconTweenScale.enabled = false;
		
		_iconTweenPosition.Reset();
		_iconTweenPosition.enabled = false;
	}

	public virtual void Enable()
	{
		_iconSprite.enabled = true;

		_cursorTweenColor.Reset();
		_cursorTweenColor.enabled = false;
		
		_iconTweenScale.Reset();
		_iconTweenScale.enabled = false;

		_iconTweenPosition.Reset();
		_iconTweenPosition.enabled = false;
	}
}
