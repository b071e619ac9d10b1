/*
 * Loads every design table through DataManager and checks counts, lookups and links between
 * tables. It then feeds short hand-written texts to table parsers to pin down how a header, an
 * empty cell, a bad row and a duplicate key are handled. Each test starts from a reset Engine,
 * with Engine.Log captured into _log, so a test can require that nothing was logged or look for
 * one expected error. The Engine collection, together with the assembly-wide switch that turns off
 * parallel runs, keeps these tests from running alongside others that share the static Engine and
 * DataManager state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The design tables under Resources/RawResources/Data, read through the game's DataManager and parsers.
/// </summary>
[Collection("Engine")]
public class DataTableTests : IDisposable
{
	/// <summary>
	/// Gathers every line Engine.Log receives once the constructor has hooked it up. Tests either
	/// require it to be empty, showing loading logged no error, or search it for an expected parse
	/// error.
	/// </summary>
	readonly List<string> _log = new List<string>();

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test and each one sees
	/// a reset Engine and freshly read tables.
	/// </summary>
	public DataTableTests()
	{
		Engine.Reset();
		// Set before DataManager.Init, so any message Init writes is captured too.
		Engine.Log = delegate(string line) { _log.Add(line); };
		// Drops the tables an earlier Init cached, so every table is read again.
		foreach (FieldInfo field in typeof(DataManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			field.SetValue(null, null);
		DataManager.Init();
	}

	public void Dispose()
	{
		// Resets the Engine after each test as well, so no engine state set by one test reaches
		// the next.
		Engine.Reset();
	}

	[Fact]
	public void InitLoadsEveryTableWithoutAnError()
	{
		Assert.Empty(_log);
		// The 23 rows match the ids checked below: 20 to 39 is twenty ids, and 2 to 4 is three
		// more.
		Assert.Equal(23, DataManager.CharacterDataManager.GetDataCount());
		for (int i = 20; i < 40; i++)
			Assert.NotNull(DataManager.GetCharacterData((CharacterType)i));
		for (int i = 2; i <= 4; i++)
			Assert.Equal(HeroType.none, DataManager.GetCharacterData((CharacterType)i).HeroType);
		Assert.Equal(HeroType.smash, DataManager.GetCharacterData(CharacterType.Hulk).HeroType);
		Assert.False(DataManager.GetCharacterData(CharacterType.Punisher).Buyable);
		Assert.Equal(7, DataManager.DailyMissionDataManager.GetDataCount());
		// Checked again at the end so that the lookups above are also shown to have logged
		// nothing.
		Assert.Empty(_log);
	}

	[Fact]
	public void EveryPlayableHeroHasSectionsForEachMapLevelAndThreeMissions()
	{
		// The loop stops at 38, so CharacterType 39, which the Init test does read, gets no
		// section or mission check here.
		for (int i = 20; i < 39; i++)
		{
			CharacterType hero = (CharacterType)i;
			for (int level = 1; level <= Common.MapLevelMax; level++)
			{
				SectionData section = DataManager.GetSectionData(hero, level);
				// Pattern 0 is the HeroType's enum name, the level and an underscore. For Hulk,
				// whose HeroType is smash, level 1 gives "smash1_".
				Assert.Equal(DataManager.GetCharacterData(hero).HeroType + level.ToString() + "_", section.GetPatternName(0));
				// Index 1 must read as an empty string, not as null or as a second pattern.
				Assert.Equal(string.Empty, section.GetPatternName(1));
				// Fever time data depends only on the level, so the same lookups repeat for each
				// hero.
				Assert.NotNull(DataManager.GetFeverTimeData(level));
			}
			// Groups the mission rows whose first key is this hero; there must be exactly three.
			Assert.Equal(3, DataManager.CharacterMissionDataManager.GetDoubleKeyDataGroupByKey1(hero).GetDataCount());
			Assert.NotNull(DataManager.GetCharacterSoundMapData(hero));
			Assert.NotNull(DataManager.GetShopInfoData(hero));
		}
		Assert.Equal("shield1_", DataManager.GetSectionData(CharacterType.NickFury, 1).GetPatternName(0));
		// MissionParam is compared as a float, so the table cell must parse to exactly 300.
		Assert.Equal(300f, DataManager.GetCharacterMissionData(CharacterType.CaptainAmerica, AchievementManager.AchievementType.Distance).MissionParam);
	}

	[Fact]
	public void StateTablesLetARunTakeInputAndADeadCharacterNone()
	{
		CharacterStateDataManagerManager states = DataManager.CharacterStateDataManagerManager;
		Assert.Equal(StateInputProcessType.Accept, states.GetStateInputProcessType(CharacterType.Hulk, CharacterStateType.Run, StateInputType.Control));
		Assert.Equal(StateInputProcessType.Accept, states.GetStateInputProcessType(CharacterType.NickFury, CharacterStateType.Normal1, StateInputType.Attack));
		Assert.Equal(StateInputProcessType.Ignore, DataManager.GetCharacterStateData(CharacterType.Hulk, CharacterStateType.Death).GetStateInputProcessType(StateInputType.Control));
		Assert.Equal(StateInputProcessType.Ignore, states.GetStateInputProcessType(CharacterType.Agent, CharacterStateType.DeathGameOver, StateInputType.BeAttacked));
	}

	[Fact]
	public void StringMapIdsTheCodeAndTablesNameHaveLocalisedText()
	{
		// Fixed ids that the code and tables use. The loops below add the ids that character,
		// item, gatcha and stat-UI rows point to.
		List<int> ids = new List<int> { 0, 14, 5102, 5103, 5104, 5105, 5106, 5107, 5108, 5901, 5902, 5904, 5906, 5907, 5908, 5909, 5911,
			5912, 5914, 5915, 5921, 5925, 5926, 5932, 5940, 5941, 5942, 5946, 5949, 5950, 5952, 5953, 5954, 5955, 5957, 5958, 5960,
			5963, 5964, 5965, 5971, 6504, 6506, 7017, 9044, 9045, 9048, 9049, 9052, 9055, 9056, 9057, 9058, 9097, 9098 };
		// The step jumps from 4 straight to 20, so i runs 2, 3, 4 and then 20 to 39, covering the
		// 23 character rows.
		for (int i = 2; i < 40; i = i == 4 ? 20 : i + 1)
			ids.Add(DataManager.GetCharacterData((CharacterType)i).Name_StringMapID);
		// Item types and gatcha types 1 to 5 are read together, and each pass adds three ids.
		for (int i = 1; i <= 5; i++)
		{
			ItemData item = DataManager.GetItemData((ItemType)i);
			ids.Add(item.Name_StringMapID);
			ids.Add(item.Tooltip_StringMapID);
			ids.Add(DataManager.GetGatcha2Data((GatchaType)i).GatchaName_StringMapID);
		}
		foreach (CharacterStatType stat in Enum.GetValues(typeof(CharacterStatType)))
			ids.Add(DataManager.GetCharacterStatUIData(stat).Unit_StringMapID);
		foreach (int id in ids)
		{
			StringMapData data = DataManager.GetStringMapData(id);
			Assert.NotNull(data);
			// The text must differ from the id's own digits, so an entry whose text is just its
			// number fails.
			Assert.NotEqual(id.ToString(), data.Data);
		}
		Assert.Equal("OK", DataManager.GetStringMapData(5102).Data);
		// String 5964 is a format string with one placeholder; formatting it with 10 must give
		// exactly this English text.
		Assert.Equal("Spend 10 crystals?", string.Format(DataManager.GetStringMapData(5964).Data, 10));
		Assert.Equal("Hulk", DataManager.GetCharacterData(CharacterType.Hulk).GetName());
		Assert.Empty(_log);
	}

	[Fact]
	public void HeaderLineIsSkipped()
	{
		// Since the Minion table's own rows are empty, the first line "1|2" is taken as the
		// header. Only key 3 is stored, and key 1 is not found.
		SingleKeyDataManager table = Table("1|2\n3|4\n");
		Assert.Equal(1, table.GetDataCount());
		Assert.NotNull(table.GetData(3));
		Assert.Null(table.GetData(1));
	}

	[Fact]
	public void EmptyEnumCellReadsAsNone()
	{
		SingleKeyDataManager table = new SingleKeyDataManager("RawResources/Data/Character", new CharacterDataTableParser());
		// The only empty cell is the third. If the parser dropped the row, GetData would return
		// null and the next line would throw. So the empty cell must read as HeroType.none while
		// the row is kept.
		new CharacterDataTableParser().Read("header\nCoulson|1005||0|0|0|0|0|1|True|True|10\n", table);
		Assert.Equal(HeroType.none, ((CharacterData)table.GetData(CharacterType.Coulson)).HeroType);
	}

	[Fact]
	public void BadRowIsDroppedAndTheRestKept()
	{
		// The rows are a header, 10|1, ten|2, an empty line and 20|2. "ten" fails to parse, so
		// that row is logged and dropped, and the empty line adds nothing, leaving 2 rows.
		SingleKeyDataManager table = Table("Cash|Price\n10|1\nten|2\n\n20|2\n");
		Assert.Equal(2, table.GetDataCount());
		Assert.Equal(2, ((CashData)table.GetData(20)).Price);
		// Only the start of the logged line is fixed, so extra text after the row does not break
		// the test.
		Assert.Contains(_log, line => line.StartsWith("Error: Data parsing error. dataLine : ten|2"));
	}

	[Fact]
	public void DuplicateKeyThrows()
	{
		// A second row with key 10 is not logged and skipped like a bad row; it throws.
		// Assert.Throws wants exactly ArgumentException, so a subclass would fail the test.
		Assert.Throws<ArgumentException>(() => Table("Cash|Price\n10|1\n10|2\n"));
	}

	// The Minion table holds only its header, so the rows a test reads are the ones it passes.
	static SingleKeyDataManager Table(string text)
	{
		// Read fills the given manager with rows parsed from the text. The Minion path only ties
		// the manager to a table whose own rows are empty.
		SingleKeyDataManager table = new SingleKeyDataManager("RawResources/Data/Minion", new CashDataTableParser());
		new CashDataTableParser().Read(text, table);
		return table;
	}
}
