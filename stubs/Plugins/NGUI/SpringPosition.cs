// Stand-in for NGUI's SpringPosition: eases its object's position toward target each frame and calls onFinished when it arrives.
using UnityEngine;

public class SpringPosition : IgnoreTimeScale
{
	public delegate void OnFinished(SpringPosition spring);

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace;
	public bool ignoreTimeScale;
	public OnFinished onFinished;

	/// <summary>Adds (or reuses) the spring on go and starts it toward pos.</summary>
	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled) { sp.UpdateRealTimeDelta(); sp.enabled = true; }
		return sp;
	}

	void Update()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		Vector3 now = worldSpace ? transform.position : transform.localPosition;
		Vector3 next = NGUIMath.SpringLerp(now, target, strength, delta);
		bool arrived = (next - target).magnitude < 0.01f;
		if (arrived) next = target;
		if (worldSpace) transform.position = next; else transform.localPosition = next;
		if (!arrived) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
	}
}
