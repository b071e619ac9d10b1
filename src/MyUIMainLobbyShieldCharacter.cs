/*
 * Lobby entry point for changing the shield character. It publishes itself as a static instance,
 * requests the shield list on Start, and fills the change popup with every entry except Agent.
 * ChangeSieldCharacter opens the popup and its wrapper object, and closing hides the wrapper.
 */
using System.Collections;
using System.Collections.Generic;
using P31RestKit.Json;
using UnityEngine;

public class MyUIMainLobbyShieldCharacter : MyUI
{
	/// <summary>
	/// Set in Awake; the popup reads it when closing.
	/// </summary>
	private static MyUIMainLobbyShieldCharacter _instance;

    [SerializeField]
    private UIDraggableCameraForMainLobby _ShieldListCamera;
	
	[SerializeField]
	private MyUIMainLobbyShieldChangePopUp _MyUIMainLobbyShieldChangePopUp;
	
	[SerializeField]
	private GameObject _MyUIMainLobbyShieldChangePopUp2;

   public static MyUIMainLobbyShieldCharacter Instance
    {
        get { return _instance; }
    }
	
	void Start()
	{
		// The list arrives through the UpdateMainLobbyShieldListInfo callback, which rebuilds the
		// popup's units.
		MyApplication.Instance.UserInfoManager.GetShieldListInfo(UpdateMainLobbyShieldListInfo);
	}

    void Update()
    {
        // GetKey is true on every frame the key is held. This only deactivates the wrapper object
        // and does not run the popup's own close steps, such as EndCollider.
        if(Input.GetKey(KeyCode.Escape))
        {
			_MyUIMainLobbyShieldChangePopUp2.SetActive(false);
        }
    }

    private void Awake()
    {
		_instance = this;
    }

    private void OnBtnShieldChangeCharacter(GameObject btnObj)
    {
		
		MessageTarget.SendMessage("OnBtnShieldChangeCharacter", this);
    }
	
	public void AddShiledFromMainLobby(MyUIShieldListInfoForLobby shieldList)
	{
		// Old units are cleared first, so each callback replaces the list instead of adding to it.
		_MyUIMainLobbyShieldChangePopUp.ClearShieldListUnits();
		
		IEnumerator iter = shieldList.GetHeroCharacterInfoDicEnumerator();
		int listSize = 0;
		while(iter.MoveNext())
		{
			listSize++;
			KeyValuePair<CharacterType, HeroCharacterInfo> hl = (KeyValuePair<CharacterType, HeroCharacterInfo>) iter.Current;
			HeroCharacterInfo characterInfo = hl.Value;
            if (characterInfo.HeroID != CharacterType.Agent)
			_MyUIMainLobbyShieldChangePopUp.AddShieldListUnit(characterInfo);
			
		}
		
	}
	
	public void UpdateMainLobbyShieldListInfo(MyUIShieldListInfoForLobby shiledListInfo)
    {
        AddShiledFromMainLobby(shiledListInfo);
    }
    
    public void ChangeSieldCharacter()
    {
        _MyUIMainLobbyShieldChangePopUp2.SetActive(true);
        _MyUIMainLobbyShieldChangePopUp.Show();
    }
    
    public void OnBtnDisableShieldChange()
    {
        _MyUIMainLobbyShieldChangePopUp2.SetActive(false);
    }
}
