/*
 * One selectable item slot. Awake names the icon sprite after its item type, and a button press
 * sends the unit to the message target as OnBtnSelect. The count label and sprite are shown or
 * hidden together.
 */
using UnityEngine;

public class MyUIReadyLobbyItemListUnit : MyUI
{
	[SerializeField]
	private ItemType	_itemType;
	
	[SerializeField]
	private UISprite	_iconSprite;
	
	[SerializeField]
	private UILabel		_countLabel;
	
	[SerializeField]
	private UISprite	_countSprite;
	

	
	private void Awake()
	{
		_iconSprite.spriteName = _itemType.ToString();	
		
	}
	
	
	public ItemType ItemType
	{
		get { return _itemType; }
	}
	
	private void OnBtnSelect(GameObject btnObj)
	{
		MessageTarget.SendMessage("OnBtnSelect", this);
	}
	
	public void SetCount(int count)
	{
		_countLabel.text = count.ToString();		
	}
	
	public void EnableCount()
	{
		_countLabel.enabled = true;
		_countSprite.enabled = true;
	}
	public void DisableCount()
	{
		_countLabel.enabled = false;
		_countSprite.enabled = false;
	}
}
