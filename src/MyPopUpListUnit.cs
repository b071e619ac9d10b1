/*
 * Represents one list row: it holds its Index, label and check sprite, and forwards its click to
 * MessageTarget as an OnClickList message carrying itself.
 */
using UnityEngine;

public class MyPopUpListUnit : MyUI
{
    int _Index;
    [SerializeField]
    UISprite selectCheck;

    [SerializeField]
    UILabel _label;

    [SerializeField]
    Vector3 CheckBoxOffset = new Vector3(0, 0, -1);

    private CharacterType _characterType;

    public int Index
    {
        get
        {
            return _Index;
        }
        set
        {
            _Index = value;
        }
    }
    
    public CharacterType CharacterType
    {
        get
        {
            return _characterType;
        }
    }

    private void Awake()
    {
        
        // Runs once on creation, leaving the check sprite at its prefab position plus
        // CheckBoxOffset.
        selectCheck.gameObject.transform.localPosition += CheckBoxOffset;
    }

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void SetText(string _txt)
    {
        _label.text = _txt;
       
    }
    public void OpenCheck()
    {
        selectCheck.enabled = true;
        

    }

    public void CloseCheck()
    {
        selectCheck.enabled = false;
        
    }

    void OnClickSelectHero()
    {
        // MyPopUpList sets MessageTarget to itself when it creates the row.
        MessageTarget.SendMessage("OnClickList", this);
    }
    
}
