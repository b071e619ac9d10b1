/*
 * Holds the scrolling list of gift rows. Each AddRankingUnit call builds one row from a ranking
 * entry, parents it under the table and repositions the table. ClearGiftUnits stops each row's
 * timer and destroys the row. Show and OnBtnDisableGiftPopUp toggle the popup's active state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUp_Gift : MyUIRoot
{
	[SerializeField] private UILabel _nameLabel;
	[SerializeField] private PopUp_GiftUnitMe _giftUnitMeAsset;
	[SerializeField] private PopUp_GiftUnitFriend _giftUnitFriendAsset;
	[SerializeField] private UITable _giftTable;
	[SerializeField] private UIDraggableCameraForMainLobby _giftCamera;
	private List<PopUp_GiftUnit> _uiUnits = new List<PopUp_GiftUnit>();
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public PopUp_GiftUnit GetGiftUnit(int index)
	{
		return _uiUnits[index];
	}
	
	public IEnumerator GetGiftUnitsEnumerator()
	{
		return _uiUnits.GetEnumerator();
	}
	
	private void Awake()
	{
		// Rows placed under the table in the scene are removed at startup, and the popup then
		// starts hidden.
		foreach(Transform child in _giftTable.transform)
		{
			Destroy(child.gameObject);
		}
		
		OnBtnDisableGiftPopUp();
		
	}
	
	public void ClearGiftUnits()
	{
		foreach(PopUp_GiftUnit ui in _uiUnits)
		{
			ui.StopCoroutineGiftTimer();
			Destroy(ui.gameObject);
		}
		
		_uiUnits.Clear();
		
	}
	
	public void AddRankingUnit(RankingUnitInfo info)
	{
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		
		PopUp_GiftUnit ui = null;
		// The object name is the rank padded to two digits, so rank 7 becomes "07" and rank 123
		// stays "123".
		if(userInfo.Wid!=info.Wid)
		{
			ui = BuildRankingUnit(info);
			ui.transform.parent = _giftTable.transform;
			ui.transform.localScale = Vector3.one;
			ui.gameObject.name = string.Format("{0:00}",info.Rank);
			_uiUnits.Add(ui);
			_giftTable.Reposition();
		}
	
	}
	
	private PopUp_GiftUnit BuildRankingUnit(RankingUnitInfo info)
	{
		PopUp_GiftUnit unitAsset = null;
		
		unitAsset = _giftUnitFriendAsset;
		
		PopUp_GiftUnit ui = Instantiate(unitAsset) as PopUp_GiftUnit;
		ui.MessageTarget = MessageTarget;
		ui.UIDragCamera.draggableCamera = _giftCamera;
		ui.Init(info);
		
		return ui;
	}
	
	private void OnBtnDisableGiftPopUp()
	{
		gameObject.SetActive(false);
	}
}
