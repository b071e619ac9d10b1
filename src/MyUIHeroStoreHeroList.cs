using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Scrollable hero list. It holds one MyUIHeroStoreHeroListUnit per hero under _heroListGrid and
/// keeps at most one selected. Units report their clicks to this object through SendMessage.
/// </summary>
public class MyUIHeroStoreHeroList : MyUI
{
	[SerializeField]
	private UIDraggableCameraForMainLobby _draggableCamera;			// 드래그해서 움직일 수 있는 NGUI Camera
	[SerializeField]
	private MyUIHeroStoreHeroListUnit _uiUnitAsset;		// MyUIHeroStoreHeroListUnit의 원형 Prefab
	
	[SerializeField]
	private UIGrid _heroListGrid;						// HeroList UI를 원형으로 배치하는 Grid
	
	[SerializeField]
	private MyUIHeroCameraManager _uiHeroCameraManager;	// HeroCamera UI의 Cameras를 관리하는 CameraManager
	
	[SerializeField]
	private MyNGUIScrollSnap _scrollSnap;				// 움직임을 효율적이고 매끄럽게 하기 위한 Script
	
	[SerializeField]
	private int _selectionNumber;						// 동시에 보여지게 될 Item 개수

	[SerializeField]
	private Camera _listCamera;
	[SerializeField]
	private UITexture _listTexture;

	private Vector3 _draggableCameraOriginPos;			// 드래그 가능한 Camera HeroList UI 초기 위치
	
	private List<MyUIHeroStoreHeroListUnit> _uiUnits = new List<MyUIHeroStoreHeroListUnit>();	// 영웅 정보 리스트
	
	private int _selectionIndex;						// 누른 Item 위치
	private MyUIHeroStoreHeroListUnit _selectedHeroListUnit;


	/// <summary>
	/// index 위치의 HeroListUnit을 반환한다.
	/// </summary>
	/// <param name='index'>
	/// 순서.
	/// </param>
	public MyUIHeroStoreHeroListUnit GetRankingUnit(int index)
	{
		return _uiUnits[index];
	}


	public IEnumerator GetHeroListUnitsEnumerator()
	{
		return _uiUnits.GetEnumerator();
	}


	/// <summary>
	/// Returns IsPurchased of the first unit with this type, or false when no unit matches.
	/// </summary>
	public bool GetHeroIsPurchased(CharacterType characterType)
	{
		bool isPurchased = false;
		foreach (MyUIHeroStoreHeroListUnit unit in _uiUnits)
		{
			if (unit.CharacterType == characterType)
			{
				isPurchased = unit.IsPurchased;
				break;
			}
		}

		return isPurchased;
	}
	
	/// <summary>
	/// Returns the type of the first purchased unit in list order, or CharacterType.none when no
	/// unit is purchased.
	/// </summary>
	public CharacterType GetHeroIsPurchased()
	{
		CharacterType selectedhero = CharacterType.none;

		foreach (MyUIHeroStoreHeroListUnit unit in _uiUnits)
		{
			if (unit.IsPurchased)
			{
				selectedhero = unit.CharacterType;
				break;
			}
		}
		
		return selectedhero;
	}


	private void Awake()
	{
		// Children placed under the grid in the scene are destroyed, so the grid holds only units
		// added through AddHeroListUnit.
		_draggableCamera.onDragFinished = OnDragFinished;
		
		// Child 처리
		foreach (Transform child in _heroListGrid.transform)
		{
			Destroy(child.gameObject);
		}

		// Saved so that ClearHeroListUnits can return the list to its starting position.
		_draggableCameraOriginPos = _draggableCamera.transform.localPosition;
	}
	
	
	private void Update()
	{
		if (null == _selectedHeroListUnit)
		{
			return;
		}
	}
	
	
	/// <summary>
	/// HeroListUnit 버튼 클릭시 수행 되는 Method입니다.
	/// </summary>
	/// <param name='unit'>
	/// 선택된 HeroListUnit.
	/// </param>
	private void OnBtnHeroListUnit(MyUIHeroStoreHeroListUnit unit)
	{
		SelectUnit(unit);
	}

	/// <summary>
	/// The info popup reads its hero type and close callback from InfoManager, so these must be set
	/// before ShowInfoPopup.
	/// </summary>
	private void OnBtnHeroShopInfoUnit(MyUIHeroStoreHeroListUnit unit)
	{
		// SetInfo of ShopInfo
		MyApplication.Instance.InfoManager.SetInfo("ShopBuyHero", false);
		MyApplication.Instance.InfoManager.SetInfo("ShopInfoCharacterType", unit.CharacterType);
		DefaultDelegate onEndDel= EndPopUp;
		MyApplication.Instance.InfoManager.SetInfo("ShopInfoOnEndDel", onEndDel);

		Debug.Log(unit.CharacterType);
		ShopInfoPopup.Instance.ShowInfoPopup();

	}

