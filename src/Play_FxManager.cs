/*
 * Drives the jump, land, run and shadow sprite effects for the player's hero. Awake maps each
 * listed CharacterType to one of four InGAmeLandFxManagerUnit groups. SetHeroType activates the
 * matching unit as currentHero. RunLandRayChack starts a coroutine that, every 0.1 s, casts a ray
 * down against "Land" and moves that unit onto the ground. The last ground hit, Rhit, is shared
 * with PlayJump and PlayLand, which anchor their effects to it. SetHeroType must run before the
 * other calls, and the coroutine must have recorded a hit before jump or land effects can be
 * anchored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameLandFxManager : MonoBehaviour {
	
	/// <summary>
	/// StartCoroutine(state.ToString()) starts a method by its name, so the StartLandRayCheck
	/// member must keep matching the coroutine's method name.
	/// </summary>
	enum InGameLand_State
	{
		Ready,
		StartLandRayCheck,
		Stop
	}
	
	InGameLand_State state;
	
	
	
	
	
	static InGameLandFxManager mInstance;
	public static InGameLandFxManager instance {

		get{
			if( mInstance == null )
			{
				if(mInstance == null)
				{
					mInstance = new GameObject("InGameLandFxManager").AddComponent<InGameLandFxManager>();
				}
			}
			return mInstance;
		}
	}
	
	void Awake(){
		if(mInstance == null){
			mInstance = this;
		}


		// Dictionary.Add throws on a key that is already present, so any existing entries are
		// cleared first.
		if(dicHeroFX_Land.Count > 0)
		{
			dicHeroFX_Land.Clear();

		}

		// Each hero with effects in the Play methods is registered with its group's unit. For any
		// other userType, GetCurHeroLandFX leaves currentHero null and the Play methods throw.
		dicHeroFX_Land.Add(CharacterType.NickFury, NickFury);
		dicHeroFX_Land.Add(CharacterType.none, NickFury);
		dicHeroFX_Land.Add(CharacterType.Agent, NickFury);
		dicHeroFX_Land.Add(CharacterType.CaptainAmerica, Captin);
		dicHeroFX_Land.Add(CharacterType.MariaHill, Captin);
		dicHeroFX_Land.Add(CharacterType.Coulson, Captin);
		dicHeroFX_Land.Add(CharacterType.Hulk, Hulk);
		dicHeroFX_Land.Add(CharacterType.SpiderMan, Hulk);
		dicHeroFX_Land.Add(CharacterType.BlackWidow, Hulk);
		dicHeroFX_Land.Add(CharacterType.HawkEye, Hulk);
		dicHeroFX_Land.Add(CharacterType.GhostRider, Hulk);
		dicHeroFX_Land.Add(CharacterType.IronMan, IronMan);
		dicHeroFX_Land.Add(CharacterType.Thor, IronMan);
		dicHeroFX_Land.Add(CharacterType.RocketRaccoon, IronMan);
		dicHeroFX_Land.Add(CharacterType.SheHulk, IronMan);
		dicHeroFX_Land.Add(CharacterType.RedHulk, IronMan);
		
	}
	

	// Use this for initialization
	void Start () 
	{
		state = InGameLand_State.StartLandRayCheck ;
	}

	/// <summary>
	/// Chooses both the dictionary entry in GetCurHeroLandFX and the switch branch in each Play
	/// method. It is set through SetHeroType.
	/// </summary>
	public CharacterType userType;

	public GameObject _Player;
	/// <summary>
	/// Null until GetCurHeroLandFX finds a unit for userType. It becomes null again when a lookup
	/// fails.
	/// </summary>
	private InGAmeLandFxManagerUnit currentHero;
	
	public InGAmeLandFxManagerUnit Captin;
	public InGAmeLandFxManagerUnit Hulk;
	public InGAmeLandFxManagerUnit IronMan;
	public InGAmeLandFxManagerUnit NickFury;
	
	/// <summary>
	/// Most recent ground hit from the coroutine. Before any hit, its transform is null.
	/// </summary>
	RaycastHit Rhit;
	public Dictionary<CharacterType, InGAmeLandFxManagerUnit> dicHeroFX_Land = new Dictionary<CharacterType, InGAmeLandFxManagerUnit>();

	Vector3 heroScaleOrigin = new Vector3(320f,320f,320f);

	public void RunLandRayChack()
	{

		state = InGameLand_State.StartLandRayCheck ;

		// Keeps the manager's own height but takes the player's x and z, so the ray starts above
		// the player.
		gameObject.transform.position = 	new Vector3(_Player.transform.position.x, gameObject.transform.position.y, _Player.transform.position.z);
		
		currentHero.Fx_Shadow.SetFrame(5);
		
		// Each call starts another loop alongside any already running, and every loop continues
		// while state is StartLandRayCheck.
		StartCoroutine(state.ToString());
	}

	private IEnumerator StartLandRayCheck()
	{
			do
			{
			int layerMask = 1<<LayerMask.NameToLayer("Land");
			Ray ray = 	new Ray(transform.position, -transform.up);
			if(Physics.Raycast(ray,out Rhit,float.PositiveInfinity, layerMask))
			{
				// On a hit, y becomes the hit object's transform y plus 10, not the hit point's y.
				// For example, land at y = -200 puts the unit at -190. z follows the player, and x
				// is kept.
				currentHero.gameObject.transform.position = 	new Vector3(currentHero.gameObject.transform.position.x, Rhit.transform.position.y + 10f, _Player.transform.position.z);	
			}else{
				// On a miss, the unit drops 1000 units per tick. Three misses in a row lower it by
				// 3000.
				currentHero.gameObject.transform.position = 	new Vector3(currentHero.gameObject.transform.position.x, currentHero.gameObject.transform.position.y - 1000f, currentHero.gameObject.transform.position.z);
			}


				

			// The loop condition is checked after each 0.1 s wait, so a state change ends the loop
			// within one tick.
			yield return new WaitForSeconds(0.1f);
		} while(state == InGameLand_State.StartLandRayCheck);
	}


	public void SetHeroType(CharacterType _Type){
		
		userType = _Type;
		
		GetCurHeroLandFX();
	}
	
	public void GetCurHeroLandFX(){
		
		if(currentHero != null)
		{
			currentHero.gameObject.SetActive(false);
		}
		// The previous unit is already hidden. If the lookup fails, TryGetValue sets currentHero
		// to null, so every Play method then throws.
		if(dicHeroFX_Land.TryGetValue(userType, out currentHero))
		{
			currentHero.gameObject.SetActive(true);
		}else
		{
			Debug.Log("Land Fx Error");
		}
	}
		
	public void InitFx_LandManager(){
		
		currentHero.InitFx_LandManager(userType);
	}
	
	/// <summary>
	/// Each registered group runs the same steps. The IsPlaying check stops a jump effect from
	/// restarting mid-clip. Types listed at the end of the switch get no effect.
	/// </summary>
	public void PlayJump(){
		switch(userType){
		case CharacterType.none:
		case CharacterType.Agent:
		case CharacterType.NickFury:
			if(currentHero.Fx_Jump.IsPlaying("JumpEffect") == false)
			{
				// Stops the shadow and holds it on frame 5. PlayShadow restarts it.
				currentHero.Fx_Shadow.Stop();
				currentHero.Fx_Shadow.SetFrame(5);
				
				// Hides the run effect for the jump. PlayRun shows it again.
				currentHero.Fx_Run.gameObject.SetActive(false);
				currentHero.Fx_Jump.gameObject.SetActive(true);
				currentHero.Fx_Jump.Play("JumpEffect");
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().enabled = true;
				// Hands LinkPosition the last ground hit's transform and an offset of (10,0,0).
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
				
				// Hides the jump object once its clip completes, through EndDelegate_JumpFx.
				currentHero.Fx_Jump.animationCompleteDelegate = EndDelegate_JumpFx;
			}

			break;
		case CharacterType.MariaHill:
		case CharacterType.Coulson:
		case CharacterType.CaptainAmerica:
			if(currentHero.Fx_Jump.IsPlaying("JumpEffect") == false)
			{
				currentHero.Fx_Shadow.Stop();
				currentHero.Fx_Shadow.SetFrame(5);
				
				currentHero.Fx_Run.gameObject.SetActive(false);
				currentHero.Fx_Jump.gameObject.SetActive(true);
				currentHero.Fx_Jump.Play("JumpEffect");
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().enabled = true;
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
				
				currentHero.Fx_Jump.animationCompleteDelegate = EndDelegate_JumpFx;
			}
			break;
		case CharacterType.SpiderMan:
		case CharacterType.BlackWidow:
		case CharacterType.HawkEye:
		case CharacterType.GhostRider:
		case CharacterType.Hulk:
			if(currentHero.Fx_Jump.IsPlaying("JumpEffect") == false)
			{
				currentHero.Fx_Shadow.Stop();
				currentHero.Fx_Shadow.SetFrame(5);
				
				currentHero.Fx_Run.gameObject.SetActive(false);
				currentHero.Fx_Jump.gameObject.SetActive(true);
				currentHero.Fx_Jump.Play("JumpEffect");
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().enabled = true;
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
				
				
				currentHero.Fx_Jump.animationCompleteDelegate = EndDelegate_JumpFx;
			}
			break;	
		case CharacterType.Thor:
		case CharacterType.RocketRaccoon:
		case CharacterType.SheHulk:
		case CharacterType.RedHulk:
		case CharacterType.IronMan:
			if(currentHero.Fx_Jump.IsPlaying("JumpEffect") == false)
			{
				currentHero.Fx_Shadow.Stop();
				currentHero.Fx_Shadow.SetFrame(5);
				
				currentHero.Fx_Run.gameObject.SetActive(false);
				currentHero.Fx_Jump.gameObject.SetActive(true);
				currentHero.Fx_Jump.Play("JumpEffect");
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().enabled = true;
				currentHero.Fx_Jump.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
				
				currentHero.Fx_Jump.animationCompleteDelegate = EndDelegate_JumpFx;
			}
			
			break;	
		case CharacterType.IronPatriot:
		case CharacterType.Nova:
		case CharacterType.AntMan:
		case CharacterType.MsMarvel:
		case CharacterType.Wasp:
		case CharacterType.DrStrange:
		case CharacterType.max:
			break;
	}
	}
	private void EndDelegate_JumpFx(tk2dAnimatedSprite sprite, int clipId)
	{
		currentHero.Fx_Jump.gameObject.SetActive(false);

	}
	/// <summary>
	/// Unlike PlayJump, this has no IsPlaying check, so each call restarts the land clip from the
	/// start.
	/// </summary>
	public void PlayLand(){
		
		switch(userType){
		case CharacterType.none:
		case CharacterType.Agent:
		case CharacterType.NickFury:
			currentHero.Fx_Land.gameObject.SetActive(true);
			currentHero.Fx_Land.Play("LandEffect");
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().enabled = true;
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
			
			
			currentHero.Fx_Land.animationCompleteDelegate = EndDelegate_LandFx;

			break;
		case CharacterType.MariaHill:
		case CharacterType.Coulson:
		case CharacterType.CaptainAmerica:
			currentHero.Fx_Land.gameObject.SetActive(true);
			currentHero.Fx_Land.Play("LandEffect");
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().enabled = true;
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
			

			currentHero.Fx_Land.animationCompleteDelegate = EndDelegate_LandFx;
			break;
		case CharacterType.SpiderMan:
		case CharacterType.BlackWidow:
		case CharacterType.HawkEye:
		case CharacterType.GhostRider:
		case CharacterType.Hulk:
			currentHero.Fx_Land.gameObject.SetActive(true);
			currentHero.Fx_Land.Play("LandEffect");
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().enabled = true;
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
			
			currentHero.Fx_Land.animationCompleteDelegate = EndDelegate_LandFx;
			break;	
		case CharacterType.Thor:		
		case CharacterType.RocketRaccoon:
		case CharacterType.SheHulk:
		case CharacterType.RedHulk:
		case CharacterType.IronMan:
			currentHero.Fx_Land.gameObject.SetActive(true);
			currentHero.Fx_Land.Play("LandEffect");
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().enabled = true;
			currentHero.Fx_Land.gameObject.GetComponent<LinkPosition>().Init(Rhit.transform, new Vector3(10,0,0));
			
			currentHero.Fx_Land.animationCompleteDelegate = EndDelegate_LandFx;
			break;	
		case CharacterType.IronPatriot:
		case CharacterType.Nova:
		case CharacterType.AntMan:
		case CharacterType.MsMarvel:
		case CharacterType.Wasp:
		case CharacterType.DrStrange:
		case CharacterType.max:
			break;	
		}
	}

	private void EndDelegate_LandFx(tk2dAnimatedSprite sprite, int clipId)
	{
		currentHero.Fx_Land.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The completion delegate is cleared, so nothing hides the run effect when a clip ends. The
	/// IronMan group plays "Effect_landEffect" instead of "RunEffect".
	/// </summary>
	public void PlayRun(){
		
		switch(userType){
		case CharacterType.none:
		case CharacterType.Agent:
		case CharacterType.NickFury:
			currentHero.Fx_Run.gameObject.SetActive(true);
			currentHero.Fx_Run.Play("RunEffect");
			currentHero.Fx_Run.animationCompleteDelegate = null;
			break;
		case CharacterType.MariaHill:
		case CharacterType.Coulson:
		case CharacterType.CaptainAmerica:
			currentHero.Fx_Run.gameObject.SetActive(true);
			currentHero.Fx_Run.Play("RunEffect");
			currentHero.Fx_Run.animationCompleteDelegate = null;
			break;
		case CharacterType.SpiderMan:
		case CharacterType.BlackWidow:
		case CharacterType.HawkEye:
		case CharacterType.GhostRider:
		case CharacterType.Hulk:
			currentHero.Fx_Run.gameObject.SetActive(true);
			currentHero.Fx_Run.Play("RunEffect");
			currentHero.Fx_Run.animationCompleteDelegate = null;

			break;	
		case CharacterType.Thor:			
		case CharacterType.RocketRaccoon:
		case CharacterType.SheHulk:
		case CharacterType.RedHulk:
		case CharacterType.IronMan:
			currentHero.Fx_Run.gameObject.SetActive(true);
			currentHero.Fx_Run.Play("Effect_landEffect");
			currentHero.Fx_Run.animationCompleteDelegate = null;

			break;	
		case CharacterType.IronPatriot:
		case CharacterType.Nova:
		case CharacterType.AntMan:
		case CharacterType.MsMarvel:
		case CharacterType.Wasp:
		case CharacterType.DrStrange:
		case CharacterType.max:
			break;	
		}
	}
	
	
	/// <summary>
	/// Restarts the shadow clip that PlayJump stopped on frame 5, for every registered group.
	/// </summary>
	public void PlayShadow(){
		
		switch(userType){
		case CharacterType.none:
		case CharacterType.Agent:
		case CharacterType.NickFury:

			currentHero.Fx_Shadow.Play("ShadowEffect");
			currentHero.Fx_Shadow.animationCompleteDelegate = null;
			
			break;
		case CharacterType.MariaHill:
		case CharacterType.Coulson:
		case CharacterType.CaptainAmerica:

			currentHero.Fx_Shadow.Play("ShadowEffect");
			currentHero.Fx_Shadow.animationCompleteDelegate = null;
			
			break;
		case CharacterType.SpiderMan:
		case CharacterType.BlackWidow:
		case CharacterType.HawkEye:
		case CharacterType.GhostRider:
		case CharacterType.Hulk:

			currentHero.Fx_Shadow.Play("ShadowEffect");
			currentHero.Fx_Shadow.animationCompleteDelegate = null;
			break;	
		case CharacterType.Thor:			
		case CharacterType.RocketRaccoon:
		case CharacterType.SheHulk:
		case CharacterType.RedHulk:
		case CharacterType.IronMan:


			currentHero.Fx_Shadow.Play("ShadowEffect");
			currentHero.Fx_Shadow.animationCompleteDelegate = null;

			break;	
		case CharacterType.IronPatriot:
		case CharacterType.Nova:
		case CharacterType.AntMan:
		case CharacterType.MsMarvel:
		case CharacterType.Wasp:
		case CharacterType.DrStrange:
		case CharacterType.max:
			break;	
		}
	}
}
/// <summary>
/// Holds the effect sprites of one hero group. The manager toggles this object's active state and
/// reads Fx_Jump, Fx_Land, Fx_Run and Fx_Shadow, each of which needs a LinkPosition component where
/// the manager calls for one.
/// </summary>
public class InGAmeLandFxManagerUnit:MonoBehaviour {
	public tk2dAnimatedSprite Fx_Dust;
	public tk2dAnimatedSprite Fx_Jump;
	public tk2dAnimatedSprite Fx_Land;
	public tk2dAnimatedSprite Fx_Run;
	
	public tk2dAnimatedSprite Fx_Shadow;
	
	public CharacterType userType;
	
	Vector3 heroScaleOrigin = new Vector3(320f,320f,320f);
	void Start(){
	}
	
	void Update(){
		
	}
	
	public void InitFx_LandManager(CharacterType _userType){
	}
}
