/*
 * This holds the selected unit as an untyped object that other code can read and replace.
 */
using UnityEngine;
using System;

public class MyUICursor : MyUI 
{
	#region fields
	private System.Object _selectedUnit; 
	#endregion
	#region accessor	
	public System.Object SelectedUnit
	{
		get{
			return _selectedUnit;
		}
		set{
			_selectedUnit = value;
		}
	}
	#endregion
}
