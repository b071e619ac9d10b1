/*
 * Base class for one character behaviour state. The owner's state controller drives it through
 * Run, per-frame Update and UpdateAnimation, and then End or Cancel. Touch and game events arrive
 * through Input as a StateInputType with an optional parameter. Input routes each type to a
 * virtual OnInput hook whose default reaction is shared by all states: jump on tread, hit and
 * death handling, control-stage selection and hero swaps. Subclasses override the hooks and
 * lifecycle methods. State changes go back through Owner.StateController, and Death asks the
 * play-wide condition controller for the outcome before it picks the next states.
 */
using UnityEngine;

public class ANewCharacterState {
	
	private CharacterStateType _characterStateType ;
	/// <summary>
	/// Protected, so states are only created through subclasses, each passing its own fixed
	/// CharacterStateType.
	/// </summary>
	protected ANewCharacterState ( CharacterStateType characterStateType )
	{
		_characterStateType = characterStateType ;
	}
	
	/// <summary>
	/// Starts true, so a state that was built but never Run already reports itself ended; Run
	/// clears it, and End, Cancel or SetEnded set it again.
	/// </summary>
	private bool _isEnded = true ;
	public bool IsEnded
	{
		get
		{
			return _isEnded ;
		}
	}
	
	/// <summary>
	/// Lets a subclass mark itself finished from inside its own logic without going through End, so
	/// OnEnd is not called.
	/// </summary>
	protected void SetEnded()
	{
		_isEnded = true ;
	}
	
	public CharacterStateType CharacterStateType
	{
		get
		{
			return _characterStateType ;           
		}
	}
	
	/// <summary>
	/// Must be set before Update or Input run, since camera chasing and most input hooks
	/// dereference it.
	/// </summary>
	Character _owner ;
	public Character Owner
	{
		get
		{
			return _owner ;
		}
		set
		{
			_owner = value ;
		}
	}
	
	/// <summary>
	/// Both helpers forward to the owner's state controller; code placed after such a call in a
	/// hook still runs in this instance.
	/// </summary>
	protected void ReplaceState( CharacterStateType stateType )
	{
		Owner.StateController.ReplaceState( stateType ) ;
	}
	
	protected void AddState( CharacterStateType stateType )
	{
		Owner.StateController.AddState( stateType ) ;
	}
	
	/// <summary>
	/// The subclass hook runs first, and only then does camera attach mode pull the character
	/// horizontally, so the chase step measures from the position the hook left.
	/// </summary>
	public void Update()
	{
		OnUpdate() ;
		
		if ( Play.Instance.CharacterCameraLinker.CameraAttachMode == CharacterCameraLinker.AttachMode.Camera )
		{
			moveToMainCamera() ;
		}
	}
	
	public void LateUpdate()
	{
		
	}
	
	/// <summary>
	/// Moves the owner along x toward a target at the camera container position plus
	/// CharacterStartPos; when it is already on target in x, nothing is added.
	/// </summary>
	private void moveToMainCamera()
	{
		Vector3 distance = Play.Instance.MainCameraContainerTransform.position + Play.Instance.PlayDataController.CharacterStartPos - Owner.transform.position;
		if ( distance.x > 0 )
		{
			// Only x is clamped; the y and z parts of ChaseCameraSpeed times deltaTime pass
			// through unchanged. Example: speed.x 300 at deltaTime 0.02 gives 6, and with
			// distance.x 4 the step is cut to 4 so the character stops on the target instead of
			// overshooting.
			Vector3 move = Play.Instance.PlayDataController.ChaseCameraSpeed * Time.deltaTime ;
			if ( move.x > distance.x )
			{
				move.x = distance.x;
			}
			
			Owner.MoveController.AdditionalMove( move );
		}
		else if ( distance.x < 0 )
		{
			// Mirror case: the step is negated and clamped from below, so -6 against a distance.x
			// of -4 becomes -4.
			Vector3 move = (Play.Instance.PlayDataController.ChaseCameraSpeed * Time.deltaTime) * -1;
			
			if ( move.x < distance.x )
			{
				move.x = distance.x;
			}
			Owner.MoveController.AdditionalMove( move );
		}
	}
	
	protected virtual void OnUpdate()
	{
		
	}
	
	public void UpdateAnimation()
	{
		OnUpdateAnimation() ;
	}
	protected virtual void OnUpdateAnimation()
	{
		
	}
	
