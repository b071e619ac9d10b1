/*
 * A popup that lists shield characters and lets the user change the current agent. Units are built
 * from hero info, placed under a grid, and marked selected when they match the user's
 * CurrentAgent. Tapping a unit starts a progress indicator and calls UserInfoManager.ChangeAgent.
 * The success callback stores the new agent and re-marks every unit, while the failure callback
 * only stops the progress. Show and the close path pair StartCollider with EndCollider and
 * OnMyEnable with OnMyDisable, and closing also tells the MyUIMainLobbyShieldCharacter instance to
 * hide its popup object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using P31RestKit.Json;
using UnityEngine;

public class MyUIMainLobbyShieldChangePopUp : MyUIRoot
{
    [SerializeField]
    private MyUIMainLobbyShieldCharacterUnit _ShieldUnitAsset;

    [SerializeField]
    private MyNGUIGrid _ShieldListGrid;

    [SerializeField]
    private UIDraggableCameraForMainLobby _draggableCamera;
	
	[SerializeField]
	private Popup_ProgressManager progress;

    private StringBuilder _sb = new StringBuilder();
    private List<MyUIMainLobbyShieldCharacterUnit> _uiUnits = new List<MyUIMainLobbyShieldCharacterUnit>();

    public MyUIMainLobbyShieldCharacterUnit GetHeroUnit(int index)
    {
        return _uiUnits[index];
    }

    public IEnumerator GetHeroListUnitsEnumerator()
    {
        return _uiUnits.GetEnumerator();
    }

    public void Show()
    {
		MyUICommon.Instance.StartCollider();
        OnMyEnable();
        gameObject.SetActive(true);
    }

    private void Awake()
    {
        // Leftover grid children are removed, and the popup stays disabled until Show is called.
        foreach (Transform child in _ShieldListGrid.transform)
        {
            Destroy(child.gameObject);
        }

        OnMyDisable();
    }
	
	
	public void SetOnDisableShieldChange()
	{
		OnBtnDisableShieldChange();
	}
	

    private void OnBtnDisableShieldChange()
    {
		MyUICommon.Instance.EndCollider();
        OnMyDisable();
        // This needs MyUIMainLobbyShieldCharacter.Instance, which that class sets in its Awake.
        MyUIMainLobbyShieldCharacter.Instance.OnBtnDisableShieldChange();
        gameObject.SetActive(false);
    }

    private void OnBtnShieldChangeCharacter(MyUIMainLobbyShieldCharacterUnit unit)
    {
		// The progress indicator stays up until one of the two callbacks stops it.
		OnBtnStartProgress();
        MyApplication.Instance.UserInfoManager.ChangeAgent(unit.CharacterType, EndFirstChangeAgent, EndFirstChangeAgentFailed);
    }
	
    private void EndFirstChangeAgent()
	{
        // CurrentAgent is an int, so it is cast back to CharacterType before being stored under
        // "StartCharacterType".
        MyApplication.Instance.InfoManager.SetInfo("StartCharacterType", (CharacterType)MyApplication.Instance.UserInfoManager.GetUserInfo().CurrentAgent);
		OnBtnEndProgress();
        foreach (MyUIMainLobbyShieldCharacterUnit unit in _uiUnits)
		{         
            CharacterData historycharacterData = DataManager.GetCharacterData(unit.CharacterType);
            // The comparison uses ints: units whose type number equals CurrentAgent are selected,
            // and all others are unselected.
            if ((int)unit.CharacterType == MyApplication.Instance.UserInfoManager.GetUserInfo().CurrentAgent) 
			{
                unit.Select();
                  
                _sb.Remove(0, _sb.Length);
                _sb.Append("Character_Select_");
                _sb.Append(unit.CharacterType.ToString());
                // Sends a "main_ready" game action with "Character_Select_" followed by the type
                // name.
                MyApplication.Instance.SendDMOgameAction("main_ready", _sb.ToString(), string.Empty, string.Empty);
            }
			
			else 
			{
                unit.Unselect();
            }
			
			// Coming-soon marking is applied after the select state, so it applies whether or not
			// the unit is selected.
			if(historycharacterData.LobbyShow && !historycharacterData.Buyable)
			{
			    unit.ComingSoon();
			}

        }
	}
	
	
	private void EndFirstChangeAgentFailed()
	{
		OnBtnEndProgress();
		Debug.Log ("EndFirstChangeAgentFailed");
	}	

    private void OnBtnDisable(GameObject btnObj)
    {
        OnBtnDisableShieldChange();
    }

    public void ClearShieldListUnits()
    {
        foreach (MyUIMainLobbyShieldCharacterUnit unit in _uiUnits)
		{
            unit.gameObject.name = "9" + unit.gameObject.name;
            Destroy(unit.gameObject);
        }
        _uiUnits.Clear();
    }

    public void AddShieldListUnit(HeroCharacterInfo info)
    {
        MyUIMainLobbyShieldCharacterUnit unit = BuildHeroListUnit(info);
        unit.transform.parent = _ShieldListGrid.transform;
        unit.transform.localScale = Vector3.one;
        unit.transform.localPosition = Vector3.zero;
        // The name is the hero type's number in two digits; for example, 5 gives "05".
        unit.gameObject.name = string.Format("{0:00}", (int)info.HeroID);
        _uiUnits.Add(unit);
        _ShieldListGrid.Reposition();
    }

    private MyUIMainLobbyShieldCharacterUnit BuildHeroListUnit(HeroCharacterInfo info)
    {
        MyUIMainLobbyShieldCharacterUnit unit = (MyUIMainLobbyShieldCharacterUnit)Instantiate(_ShieldUnitAsset);
        unit.MessageTarget = gameObject;
        unit.UIDragCamera.draggableCamera = _draggableCamera;
        unit.Init(info);
        
        CharacterData historycharacterData = DataManager.GetCharacterData(info.HeroID);
		
		// Applies the same select rule as EndFirstChangeAgent, at the moment the unit is first
		// built.
		if (((int)info.HeroID) == (MyApplication.Instance.UserInfoManager.GetUserInfo().CurrentAgent)) {
            unit.Select();
        }
        
		else {
            unit.Unselect();
        }
		if(historycharacterData.LobbyShow && !historycharacterData.Buyable)
		{
		    unit.ComingSoon();
		}

        return unit;
    }
    
    private void OnBtnStartProgress()
    {
		progress.StartProgressScen();
    }
    
    private void OnBtnEndProgress()
    {
		progress.StopProgressScene();
    }
}
