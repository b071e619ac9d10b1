/*
 * This maps the draggable camera's x position to a cell index on a fixed-width grid and springs
 * this component's own object to the cell's point, measured in the camera's parent space. Snap
 * does not reset the camera's momentum. The automatic Snap records where it lands so EndSpring can
 * find the matching child when the spring ends; the overload goes to an index the caller gives.
 * Init also stores the object that receives hero selection messages.
 */
using UnityEngine;

public class MyNGUIScrollSnapForMainLobby : MonoBehaviour 
{
	#region fields
	[SerializeField] private UIDraggableCameraForMainLobby _draggableCamera;
	[SerializeField] private float _startX;
	[SerializeField] private float _width;
	[SerializeField] private float _springStrength;
	[SerializeField] private UIGrid _uiGrid;
	[SerializeField] GameObject _go;

	private GameObject _MessageTarget;
	private int _maxNumber;
	private int _selectionNumber;
	private int currIndex;
	#endregion
	#region accessor	
	public float StartX
	{
		get{
			return _startX;
		}
	}
	public float CellWidth
	{
		get{
			return _width;
		}
	}
	#endregion
	#region methods
	
	public void Init(int maxNumber, int selectionNumber, GameObject MessageTarget)
	{
		_maxNumber = maxNumber;
		_selectionNumber = selectionNumber;
        _MessageTarget = MessageTarget;
	}
	
	public int SelectionIndexToItemIndex(int selectionIndex)
	{
		int currIndex = GetCurrIndex();
		int itemIndex = currIndex + selectionIndex;
		if(_maxNumber <= itemIndex)
		{
			itemIndex = _maxNumber - 1;
		}
		return itemIndex;
	}
	
	public int ItemIndexToSelectionIndex(int itemIndex)
	{
		int currIndex = GetCurrIndex();
		int selectionIndex = itemIndex - currIndex;
		return selectionIndex;
	}

	public int GetCurrIndex()
	{
		// This rounds to the nearest cell: width 100 and a diff of 260 give 3. Before Init,
		// _maxNumber is 0, so the cap returns -1.
		float diff = _draggableCamera.transform.localPosition.x - _startX;
		if(diff < 0.0f)
			diff = 0.0f;
		int index = (int)(diff / _width);
		int remainDiff = (int)(diff % _width);
		if(remainDiff > _width / 2)
		{
			index++;
		}
		if(_maxNumber <= index)
		{
			index = _maxNumber - 1;
		}
		return index;
	}
	
	// Use this for initialization
	void Awake () 
	{
	}
	
	public void Snap()
	{
		// The index is kept in the field so EndSpring, which runs when the spring finishes, knows
		// the landing cell.
		currIndex = GetCurrIndex();
		if(_maxNumber - _selectionNumber < currIndex)
		{
			currIndex = _maxNumber - _selectionNumber;
		}
		var spot = _draggableCamera.transform.parent.TransformPoint(new Vector3(_startX + _width * currIndex, 0, 0));
		var sp = SpringPosition.Begin(gameObject, spot, _springStrength);
		sp.ignoreTimeScale = true;
		sp.worldSpace = true;
		sp.onFinished = EndSpring;
	}


	private void EndSpring(SpringPosition spring)
	{
		// The child name has two digits, so index 3 becomes "03".
		string objectName = string.Format ("{0:00}", currIndex);
		Transform scrollItemObject = _go.transform.FindChild(objectName);
	}

	public void Snap(int currIndex, CharacterType characterType)
	{
		// The parameter hides the field, so this overload leaves currIndex as the last automatic
		// Snap set it and registers no finish callback.
		if(_maxNumber - _selectionNumber < currIndex)
		{
			currIndex = _maxNumber - _selectionNumber;
		}
		var spot = _draggableCamera.transform.parent.TransformPoint(new Vector3(_startX + _width * currIndex, 0, 0));
		var sp = SpringPosition.Begin(gameObject, spot, _springStrength);
		sp.ignoreTimeScale = true;
		sp.worldSpace = true;
		Debug.Log(currIndex);
	}



	private void SendMessageForMainLobby(CharacterType characterType)
	{
		_MessageTarget.SendMessage ("SendSelectHeroIdx", characterType);
	}
	#endregion
}
