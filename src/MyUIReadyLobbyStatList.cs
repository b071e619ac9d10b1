/*
 * Keeps the stat units found under this object in Start, along with one shared cursor. A unit's
 * OnBtnSelect, or InitCursor with the inspector-set initial unit, moves the cursor onto that unit,
 * records it, forwards it to the message target and restarts the selection particles. ReSetStat
 * refreshes every unit's level label.
 */
using UnityEngine;

public class MyUIReadyLobbyStatList : MyUI
{
	[SerializeField]
	private MyUICursor	_cursor;
	
	private MyUIReadyLobbyStatListUnit[] _statUnits;
	
    [SerializeField]
    private MyUIReadyLobbyStatListUnit initUnit;
    
    
    [SerializeField]
    //Select BG Item
    private GameObject ItemSelect2_Stat;
    
	private void Start()
	{
        _statUnits = GetComponentsInChildren<MyUIReadyLobbyStatListUnit>();
	}
	

	
	public void DisableCursor()
	{
		_cursor.Disable();
	}
	
	public void ReSetStat()
	{
		// Before Start has run the array is still null, so the call is logged and ignored.
		if (_statUnits == null)
		{
			Debug.Log("Cannot update stat units prior to initialization.");
			return;
		}
		
		for (int i = 0; i < _statUnits.Length; i++)
		{
			_statUnits[i].ResetStat();
		}		
	}
	
	public MyUIReadyLobbyStatListUnit GetCurrentStatUnitInfo(){
		
		return (MyUIReadyLobbyStatListUnit)_cursor.SelectedUnit;
	}
	
	private void OnBtnSelect(MyUIReadyLobbyStatListUnit uiUnit)
	{
		
		_cursor.transform.localPosition = uiUnit.transform.localPosition;
		_cursor.Enable();
		_cursor.SelectedUnit = uiUnit;
	
		MessageTarget.SendMessage("OnBtnSelectStatListUnit", uiUnit);
        
        ItemSelect2_Stat.GetComponent<ParticleSystem>().Stop();
        ItemSelect2_Stat.GetComponent<ParticleSystem>().Play();
        ItemSelect2_Stat.SetActive(true);
	}
    
    public void InitCursor()
    {
        // Runs the same path as a tap on the initial unit, including the message and the particle
        // restart.
        OnBtnSelect(initUnit);
    }
}
