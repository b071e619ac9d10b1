/*
 * Fills the hero mission panel for one character. SetMissions builds the title from a localized
 * pattern and walks that character's mission rows from the data tables in order. For each row it
 * formats the mission text with the target value and the user's progress, and writes it to the
 * mission unit at the same index. A mission counts as achieved once progress reaches its target,
 * and the collected flags go to SetChecks to toggle the checkmarks. Index i is shared by the
 * mission rows, the progress array and the unit array, so all three must line up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyUIReadyLobbyHeroMissionInfo : MyUIHeroStoreHeroDetailInfo
{
	[SerializeField]
	private UILabel		_heroNameLabel;
	
	[SerializeField]
	private MyUIReadyLobbyHeroMissionUnit[]	_uiHeroMissionUnits;
	
	[SerializeField]
	private Transform	_heroGroup;
	
	[SerializeField]
	private UISprite _commingSoonSprite;
	
	private UISprite _selectedHeroSprite;
	
	
	
	
	/// <summary>
	/// Hides every sprite directly under the hero group when the panel wakes.
	/// </summary>
	private void Awake()
	{
		foreach (Transform heroTransform in _heroGroup)
		{
			UISprite heroSprite = heroTransform.GetComponent<UISprite>();
			if (null != heroSprite)
			{
				heroSprite.enabled = false;
			}
		}
	}

	/// <summary>
	/// Reads one flag per mission unit, so the array passed must hold at least as many entries as
	/// there are units.
	/// </summary>
	public void SetChecks(params bool[] checks)
	{   	
        bool isAllCleared = true;
        for (int i= 0 ; i < _uiHeroMissionUnits.Length; i++)
        {
            _uiHeroMissionUnits[i].SetCheck(checks[i]);
            if (false == checks[i])
                isAllCleared = false;
        }
	}

	public void SetMissions(CharacterType characterType)
	{
		string pattern = Localization.Localize("PATTERN_HERO_MISSION_NAME");
        CharacterData characterData = DataManager.GetCharacterData(characterType);
        _heroNameLabel.text = string.Format(pattern, characterData.GetName());
		
        DoubleKeyDataGroup doubleKeyDataGroup = DataManager.CharacterMissionDataManager.GetDoubleKeyDataGroupByKey1(characterType);
		int[] characterMissionData = MyApplication.Instance.UserInfoManager.GetCharacterMissionData(characterType);
		
		bool[] missionChecks = new bool[3];
		System.Collections.IEnumerator enumerator = doubleKeyDataGroup.GetEnumerator();
		int i = 0;
		while (enumerator.MoveNext())
		{
			KeyValuePair<object, DoubleKeyData> kvp = (KeyValuePair<object, DoubleKeyData>)enumerator.Current;
			CharacterMissionData data = (CharacterMissionData)kvp.Value;
			
			MissionData missionData = DataManager.GetMissionData(data.ID2);
			string temp = missionData.GetContents();
			// The mission contents string is a format with the target as {0} and the user's
			// progress as {1}.
			string mission = string.Format(temp, data.MissionParam, characterMissionData[i]);
			
			_uiHeroMissionUnits[i].SetMission(mission);
			
			
			// Achieved when progress reaches the target: target 10 with progress 10 is checked,
			// with progress 9 it is not.
			if (data.MissionParam <= characterMissionData[i])
			{
				missionChecks[i] = true;
			}
			else
			{
				missionChecks[i] = false;	
			}
			
			i++;
				
		}
		SetChecks(missionChecks);
	}
}
