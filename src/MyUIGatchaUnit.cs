/*
 * Drives a vertical reel of pooled gatcha item objects that a camera renders into a RenderTexture
 * shown by a UITexture. Items sit at whole multiples of _itemHeight along local up, and their
 * Index is mapped onto _itemOrder to choose each item's type. Update adds and returns items so the
 * stretch within _surplusHeight of the camera stays filled. Run and SetGatcha store the chosen
 * type and grade, swap the icon and grade sprites, pick a reel index for the result, and jump to
 * it through OnEndRun and Move. Move re-centres the camera on three fresh items and, unless the
 * set flag is on, schedules the effect sprite, the grade animation and a GatchaAnimNum message to
 * _messageTarget.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Holoville.HOTween;



public class MyUIGatchaUnit : MonoBehaviour
{
	[SerializeField]
	private MyPoolManager _myPoolManager;
	[SerializeField]
	private GameObject _messageTarget;
	
	/// <summary>
	/// Reel sequence; an item at index i shows the type at Common.Mod(i, Length), so the same order
	/// recurs as the index grows or shrinks.
	/// </summary>
	[SerializeField]
	private GatchaType[] _itemOrder;
	
	[SerializeField]
	private float _itemHeight = 50.0f;
	[SerializeField]
	private Animation anim;
	[SerializeField]
	private float animDelay;
	
	/// <summary>
	/// Minimum reel steps between the current index and the result; Run resets it to 30 and
	/// SetGatcha to 0, overriding the Inspector value.
	/// </summary>
	[SerializeField]
	private int _minMoveCount = 30;
	
	/// <summary>
	/// Margin above and below the camera's local y within which UpdateItems keeps items; Run sets
	/// 200 and SetGatcha sets 0.
	/// </summary>
	[SerializeField]
	private float _surplusHeight = 200.0f;
	
	[SerializeField]
	private float _itemMoveSpeed = 0.01f;
	
	[SerializeField]
	private EaseType _easeType = EaseType.Linear;
	
	/// <summary>
	/// Direction of the reel: true extends it upward to higher indices, false downward to lower
	/// ones.
	/// </summary>
	[SerializeField]
	private bool _isUp = true;

	[SerializeField]
	private tk2dAnimatedSprite spriteOfEF;

	[SerializeField]
	private Camera _camera;

	[SerializeField]
	private UITexture _uiTexture;

	[SerializeField]
	private Vector2 _textureSize;
	
	[SerializeField]
	private string _audioGatchaEFName;

	[SerializeField]
	private UISprite _iconSprite;
	
	[SerializeField]
	private UISprite _purpleSprite;
	
	[SerializeField]
	private string _gatchaIconSpriteNameTextFormat;
	
	[SerializeField]
	private string _noneGatchaIconSpriteName;
	public GameObject MessageTarget {set {_messageTarget = value;} get {return _messageTarget;}}
	public UISprite PurpleSprite { get { return _purpleSprite; } }

	/// <summary>
	/// Reel index the camera is centred on; Run and SetGatcha briefly set it to an unwrapped
	/// result, then Move stores the mapped index.
	/// </summary>
	private int _currIndex;
	
	private bool _isRunning;

	/// <summary>
	/// When true, Move does not start the delayed effect and grade-animation coroutines.
	/// </summary>
	private bool isSet;

	private List<MyUIGatchaUnitItem> _itemList = new List<MyUIGatchaUnitItem>();

	public GatchaDataType GatchaDataType { get { return (_GatchaDataType); } }
	private GatchaDataType _GatchaDataType;
	public GatchaType GatchaType { get { return (_GatchaType); } }
	private GatchaType _GatchaType;
	public int GatchaGradeType { get { return (_GatchaGradeType); } }
	private int _GatchaGradeType;

	private StringBuilder strings = new StringBuilder();
	/// <summary>
	/// Run captures these; WaitForAnimation then sets scale x to newWidth/oldWidth*oldScaleX
	/// (height likewise). Example: inner width 100 becoming 150 with scale x 200 gives 300.
	/// </summary>
	private float oldHeight = 1f;
	private float oldWidth = 1f;
	private float newHeight = 1f;
	private float newWidth = 1f;
	private float oldScaleX = 1f;
	private float oldScaleY = 1f;
	/// <summary>
	/// An unlisted type logs an error and centres the reel on index -1.
	/// </summary>
	public void Move(GatchaType gatchaType)

	{
		
		int itemIndex = GetGatchaTypeIndex(gatchaType);


		
		Move(itemIndex);

	}

	public void Move(int itemIndex)
	{
		foreach (MyUIGatchaUnitItem item in _itemList)
		{

			MyPoolObject myPoolObject = item.GetComponent<MyPoolObject>();
			// Each item is returned to the pool before the list is cleared, since clearing first
			// would drop the references needed to return them.
			_myPoolManager.ReturnObject(myPoolObject);

		}
		
		_itemList.Clear();
		
		// Only the centre item and its two neighbours are rebuilt; UpdateItems fills the rest of
		// the margin on later frames.
		AddItem(itemIndex - 1);
		
		MyUIGatchaUnitItem item2 = AddItem(itemIndex);
		AddItem(itemIndex + 1);		
		
		_camera.transform.localPosition = item2.transform.localPosition;
		
		_currIndex = itemIndex;

		if(!isSet)
		{
			// Started by name; the effect fires at animDelay-0.1 s and the grade animation at
			// animDelay+0.2 s, 0.3 s apart.
			StartCoroutine("PlayGatchaAnim");
			StartCoroutine("PlayGatchaAnim2");
		}
	}

	private IEnumerator PlayGatchaAnim()
	{
		yield return new WaitForSeconds(animDelay-0.1f);
		spriteOfEF.Play();
		// Ends the sound Run started, at the moment the effect sprite begins.
		AudioController.Stop(_audioGatchaEFName);
	}
	
	private IEnumerator PlayGatchaAnim2()
	{
		yield return new WaitForSeconds(animDelay+0.2f);
		// A None result gets no grade animation and no message.
		if(_GatchaType != GatchaType.None)
		{
			anim.GetComponent<UISprite>().enabled = true;
			anim.Play();
			StartCoroutine("WaitForAnimation");
			
			// SendMessage with default options requires a receiver for GatchaAnimNum on
			// _messageTarget, otherwise Unity logs an error.
			_messageTarget.SendMessage("GatchaAnimNum");
			
		}
	}
	private IEnumerator WaitForAnimation() {
		// Polls once per frame until the animation stops, then rescales the grade sprite by the
		// size ratio captured in Run.
		do {
			yield return null;
		} while (anim.isPlaying);
		anim.GetComponent<UISprite>().transform.localScale = new Vector3(newWidth/oldWidth*oldScaleX, 
		                                                                 newHeight/oldHeight*oldScaleY,
		                                                                 anim.GetComponent<UISprite>().transform.localScale.z);
	}
	/// <summary>
	/// Sets the icon, starts the effect sound, stores type, grade and data type, then lands at
	/// least _minMoveCount steps past the current index.
	/// </summary>
	public void Run(GatchaType gatchaType, int _gatchaGradeType, GatchaDataType _gatchaDataType, bool _isSet)
	{
		if (GatchaType.None == gatchaType)
		{
			_iconSprite.spriteName = _noneGatchaIconSpriteName;
		}
		else
		{
			// The enum name of gatchaType is substituted into the format's {0}.
			_iconSprite.spriteName = string.Format(_gatchaIconSpriteNameTextFormat, gatchaType);
		}
		AudioController.Play(_audioGatchaEFName);
		isSet = false;
		isSet = _isSet;
		spriteOfEF.Stop();
		anim.Stop();
		spriteOfEF.gameObject.SetActive(false);
		_GatchaType = gatchaType;
		 _GatchaGradeType = _gatchaGradeType;
		  _GatchaDataType = _gatchaDataType;
		if(_GatchaType != GatchaType.None)
		{

	

			// The shared builder is emptied before composing "grade_" plus the upper-cased grade
			// enum name.
			strings.Remove(0, strings.Length);
			anim.GetComponent<UISprite>().enabled = true;
			spriteOfEF.gameObject.SetActive(true);
			strings.Append("grade_");
			// Gatcha1 reads the grade number as GatchaGradeType; any other data type reads it as
			// GatchaGradeType2.
			if(_gatchaDataType == GatchaDataType.Gatcha1)
			{
				strings.Append(((GatchaGradeType)_gatchaGradeType).ToString().ToUpper());
			}
			else
			{
				strings.Append(((GatchaGradeType2)_gatchaGradeType).ToString().ToUpper());
			}
			if(anim.GetComponent<UISprite>().GetAtlasSprite() != null)
			{
				// The old size must be read before spriteName changes; if the current sprite isn't
				// in the atlas, the previous values stay.
				oldHeight = anim.GetComponent<UISprite>().GetAtlasSprite().inner.height;
				oldWidth = anim.GetComponent<UISprite>().GetAtlasSprite().inner.width;
			}
			anim.GetComponent<UISprite>().spriteName = strings.ToString();
			if(anim.GetComponent<UISprite>().GetAtlasSprite() != null)
				{
	
						newHeight = anim.GetComponent<UISprite>().GetAtlasSprite().inner.height;
						newWidth = anim.GetComponent<UISprite>().GetAtlasSprite().inner.width;
						oldScaleX = anim.GetComponent<UISprite>().transform.localScale.x;
						oldScaleY = anim.GetComponent<UISprite>().transform.localScale.y;
				}
		}

		// Hidden for every result here; PlayGatchaAnim2 shows it again after the delay, but only
		// for non-None results.
		anim.GetComponent<UISprite>().enabled = false;
		_minMoveCount = 30;		
		_surplusHeight = 200.0f;
		
		_itemMoveSpeed = 0.01f;

		if(_isRunning)

		{
			return;
		}
		
		_isRunning = true;
		

		
		int resultIndex = 0;
		int moveCount = 0;
		
		if(_isUp)
		{


			resultIndex = GetGatchaTypeIndex(gatchaType);



			// Whole cycles are added until the result is at least _minMoveCount ahead. Example:
			// _currIndex 2, length 5, target 1 gives 1, 6, …, 31, then 36.
			int minResultIndex = _currIndex + _minMoveCount;
			
			while(resultIndex < minResultIndex)
			{

				resultIndex += _itemOrder.Length;
				
			}
			
			moveCount = resultIndex - _currIndex;
		}
		else
		{
			resultIndex = GetGatchaTypeIndex(gatchaType);
			
			
			// Downward mirror: whole cycles are subtracted until the result is at or below
			// _currIndex - _minMoveCount.
			int minResultIndex = _currIndex - _minMoveCount;
			
			while(resultIndex > minResultIndex)
			{
				
				resultIndex -= _itemOrder.Length;
				
			}

			moveCount = _currIndex - resultIndex;

		}

		_currIndex = resultIndex;

		Vector3 goalPosition = GetItemPosition(resultIndex);

		// Lands at once: OnEndRun maps _currIndex back into range and rebuilds the reel around it.
		OnEndRun();
		

		

		
	}

	/// <summary>
	/// Like Run, but plays no sound, keeps the grade sprite visible, rescales it immediately, and,
	/// with zero minimum and margin, lands on the nearest matching index.
	/// </summary>
	public void SetGatcha(GatchaType gatchaType, int _gatchaGradeType, GatchaDataType _gatchaDataType, bool _isSet)
	{
		if (GatchaType.None == gatchaType)
		{
			_iconSprite.spriteName = _noneGatchaIconSpriteName;
		}
		else
		{
			_iconSprite.spriteName = string.Format(_gatchaIconSpriteNameTextFormat, gatchaType);
		}
		isSet = false;
		isSet = _isSet;
		spriteOfEF.gameObject.SetActive(false);
		spriteOfEF.Stop();
		anim.Stop();
		anim.GetComponent<UISprite>().enabled = false;
		
		_GatchaType = gatchaType;
		_GatchaGradeType = _gatchaGradeType;
		_GatchaDataType = _gatchaDataType;
		
		
		if(_GatchaType != GatchaType.None)
		{
			strings.Remove(0, strings.Length);
			spriteOfEF.gameObject.SetActive(true);
			anim.GetComponent<UISprite>().enabled = true;
			strings.Append("grade_");
			if(_gatchaDataType == GatchaDataType.Gatcha1)
			{
				strings.Append(((GatchaGradeType)_gatchaGradeType).ToString().ToUpper());
			}
			else
			{
				strings.Append(((GatchaGradeType2)_gatchaGradeType).ToString().ToUpper());
			}
			// These stay 1 when the current sprite isn't in the atlas, so the scale is then
			// multiplied by the new inner size itself.
			float olH = 1f;
			float olW = 1f;
			if(anim.GetComponent<UISprite>().GetAtlasSprite() != null)
			{
				olH = anim.GetComponent<UISprite>().GetAtlasSprite().inner.height;
				olW = anim.GetComponent<UISprite>().GetAtlasSprite().inner.width;
			}
			anim.GetComponent<UISprite>().spriteName = strings.ToString();
			if(anim.GetComponent<UISprite>().GetAtlasSprite() != null)
			{
					float newH = anim.GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float newW = anim.GetComponent<UISprite>().GetAtlasSprite().inner.width;
					// Example: inner height 40 becoming 60 with scale y 80 gives 120.
					anim.GetComponent<UISprite>().transform.localScale = new Vector3(newW/olW*anim.GetComponent<UISprite>().transform.localScale.x, 
					                                                                 newH/olH*anim.GetComponent<UISprite>().transform.localScale.y,
					                                                                 anim.GetComponent<UISprite>().transform.localScale.z);
			}
		}

		
		// With a zero minimum, the up search stops at the first match at or above _currIndex; e.g.
		// _currIndex 7, length 5, target 1 gives 11.
		_minMoveCount = 0;		
		_surplusHeight = 0.0f;
		
		_itemMoveSpeed = 0.0f;
		
		if(_isRunning)
			
		{
			return;
		}
		
		_isRunning = true;
		
		
		int resultIndex = 0;
		int moveCount = 0;
		
		if(_isUp)
		{
			
			
			resultIndex = GetGatchaTypeIndex(gatchaType);
			
			
			
			int minResultIndex = _currIndex + _minMoveCount;
			
			while(resultIndex < minResultIndex)
			{
				
				resultIndex += _itemOrder.Length;
				
			}
			
			moveCount = resultIndex - _currIndex;
		}
		else
		{
			resultIndex = GetGatchaTypeIndex(gatchaType);
			
			
			int minResultIndex = _currIndex - _minMoveCount;
			
			while(resultIndex > minResultIndex)
			{
				
				resultIndex -= _itemOrder.Length;
				
			}
			
			moveCount = _currIndex - resultIndex;
			
		}
		
		_currIndex = resultIndex;
		
		Vector3 goalPosition = GetItemPosition(resultIndex);
		
		OnEndRun();
		
		
		
		
		
		
	}
	
	/// <summary>
	/// Maps the unwrapped index back onto _itemOrder before rebuilding, then releases the
	/// _isRunning guard.
	/// </summary>
	private void OnEndRun()
	{
		int itemIndex = ItemIndexToGatchaTypeIndex(_currIndex);

		Move(itemIndex);
		
		_isRunning = false;
	}

	/// <summary>
	/// Binds a new RenderTexture of _textureSize to both the camera and the UITexture, sizes the
	/// orthographic view from the texture's local height over Common.ScreenHeight, and seeds items
	/// -1, 0 and 1.
	/// </summary>
	public void Init()
	{
  
		
		
		RenderTexture renderTexture = new RenderTexture((int)_textureSize.x, (int)_textureSize.y, 1);

		_uiTexture.mainTexture = renderTexture;
		_camera.targetTexture = renderTexture;

		_camera.orthographicSize = _uiTexture.transform.localScale.y / Common.ScreenHeight;
		
		_camera.ResetAspect();
		
		AddItem(-1);
		AddItem(0);
		AddItem(1);
	}
	
	private void PopUpGatcha()
	{
		// Opens the gatcha help page only when a non-None result is stored.
		if(_GatchaType != GatchaType.None)
		{
			HelpPopup.Instance.NavigateTo(HelpID.Gatcha);
			HelpPopup.Instance.ShowHelp();
		}
	}
	public void Enable()
	{
		enabled = true;
		// Each call runs Init again, creating another render texture and three more items.
		Init();
	}
	
	private void Awake()
	{
	}
	
	private void Update()
	{
		UpdateItems();
	}
	
	private void UpdateItems()
	{
		// Removals are collected and applied after the loop because changing _itemList inside
		// foreach throws.
		List<MyUIGatchaUnitItem> removeList = new List<MyUIGatchaUnitItem>();

		MyUIGatchaUnitItem maxItem = null;

		if(_isUp)
		{
			foreach (MyUIGatchaUnitItem item in _itemList)
			{

				if (item.transform.localPosition.y < _camera.transform.localPosition.y - _surplusHeight)
				{
					removeList.Add(item);
				}
				
				
				if (null == maxItem)
				{
					maxItem = item;
				}
				else if (item.transform.localPosition.y > maxItem.transform.localPosition.y)
				{
					maxItem = item;
				}
			}
			



			// Adds items one index higher until the top one reaches the camera's y +
			// _surplusHeight; an empty list adds none. Example: camera y 550, height 50, margin
			// 200 adds items up to index 15 at 750.
			while ((null != maxItem) && (maxItem.transform.localPosition.y < _camera.transform.localPosition.y + _surplusHeight))
			{
				maxItem = AddItem(maxItem.Index + 1);

			}

		}
		else
		{
			foreach (MyUIGatchaUnitItem item in _itemList)
			{
				
				if (item.transform.localPosition.y > _camera.transform.localPosition.y + _surplusHeight)
				{
					removeList.Add(item);
				}
				
				
				if (null == maxItem)
				{
					maxItem = item;
				}
				else if (item.transform.localPosition.y < maxItem.transform.localPosition.y)
				{
					maxItem = item;
				}
			}
			
			// Mirror for the downward reel: adds lower indices until the lowest item reaches the
			// camera's y - _surplusHeight.
			while ((null != maxItem) && (maxItem.transform.localPosition.y > _camera.transform.localPosition.y - _surplusHeight))
			{
				maxItem = AddItem(maxItem.Index - 1);
				
			}
		}
		
		foreach (MyUIGatchaUnitItem item in removeList)
		{
			RemoveItem(item);
		}
	}
	
	/// <summary>
	/// Linear search returning the first match; -1 plus a logged error when the type isn't listed.
	/// </summary>
	private int GetGatchaTypeIndex(GatchaType gatchaType)
	{
		for (int i = 0; i < _itemOrder.Length; ++i)
		{
			if (_itemOrder[i] == gatchaType)
			{
				return i;
			}
		}
		
		LogManager.LogError("GetGatchaTypeIndex error. gatchaType : " + gatchaType, null);
		
		return -1;
	}
	
	private int ItemIndexToGatchaTypeIndex(int itemIndex)
	{
		return Common.Mod(itemIndex, _itemOrder.Length);
	}
	
	/// <summary>
	/// Example: index 3 with height 50 gives (0, 150, 0); negative indices lie below the origin.
	/// </summary>
	private Vector3 GetItemPosition(int itemIndex)
	{
		return (Vector3.up * itemIndex * _itemHeight);
	}
	
	private MyUIGatchaUnitItem AddItem(int index)
	{
		int gatchaTypeIndex = Common.Mod(index, _itemOrder.Length);
		
		// The pool is queried by the enum name of the type at the mapped position.
		MyPoolObject myPoolObject = _myPoolManager.GetObject(_itemOrder[gatchaTypeIndex].ToString());
		
		MyUIGatchaUnitItem resultItem = myPoolObject.GetComponent<MyUIGatchaUnitItem>();
		// Index keeps the unwrapped value, so UpdateItems can extend the reel with Index + 1 or
		// Index - 1.
		resultItem.Index = index;
		
		_itemList.Add(resultItem);

		myPoolObject.transform.parent = this.transform;
		myPoolObject.transform.localPosition = GetItemPosition(index);
		// Reset because a reused pooled object may carry another scale.
		myPoolObject.transform.localScale = Vector3.one;
		
		return (resultItem);
	}
	
	private void RemoveItem(MyUIGatchaUnitItem item)
	{
		// Removed from the tracked list before returning it to the pool.
		MyPoolObject myPoolObject = item.GetComponent<MyPoolObject>();
		
		_itemList.Remove(item);
		
		_myPoolManager.ReturnObject(myPoolObject);
	}
}

/// <summary>
/// Component on each pooled reel object; AddItem assigns its reel position through Index,
/// separately from the serialized type.
/// </summary>
public class MyUIGatchaUnitItem : MonoBehaviour
{
	[SerializeField]
	private GatchaType _gatchaType;
	
	public GatchaType GatchaType { get { return (_gatchaType); } }
	
	private int _index;
	
	public int Index { get { return (_index); } set { _index = value; } }
}
