/*
 * Keeps one SingleKeyDataManager of per-state data for each CharacterType. It answers how a
 * character in a given state treats an input by chaining three lookups, and each lookup yields
 * null or a default when its level is missing.
 */
using System.Collections.Generic;

public class CharacterStateDataManagerManager
{
	private Dictionary<CharacterType, SingleKeyDataManager> _characterStateDataManagerDic = new Dictionary<CharacterType, SingleKeyDataManager>();

	public CharacterStateDataManagerManager()
	{
	}

	public void AddCharacterStateDataManager( CharacterType characterType, SingleKeyDataManager characterStateDataManager )
	{
		// Dictionary.Add throws ArgumentException if the same character type is registered twice.
		_characterStateDataManagerDic.Add( characterType, characterStateDataManager );
	}

	public SingleKeyDataManager GetCharacterStateDataManager( CharacterType characterType )
	{
		SingleKeyDataManager characterStateDataManager = null;

		// On a miss TryGetValue leaves the out value null, so an unregistered type returns null.
		_characterStateDataManagerDic.TryGetValue( characterType, out characterStateDataManager );

		return characterStateDataManager;
	}

	public CharacterStateData GetCharacterStateData( CharacterType characterType, CharacterStateType characterStateType )
	{
		SingleKeyDataManager characterStateDataManager = GetCharacterStateDataManager( characterType );
		if( characterStateDataManager == null )
			return null;

		CharacterStateData characterStateData1 = (CharacterStateData) characterStateDataManager.GetData( characterStateType );

		return characterStateData1;
	}

	public StateInputProcessType GetStateInputProcessType( CharacterType characterType, CharacterStateType characterStateType, StateInputType stateInputType )
	{
		CharacterStateData characterStateData = GetCharacterStateData( characterType, characterStateType );
		if( characterStateData == null )
			return StateInputProcessType.Accept;

		return characterStateData.GetStateInputProcessType( stateInputType );
	}
}
