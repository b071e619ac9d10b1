/*
 * Gives scene-wide access to the shop info popup. Awake registers the instance and OnDestroy
 * clears it. ShowInfoPopup and Close pass straight through to the serialized PopUp_ShopInfo.
 */
using UnityEngine;
using P31RestKit;

public class ShopInfoPopup : RootPopUp
{
	static ShopInfoPopup _instance;
	public static ShopInfoPopup Instance    { get { return _instance; } }

	
	#region Inspector Settings

	[SerializeField] PopUp_ShopInfo _ShopInfo;
	#endregion

	
	
	// Use this for initialization
	void Awake()
	{
        _instance = this;
	}

	void Start()
	{
	}

	void OnDestroy()
	{
        _instance = null;
	}

	public void LoadingBarStart()
	{
	}
	public void ShowInfoPopup()
	{
        _ShopInfo.Show();
	}

    public void Close()
    {
        _ShopInfo.Close();
    }
}
