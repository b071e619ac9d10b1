/*
 * Holds inspector-set stat levels, item flags and per-hero data. SetToInfoManager copies all of
 * them into the application's InfoManager under string keys built from enum names. GetPlayHeroData
 * finds a hero's data by a linear search on character type.
 */
using UnityEngine;

public class GuestPlayDataController : MonoBehaviour 
{
	[SerializeField] int _characterStatGainCrystalLevel;
	[SerializeField] int _characterStatKeepItemLevel;
	[SerializeField] int _characterStatKeepActivityLevel;

	[SerializeField] bool _itemWaspWing;
	[SerializeField] bool _itemCaptainShield;
	[SerializeField] bool _itemBlessMarvel;
	[SerializeField] bool _itemMjolnirProtection;
	[SerializeField] bool _itemHeroSpirit;

	[SerializeField] PlayHeroData[] _playHeroDatas;

	public int CharacterStatGainCrystalLevel 
	{
		get
		{
			return _characterStatGainCrystalLevel;
		}
	}

	public int CharacterStatKeepItemLevel
	{
		get
		{
			return _characterStatKeepItemLevel;
		}
	}

	public int CharacterStatKeepActivityLevel
	{
		get
		{
			return _characterStatKeepActivityLevel;
		}
	}

	public bool ItemWaspWing
	{
		get
		{
			return _itemWaspWing;
		}
	}

	public bool ItemCaptainShield 
	{
		get
		{
			return _itemCaptainShield;
		}
	}

	public bool ItemBlessMarvel 
	{
		get
		{
			return _itemBlessMarvel;
		}
	}

	public bool ItemMjolnirProtection 
	{
		get
		{
			return _itemMjolnirProtection;
		}
	}


	public bool ItemHeroSpirit
	{
		get
		{
			return _itemHeroSpirit;
		}
	}

	/// <summary>
	/// Returns the first entry with this type, or null when none matches. Any later entries with
	/// the same type are never returned here.
	/// </summary>
	public PlayHeroData GetPlayHeroData (CharacterType characterType)
	{
		foreach (var playHeroData in _playHeroDatas)
		{
			if (playHeroData.CharacterType == characterType)
			{
				return playHeroData;
			}
		}

		return null;
	}
	
	public void SetToInfoManager ()
	{
		var infoManager = MyApplication.Instance.InfoManager;
		// Keys are enum member names from ToString, so renaming an enum member changes the stored
		// key.
		infoManager.SetInfo (CharacterStatType.Gain_crystal.ToString (), _characterStatGainCrystalLevel);
		infoManager.SetInfo (CharacterStatType.Keep_item.ToString (), _characterStatKeepItemLevel);
		infoManager.SetInfo (CharacterStatType.Keep_activity.ToString (), _characterStatKeepActivityLevel);

		infoManager.SetInfo (ItemType.WaspWing.ToString(), _itemWaspWing);
		infoManager.SetInfo (ItemType.CaptainShield.ToString(), _itemCaptainShield);
		infoManager.SetInfo (ItemType.BlessMarvel.ToString(), _itemBlessMarvel);
		infoManager.SetInfo (ItemType.MjolnirProtection.ToString(), _itemMjolnirProtection);
		infoManager.SetInfo (ItemType.HeroSpirit.ToString(), _itemHeroSpirit);

		// Each hero is stored under its type name followed by "_Gatcha"; for example, Hulk gives
		// the key "Hulk_Gatcha".
		foreach (var playHeroData in _playHeroDatas)
		{
			infoManager.SetInfo (playHeroData.CharacterType + "_" + "Gatcha", playHeroData);
		}
	}
}
