/*
 * Shows the user's current level for one stat type chosen in the inspector, reading OreRateLevel,
 * ItemTimeLevel or PlayTimeLevel from the user info. SetStat runs in Start and again on each
 * ResetStat, which the stat list calls for all its units. A button press sends the unit to the
 * message target as OnBtnSelect.
 */
using UnityEngine;

public class MyUIReadyLobbyStatListUnit : MyUI
{
	[SerializeField]
	private CharacterStatType	_characterStatType;
			
	public CharacterStatType CharacterStatType
	{
		get { return _characterStatType; }
	}
	
	[SerializeField]
	private UILabel	_Level;
	
	[SerializeField]
	private int	_MaxOreRateLevel;
	
	[SerializeField]
	private int	_MaxItemTimeLevel;
	
	[SerializeField]
	private int	_MaxPlayTimeLevel;

	private void Start()
	{
		SetStat();
	}
	
	public void ResetStat()
	{
		SetStat();
	}
	
	/// <summary>
	/// A stat type other than the three handled here leaves the label text unchanged.
	/// </summary>
	private void SetStat()
	{
		if (_characterStatType == CharacterStatType.Gain_crystal)
		{
			int level = MyApplication.Instance.UserInfoManager.GetUserInfo().OreRateLevel;
			_Level.text = level.ToString();

            if (MyApplication.Instance.UserInfoManager.GetUserInfo().OreRateLevel >= _MaxOreRateLevel)
            {
                _Level.text = MyApplication.Instance.UserInfoManager.GetUserInfo().OreRateLevel.ToString();
            }
		}
		else if (_characterStatType == CharacterStatType.Keep_item)
		{
			int level = MyApplication.Instance.UserInfoManager.GetUserInfo().ItemTimeLevel;
			_Level.text = level.ToString();	
            
            if (MyApplication.Instance.UserInfoManager.GetUserInfo().ItemTimeLevel >= _MaxItemTimeLevel)
            {
                _Level.text = MyApplication.Instance.UserInfoManager.GetUserInfo().ItemTimeLevel.ToString();
            }
		}
		else if (_characterStatType == CharacterStatType.Keep_activity)
		{
			int level = MyApplication.Instance.UserInfoManager.GetUserInfo().PlayTimeLevel;
			_Level.text = level.ToString();

            if (MyApplication.Instance.UserInfoManager.GetUserInfo().PlayTimeLevel >= _MaxPlayTimeLevel)
            {
                _Level.text = MyApplication.Instance.UserInfoManager.GetUserInfo().PlayTimeLevel.ToString();
            }
		}
	}
	
	/// <summary>
	/// The message name OnBtnSelect matches the stat list's handler, which takes this unit as its
	/// argument.
	/// </summary>
	private void OnBtnSelect(GameObject btnObj)
	{
		MessageTarget.SendMessage("OnBtnSelect", this);
	}
}
