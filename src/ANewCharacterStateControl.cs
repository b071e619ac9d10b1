/*
 * Base for the staged control actions (normal, smash, hold, glide, pendular, forward-return), each
 * bound to a control index from 0 to 2. GetCharacterStateType turns the owner's action unit at an
 * index into the matching stage state, and both OnInputControl in the base class and NextControl
 * here use it to choose the next state. A per-run jump flag, set whenever the owner is off the
 * ground during Update, decides whether a later land input returns the character to Run.
 */
using UnityEngine;

public class ANewCharacterStateControl : ANewCharacterState {
	
	/// <summary>
	/// Exposed through CharacterControlType only; GetCharacterStateType reads the control type from
	/// the action unit instead.
	/// </summary>
	CharacterControlType _characterControlType ;
	int _controlIndex ;
	/// <summary>
	/// True once the owner has been airborne at any update since this state's Run; OnRun clears it.
	/// </summary>
	bool _isJumped ;
	public ANewCharacterStateControl( CharacterStateType characterStateType , CharacterControlType characterControlType, int controlIndex )
	 : base( characterStateType )
	{
		_characterControlType = characterControlType ;
		_controlIndex = controlIndex ;
	}
	
	/// <summary>
	/// The type of the character control.
	/// </summary>
	/// <value>The type of the character control.</value>
	public CharacterControlType CharacterControlType
	{
		get
		{
			return _characterControlType ;
		}
	}
	
	/// <summary>
	/// Gets the control index.
	/// </summary>
	/// <value>The control index.</value>
	public int ControlIndex
	{
		get
		{
			return _controlIndex ;
		}
	}
	
	protected override void OnUpdate ()
	{
		base.OnUpdate ();
		
		if( Owner.MoveController.IsLanded() == false )
		{
			_isJumped = true ;
		}
	}
	
	protected override void OnRun ()
	{
		base.OnRun ();
		
		_isJumped = false ;
	}
	
	/// <summary>
	/// A land input only ends the action if it was airborne since Run, so an action started on the
	/// ground is not cut short by land inputs while it stays grounded.
	/// </summary>
	protected override void OnInputLand (object param)
	{
		base.OnInputLand (param);
		
		if( _isJumped == false )
		{
			return ;
		}
		ReplaceState( CharacterStateType.Run ) ;
	}
	
	/// <summary>
	/// LandStay follows the same rule as Land.
	/// </summary>
	protected override void OnInputLandStay (object param)
	{
		base.OnInputLand (param);
		
		if( _isJumped == false )
		{
			return ;
		}
		ReplaceState( CharacterStateType.Run ) ;
	}
	
	/// <summary>
	/// Nexts the control.
	/// </summary>
	protected void NextControl()
	{
		// Moves to the following stage, for example from index 0 to the index-1 state; past index
		// 2, or when the owner has no unit there, the lookup gives none and the current state
		// stays.
		int nextControlIndex = _controlIndex + 1 ;
		
		CharacterStateType type = GetCharacterStateType( Owner, nextControlIndex ) ;
		
		if( type != CharacterStateType.none )
			ReplaceState( type ) ;
	}
	
	/// <summary>
	/// Gets the type of the character state.
	/// </summary>
	/// <returns>The character state type.</returns>
	/// <param name="character">Character.</param>
	/// <param name="controlIndex">Control index.</param>
	public static CharacterStateType GetCharacterStateType( Character character, int controlIndex )
	{
		CharacterStateType stateType = CharacterStateType.none ;
		
		// Null means the owner has no action unit for this index, which gives none.
		ACharacterActionUnitController unitController = character.CharacterActionController.GetCharacterActionUnitController( controlIndex ) ;

		if( null == unitController )
		{
			return stateType ;
		}
		
		// The as-cast follows the unit's reported type; unit types outside these three yield none.
		switch( unitController.GetCharacterActionUnitType() )
		{
		case CharacterActionUnitType.normal		: CharacterActionUnitControllerNormal	unitNormalController	= unitController as CharacterActionUnitControllerNormal ;	stateType = GetCharacterStateType( controlIndex, unitNormalController ) ; break ;
		case CharacterActionUnitType.pendular	: CharacterActionUnitControllerPendular	unitPendularController	= unitController as CharacterActionUnitControllerPendular ;	stateType = GetCharacterStateType( controlIndex, unitPendularController ) ; break ;
		case CharacterActionUnitType.fowardReturn: CharacterActionUnitControllerFowardReturn unitFowardReturnController = unitController as CharacterActionUnitControllerFowardReturn ; stateType = GetCharacterStateType( controlIndex, unitFowardReturnController ) ; break ;
		}
		
		return stateType ;
	}
	
