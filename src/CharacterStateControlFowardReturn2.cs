/*
 * Forward-return control stage 2, bound to control index 1.
 */
using UnityEngine;

public class CharacterStateControlFowardReturn2 : NewCharacterStateControlFowardReturn {
	public CharacterStateControlFowardReturn2() : base( CharacterStateType.FowardReturn2 , CharacterControlType.fowardReturn , 1 ) { }
}
