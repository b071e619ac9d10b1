/*
 * Loads the game's data tables from text resources and serves typed rows from them through static
 * accessors. Each table has a private static field, a property that returns that field or else
 * builds a new manager by parsing the resource, and a Get...Data method that looks one row up by
 * key. Init fills the fields by reading each property once; until a field is filled, every access
 * reads and parses its resource again. Instances are the abstract base of SingleKeyDataManager and
 * DoubleKeyDataManager, and constructing one runs the parse.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public abstract class DataManager
{
	/// <summary>
	/// Loads the resource at path and hands its text, together with this manager, to the parser.
	/// This runs before the subclass constructor body, so the subclasses create their dictionaries
	/// in field initializers, which C# runs first. Moving that creation into a constructor body
	/// would leave the dictionary null during parsing. If the loaded object is null or not a
	/// TextAsset, the as-cast gives null and reading text throws.
	/// </summary>
	public DataManager(string path, ADataTableParser parser) 
	{
		TextAsset textasset = ResourceManager.GetResource(path, false) as TextAsset;
		parser.Read(textasset.text, this);
	}
	
	/// <summary>
	/// Holds the per-character state tables once Init has stored them. It is null until then.
	/// </summary>
	private static CharacterStateDataManagerManager _characterStateDataManagerManager = null;
	/// <summary>
	/// Reads each property once and keeps the result, so later reads return the same manager
	/// instead of parsing again. KSectionDataManager and DailyMissionDataManager are not assigned
	/// here, so they are read from their resources on every access.
	/// </summary>
	public static void Init()
	{
		_CashDataManager = CashDataManager;
		_CoinDataManager = CoinDataManager;
		_EnergyDataManager = EnergyDataManager;
		_StringMapDataManager = StringMapDataManager;
		_CharacterDataManager = CharacterDataManager;
		_CharacterStatDataManager = CharacterStatDataManager;
		_CharacterActionDataManager = CharacterActionDataManager;
		
		_ItemDataManager = ItemDataManager;
		_MissionDataManager = MissionDataManager;
		_MinionDataManager = MinionDataManager;
		_Gatcha1DataManager = Gatcha1DataManager;
		_Gatcha2DataManager = Gatcha2DataManager;
		_CharacterStatUIDataManager = CharacterStatUIDataManager;
		_KPatternDataManager = KPatternDataManager;
		_CharacterAnimationMapDataManager = CharacterAnimationMapDataManager;
		_FeverTimeDataManager = FeverTimeDataManager;
		_GatchaGradeDataManager = GatchaGradeDataManager;
		_ShopInfoDataManager = ShopInfoDataManager;
		
		_CharacterSoundMapDataManager = CharacterSoundMapDataManager;
		_CoinComboDataManager = CoinComboDataManager;
		_TileObjectDataManager = TileObjectDataManager;
		_CharacterMissionDataManager = CharacterMissionDataManager;
		_SectionDataManager = SectionDataManager;
		
		_characterStateDataManagerManager = CharacterStateDataManagerManager;
	}
	
	/// <summary>
	/// Returns the stored manager if Init has run. Otherwise it builds a new one holding a state
	/// table for each CharacterType that has a resource.
	/// </summary>
	public static CharacterStateDataManagerManager CharacterStateDataManagerManager
	{
		get
		{
			if(_characterStateDataManagerManager != null)
			{
				return _characterStateDataManagerManager;
			}
			
			CharacterStateDataManagerManager manager = new CharacterStateDataManagerManager();
			
			// One parser instance is shared by all the character tables.
			CharacterStateDataTableParser parser = new CharacterStateDataTableParser();
			
			Array values = Enum.GetValues(typeof(CharacterType));
			
			foreach(CharacterType value in values)
			{
				// string.Format writes an enum value by its name, so each character's table is
				// read from RawResources/Data followed by that name.
				string dataPath = string.Format("{0}/{1}", "RawResources/Data", value);
				
				// Characters without a resource are skipped, so the manager can hold fewer tables
				// than the enum has values.
				if(ResourceManager.HasResource(dataPath))
				{
					SingleKeyDataManager aManager = new SingleKeyDataManager(dataPath, parser);
					manager.AddCharacterStateDataManager(value, aManager);
				}
			}
			
			return manager;
		}
	}
	
	/// <summary>
	/// Goes through the CharacterStateDataManagerManager property, so before Init every call
	/// rebuilds all characters' state tables first.
	/// </summary>
	public static CharacterStateData GetCharacterStateData(CharacterType characterType, CharacterStateType characterStateType)
	{
		return CharacterStateDataManagerManager.GetCharacterStateData(characterType, characterStateType);
	}
	
	/// <summary>
	/// Returns dataManager when it is set; otherwise it builds and parses a new
	/// SingleKeyDataManager from dataPath. The new manager is not stored here, so a caller keeps it
	/// only by assigning the result, as Init does. The parser is created by reflection on every
	/// call, so dataTableParserType needs a public parameterless constructor and must derive from
	/// ADataTableParser, or the call throws.
	/// </summary>
	public static SingleKeyDataManager GetSingleKeyDataManager(string dataPath, SingleKeyDataManager dataManager, Type dataTableParserType)
	{
		ADataTableParser parser = (ADataTableParser)Activator.CreateInstance(dataTableParserType);
		return dataManager != null ? dataManager : new SingleKeyDataManager(dataPath, parser);
	}
	
	/// <summary>
	/// Same rule as GetSingleKeyDataManager, for tables whose rows are keyed by two values.
	/// </summary>
	public static DoubleKeyDataManager GetDoubleKeyDataManager(string dataPath, DoubleKeyDataManager dataManager, Type dataTableParserType)
	{
		ADataTableParser parser = (ADataTableParser)Activator.CreateInstance(dataTableParserType);
		return dataManager != null ? dataManager : new DoubleKeyDataManager(dataPath, parser);
	}
	
	/// <summary>
	/// Stays null until Init assigns it. The property below passes it to GetSingleKeyDataManager,
	/// which reuses it once it is set; every table field below works the same way.
	/// </summary>
	private static SingleKeyDataManager _CashDataManager = null;
	public static SingleKeyDataManager CashDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Cash",
				_CashDataManager,
				typeof(CashDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _CoinDataManager = null;
	public static SingleKeyDataManager CoinDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Coin",
				_CoinDataManager,
				typeof(CoinDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _EnergyDataManager = null;
	public static SingleKeyDataManager EnergyDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Energy",
				_EnergyDataManager,
				typeof(EnergyDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _StringMapDataManager = null;
	public static SingleKeyDataManager StringMapDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/StringMap",
				_StringMapDataManager,
				typeof(StringMapDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _CharacterDataManager = null;
	public static SingleKeyDataManager CharacterDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Character",
				_CharacterDataManager,
				typeof(CharacterDataTableParser));
		}
	}

	private static SingleKeyDataManager _CharacterStatDataManager = null;
	public static SingleKeyDataManager CharacterStatDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/CharacterStat",
				_CharacterStatDataManager,
				typeof(CharacterStatDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _CharacterActionDataManager = null;
	public static SingleKeyDataManager CharacterActionDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/CharacterAction",
				_CharacterActionDataManager,
				typeof(CharacterActionDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _ItemDataManager = null;
	public static SingleKeyDataManager ItemDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Item",
				_ItemDataManager,
				typeof(ItemDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _MissionDataManager = null;
	public static SingleKeyDataManager MissionDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Mission",
				_MissionDataManager,
				typeof(MissionDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _MinionDataManager = null;
	public static SingleKeyDataManager MinionDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Minion",
				_MinionDataManager,
				typeof(MinionDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _Gatcha1DataManager = null;
	public static SingleKeyDataManager Gatcha1DataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Gacha1",
				_Gatcha1DataManager,
				typeof(Gatcha1DataTableParser));
		}
	}
	
	private static SingleKeyDataManager _Gatcha2DataManager = null;
	public static SingleKeyDataManager Gatcha2DataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Gacha2",
				_Gatcha2DataManager,
				typeof(Gatcha2DataTableParser));
		}
	}
	
	private static SingleKeyDataManager _CharacterStatUIDataManager = null;
	public static SingleKeyDataManager CharacterStatUIDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/CharacterStatUI",
				_CharacterStatUIDataManager,
				typeof(CharacterStatUIDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _KSectionDataManager = null;
	/// <summary>
	/// Reads the same Section resource as SectionDataManager, but through a different parser, and
	/// is looked up with a single string ID.
	/// </summary>
	public static SingleKeyDataManager KSectionDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Section",
				_KSectionDataManager,
				typeof(KSectionDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _KPatternDataManager = null;
	public static SingleKeyDataManager KPatternDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/Pattern",
				_KPatternDataManager,
				typeof(KPatternDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _CharacterAnimationMapDataManager = null;
	public static SingleKeyDataManager CharacterAnimationMapDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/CharacterAnimationMap",
				_CharacterAnimationMapDataManager,
				typeof(CharacterAnimationMapDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _FeverTimeDataManager = null;
	public static SingleKeyDataManager FeverTimeDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/FeverTime",
				_FeverTimeDataManager,
				typeof(FeverTimeDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _GatchaGradeDataManager = null;
	public static SingleKeyDataManager GatchaGradeDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/GachaGrade",
				_GatchaGradeDataManager,
				typeof(GatchaGradeDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _ShopInfoDataManager = null;
	public static SingleKeyDataManager ShopInfoDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/ShopInfo",
				_ShopInfoDataManager,
				typeof(ShopInfoDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _CharacterSoundMapDataManager = null;
	public static SingleKeyDataManager CharacterSoundMapDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/CharacterSoundMap",
				_CharacterSoundMapDataManager,
				typeof(CharacterSoundMapDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _CoinComboDataManager = null;
	public static SingleKeyDataManager CoinComboDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/CoinCombo",
				_CoinComboDataManager,
				typeof(CoinComboDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _DailyMissionDataManager = null;
	public static SingleKeyDataManager DailyMissionDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/DailyMission",
				_DailyMissionDataManager,
				typeof(DailyMissionDataTableParser));
		}
	}
	
	private static SingleKeyDataManager _TileObjectDataManager = null;
	public static SingleKeyDataManager TileObjectDataManager
	{
		get
		{
			return GetSingleKeyDataManager(
				"RawResources/Data/TilesList",
				_TileObjectDataManager,
				typeof(TileObjectDataTableParser));
		}
	}
	
	private static DoubleKeyDataManager _CharacterMissionDataManager = null;
	public static DoubleKeyDataManager CharacterMissionDataManager
	{
		get
		{
			return GetDoubleKeyDataManager(
				"RawResources/Data/CharacterMission",
				_CharacterMissionDataManager,
				typeof(CharacterMissionDataTableParser));
		}
	}
	
	private static DoubleKeyDataManager _SectionDataManager = null;
	public static DoubleKeyDataManager SectionDataManager
	{
		get
		{
			return GetDoubleKeyDataManager(
				"RawResources/Data/Section",
				_SectionDataManager,
				typeof(SectionDataTableParser));
		}
	}

    /// <summary>
    /// Each subclass implements this contract over its own dictionary of parsed rows.
    /// </summary>
    public abstract void AddData(AData data);
	public abstract IDictionaryEnumerator GetEnumerator();

    public abstract int GetDataCount();
	public abstract AData GetData(object key);
	public abstract bool ContainsKey(object key);

    /// <summary>
    /// Looks key up in dataManager and returns the row. On a miss it logs with Debug.Log and
    /// returns null, which the callers' casts pass through unchanged. The key must be boxed as the
    /// same type the table's GetKey returns, because a short 5 and an int 5 are different keys in
    /// an object dictionary.
    /// </summary>
    public static SingleKeyData GetSingleKeyData(object key, SingleKeyDataManager dataManager, Type dataType)
    {
        var result = (SingleKeyData)dataManager.GetData(key);
        if (null == result)
        {
            Debug.Log(dataType + " is not found. Key : " + key);
        }
        return result;
    }

    public static DoubleKeyData GetDoubleKeyData(object key1, object key2, DoubleKeyDataManager dataManager, Type dataType)
    {
        // Wraps both keys in a new DoubleKey, which DoubleKeyComparer matches part by part. A miss
        // is reported through LogManager.LogError and returns null.
        var result = (DoubleKeyData)dataManager.GetData(new DoubleKey(key1, key2));
        if (null == result)
        {
            LogManager.LogError(string.Empty + dataType + " is not found. Key : " + key1 + "," + key2);
        }
        return result;
    }

    public static CashData GetCashData(int Cash)
    {
        return (CashData)GetSingleKeyData(Cash, CashDataManager, typeof(CashData));
    }

    public static CoinData GetCoinData(int Coin)
    {
        return (CoinData)GetSingleKeyData(Coin, CoinDataManager, typeof(CoinData));
    }

    public static EnergyData GetEnergyData(int Energy)
    {
        return (EnergyData)GetSingleKeyData(Energy, EnergyDataManager, typeof(EnergyData));
    }

    public static StringMapData GetStringMapData(int ID)
    {
        return (StringMapData)GetSingleKeyData(ID, StringMapDataManager, typeof(StringMapData));
    }

    public static CharacterData GetCharacterData(CharacterType ID)
    {
        return (CharacterData)GetSingleKeyData(ID, CharacterDataManager, typeof(CharacterData));
    }

    public static CharacterStatData GetCharacterStatData(int level)
    {
        return (CharacterStatData)GetSingleKeyData(level, CharacterStatDataManager, typeof(CharacterStatData));
    }

    public static CharacterActionData GetCharacterActionData(CharacterType ID)
    {
        return (CharacterActionData)GetSingleKeyData(ID, CharacterActionDataManager, typeof(CharacterActionData));
    }

    public static ItemData GetItemData(ItemType ID)
    {
        return (ItemData)GetSingleKeyData(ID, ItemDataManager, typeof(ItemData));
    }

    public static MissionData GetMissionData(MissionType ID)
    {
        return (MissionData)GetSingleKeyData(ID, MissionDataManager, typeof(MissionData));
    }

    public static MinionData GetMinionData(int ID)
    {
        return (MinionData)GetSingleKeyData(ID, MinionDataManager, typeof(MinionData));
    }

    public static Gatcha1Data GetGatcha1Data(GatchaType ID)
    {
        return (Gatcha1Data)GetSingleKeyData(ID, Gatcha1DataManager, typeof(Gatcha1Data));
    }

    public static Gatcha2Data GetGatcha2Data(GatchaType ID)
    {
        return (Gatcha2Data)GetSingleKeyData(ID, Gatcha2DataManager, typeof(Gatcha2Data));
    }

    public static CharacterStatUIData GetCharacterStatUIData(CharacterStatType ID)
    {
        return (CharacterStatUIData)GetSingleKeyData(ID, CharacterStatUIDataManager, typeof(CharacterStatUIData));
    }

    public static KSectionData GetKSectionData(string ID)
    {
        return (KSectionData)GetSingleKeyData(ID, KSectionDataManager, typeof(KSectionData));
    }

    public static KPatternData GetKPatternData(string ID)
    {
        return (KPatternData)GetSingleKeyData(ID, KPatternDataManager, typeof(KPatternData));
    }

    public static CharacterAnimationMapData GetCharacterAnimationMapData(string animationType)
    {
        return (CharacterAnimationMapData)GetSingleKeyData(animationType, CharacterAnimationMapDataManager, typeof(CharacterAnimationMapData));
    }

	public static FeverTimeData GetFeverTimeData(int MapLevel)
	{
		return (FeverTimeData)GetSingleKeyData(MapLevel, FeverTimeDataManager, typeof(FeverTimeData));
	}

	public static GatchaGradeData GetGatchaGradeData(int gatchaIndex)
	{
		return (GatchaGradeData)GetSingleKeyData(gatchaIndex, GatchaGradeDataManager, typeof(GatchaGradeData));
	}

	public static ShopInfoData GetShopInfoData(CharacterType ID)
	{
		return (ShopInfoData)GetSingleKeyData(ID, ShopInfoDataManager, typeof(ShopInfoData));
	}

    public static CharacterSoundMapData GetCharacterSoundMapData(CharacterType ID)
    {
        return (CharacterSoundMapData)GetSingleKeyData(ID, CharacterSoundMapDataManager, typeof(CharacterSoundMapData));
    }

    public static CoinComboData GetCoinComboData(int combo)
    {
        return (CoinComboData)GetSingleKeyData(combo, CoinComboDataManager, typeof(CoinComboData));
    }

    public static DailyMissionData GetDailyMissionData(DailyMissionType ID)
    {
        return (DailyMissionData)GetSingleKeyData(ID, DailyMissionDataManager, typeof(DailyMissionData));
    }

    /// <summary>
    /// ID is a short, so this finds a row only if the TilesList rows are keyed by short values.
    /// </summary>
    public static TileObjectData GetTileObjectData(short ID)
    {
        return (TileObjectData)GetSingleKeyData(ID, TileObjectDataManager, typeof(TileObjectData));
    }

    public static CharacterMissionData GetCharacterMissionData(CharacterType ID1, MissionType ID2)
    {
        return (CharacterMissionData)GetDoubleKeyData(ID1, ID2, CharacterMissionDataManager, typeof(CharacterMissionData));
    }

    public static SectionData GetSectionData(CharacterType ID, int MapLevel)
    {
        // MapLevel is boxed as an int. For example, (ID, 3) finds the row stored with key parts ID
        // and the int 3, but not a row whose second part has another numeric type.
        return (SectionData)GetDoubleKeyData(ID, MapLevel, SectionDataManager, typeof(SectionData));
    }
	
	/// <summary>
	/// Scans every Character row and collects the IDs whose HeroType equals heroType, in the
	/// dictionary's enumeration order. Returns an empty array when none match.
	/// </summary>
	public static CharacterType[] GetCharacterTypes(HeroType heroType)
	{
		List<CharacterType> characterTypes = new List<CharacterType>();
		
		IDictionaryEnumerator enumerator = CharacterDataManager.GetEnumerator();
		while(enumerator.MoveNext())
		{
			// The dictionary's enumerator yields boxed KeyValuePair entries, which this cast
			// unboxes.
			KeyValuePair<object, SingleKeyData> keyValuePair = (KeyValuePair<object, SingleKeyData>)enumerator.Current;
			
			CharacterData characterData = (CharacterData)keyValuePair.Value;
			
			if(heroType == characterData.HeroType)
			{
				characterTypes.Add(characterData.ID);
			}
		}
		
		return characterTypes.ToArray();
	}
	
	/// <summary>
	/// Scans all tile rows for the first one whose BrushName equals brushName, using case-sensitive
	/// ordinal string equality. Returns null if none match. This overload searches by name; the
	/// short overload looks up by key.
	/// </summary>
	public static TileObjectData GetTileObjectData(string brushName)
	{
		IDictionaryEnumerator enumerator = TileObjectDataManager.GetEnumerator();
		while(enumerator.MoveNext())
		{
			KeyValuePair<object, SingleKeyData> keyValuePair = (KeyValuePair<object, SingleKeyData>)enumerator.Current;
			
			TileObjectData tileObjectData = (TileObjectData)keyValuePair.Value;
			
			if(tileObjectData.BrushName == brushName)
			{
				return tileObjectData;
			}
		}
		
		return null;
	}
}
