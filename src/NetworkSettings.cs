/*
 * Inspector-set switches for server connectivity, TCP connectivity and the social provider. The
 * object is kept alive across scenes as a static instance and read through static flags.
 */
using UnityEngine;

public class NetworkSettings : MonoBehaviour
{
	public enum Connectivity
	{
		Offline,
		Enabled,
		SimulateDisconnected
	}

	public enum SocialProvider
	{
		None,
		Facebook
	}

	public Connectivity NetworkMode = Connectivity.Enabled;
	public Connectivity TCPMode = Connectivity.Enabled;
	public SocialProvider SocialNetwork = SocialProvider.Facebook;

	private static NetworkSettings _instance = null;
	public static NetworkSettings Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Every static flag dereferences the instance, so reading one before Awake has run throws a
	/// NullReferenceException.
	/// </summary>
	public static bool Offline
	{
		get
		{
			return Instance.NetworkMode == NetworkSettings.Connectivity.Offline;
		}
	}

	public static bool TCPDisabled
	{
		get {
			return _instance.TCPMode == NetworkSettings.Connectivity.Offline;
		}
	}

	/// <summary>
	/// SimulateDisconnected is distinct from Offline: TCPDisabled is false for it, and only this
	/// flag is true.
	/// </summary>
	public static bool TCPSimulateDisconnected
	{
		get {
			return _instance.TCPMode == NetworkSettings.Connectivity.SimulateDisconnected;
		}
	}

	public static bool SocialDisabled
	{
		get
		{
			return Instance.SocialNetwork == NetworkSettings.SocialProvider.None;
		}
	}

	void Awake()
	{
		// A duplicate only logs an error and then takes over the static instance.
		if (_instance != null)
		{
			Debug.LogError("Double instantiation of NetworkSettings singleton.");
		}

		DontDestroyOnLoad(this);
		_instance = this;
	}

	// Use this for initialization
	void Start()
	{

	}

	void Destroy()
	{
		Debug.Log("Destroying NetworkSettings singleton.");
	}

}