	/// <summary>
	/// Run, End and Cancel update the flag before calling the hook, so overrides already see the
	/// new IsEnded value.
	/// </summary>
	public void Run()
	{
		_isEnded = false ;
		OnRun() ;
	}
	public void End()
	{
		_isEnded = true ;
		OnEnd() ;
	}
	
	public void Cancel()
	{
		_isEnded = true ;
		OnCancel() ;
	}
	
	protected virtual void OnRun()
	{
		
	}
	
	protected virtual void OnEnd()
	{
		
	}
	
	protected virtual void OnCancel()
	{
		
	}
	
	/// <summary>
	/// Holds the last input type, which Death copies into play info; Input writes the field
	/// directly, so only outside assignments through the property emit the Debug.Log line.
	/// </summary>
	private StateInputType _tempCurrentInputType = StateInputType.none;
	public StateInputType CurrentInputType
	{
		get{	return _tempCurrentInputType;	}
		set{	
			_tempCurrentInputType = value;
			Debug.Log("CurrentInputType : " + CurrentInputType);
		}
	}
	
	/// <summary>
	/// Records the input type before dispatch so Death, reached from several hooks, can store which
	/// input caused it; input types not listed in the switch are ignored.
	/// </summary>
	public void Input( StateInputType inputType, object param )
	{
		_tempCurrentInputType = inputType;
		switch( inputType )
		{
		case StateInputType.Attack					: InputAttack( param ) ; break ;
		case StateInputType.AttackHold				: InputAttackHold( param ) ; break ;
		case StateInputType.AttackHoldEnd			: InputAttackHoldEnd( param ) ; break ;
		case StateInputType.Tread					: InputTread( param ) ; break ;
		case StateInputType.BeAttacked				: InputBeAttacked( param ) ; break ;
		case StateInputType.Control					: InputControl( param ) ; break ;
		case StateInputType.ControlHold				: InputControlHold( param ) ; break ;
		case StateInputType.ControlHoldEnd			: InputControlHoldEnd( param ) ; break ;
		case StateInputType.InGameItem				: InputInGameItem( param ) ; break ;
		case StateInputType.GatchaItem				: InputGatchaItem( param ) ; break ;
		case StateInputType.ShopItem				: InputShopItem( param ) ; break ;
		case StateInputType.HeroToken				: InputHeroToken( param ) ; break ;
		case StateInputType.SpecialAttack			: InputSpecialAttack( param ) ; break ;
		case StateInputType.TagIn					: InputTagIn( param ) ; break ;
		case StateInputType.TagOutTimeOut			: InputTagOutTimeOut( param ) ; break ;
		case StateInputType.GetLeftBehind			: InputGetLeftBehind( param ) ; break ;
		case StateInputType.SpiderwebJump			: InputSpiderwebJump( param ) ; break ;
		case StateInputType.FallDeath				: InputFallDeath( param ) ; break ;
		case StateInputType.Land					: InputLand( param ) ; break ;
		case StateInputType.LandStay				: InputLandStay( param ) ; break ;
		case StateInputType.Wall					: InputWall( param ) ; break ;
		case StateInputType.Fall					: InputFall( param ) ; break ;
		}
	}
	
	/// <summary>
	/// The three attack inputs are dropped while the owner is not armed, so no attack hook runs for
	/// them.
	/// </summary>
	private void InputAttack(object param){
		
		
		if(	Owner.InfoController.IsArmed == false ){
			return;
		}

		OnInputAttack( param ) ;
	}
	
	private void InputAttackHold(object param){
		if(	Owner.InfoController.IsArmed == false ){
			return;
		}

		OnInputAttackHold( param ) ;
	}
	
	private void InputAttackHoldEnd(object param){
		if(	Owner.InfoController.IsArmed == false ){
			return;
		}		

		OnInputAttackHoldEnd( param ) ;
	}
	
	private void InputTread( object param ){
		OnInputTread( param ) ;
	}
	
	private void InputBeAttacked( object param ){
		OnInputBeAttacked( param ) ;
	}
	
	private void InputControl( object param ){
		OnInputControl( param ) ;
	}
	
	private void InputControlHold( object param ){
		OnInputControlHold( param ) ;
	}
	
	private void InputControlHoldEnd( object param ){
		OnInputControlHoldEnd( param ) ;	
	}
	
	private void InputInGameItem( object param ){
		OnInputInGameItem( param ) ;	
	}
	
	private void InputGatchaItem( object param ){
		OnInputGatchaItem( param ) ;	
	}
	
	private void InputShopItem( object param ){
		OnInputShopItem( param ) ;	
	}
	
