/*
 * Maps each input a character state can receive to how that state handles it, keyed by the state
 * type. Inputs missing from the map are treated as accepted, so a state only needs entries for
 * inputs it treats differently.
 */
using System.Collections.Generic;

public class CharacterStateData : SingleKeyData
{
    CharacterStateType _ID;
    Dictionary<StateInputType, StateInputProcessType> _stateInputProcessDic;

    public CharacterStateData(CharacterStateType ID, Dictionary<StateInputType, StateInputProcessType> stateInputProcessDic)
    {
        _ID = ID;
        // The caller's dictionary is stored by reference, so later changes to it show up in
        // lookups here.
        _stateInputProcessDic = stateInputProcessDic;
    }

    public CharacterStateType ID { get { return _ID; } }

    public StateInputProcessType GetStateInputProcessType(StateInputType stateInputType)
    {
        // A missing entry falls back to Accept instead of throwing KeyNotFoundException.
        if(_stateInputProcessDic.ContainsKey(stateInputType) == false)
        {
            return StateInputProcessType.Accept;
        }

        return _stateInputProcessDic[stateInputType];
    }

    public override object GetKey()
    {
        return _ID;
    }
}
