/*
 * Keeps one persistent component that, when m_UseAndroidInfo is set, gets the Unity player's
 * current Android activity at Start and asks it to run four device-info Java methods. The string
 * fields start empty and change only through the Set methods; the Get methods return them. OnGUI
 * draws three of them as boxes while the flag is on. Instance() reuses a component already in the
 * scene or else creates a new GameObject for one, and calls Init on either so it survives scene
 * loads.
 */
using UnityEngine;

/// PhoneMng
public class PhoneMng : MonoBehaviour
{	
	#region Member Variable
	private static PhoneMng		s_Instance = null;

	public bool			m_UseAndroidInfo = false;

	private string		m_strModelName    = string.Empty;
	private string		m_strPhoneNumber  = string.Empty;
	private string		m_strSimOperatorName  = string.Empty;
	private string		m_strProduct = string.Empty;
	private string		m_strManufacturer = string.Empty;

	public AndroidJavaObject	curActivity;
	private bool			bCheck1 = false;
	private bool			bCheck2 = false;

	#endregion Member Variable
	#region Unity Functions
	#region Public Functions
	public static PhoneMng	Instance()
	{
		// The scene is searched only while no instance is cached; OnApplicationQuit clears the
		// cache.
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(PhoneMng)) as PhoneMng;
			if (s_Instance)
				s_Instance.Init();
		}
		if (s_Instance == null)
		{
			// Reached only when the scene has no PhoneMng; the object is named after the type, as
			// Reset also does.
			GameObject obj = new GameObject (typeof(PhoneMng).ToString());
			s_Instance = obj.AddComponent(typeof(PhoneMng)) as PhoneMng;
			s_Instance.Init();
		}		
		return s_Instance;
	}
	#endregion Public Functions
	#region Private Functions
	private void	Init()
	{		
		Application.DontDestroyOnLoad(this);
	}
	private void	Awake()
	{
	}
	private void	Start ()
	{
		if (m_UseAndroidInfo == false)
			return;

		AndroidJavaClass clsUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		curActivity = clsUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		// Without an activity the Java calls are skipped and bCheck1 stays false.
		if (curActivity == null)
			return;
		bCheck1 = true;

		CallJavaFunc("_getModelName", null);
		CallJavaFunc("_getPhoneNumber", null);
		CallJavaFunc("_getSimOperatorName", null);
		CallJavaFunc("_getManufacturer", null);		
	}
	private void	Reset()
	{
		name = typeof(PhoneMng).ToString();
	}
	
	private void	OnApplicationQuit()
	{		
		s_Instance = null;
	}
	
	private void	OnGUI()
	{
		if (m_UseAndroidInfo == false)
			return;

		GUI.Box(new Rect (600, 300, 300, 30), m_strModelName);
		GUI.Box(new Rect (600, 350, 300, 30), m_strPhoneNumber);
		GUI.Box(new Rect (600, 400, 300, 30), m_strSimOperatorName);
	}
	
	private void	Update()
	{
	}
	/// <summary>
	/// Calls the named method on the activity with no arguments when strTemp is null, otherwise
	/// with strTemp as its only argument; does nothing until Start has found the activity.
	/// </summary>
	public void	CallJavaFunc(string strFuncName, string strTemp = null)
	{
		if (curActivity == null)
			return;

		if (strTemp == null)
			curActivity.Call (strFuncName);
		else
			curActivity.Call (strFuncName, strTemp);
	}

	public string	GetModelName()
	{
		return m_strModelName;
	}
	public string	GetPhoneNumber()
	{
		return m_strPhoneNumber;
	}
	public string	GetSimOperatorName()
	{
		return m_strSimOperatorName;
	}
	public string	GetProduct()
	{
		return m_strProduct;
	}
	public string	GetManufacturer()
	{
		return m_strManufacturer;
	}
	public void		SetModelName(string strModelName )
	{
		m_strModelName = strModelName;
	}
	public void		SetPhoneNumber(string strPhoneNumber )
	{
		m_strPhoneNumber = strPhoneNumber;
	}
	public void		SetSimOperatorName(string strSimOperatorName)
	{
		m_strSimOperatorName = strSimOperatorName;
	}
	public void		SetProduct(string strProduct )
	{
		m_strProduct = strProduct;
	}
	public void		SetManufacturer(string strManufacturer)
	{
		m_strManufacturer = strManufacturer;
	}
	#endregion Private Functions
	#endregion Unity Functions
}
