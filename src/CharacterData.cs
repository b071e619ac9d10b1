/*
 * Holds one row of the Character table, keyed by CharacterType, with prices, display settings and
 * the string map IDs of its texts. The Get... text methods turn those IDs into localized text.
 * DataManager.GetCharacterTypes reads HeroType to list the characters of one hero type.
 */
using UnityEngine;

public class CharacterData : SingleKeyData 
{
	private CharacterType _ID;
	/// <summary>
	/// A numeric ID, not text. GetName converts it, and the description and recommendation IDs
	/// below are converted the same way by GetDiscript and GetRecommend.
	/// </summary>
	private int _Name_StringMapID;
	private HeroType _HeroType;
	private int _Price_G;
	private int _Price_C;
	private int _Animation_ID;
	private int _Discript_StringMapID;
	private int _Recommend_StringMapID;
	private int _Sort;
	private bool _LobbyShow;
	private bool _Buyable;
	private int _DeckDepth;
	
	public CharacterData(
		CharacterType ID, 
		int Name_StringMapID, 
		HeroType heroType, 
		int Price_G, 
		int Price_C, 
		int Animation_ID, 
		int Discript_StringMapID, 
		int Recommend_StringMapID, 
		int Sort, 
		bool LobbyShow, 
		bool Buyable,
		int DeckDepth)
	{
		_ID = ID;
		_Name_StringMapID = Name_StringMapID;
		_HeroType = heroType;
		_Price_G = Price_G;
		_Price_C = Price_C;
		_Animation_ID = Animation_ID;
		_Discript_StringMapID = Discript_StringMapID;
		_Recommend_StringMapID = Recommend_StringMapID;
		_Sort = Sort;
		_LobbyShow = LobbyShow;
		_Buyable = Buyable;
		_DeckDepth = DeckDepth;
	}
	
	public CharacterType ID
	{
		get
		{
			return _ID;
		}
	}
	
	public int Name_StringMapID
	{
		get
		{
			return _Name_StringMapID;
		}
	}

	public HeroType HeroType
	{
		get
		{
			return _HeroType;
		}
	}

	public int Price_G
	{
		get
		{
			return _Price_G;
		}
	}
	
	public int Price_C
	{
		get
		{
			return _Price_C;
		}
	}
	
	public int Animation_ID
	{
		get
		{
			return _Animation_ID;
		}
	}
	
	public int Discript_StringMapID
	{
		get
		{
			return _Discript_StringMapID;
		}
	}

    public int Recommend_StringMapID
	{
		get
		{
            return _Recommend_StringMapID;
		}
	}
	
	public int Sort
	{
		get
		{
			return _Sort;
		}
	}
	
	public bool LobbyShow
	{
		get
		{
			return _LobbyShow;
		}
	}
	
	public bool Buyable
	{
		get
		{
			return _Buyable;
		}
	}
	
	public int DeckDepth
	{
		get
		{
			return _DeckDepth;
		}
	}
	
	/// <summary>
	/// A boxed CharacterType. Lookups must pass the enum, not its int value, for the key to match.
	/// </summary>
	public override object GetKey ()
	{
		return _ID;
	}
	
	/// <summary>
	/// Localizes by the ID's decimal text, so an ID of 1024 is looked up as the key "1024".
	/// GetDiscript and GetRecommend follow the same rule with their own IDs.
	/// </summary>
	public string GetName()
	{
		return Localization.Localize(_Name_StringMapID.ToString());
	}
	
	public string GetDiscript()
	{
		return Localization.Localize(_Discript_StringMapID.ToString());
	}

    public string GetRecommend()
    {
        return Localization.Localize(_Recommend_StringMapID.ToString());
    }
}