	/// <summary>
	/// Index 0, 1 and 2 map to stages 1, 2 and 3 of the unit's control type, so a hold unit at
	/// index 1 gives Hold2. Any other index, or a control type not listed, gives none.
	/// </summary>
	private static CharacterStateType GetCharacterStateType( int controlIndex, CharacterActionUnitControllerNormal unitController )
	{
		switch( unitController.CharacterControlType )
		{
		case CharacterControlType.normal	:	switch( controlIndex )	{	case 0 : return CharacterStateType.Normal1	;	case 1 : return CharacterStateType.Normal2	;	case 2 : return CharacterStateType.Normal3	; }	break ;
		case CharacterControlType.smash		:	switch( controlIndex )	{	case 0 : return CharacterStateType.Smash1	;	case 1 : return CharacterStateType.Smash2	;	case 2 : return CharacterStateType.Smash3	; }	break ;
		case CharacterControlType.hold		:	switch( controlIndex )	{	case 0 : return CharacterStateType.Hold1	;	case 1 : return CharacterStateType.Hold2	;	case 2 : return CharacterStateType.Hold3	; }	break ;
		case CharacterControlType.glide		:	switch( controlIndex )	{	case 0 : return CharacterStateType.Glide1	;	case 1 : return CharacterStateType.Glide2	;	case 2 : return CharacterStateType.Glide3	; }	break ;
		}
		return CharacterStateType.none ;
	}
	
	/// <summary>
	/// Pendular and forward-return units map only to their own stages; any other control type on
	/// such a unit gives none.
	/// </summary>
	private static CharacterStateType GetCharacterStateType( int controlIndex, CharacterActionUnitControllerPendular unitController )
	{
		switch( unitController.CharacterControlType )
		{
		case CharacterControlType.pendular	:	switch( controlIndex )	{	case 0 : return CharacterStateType.Pendular1	;	case 1 : return CharacterStateType.Pendular2	;	case 2 : return CharacterStateType.Pendular3	; }	break ;
		}
		return CharacterStateType.none ;
	}
	
	private static CharacterStateType GetCharacterStateType( int controlIndex, CharacterActionUnitControllerFowardReturn unitController )
	{
		switch( unitController.CharacterControlType )
		{
		case CharacterControlType.fowardReturn	:	switch( controlIndex )	{	case 0 : return CharacterStateType.FowardReturn1	;	case 1 : return CharacterStateType.FowardReturn2	;	case 2 : return CharacterStateType.FowardReturn3	; }	break ;
		}
		return CharacterStateType.none ;
	}
	
	/// <summary>
	/// Index 0 gives jumpup1, up to jumpup3 for index 2; any other index returns null. The jumpdown
	/// names below follow the same mapping.
	/// </summary>
	protected string GetJumpupAnimationType()
	{
		string result = null ;
		switch( ControlIndex )
		{
		case 0 : result = "jumpup1" ; break ;
		case 1 : result = "jumpup2" ; break ;
		case 2 : result = "jumpup3" ; break ;
		}
		return result ;
	}
	
	protected string GetJumpdownAnimationType()
	{
		string result = null ;
		switch( ControlIndex )
		{
		case 0 : result = "jumpdown1" ; break ;
		case 1 : result = "jumpdown2" ; break ;
		case 2 : result = "jumpdown3" ; break ;
		}
		return result ;
	}
}
