/*
 * Forward-return control stage 1, bound to control index 0.
 */
using UnityEngine;

public class CharacterStateControlFowardReturn1 : NewCharacterStateControlFowardReturn {
	public CharacterStateControlFowardReturn1() : base( CharacterStateType.FowardReturn1 , CharacterControlType.fowardReturn , 0 ) { }
}
