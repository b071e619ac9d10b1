/*
 * Inspector switches that let chosen protocols be marked unavailable. Other code reads them
 * statically, along with a configurable bad endpoint string.
 */
using UnityEngine;

public class ProtocolGremlin : MonoBehaviour
{
	public enum Gremlin
	{
		Normal,
		Unavailable
	}

	public Gremlin GameEnd;
	public Gremlin SetHeroDeck;

	private static ProtocolGremlin _instance;

	public string _badEndpoint = "http://nonexistent.example.com/";

	/// <summary>
	/// Like IsProtocolUnavailable, this reads through the instance set in Awake, so that Awake must
	/// have run first.
	/// </summary>
	public static string BadEndpoint
	{
		get
		{
			return _instance._badEndpoint;
		}
	}

	public static bool IsProtocolUnavailable(ProtocolType protocol)
	{
		Gremlin gremlin = _instance.FindGremlin(protocol);
		return gremlin == Gremlin.Unavailable;
	}

	/// <summary>
	/// Only gameend and setherodeck map to a switch; every other protocol type reports Normal.
	/// </summary>
	private Gremlin FindGremlin(ProtocolType protocol)
	{
		switch (protocol)
		{
		case ProtocolType.gameend:
			return GameEnd;
		case ProtocolType.setherodeck:
			return SetHeroDeck;
		default:
			return Gremlin.Normal;
		}
	}

	void Awake()
	{
		if (_instance != null) {
			Debug.LogError("Double instantiation of ProtocolGremlin singleton.");
		}

		DontDestroyOnLoad(this);
		_instance = this;
	}
}