	private void InputHeroToken( object param ){
		OnInputHeroToken( param ) ;	
	}
	
	private void InputSpecialAttack( object param ){
		OnInputSpecialAttack( param ) ;	
	}
	
	private void InputTagIn( object param ){
		OnInputTagIn( param ) ;	
	}
	
	private void InputTagOutTimeOut( object param ){
		OnInputTagOutTimeOut( param ) ;	
	}
	
	private void InputGetLeftBehind( object param ){
		OnInputGetLeftBehind( param ) ;	
	}
	
	private void InputSpiderwebJump( object param ){
		OnInputSpiderwebJump( param ) ;	
	}
	
	private void InputFallDeath( object param ){
		OnInputFallDeath( param ) ;	
	}
	private void InputLand( object param ){
		OnInputLand( param ) ;	
	}
	
	private void InputLandStay( object param ){
		OnInputLandStay( param ) ;	
	}
	
	private void InputWall( object param ){
		OnInputWall( param ) ;	
	}
	
	private void InputFall( object param ){
		OnInputFall( param ) ;	
	}
	
	/// <summary>
	/// Both attack and attack-hold start a jump attack with a null argument by default; subclasses
	/// override these to react differently.
	/// </summary>
	protected virtual void OnInputAttack( object param ){
		Owner.AttackController.RunJumpAttack(null);
	}
	protected virtual void OnInputAttackHold( object param ){
		Owner.AttackController.RunJumpAttack(null);
	}
	protected virtual void OnInputAttackHoldEnd( object param ){
		
	}
	protected virtual void OnInputTread( object param ){
		float height = Owner.DataController.TreadJumpHeight;
		
		float duration = Owner.DataController.TreadJumpDuration;
		
		// With height h and duration d, the acceleration is -2h/d² and the starting force is 2h/d.
		// Example: h 100 and d 0.5 give -800 and 400; under constant acceleration the peak,
		// 400·0.5 − ½·800·0.25 = 100, is reached at t 0.5.
		float forceAccel = (-2f * height) / (float)(duration * duration);
		float force = (-1f * forceAccel * duration);
		
		Owner.MoveController.SetForce(forceAccel);
		
		Owner.MoveController.SetAddForce(force);
	}
	
	/// <summary>
	/// An invincible owner, or a play state that ignores attacks, makes the hit do nothing at all.
	/// </summary>
	protected virtual void OnInputBeAttacked( object param ){
		if( Owner.ConditionController.IsInvincible() )
			return ;
		
		if( Play.Instance.ConditionController.IsIgnoreAttack() )
			return;
		
		// The condition controller decides the outcome: none lets the hit through to death,
		// ObstacleSA switches to that state, and CaptainShield or any other condition absorbs the
		// hit.
		ConditionType type = Play.Instance.ConditionController.BeAttacked() ;
		switch( type )
		{
		case ConditionType.none:
			break ;
		case ConditionType.ObstacleSA:
			ReplaceState( CharacterStateType.ObstacleSA ) ;
			return ;
		case ConditionType.CaptainShield:
			return ;
		default:
			return ;
		}
		
		CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		if(null != characterSoundMapData)
		{
			Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("Roll"));
		}
		
		// Only nullness is checked: any non-null param counts as a minion hit, whatever its value.
		if( param == null ){
			Play.Instance.PlayInfo.IsBeAttackedByMinion = false;
		}
		else{
			Play.Instance.PlayInfo.IsBeAttackedByMinion = true;
		}
		
