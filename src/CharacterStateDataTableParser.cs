/*
 * Builds a CharacterStateData from one row. Column 0 names the CharacterStateType, and each of the
 * next eighteen columns gives the StateInputProcessType for one StateInputType, gathered into a
 * dictionary keyed by input type. A row therefore needs at least nineteen tokens.
 */
using System.Collections.Generic;

public class CharacterStateDataTableParser : ADataTableParser
{
	public CharacterStateDataTableParser() : base()
	{
	}

	protected override AData ReadData(string[] tokens)
	{
		int index;
		index = 0;
		CharacterStateType characterStateType = (CharacterStateType)Common.Parse(typeof(CharacterStateType), tokens[index++]);

		// The order of the Add calls is the column layout: Attack reads token 1, Tread reads token
		// 2, and so on down to AttackHoldEnd at token 18. AttackHold and AttackHoldEnd sit in the
		// last two columns rather than beside Attack, and inserting a line shifts every later
		// column.
		Dictionary<StateInputType, StateInputProcessType> data = new Dictionary<StateInputType, StateInputProcessType>();
		data.Add(StateInputType.Attack, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.Tread, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.BeAttacked, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.Control, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.ControlHold, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.ControlHoldEnd, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.InGameItem, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.GatchaItem, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.ShopItem, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.HeroToken, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.SpecialAttack, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.TagIn, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.TagOutTimeOut, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.TagOutBeAttacked, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.GetLeftBehind, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.SpiderwebJump, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.AttackHold, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));
		data.Add(StateInputType.AttackHoldEnd, (StateInputProcessType)Common.Parse(typeof(StateInputProcessType), tokens[index++]));

		// Any StateInputType not added above has no entry in this dictionary, and adding one twice
		// would make Dictionary.Add throw ArgumentException.
		CharacterStateData stateData = new CharacterStateData(characterStateType, data);
		return stateData;
	}
}
