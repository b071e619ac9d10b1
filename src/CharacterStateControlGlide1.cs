/*
 * Glide control stage 1, bound to control index 0.
 */
using UnityEngine;

public class CharacterStateControlGlide1 : NewCharacterStateControlGlide {
	public CharacterStateControlGlide1() : base( CharacterStateType.Glide1 , CharacterControlType.glide , 0 ) { }
}
