/*
 * Builds a drop-down list from serialized localization keys, where row 0 is a header showing the
 * current choice. Init, run from Start, clones one row per key, places each beside the background
 * sprite and moves every row except the header far off-screen. Rows report clicks back through
 * OnClickList, which switches between an open layout (enlarged background, rows stacked under the
 * header) and the closed layout. Picking a row while open closes the list and notifies
 * MessageTarget. The header text and check mark change only through SetPopUpText, for example via
 * SetHeroStoreType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyPopUpList : MyUI
{
    private const float animSpeed = 0.15f;
    public delegate void OnSelectionChange(string item);
	public GameObject eventReceiver;
    public OnSelectionChange onSelectionChange;
	public string functionName = "OnSelectionChange";
	
	/// <summary>
	/// List padding in pixels.
	/// </summary>
	[SerializeField] private Vector2 padding = new Vector3(4f, 4f);


    [SerializeField] private Vector2 SelectedBtnPadding = new Vector2(4f,4f);
	
	/// <summary>
	/// Items that will be made into buttons.
	/// </summary>
    [SerializeField] private List<string> items = new List<string>();

    private List<string> _itemText = new List<string>();
	
	[SerializeField] public bool isAnimated = true;

    [SerializeField] private MyPopUpListUnit _selectListBoxunit;


    [SerializeField] private Transform backgroundSprite;


    [SerializeField] private float ListSize = 40;
    [SerializeField] private float ListStartOffset = 20;


    [SerializeField] private float fontSize;


    [SerializeField]private int DefaultSelect = 1;
    [SerializeField]private UISprite selectCheck;

	Vector3 OnClickScale = new Vector3(158, 277,1);
    Vector3 OnSelectScale = new Vector3(158, 36,1);
    Vector3 OriginPosition = Vector3.one;

    List<MyPopUpListUnit> _uiUnits = new List<MyPopUpListUnit>();

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index outside the created rows, including any call
    /// made before Init has run.
    /// </summary>
    public MyPopUpListUnit GetRankingUnit(int index)
    {
        return _uiUnits[index];
    }

    public IEnumerator GetMyPopUpListUnitsEnumerator()
    {
        return _uiUnits.GetEnumerator();
    }
    

    public int CurrentSelectHero
    {
        get
        {
            return _CurrentSelect;
        }
        set
        {
            _CurrentSelect = value;
        }
    }

    private void Awake()
    {
        // Captured before any open layout moves the background, so closing can restore this exact
        // position.
        OriginPosition = backgroundSprite.localPosition;
    }

	void Start () 
    {
        Init();
	}

    void Init()
    {
        for (int i = 0; i < items.Count; i++)
        {
            string item = GetLocalizedItem(items[i]);
            _itemText.Add(item);
            MyPopUpListUnit _popUpUnit = AddPopUpItem(item);
            
            _popUpUnit.gameObject.transform.parent = backgroundSprite.parent;
            _popUpUnit.gameObject.transform.localScale = Vector3.one;
            _popUpUnit.Index = i;
        
            // Only the shared check mark goes to the default row; the header still shows item 0's
            // text until SetPopUpText is called.
            if(i == DefaultSelect)
            {
                SetParent(_popUpUnit);
            }

            // Non-header rows are hidden by moving them far away, not by deactivating them;
            // OnClickList moves them back when the list opens.
            if(i > 0)
            {
                _popUpUnit.gameObject.transform.localPosition = new Vector3(-1500, -1500, 1000);
            }
            else
            {
                // With i == 0 this is (SelectedBtnPadding.x, -SelectedBtnPadding.y, -1), which is
                // (4, -4, -1) with the default padding.
                _popUpUnit.gameObject.transform.localPosition = new Vector3(0 + SelectedBtnPadding.x, i * -ListSize -SelectedBtnPadding.y, -1);

                // Enables the header row's own check sprite, which is separate from the shared
                // selectCheck moved by SetParent.
                _popUpUnit.OpenCheck();
            }

            _uiUnits.Add(_popUpUnit);
        }
    }

    /// <summary>
    /// Reparents the single shared check sprite under the given row at z -4, so it moves from
    /// whichever row held it before.
    /// </summary>
    void SetParent(MyPopUpListUnit _popUpUnit)
    {
        selectCheck.gameObject.transform.parent = _popUpUnit.gameObject.transform;
        selectCheck.gameObject.transform.localPosition = new Vector3(0, 0, -4);
    }
    

    

	MyPopUpListUnit AddPopUpItem(string _item)
	{
		// Setting MessageTarget to this object routes the row's OnClickList message back to this
		// list.
		MyPopUpListUnit _popUpUnit = Instantiate(_selectListBoxunit) as MyPopUpListUnit;
		_popUpUnit.MessageTarget = this.gameObject;

        _popUpUnit.SetText(_item);

        return _popUpUnit;
	}

    
    string GetLocalizedItem(string item)
    {
        return Localization.Localize(item);
    }
    int _CurrentSelect;

	void Update () 
    {
        
	}

    bool isListOpen = false;
    
    void OpenListClick()
    {

        
    }

    void OnClickList(MyPopUpListUnit _unit)
    {
        // Only a header click opens the list; a click on another row while closed matches neither
        // branch and is ignored.
        if (_unit.Index == 0 && isListOpen == false)
        {
            isListOpen = true;
            backgroundSprite.localScale = OnClickScale;
            
            // Moves the background centre down by half the extra height: with the default scales,
            // (277 - 36) * -0.5 = -120.5.
            backgroundSprite.localPosition = new Vector3(backgroundSprite.localPosition.x, (OnClickScale.y - OnSelectScale.y)   * -0.5f, backgroundSprite.localPosition.z);


            for(int i = 0 ; i < _uiUnits.Count; i++)
            {
                if(i > 0)
                {
                    // With ListSize 40, padding.y 4 and ListStartOffset 20, row 1 lands at y = -40
                    // - 4 - 20 = -64 and row 2 lands at -104.
                    _uiUnits[i].gameObject.transform.localPosition = new Vector3(0 + padding.x,  i * -ListSize - padding.y - ListStartOffset, -1);
                }
                else
                {
                    _uiUnits[i].gameObject.transform.localPosition = new Vector3(0 + SelectedBtnPadding.x, i * -ListSize -SelectedBtnPadding.y, -1);
                }
            }
        }
        else if(isListOpen == true)
        {
            isListOpen = false;
            
            backgroundSprite.localScale = OnSelectScale;
            
            backgroundSprite.localPosition = OriginPosition;


            for (int i = 0; i < items.Count; i++)
            {
               

                if (i > 0)
                {
                    _uiUnits[i].gameObject.transform.localPosition = new Vector3( - 1500,- 1500, 1000);
                }
                else
                {
                    _uiUnits[i].gameObject.transform.localPosition = new Vector3(0 + SelectedBtnPadding.x, i * -ListSize - SelectedBtnPadding.y, -1);
                }
            }
            
            
            
            if(_unit.Index != 0)
            {
            	HeroStoreTypeSet(_unit.Index);
            }
        }
    }

    /// <summary>
    /// Requires Init to have run and index to be a valid item; otherwise the list indexing throws.
    /// </summary>
    public void SetPopUpText(int index)
    {

        CurrentSelectHero = index;

        _uiUnits[0].SetText(_itemText[index]);

        SetParent(_uiUnits[index]);
    }

    /// <summary>
    /// Indices 1 to 4 log a store action and send OnBtnHeroType with the matching HeroType. Index 5
    /// sends OnBtnMyHero without logging, and any other index does nothing. The header is not
    /// updated here.
    /// </summary>
    void HeroStoreTypeSet(int _type)
    {
        switch(_type)
        {
        case 1 :
        	MyApplication.Instance.SendDMOgameAction("store", "GUI_Tap_Shop_TabAll", string.Empty, string.Empty);
            MessageTarget.SendMessage("OnBtnHeroType", HeroType.none);
            break;
        case 2:
        	MyApplication.Instance.SendDMOgameAction("store", "GUI_Tap_Shop_TabJump", string.Empty, string.Empty);
        	MessageTarget.SendMessage("OnBtnHeroType", HeroType.jump);
        break;
        case 3:
        	MyApplication.Instance.SendDMOgameAction("store", "GUI_Tap_Shop_TabSmash", string.Empty, string.Empty);
            MessageTarget.SendMessage("OnBtnHeroType", HeroType.smash);
            break;
        case 4:
        	MyApplication.Instance.SendDMOgameAction("store", "GUI_Tap_Shop_TabFly", string.Empty, string.Empty);
            MessageTarget.SendMessage("OnBtnHeroType", HeroType.fly);
            break;
        case 5:
            MessageTarget.SendMessage("OnBtnMyHero");
            break;
        }    
        
    }

    /// <summary>
    /// Reverses HeroStoreTypeSet's index mapping, but only updates the header and check and sends
    /// no message.
    /// </summary>
    public void SetHeroStoreType(HeroType _type)
    {
        switch(_type)
        {
        case HeroType.none:
            SetPopUpText(1);
            break;
        case HeroType.jump:
             SetPopUpText(2);
            break;
        case HeroType.smash:
            SetPopUpText(3);
            break;
        case HeroType.fly:
             SetPopUpText(4);
            break;
        case HeroType.my:
            SetPopUpText(5);
            break;
        }
    }
}