	/// <summary>
	/// Turns the info button back on for the unit matching the store's current hero, since that
	/// button was turned off when pressed, then closes the popup.
	/// </summary>
	private void EndPopUp()
	{
		Debug.Log("EndPopUp ");

		foreach (MyUIHeroStoreHeroListUnit unit in _uiUnits)
		{
			if (unit.CharacterType == MyUIHeroStore.Instance.CurrentCharacterType) 
			{
				unit.OnInfoMessageBtn();
				break;
			}
		}

		ShopInfoPopup.Instance.Close();


	}
	
	
	/// <summary>
	/// 유닛을 Select 합니다.
	/// </summary>
	/// <param name='unit'>
	/// Unit.
	/// </param>
	private void SelectUnit(MyUIHeroStoreHeroListUnit unit)
	{
		// Pressing the unit that is already selected does nothing, so OnSelectHero is not sent
		// twice.
		if (unit.IsSelected())
		{
			return;
		}
		int itemIndex = _uiUnits.IndexOf(unit);
		int selectionIndex = _scrollSnap.ItemIndexToSelectionIndex(itemIndex);
		
		CharacterData unitData = DataManager.GetCharacterData(unit.CharacterType);
		
		// Only a unit that maps to one of the _selectionNumber visible slots can be selected; any
		// other is ignored.
		if (0 <= selectionIndex && selectionIndex < _selectionNumber)
		{
			_selectedHeroListUnit = unit;
			
			// Every unit is unselected first, so exactly one unit shows as selected.
			foreach (MyUIHeroStoreHeroListUnit heroListUnit in _uiUnits)
			{
				heroListUnit.Unselect();
			}
			
			_selectedHeroListUnit.Select();
			
			// Kept so that OnDragFinished selects whichever unit snaps into this slot.
			_selectionIndex = selectionIndex;
			
			MessageTarget.SendMessage("OnSelectHero", unit.CharacterType);
		}
	}
	
	
	/// <summary>
	/// 선택된 Index에 해당되는 바운스 유닛을 선택한다.
	/// </summary>
	public void SelectHeroListUnitAt(int selectionIndex)
	{
		// Throws ArgumentOutOfRangeException when the mapped item index is outside the list.
		int itemIndex = _scrollSnap.SelectionIndexToItemIndex(selectionIndex);
		
		SelectUnit(_uiUnits[itemIndex]);
	}
	
	public void SelectHeroListUnitAtLobby(int selectionIndex)
	{
		int itemIndex = _scrollSnap.SelectionIndexToItemIndex(selectionIndex);
		// An out-of-range index is logged here instead of being thrown.
		try {
		SelectUnit(_uiUnits[selectionIndex]);
		}catch (System.ArgumentOutOfRangeException e){
			Debug.Log("SelectHeroListUnitAtLobby : "+e);
		}
	}
	
