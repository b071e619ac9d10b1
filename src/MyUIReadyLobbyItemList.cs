/*
 * Keeps a row of item units with one shared cursor. A unit's OnBtnSelect message or a call to
 * Select(ItemType) moves the cursor onto that unit, records it as the selection, forwards it to
 * the message target and restarts the selection particles. UpdateItemUnit shows the count badge
 * only for amounts above zero.
 */
using UnityEngine;


public class MyUIReadyLobbyItemList : MyUI
{
	[SerializeField]
	private MyUICursor	_cursor;
	
	[SerializeField]
	private MyUIReadyLobbyItemListUnit[] _uiItemListUnits;
    
    [SerializeField]
    //Select BG Item
    private GameObject ItemSelect2_Item;
	

	
	public void DisableCursor()
	{
		_cursor.Disable();
	}
	
	
	
	
	public void Select(ItemType itemType)
	{
		MyUIReadyLobbyItemListUnit unit = GetUnit(itemType);
		Select(unit);
	}
	private void OnBtnSelect(MyUIReadyLobbyItemListUnit uiUnit)
	{
		Select(uiUnit);
	}
	private void Select(MyUIReadyLobbyItemListUnit uiUnit)
	{
		_cursor.transform.localPosition = uiUnit.transform.localPosition;
		_cursor.Enable();
		// SelectedUnit is assigned before the message is sent, so it already names this unit when
		// the message goes out.
		_cursor.SelectedUnit = uiUnit;
		
		
		MessageTarget.SendMessage("OnBtnSelectItemListUnit", uiUnit);
        
        // Stopping before playing restarts the effect from the beginning even if it is still
        // running from an earlier selection.
        ItemSelect2_Item.GetComponent<ParticleSystem>().Stop();
        ItemSelect2_Item.GetComponent<ParticleSystem>().Play();
        ItemSelect2_Item.SetActive(true);
		
	}
    
	public MyUIReadyLobbyItemListUnit GetSelectedUnit()
	{
		return (MyUIReadyLobbyItemListUnit)_cursor.SelectedUnit;
	}
	
	public void UpdateItemUnit(ItemInfo itemInfo)
	{
		MyUIReadyLobbyItemListUnit unit = GetUnit(itemInfo.ItemType);
		if (itemInfo.Amount > 0){
			unit.EnableCount();
			unit.SetCount(itemInfo.Amount);
		}
		else {
			unit.DisableCount();
		}            
	}	
	
	private MyUIReadyLobbyItemListUnit GetUnit(ItemType itemType)
	{
		foreach (MyUIReadyLobbyItemListUnit itemUnit in _uiItemListUnits)
		{
			if (itemUnit.ItemType == itemType)
				return itemUnit;				
		}
		// Returns null when no unit matches, so Select and UpdateItemUnit need an item type that
		// has a unit in this list.
		return null;
	}
	
}
