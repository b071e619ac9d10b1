/*
 * Forward-return control stage 3, bound to control index 2.
 */
using UnityEngine;

public class CharacterStateControlFowardReturn3 : NewCharacterStateControlFowardReturn {
	public CharacterStateControlFowardReturn3() : base( CharacterStateType.FowardReturn3 , CharacterControlType.fowardReturn , 2 ) { }
}
