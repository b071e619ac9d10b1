using UnityEngine;

/// <summary>
/// The game's copy of NGUI's spring panel: springs the panel to a target position, then turns
/// itself off and calls onMyFinished.
/// </summary>
public class MySpringPanel : MonoBehaviour
{
	public delegate void OnFinished ();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onMyFinished;

	void Awake ()
	{
		target = transform.localPosition;
	}

	void Update ()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp01(strength * Time.deltaTime));

		if ((target - transform.localPosition).magnitude < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
			if (onMyFinished != null) onMyFinished();
		}
	}

	public static MySpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		MySpringPanel sp = go.GetComponent<MySpringPanel>();
		if (sp == null) sp = go.AddComponent<MySpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
