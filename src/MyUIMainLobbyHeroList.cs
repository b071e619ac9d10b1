/*
 * Builds a scrolling lobby list of hero units from hero info and keeps them in _uiUnits in the
 * order they were added. The list is tied to a scroll snap that settles after each drag. Units
 * send their taps back to this object. A tap selects a hero only when the tapped unit is the one
 * the snap is currently on. Other lobby code can place the list on a hero, mark a unit by index,
 * or unlock units after purchases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyUIMainLobbyHeroList : MyUI
{
	[SerializeField]
	private UIDraggableCameraForMainLobby _draggableCamera;

	[SerializeField]
	private MyUIMainLobbyHeroListUnit _uiUnitAsset;

	[SerializeField]
	private MyNGUIGrid _heroListGrid;

	[SerializeField]
	private MyUIHeroCameraManager _uiHeroCameraManager;

	[SerializeField]
	private MyNGUIScrollSnapForMainLobby _scrollSnap;

	[SerializeField]
	private int _selectionNumber;

	[SerializeField]
	private Camera _listCamera;

	[SerializeField]
	private UITexture _listTexture;

	private Vector3 _draggableCameraOriginPos;
	private int _selectionIndex;
	private MyUIMainLobbyHeroListUnit _selectedHeroListUnit;
	/// <summary>
	/// Positions follow add order. SelectHeroListUnitAtLobby indexes this list by a unit's Index,
	/// so each Index must equal that unit's position here.
	/// </summary>
	private List<MyUIMainLobbyHeroListUnit> _uiUnits = new List<MyUIMainLobbyHeroListUnit>();

	public MyUIMainLobbyHeroListUnit GetHeroUnit(int index)
	{
		return _uiUnits[index];
	}

	public IEnumerator GetHeroListUnitsEnumerator()
	{
		return _uiUnits.GetEnumerator();
	}

	private void Awake()
	{
		_draggableCamera.onDragFinished = OnDragFinished;

		// Removes any children already under the grid so it holds only units added at run time;
		// Destroy takes effect at the end of the frame.
		foreach (Transform child in _heroListGrid.transform)
		{
			Destroy(child.gameObject);
		}

		_draggableCameraOriginPos = _draggableCamera.transform.localPosition;
	}

	private void Update()
	{
		if (null == _selectedHeroListUnit)
		{
			return;
		}
	}

	private void OnBtnHeroList(MyUIMainLobbyHeroListUnit unit)
	{
		SelectUnit(unit);
	}

	private void SelectUnit(MyUIMainLobbyHeroListUnit unit)
	{
		// Taps on any unit other than the snapped one are ignored; for example, tapping unit 2
		// while the snap sits on unit 1 does nothing.
		if(unit.Index != _scrollSnap.GetCurrIndex()) return;

		MessageTarget.SendMessage("OnSelectHero", unit.CharacterType);
	}

	private void SelectUnitFromStore(MyUIMainLobbyHeroListUnit unit)
	{
		_selectedHeroListUnit = unit;
		// Every unit gets Select(), and then only the chosen unit gets Unselect(), so it alone
		// shows the other panel state.
		foreach (MyUIMainLobbyHeroListUnit u in _uiUnits)
		{
			u.Select();
		}

		_selectedHeroListUnit.Unselect();
	}

	public void SelectHeroListUnitAtLobby(int selectionIndex)
	{
		SelectUnitFromStore(_uiUnits[selectionIndex]);
	}

	public void SelectHeroListUnitFromHeroStore(CharacterType characterType)
	{
		MyUIMainLobbyHeroListUnit[] mylist = _heroListGrid.transform.GetComponentsInChildren<MyUIMainLobbyHeroListUnit>();
		int i = 0;
		foreach (MyUIMainLobbyHeroListUnit my in mylist)
		{		
			if(my.CharacterType == characterType)
			{
				SelectHeroListUnitAtLobby(my.Index);
			}	
			i++;
		}
       
	}
    
    public  void initSelectHero(CharacterType characterType)
    {
        MyUIMainLobbyHeroListUnit[] mylist = _heroListGrid.transform.GetComponentsInChildren<MyUIMainLobbyHeroListUnit>();
        int i = 0;
        foreach (MyUIMainLobbyHeroListUnit my in mylist)
        {        
            if(my.CharacterType == characterType)
            {
				// x = StartX + Index * CellWidth; with StartX 0 and CellWidth 200, index 3 gives
				// 600. If several units match, the last one sets the position.
				_scrollSnap.transform.localPosition = new Vector3(_scrollSnap.StartX+(my.Index*_scrollSnap.CellWidth), _scrollSnap.transform.localPosition.y, _scrollSnap.transform.localPosition.z);
            }    
            i++;
        }
    }
	
	public void ClearHeroListUnits()
	{
		foreach (MyUIMainLobbyHeroListUnit unit in _uiUnits) {
				unit.gameObject.name = "9" + unit.gameObject.name;
				Destroy(unit.gameObject);
		}
		_uiUnits.Clear();
		// Moves the drag camera back to the position Awake recorded.
		_draggableCamera.transform.localPosition = _draggableCameraOriginPos;
	}

	public void AddHeroListUnit(HeroCharacterInfo info)
	{
		MyUIMainLobbyHeroListUnit unit = BuildHeroListUnit(info);
		unit.transform.parent = _heroListGrid.transform;
		unit.transform.localScale = Vector3.one;
		unit.transform.localPosition = Vector3.zero;
		// The name is the info index in two digits; for example, 7 gives "07".
		unit.gameObject.name = string.Format("{0:00}", info.Index);
		
		// Init locks every unit, so only purchased heroes are unlocked here.
		if(info.IsPurchased)
		{
			unit.UnLock();
		}
		
		
		_uiUnits.Add(unit);
		_heroListGrid.Reposition();
		// The snap is re-initialised after every add so that its count equals the current unit
		// count.
		_scrollSnap.Init(_uiUnits.Count, _selectionNumber, MessageTarget);
	}
	
	public void SetHeroListUnit(HeroCharacterInfo info)
	{
		foreach(MyUIMainLobbyHeroListUnit _unit in _uiUnits)
		{
			if(_unit.CharacterType == info.HeroID)
			{
				_unit.UnLock();
			}
			
		}
	}

	private MyUIMainLobbyHeroListUnit BuildHeroListUnit(HeroCharacterInfo info)
	{
		MyUIMainLobbyHeroListUnit unit = (MyUIMainLobbyHeroListUnit)Instantiate(_uiUnitAsset);
		// Each unit sends "OnBtnHeroList" to this object, which routes the tap to SelectUnit.
		unit.MessageTarget = gameObject;
		unit.DragCamera.draggableCamera = _draggableCamera;
		unit.Init(info);
		CharacterData historycharacterData = DataManager.GetCharacterData(info.HeroID);

		// Heroes that are shown in the lobby but not buyable are drawn as silhouettes.
		if(historycharacterData.LobbyShow && !historycharacterData.Buyable)
		{
			unit.SetSilhouette();
		}

		return unit;
	}

	private void OnDragFinished()
	{
		StartCoroutine("SnapStart");
	}

	private void SnapStart()
	{
		_scrollSnap.Snap();
	}
}