	/// <summary>
	/// HeroList의 모든 유닛을 제거하고 초기화한다.
	/// </summary>
	public void ClearHeroListUnits()
	{
		foreach (MyUIHeroStoreHeroListUnit unit in _uiUnits)
		{
			unit.gameObject.name = "9" + unit.gameObject.name;
			// Destroy takes effect only at the end of the frame, so these objects stay under the
			// grid until then.
			Destroy(unit.gameObject);
		}

		_uiUnits.Clear();
		// Puts the list back at its first position.
		_draggableCamera.transform.localPosition = _draggableCameraOriginPos;
	}
	
	
	/// <summary>
	/// HeroCharacterInfo 정보를 바탕으로 HeroListUnit을 추가합니다.
	/// </summary>
	/// <param name='info'>
	/// Hero Info.
	/// </param>
	public void AddHeroListUnit(HeroCharacterInfo info)
	{
		MyUIHeroStoreHeroListUnit unit = BuildHeroListUnit(info);
		
		unit.transform.parent = _heroListGrid.transform;
		unit.transform.localScale = Vector3.one;
		unit.transform.localPosition = Vector3.zero;
		// Two-digit name; for example, Index 3 gives "03".
		unit.gameObject.name = string.Format("{0:00}", info.Index);
		
		if(info.IsPurchased)
			unit.UnLock();
		
		CharacterData defaultCharaData = DataManager.GetCharacterData(info.HeroID);
		if(defaultCharaData.Buyable)
			unit.UnLockHeroInfo();
		
		_uiUnits.Add(unit);
		
		// Grid layout and snap range are rebuilt after every add, so adding n heroes repeats this
		// n times.
		_heroListGrid.Reposition();
		_scrollSnap.Init(_uiUnits.Count, _selectionNumber);
	}
	
	
	/// <summary>
	/// MyUIHeroStoreHeroListUnit 객체를 만듭니다.
	/// </summary>
	/// <returns>
	/// The hero index unit.
	/// </returns>
	/// <param name='info'>
	/// Info.
	/// </param>
	private MyUIHeroStoreHeroListUnit BuildHeroListUnit(HeroCharacterInfo info)
	{
		MyUIHeroStoreHeroListUnit unit = Instantiate(_uiUnitAsset) as MyUIHeroStoreHeroListUnit;
	
		unit.MessageTarget = this.gameObject;
		unit.DragCamera.draggableCamera = _draggableCamera;
		unit.Init(info);
		
		return unit;
	}
	
	
	/// <summary>
	/// info를 바탕으로 해당 HeroListUnit 부분을 재설정한다.
	/// </summary>
	public void ResetHeroListUnit(HeroCharacterInfo info)
	{
		foreach (MyUIHeroStoreHeroListUnit unit in _uiUnits)
		{
			if (unit.CharacterType == info.HeroID)
			{
				unit.gameObject.name = string.Format("{0:00}", info.Index);
				// Init resets the fields, sprites and gacha data. The lock is only ever removed
				// here, so a unit already unlocked stays unlocked.
				unit.Init(info);
				
				if (info.IsPurchased)
				{
					unit.UnLock();
				}
				
				CharacterData defaultCharaData = DataManager.GetCharacterData(info.HeroID);
				if(defaultCharaData.Buyable)
					unit.UnLockHeroInfo();

				break;
			}
		}
	}



	
	/// <summary>
	/// 드래그가 변경되면 실행 되는 함수
	/// Snap한 뒤 선택 위치에 해당되는 Item을 선택한다.
	/// </summary>
	private void OnDragFinished()
	{
		// Snap comes first, so the slot at _selectionIndex already holds its new item when it is
		// reselected.
		_scrollSnap.Snap();
		SelectHeroListUnitAt(_selectionIndex);
	}
	
	
	public void SetHeroListUnit(HeroCharacterInfo info)
	{
		// Unlocks every unit with this hero type; the loop does not stop at the first match.
		foreach (MyUIHeroStoreHeroListUnit unit in _uiUnits)
		{
			if (unit.CharacterType == info.HeroID)
			{
				unit.UnLock();
			}
		}

	}
	
	
	/// <summary>
	/// 현재 선택한 Hero를 지정해서 HeroList를 움직여준다.
	/// </summary>
	/// <param name='characterType'>
	/// 선택한 Hero Item.
	/// </param>
	public void SelectHeroListUnitFromMainLobby(CharacterType characterType)
	{
		// Units are read from the grid's children rather than from _uiUnits, so their order
		// follows the hierarchy.
		MyUIHeroStoreHeroListUnit[] heroListUnits = _heroListGrid.transform.GetComponentsInChildren<MyUIHeroStoreHeroListUnit>();
		int index = 0;
		
		// 순회하면서 캐릭터가 찾은 캐릭터면
		foreach(MyUIHeroStoreHeroListUnit heroUnit in heroListUnits)
		{
			// _heroListGrid의 포지션을 움직여준다.
			if(heroUnit.CharacterType == characterType)
			{
				// Sets x to StartX + Index × CellWidth; for example, StartX 0, CellWidth 200 and
				// Index 3 give 600.
				_scrollSnap.transform.localPosition = new Vector3(_scrollSnap.StartX+(heroUnit.Index*_scrollSnap.CellWidth), _scrollSnap.transform.localPosition.y, _scrollSnap.transform.localPosition.z);
				SelectHeroListUnitAtLobby(heroUnit.Index);
			}
			++ index;
		}
	}
	
	public void ChangeHeroListUnit(HeroCharacterInfo info)
	{
		foreach (MyUIHeroStoreHeroListUnit unit in _uiUnits)
		{
			if (unit.CharacterType == info.HeroID)
			{
				// Only the gacha grade is recomputed; the name, sprites and lock state are left as
				// they are.
				unit.SetGatchaAverage(info);
			}
		}
	}
}
