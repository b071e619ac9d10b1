/*
 * One tappable hero entry in the lobby list. Init records the hero type and index, locks the
 * entry, and picks its two sprites from the character data. Later calls switch the entry between
 * its selected and unselected panels, between locked and unlocked, or to a black coming-soon
 * silhouette. Taps are passed to MessageTarget as OnBtnHeroList with this unit.
 */
using System;
using System.Text;

using UnityEngine;

public class MyUIMainLobbyHeroListUnit : MyUI
{
    [SerializeField]
    private UIPanel _unselectedPanel;

    [SerializeField]
    private UIPanel _selectedPanel;
	
	[SerializeField]
    private  UISprite _Lock;
	
	[SerializeField]
    private  UISprite _Buybtn;

    [SerializeField]
    private UIDragCameraForMainLobby _dragCamera;    
    
    [SerializeField]
    private UITexture _heroTexture;

    [SerializeField]
    private Vector2 _heroTextureSize;

    [SerializeField]
    private UISprite _heroSprite;

    [SerializeField]
    private UISprite _heroSpriteSelected;

    private CharacterType _characterType;
	
	private bool silhoutte;

    private int _index;
    
    private bool _isLocked;

    private StringBuilder _sb = new StringBuilder();
	
	public bool Silhoutte
    {
        get { return silhoutte; }
    }

    private void Awake()
    {
    }
	
    public CharacterType CharacterType
    {
        get { return _characterType; }
    }


    public int Index
    {
        get { return _index; }
    }

	public UIDragCameraForMainLobby DragCamera
    {
        get
        {
            return _dragCamera;
        }
    }

	public void Init(HeroCharacterInfo info)
    {
        _characterType = info.HeroID;
        _index = info.Index;
		// Every entry starts locked, with the lock and buy button shown, until UnLock is called.
		Lock();
		CharacterData historycharacterData = DataManager.GetCharacterData(info.HeroID);

		// Buyable heroes use "<HeroID>_select" for the unselected sprite and "<HeroID>" for the
		// selected one; all other heroes use "<HeroID>" for both.
		if(historycharacterData.Buyable == true)
		{
			_sb.Remove(0, _sb.Length);
	        _sb.Append(info.HeroID.ToString());
	        _sb.Append("_select");
	        _heroSprite.spriteName = _sb.ToString();
	        _heroSprite.MakePixelPerfect();
	
	        _sb.Remove(0, _sb.Length);
	        _sb.Append(info.HeroID.ToString());
	        _heroSpriteSelected.spriteName = _sb.ToString();
	        _heroSpriteSelected.MakePixelPerfect();
		}
		else
		{
			 _sb.Remove(0, _sb.Length);
	        _sb.Append(info.HeroID.ToString());
	        _heroSprite.spriteName = _sb.ToString();
	        _heroSprite.MakePixelPerfect();
	
	         _heroSpriteSelected.spriteName = _sb.ToString();
	        _heroSpriteSelected.MakePixelPerfect();
		}
    }
    
    public void Select()
    {
        _selectedPanel.enabled = true;
        _unselectedPanel.enabled = false;
    }

    public void Unselect()
    {
        _selectedPanel.enabled = false;
        _unselectedPanel.enabled = true;
    }
	
    public void SetSilhouette()
    {
		// This needs a HeroItem component on the same object.
		gameObject.GetComponent<HeroItem>().SetSilhouetteItem	();
        float alphaValue = 150f/255f;
        float alphaTextValue = 180f/255f;
        // Both sprites are tinted black, the lock sprite becomes the coming-soon label, and the
        // buy button is hidden.
        _heroSprite.color = Color.black;
        _heroSpriteSelected.color = Color.black;
        _Lock.spriteName ="txt_comingsoon";
        _Lock.MakePixelPerfect();
        _Buybtn.enabled = false;
    }
	
	private void OnBtnHeroListUnit(GameObject btnObj)
	{
		Debug.Log (Index);
		MessageTarget.SendMessage("OnBtnHeroList", this);
	}	
	

    /// <summary>
    /// Reflects only the most recent Lock or UnLock call.
    /// </summary>
    public bool IsLocked() {
        return _isLocked;
    }

    public void Lock() {
        _Lock.enabled = true;
        _isLocked = true;
        _Buybtn.enabled = true;
    }

    public void UnLock() {
        _Lock.enabled = false;
        _isLocked = false;
        _Buybtn.enabled = false;
    }
}
