/*
 * This maps the draggable camera's x position to a cell index on a fixed-width grid and springs
 * the camera to the nearest cell. Init must run first, because every clamp uses the item count and
 * the visible-slot count that Init stores.
 */
using UnityEngine;

public class MyNGUIScrollSnap : MonoBehaviour 
{
	#region fields
	[SerializeField] private UIDraggableCameraForMainLobby _draggableCamera;
	[SerializeField] private float _startX;
	[SerializeField] private float _width;
	[SerializeField] private float _springStrength;
	[SerializeField] private UIGrid _uiGrid;
	private int _maxNumber;
	private int _selectionNumber;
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

	public void Init(int maxNumber, int selectionNumber)
	{
		_maxNumber = maxNumber;
		_selectionNumber = selectionNumber;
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

	private int GetCurrIndex()
	{
		// The offset from the first cell is floored at zero. The index is the number of whole
		// cells, plus one when the truncated remainder is more than half a cell: width 100 and a
		// diff of 260 give 2 + 1 = 3, while 250.9 gives 2. The result is capped at the last item.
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
		_draggableCamera.momentumAmount = 0;
		
		int index = GetCurrIndex();
		// This keeps a full window of items in view: with 10 items and 3 visible slots, the index
		// stops at 7.
		if(_maxNumber - _selectionNumber < index)
		{
			index = _maxNumber - _selectionNumber;
		}
		var spot = _draggableCamera.transform.parent.TransformPoint(new Vector3(_startX + _width * index, 0, 0));
		var sp = SpringPosition.Begin(_draggableCamera.gameObject, spot, _springStrength);
		sp.ignoreTimeScale = true;
		sp.worldSpace = true;
	}	
	#endregion
}
