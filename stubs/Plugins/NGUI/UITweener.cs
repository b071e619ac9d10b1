// Stand-in for NGUI's UITweener: runs a factor from 0 to 1 over duration (after delay), applies it each frame, and on the end calls onFinished and callWhenFinished on eventReceiver.
using System;
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public enum Style { Once, Loop, PingPong }

	public delegate void OnFinished(UITweener tween);

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float mFactor;
	float mDirection = 1f;
	float mDelayLeft;
	bool mStarted;

	/// <summary>Back to the start: the next frame the tween begins again (after its delay).</summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = 0f;
		mDirection = 1f;
		OnUpdate(mFactor, false);
	}

	void Update()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		if (!mStarted) { mStarted = true; mDelayLeft = delay; delta = 0f; }
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
		}
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.Loop && mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
		}
		if (style == Style.Once && mFactor >= 1f)
		{
			mFactor = 1f;
			OnUpdate(mFactor, true);
			enabled = false;
			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			return;
		}
		OnUpdate(mFactor, false);
	}

	/// <summary>Applies the tween at factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);
}
