/*
 * Shows one character as a selectable shield card. Init fills in the name and sprite from the
 * character's data, and switches to the coming-soon look when the character cannot be bought.
 * Select, Unselect, ComingSoon and a tap each set the same six panel, collider and button-message
 * switches, so whichever ran last decides what is visible and clickable. A tap turns off input and
 * forwards this card to MessageTarget.
 */
using System.Text;
using UnityEngine;

public class MyUIMainLobbyShieldCharacterUnit : MyUI
{
	[SerializeField]
	private UIPanel _unselectedPanel;

	[SerializeField]
	private UIPanel _selectedPanel;

	[SerializeField]
	private BoxCollider _unselectedCollider;

	[SerializeField]
	private UIButtonMessage unselectedMSG;

	[SerializeField]
	private BoxCollider _selectedCollider;

	[SerializeField]
	private UIButtonMessage selectedMSG;

	[SerializeField]
	private UISprite _Lock;

	[SerializeField]
	private UILabel _ComingSoon;

	[SerializeField]
	private UISprite _ShieldSprite;

	[SerializeField]
	private UILabel _Name;

	[SerializeField]
	private UILabel _SkillText;

	[SerializeField]
	private MyNGUIDragCamera _uiDragCamera;

	private StringBuilder _sb = new StringBuilder();

	private CharacterType _characterType;

	private int _index;

	private bool _isLocked;

	public MyNGUIDragCamera UIDragCamera => _uiDragCamera;

	private void Awake()
	{
	}

	public CharacterType CharacterType => _characterType;

	public int Index => _index;

	public void Init(HeroCharacterInfo info)
	{
		_characterType = info.HeroID;
		_index = info.Index;
		// Clears any earlier lock, so a card reused for a new character starts unlocked.
		UnLock();
		CharacterData characterData = DataManager.GetCharacterData(info.HeroID);
		string name = characterData.GetName();
		name = name.ToUpper();
		// The display name becomes a localization key, e.g. "blue knight" becomes "BLUE_KNIGHT".
		name = name.Replace(' ', '_');
		_Name.text = Localization.Localize(name);
		// The builder is shared between calls, so it is emptied first; the sprite name is the
		// HeroID name followed by "_s".
		_sb.Remove(0, _sb.Length);
		_sb.Append(info.HeroID.ToString());
		_sb.Append("_s");
		_ShieldSprite.spriteName = _sb.ToString();
		_ShieldSprite.MakePixelPerfect();
		if (!characterData.Buyable)
		{
			// Coming soon shows the lock sprite but leaves _isLocked false.
			ComingSoon();
		}
		else
		{
			_ComingSoon.enabled = false;
		}
	}

	public void Select()
	{
		_selectedPanel.enabled = true;
		// The selected card's collider and button message stay off, so tapping it again does
		// nothing.
		_selectedCollider.enabled = false;
		selectedMSG.enabled = false;
		_unselectedPanel.enabled = false;
		_unselectedCollider.enabled = false;
		unselectedMSG.enabled = false;
	}

	public void Unselect()
	{
		_selectedPanel.enabled = false;
		_selectedCollider.enabled = false;
		selectedMSG.enabled = false;
		_unselectedPanel.enabled = true;
		_unselectedCollider.enabled = true;
		unselectedMSG.enabled = true;
	}

	public void ComingSoon()
	{
		_ComingSoon.enabled = true;
		_Lock.enabled = true;
		_Name.enabled = false;
		_selectedPanel.enabled = false;
		_selectedCollider.enabled = false;
		selectedMSG.enabled = false;
		_unselectedPanel.enabled = false;
		_unselectedCollider.enabled = false;
		unselectedMSG.enabled = false;
	}

	private void OnBtnShieldChangeCharacter(GameObject btnObj)
	{
		// All input stays off until the receiver calls Unselect, the only method here that turns
		// it back on.
		_selectedPanel.enabled = false;
		_selectedCollider.enabled = false;
		selectedMSG.enabled = false;
		_unselectedPanel.enabled = false;
		_unselectedCollider.enabled = false;
		unselectedMSG.enabled = false;
		MessageTarget.SendMessage("OnBtnShieldChangeCharacter", this);
	}

	public bool IsLocked()
	{
		return _isLocked;
	}

	public void Lock()
	{
		_Lock.enabled = true;
		_isLocked = true;
	}

	public void UnLock()
	{
		_Lock.enabled = false;
		_isLocked = false;
	}

	public void SetSilhouette()
	{
		_ShieldSprite.color = Color.black;
	}
}
