// Stand-in for NGUI's IgnoreTimeScale: a behaviour that measures the real (unscaled) time between its own calls.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mLastTime = -1f;

	/// <summary>Real seconds since the previous call (0 on the first call).</summary>
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mLastTime < 0f ? 0f : System.Math.Max(0f, now - mLastTime);
		mLastTime = now;
		return delta;
	}
}