		Death() ;
	}
	protected virtual void OnInputControl( object param ){
		// On the ground the first stage, index 0, is used. In the air, ControlTypeInAir either
		// blocks the input (none), keeps index 0 (normal) or moves to index 1 (secondControl).
		int normalIndex = 0 ;
		
		if( Owner.MoveController.IsLanded() == false )
		{
			switch( Owner.DataController.ControlTypeInAir )
			{
			case ControlTypeInAir.none :
				// 再生しない
				return ;
			case ControlTypeInAir.normal :
				// 通常
				break ;
			case ControlTypeInAir.secondControl :
				// 2回目の入力時は、normalIndexを +1 する
				normalIndex ++ ;
				break ;
			}
		}
		
		// A none result, for example when the action controller has no unit at this index, leaves
		// the current state running.
		CharacterStateType type = ANewCharacterStateControl.GetCharacterStateType( Owner, normalIndex ) ;
		
		if( type != CharacterStateType.none )
			ReplaceState( type ) ;
	}
	/// <summary>
	/// Uses the same index selection as OnInputControl, but only a Hold1 to Hold3 result switches
	/// state; normal, smash, glide or other stages reached by a hold input are ignored.
	/// </summary>
	protected virtual void OnInputControlHold( object param ){
		
		int normalIndex = 0 ;
		if( Owner.MoveController.IsLanded() == false )
		{
			switch( Owner.DataController.ControlTypeInAir )
			{
			case ControlTypeInAir.none :
				// 再生しない
				return ;
			case ControlTypeInAir.normal :
				// 通常
				break ;
			case ControlTypeInAir.secondControl :
				// 2回目の入力時は、normalIndexを +1 する
				normalIndex ++ ;
				break ;
			}
		}
		
		CharacterStateType type = ANewCharacterStateControl.GetCharacterStateType( Owner, normalIndex ) ;
		switch( type )
		{
		case CharacterStateType.Hold1 :
		case CharacterStateType.Hold2 :
		case CharacterStateType.Hold3 :
			// 再生する
			break ;
		default :
			// 再生しない
			return ;
		}
		
		if( type != CharacterStateType.none )
			ReplaceState( type ) ;
	}
	protected virtual void OnInputControlHoldEnd( object param ){
	}
	protected virtual void OnInputInGameItem( object param ){
		
	}
	protected virtual void OnInputGatchaItem( object param ){
		
	}
	protected virtual void OnInputShopItem( object param ){
		
	}
	
	protected virtual void OnInputHeroToken( object param ){
		
		// The param is unboxed as an int naming the token's character, so a null param makes this
		// line throw.
		CharacterType type = (CharacterType)( (int)param ) ;
		
		CharacterType currentCharacterType = Owner.InfoController.CharacterType ;
		// A token for the character already in play only refills the time-limit gauge.
		if ( currentCharacterType == type )
		{
			Play.Instance.RechargeTimeLimitGauge() ;
			return ;
		}
		
		// Sounds are looked up with the outgoing character's type, because ChangeCharacter has not
		// run yet.
		CharacterSoundMapData characterSoundMapData = DataManager.GetCharacterSoundMapData(Owner.InfoController.CharacterType);
		if(null != characterSoundMapData)
		{
			Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("Tagin"));
			Owner.EffectController.PlayEffect(characterSoundMapData.GetSoundName("Swap"));
		}
		
		// The swap order is: record the hero as obtained, spend one trial from its play data, then
		// change character; after that this owner stops attacking and moves to TagOutTimeOut.
		Play.Instance.PlayInfo.AddObtainedHero( type ) ;
		PlayHeroData data = Play.Instance.PlayDataController.GetPlayHeroData( type ) ;
		data.TrialCount-- ;
		Play.Instance.ChangeCharacter( type ) ;
		
		Owner.AttackController.Stop() ;
		ReplaceState( CharacterStateType.TagOutTimeOut ) ;
	}
	
	/// <summary>
	/// Needs a hero character and a usable special-attack gauge. On success, the current attack
	/// stops and the gauge is consumed before the state switch.
	/// </summary>
	protected virtual void OnInputSpecialAttack( object param ){
		
		HeroType type = Owner.InfoController.HeroType ;
		if ( type == HeroType.none )
		{
			return ;
		}
		
		if ( Play.Instance.IsAbleToUseSpecialAttack() == false )
		{
			return ;
		}
		
		Owner.AttackController.Stop() ;
		Play.Instance.ConsumeSpecialAttackGauge() ;
		ReplaceState( CharacterStateType.SpecialAttack ) ;
	}
	
	protected virtual void OnInputTagIn( object param ){
		ReplaceState( CharacterStateType.TagIn ) ;
	}
	
	/// <summary>
	/// The state switches first; the shield character is then swapped in unless param is the
	/// boolean true. False, null or a non-bool param all lead to ChangeCharacterToShield, the last
	/// two through the caught cast exception.
	/// </summary>
	protected virtual void OnInputTagOutTimeOut( object param ){
		ReplaceState( CharacterStateType.TagOutTimeOut ) ;
		try{
			bool isChange = (bool)param;
			if(!isChange){
				Play.Instance.ChangeCharacterToShield() ;
			}
		}
		catch(System.Exception){
			Play.Instance.ChangeCharacterToShield() ;
		}
		finally{
		}
	}
	
	/// <summary>
	/// Being left behind, like a fall death, skips the invincibility and condition checks of
	/// OnInputBeAttacked and goes straight to Death.
	/// </summary>
	protected virtual void OnInputGetLeftBehind( object param ){
		Death();
	}
	
	protected virtual void OnInputSpiderwebJump( object param ){
		ReplaceState( CharacterStateType.WebJump ) ;
	}
	
	protected virtual void OnInputFallDeath( object param ){
		Death();
	}
	
	/// <summary>
	/// Land, LandStay, Wall and Fall do nothing by default; control states override Land and
	/// LandStay.
	/// </summary>
	protected virtual void OnInputLand( object param ){
	}
	protected virtual void OnInputLandStay( object param ){}
	protected virtual void OnInputWall( object param ){}
	protected virtual void OnInputFall( object param ){
	}
	
	/// <summary>
	/// Maps a state type to a new state object. Run, Death and Hold1 to Hold3 pick a per-character
	/// variant, and any type not listed, such as none, yields null.
	/// </summary>
	public static ANewCharacterState GetInstance( CharacterStateType characterStateType, CharacterType currentCharacterType )
	{
		ANewCharacterState state = null ;
		
		switch( characterStateType )
		{
		case CharacterStateType.Run				: state = GetInstanceRunStateForCharacter( currentCharacterType ) ; break ;
		case CharacterStateType.SpecialAttack	: state = new NewCharacterStateSpecialAttack() ; break ;
		case CharacterStateType.ObstacleSA		: state = new CharacterStateObstacleSA() ; break ;
		case CharacterStateType.Death			: state = GetInstanceDeathStateForCharacter( currentCharacterType ) ; break ;
		case CharacterStateType.TagIn			: state = new NewCharacterStateTagIn() ; break ;
		case CharacterStateType.TagOutTimeOut	: state = new CharacterStateTagOutTimeOut() ; break ;
		case CharacterStateType.ForceFly		: state = new CharacterStateForceFly() ; break ;
		case CharacterStateType.ForceFlyV		: state = new CharacterStateForceFlyV() ; break ;
		case CharacterStateType.FlyFall			: state = new CharacterStateFlyFall() ; break ;
		case CharacterStateType.FlyForceFall	: state = new CharacterStateFlyForceFall() ; break ;
		case CharacterStateType.WebJump			: state = new CharacterStateWebJump() ; break ;
		case CharacterStateType.Normal1			: state = new CharacterStateControlNormal1() ; break ;
		case CharacterStateType.Normal2			: state = new CharacterStateControlNormal2() ; break ;
		case CharacterStateType.Normal3			: state = new CharacterStateControlNormal3() ; break ;
		case CharacterStateType.Hold1			: state = GetInstanceHold1StateForCharacter( currentCharacterType ) ; break ;
		case CharacterStateType.Hold2			: state = GetInstanceHold2StateForCharacter( currentCharacterType ) ; break ;
		case CharacterStateType.Hold3			: state = GetInstanceHold3StateForCharacter( currentCharacterType ) ; break ;
		case CharacterStateType.Smash1			: state = new CharacterStateControlSmash1() ; break ;
		case CharacterStateType.Smash2			: state = new CharacterStateControlSmash2() ; break ;
		case CharacterStateType.Smash3			: state = new CharacterStateControlSmash3() ; break ;
		case CharacterStateType.Disabled		: state = new CharacterStateDisabled() ; break ;
		case CharacterStateType.DeathGameOver	: state = new NewCharacterStateDeathGameOver() ; break ;
		case CharacterStateType.Glide1			: state = new CharacterStateControlGlide1() ; break ;
		case CharacterStateType.Glide2			: state = new CharacterStateControlGlide2() ; break ;
		case CharacterStateType.Glide3			: state = new CharacterStateControlGlide3() ; break ;
		case CharacterStateType.Pendular1		: state = new CharacterStateControlPendular1() ; break ;
		case CharacterStateType.Pendular2		: state = new CharacterStateControlPendular2() ; break ;
		case CharacterStateType.Pendular3		: state = new CharacterStateControlPendular3() ; break ;
		case CharacterStateType.FowardReturn1	: state = new CharacterStateControlFowardReturn1() ; break ;
		case CharacterStateType.FowardReturn2	: state = new CharacterStateControlFowardReturn2() ; break ;
		case CharacterStateType.FowardReturn3	: state = new CharacterStateControlFowardReturn3() ; break ;
		}
		
		return state ;
	}
	
	/// <summary>
	/// Falcon and RedHulk get their own run states; every other character uses
	/// NewCharacterStateRun.
	/// </summary>
	private static ANewCharacterState GetInstanceRunStateForCharacter( CharacterType currentCharacterType )
	{
		if( currentCharacterType == CharacterType.Falcon )
			return new NewCharacterStateRunFalcon() ;
		
		if( currentCharacterType == CharacterType.RedHulk )
			return new NewCharacterStateRunRedHulk() ;

		return new NewCharacterStateRun() ;
	}
	
	/// <summary>
	/// Only Falcon has its own death and hold variants; the helpers below follow the same pattern.
	/// </summary>
	private static ANewCharacterState GetInstanceDeathStateForCharacter( CharacterType currentCharacterType )
	{
		if( currentCharacterType == CharacterType.Falcon )
			return new NewCharacterStateDeathFalcon() ;
		
		return new NewCharacterStateDeath() ;
	}
	
	private static ANewCharacterState GetInstanceHold1StateForCharacter( CharacterType currentCharacterType )
	{
		if( currentCharacterType == CharacterType.Falcon )
			return new CharacterStateControlHold1Falcon() ;

		return new CharacterStateControlHold1() ;
	}
	
	private static ANewCharacterState GetInstanceHold2StateForCharacter( CharacterType currentCharacterType )
	{
		if( currentCharacterType == CharacterType.Falcon )
			return new CharacterStateControlHold2Falcon() ;
		
		return new CharacterStateControlHold2() ;
	}
	
	private static ANewCharacterState GetInstanceHold3StateForCharacter( CharacterType currentCharacterType )
	{
		if( currentCharacterType == CharacterType.Falcon )
			return new CharacterStateControlHold3Falcon() ;

		return new CharacterStateControlHold3() ;
	}
	
	private void Death()
	{
		// Stores the input being handled, such as BeAttacked, GetLeftBehind or FallDeath, before
		// any state change.
		Play.Instance.PlayInfo.DeathStateInputType = CurrentInputType ;
		// Non-heroes, and heroes whose play condition marks a hero death, ask
		// ConditionController.Death for a rescue; other heroes ask HeroDeath.
		if ( Owner.InfoController.HeroType == HeroType.none || Play.Instance.ConditionController.IsHeroDeath() )
		{
			ConditionType type = Play.Instance.ConditionController.Death() ;
			
			switch( type )
			{
			// No rescue: game over, with Disabled added after the replacement.
			case ConditionType.none:
				Owner.StateController.ReplaceState( CharacterStateType.DeathGameOver );
				Owner.StateController.AddState( CharacterStateType.Disabled );
				return ;
			// HeroSpirit: this character dies, a random character takes over, and a HeroSpirit run
			// condition is added using that item's Parameter.
			case ConditionType.HeroSpirit:
				Owner.StateController.ReplaceState( CharacterStateType.Death );
				Owner.StateController.AddState( CharacterStateType.Disabled );
				Play.Instance.ChangeCharacterRandom() ;
				ItemData itemData = DataManager.GetItemData( ItemType.HeroSpirit ) ;
				Play.Instance.ConditionController.AddCondition( new CommonConditionHeroSpiritRun( itemData.Parameter ) ) ;
				return ;
			
			// Unhandled conditions are logged and fall through to the fallback at the end.
			default:
				LogManager.LogError("There is some codes still not implemented about " + type );
				break ;
			}
		}
		else
		{
			ConditionType type = Play.Instance.ConditionController.HeroDeath() ;
			
			switch( type )
			{
			// RunDeath: the hero dies with ForceFlyV added, and a RunDeath run condition is built
			// from this hero's gatcha value; any other result falls through.
			case ConditionType.RunDeath:
				ReplaceState( CharacterStateType.Death ) ;
				AddState( CharacterStateType.ForceFlyV ) ;
				
				PlayHeroData data = Play.Instance.PlayDataController.GetPlayHeroData( Owner.InfoController.CharacterType ) ;
				
				Play.Instance.ConditionController.AddCondition( new CommonConditionRunDeathRun( data.GetGatchaRunDeath() ) ) ;
				return ;
			default:
				break ;
			}
		}
		
		// Fallback when no condition took over: non-heroes end the game, and heroes die and are
		// replaced by the shield character.
		if ( Owner.InfoController.HeroType == HeroType.none )
		{
			ReplaceState( CharacterStateType.DeathGameOver ) ;
			AddState( CharacterStateType.Disabled ) ;
		}
		else
		{
			ReplaceState( CharacterStateType.Death ) ;
			AddState( CharacterStateType.Disabled ) ;
			Play.Instance.ChangeCharacterToShield() ;
		}
	}
}
