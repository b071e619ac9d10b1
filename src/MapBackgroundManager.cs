/*
 * Builds the set of map backgrounds and switches among them as the camera moves through patterns.
 * BuildBackground creates every background prefab under a Resources path that fits the given
 * characters, then sets IsMapLoaded. ChangeMapBackgroundImmediate then shows one background and
 * enables this component. From then on, Update checks the pattern near the camera and cross-fades
 * to the fever background or to the background of the pattern's character. Between fading the old
 * one out and fading the new one in, it waits _fadeOutTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class MapBackgroundManager : MonoBehaviour 
{
	////////////////////////////////////////////////////////////////////////////////////////////		
	// serializeable var
	//
	[SerializeField]
	private Transform _mainCameraContainerTransform;
	
	[SerializeField]
	private float _mapChangePosX;
	
	[SerializeField]
	private string _mapBGResourcePath;
	
	////////////////////////////////////////////////////////////////////////////////////////////		
	// var
	//
	
	private MapBackground _feverTimeMapBackground;
	
	/// <summary>
	/// GetMapBackground returns the first entry with a matching CharacterType, so a later entry of
	/// the same type is never picked.
	/// </summary>
	private List<MapBackground> _mapBackgrounds = new List<MapBackground>();

    [SerializeField]
    private EaseType _fadeEaseType;

    [SerializeField]
    private float _fadeOutTime = 1f;

    /// <summary>
    /// Set to the target of a change as soon as the change begins, so Update stops asking for the
    /// same change while the fade runs.
    /// </summary>
    private MapBackground _currMapBackground;
    private HeroType _backgroundHeroType;

	private bool isMapLoaded = false;

    private MapBackground _oldMapBackground;


    public void StartMove()
    {
        // StartMove puts the current background back to rate 1 and StopMove sets it to 0, but
        // MapBackground.Update replaces the rate with the character's rate while a character
        // exists.
        _currMapBackground.ResetSpeedRate();
    }

    public void StopMove()
    {
        _currMapBackground.SetSpeedRate(0f);
    }

    public HeroType BackgroundHeroType
    {
        get { return _backgroundHeroType; }
    }

	public bool IsMapLoaded
	{
		get{ return isMapLoaded;}
	}

    public IEnumerator BuildBackground(List<CharacterType> characterTypes)
    {
		// Cleared first so that callers polling IsMapLoaded wait for this run to finish, even when
		// the build runs again.
		isMapLoaded = false;
        _mapBackgrounds.Clear();

        Object[] objList = Resources.LoadAll(
            _mapBGResourcePath, typeof(GameObject));
        Debug.Log(string.Format("Found {0} map background resources.",
                                objList.Length));

        foreach (Object obj in objList)
        {
            GameObject gObj = obj as GameObject;
            MapBackground bgRes = gObj.GetComponent<MapBackground>();
            if (null == bgRes)
                continue;

            // A prefab is kept when its CharacterType is none or appears in characterTypes; with
            // [A], a prefab for B is only logged.
            if(bgRes.CharacterType != CharacterType.none
                && !characterTypes.Contains(bgRes.CharacterType))
            {
                Debug.Log(string.Format("No character match for '{0}'.", bgRes.CharacterType));
            }
            else
            {
				//# 배경 생성
                Debug.Log(string.Format("[MapBackgroundMananger] Build Name : {0}", obj.name));
                GameObject instObj = GameObject.Instantiate(obj) as GameObject;
                instObj.transform.parent = this.transform;
                MapBackground bg = instObj.GetComponent<MapBackground>();
                bg.Disable();

                _mapBackgrounds.Add(bg);

                if (bg.CharacterType == CharacterType.none)
                {
                    _feverTimeMapBackground = bg;
                }

				// Yielding after each kept prefab spreads the instancing over frames, one prefab
				// per frame.
				yield return 0;
            }
        }

        if (_mapBackgrounds.Count == 0)
        {
            // Throwing here ends the coroutine before isMapLoaded is set, so IsMapLoaded stays
            // false.
            throw new System.Exception("BuildBackground Error : _mapBackgrounds.Count == 0");
        }

		//# 생성 완료
		isMapLoaded = true;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////		
    // method
    //

    private MapBackground GetMapBackground(CharacterType characterType)
    {
        foreach (MapBackground mapBackground in _mapBackgrounds)
        {
            if (mapBackground.CharacterType == characterType)
            {
                return mapBackground;
            }
        }

        return null;
    }

    #region MonoBehaviour

    void Awake() 
	{
        // Starts disabled so that Update, which reads _currMapBackground, does not run before
        // ChangeMapBackgroundImmediate sets it.
        this.enabled = false;

		if(null != _feverTimeMapBackground)
		{
			_feverTimeMapBackground.Disable();
		}
	}

    public void ChangeMapBackgroundImmediate(CharacterType characterType)
    {
        this.enabled = true;

        foreach (MapBackground mapBackground in _mapBackgrounds)
        {
            mapBackground.Disable();
        }

        _currMapBackground = GetMapBackground(characterType);
        _currMapBackground.Enable();
    }

    public void ChangeMapBackground(CharacterType characterType)
    {
        StartCoroutine("ChangeMapBackgroundCoroutine", characterType);
    }

    IEnumerator ChangeMapBackgroundCoroutine(CharacterType characterType)
    {
        Debug.Log(string.Format("[MapBackgroundManager] ChangeMapBackgroundCoroutine Begin( {0} )", characterType));

        MapBackground nextMapBackground = GetMapBackground(characterType);
		// The current background fades toward the next background's fade-out color, and the next
		// one stays disabled until the wait ends.
		_currMapBackground.FadeOut(nextMapBackground.GetFadeOutColor());

        _oldMapBackground = _currMapBackground;
        _currMapBackground = nextMapBackground;
        // The local copy keeps this run's old background even if another change overwrites
        // _oldMapBackground during the wait.
        MapBackground oldMapBackground = _oldMapBackground;

        yield return new WaitForSeconds(_fadeOutTime);

        oldMapBackground.Disable();

        nextMapBackground.Enable();
        nextMapBackground.FadeIn();


        //# 코인정보를 초기화한다.
        Play.Instance.PlayInfo.ResetCoinGroupInfo();

        //# 생성되어있는 몬스터를 풀로 되돌린다.
        MyPoolManager.Instance.DestroyUnusedObject();

        Debug.Log(string.Format("[MapBackgroundManager] ChangeMapBackgroundCoroutine End( {0} )", characterType));
    }



	public void ChangeMapBackgroundFeverTime()
	{
        if (null == _feverTimeMapBackground)
        {
            throw new System.Exception("[MapBackground] ChangeMapBackgroundFeverTime() Error : _feverTimeMapBackground is null \n");
        }

		// Unlike a character change, the fields are set before the coroutine starts, and coin
		// group info is not reset and pooled objects are not released.
		_currMapBackground.FadeOut(_feverTimeMapBackground.GetFadeOutColor());

        _oldMapBackground = _currMapBackground;
        _currMapBackground = _feverTimeMapBackground;

		StartCoroutine("ChangeMapBackgroundFeverTimeCoroutine");
	}
	
    IEnumerator ChangeMapBackgroundFeverTimeCoroutine()
    {
        MapBackground oldMapBackground = _oldMapBackground;
        MapBackground nextMapBackground = _currMapBackground;
        yield return new WaitForSeconds(_fadeOutTime);
        
        oldMapBackground.Disable();
        nextMapBackground.Enable();

        nextMapBackground.FadeIn();
    }


    void Update()
    {
        MyPattern currPattern = null;
        // The pattern is looked up at the camera container's x plus _mapChangePosX: a camera at
        // 100 with an offset of 20 queries x 120.
        currPattern = Play.Instance.MapGenerator.GetPatternAt(_mainCameraContainerTransform.position.x + _mapChangePosX);
        if (null == currPattern)
        {
            Debug.LogWarning("[MapBackgroundMananger] Update() : myPattern is null \n");
            return;
        }
        

        if (null == _feverTimeMapBackground)
        {
            Debug.LogWarning("[MapBackgroundMananger] Update() : _feverTimeMapBackground is null \n");
            return;
        }

        // Fever time comes first. The fever background is asked for once, and later frames skip
        // this branch because _currMapBackground already equals it.
        if (currPattern.IsFeverTime && _currMapBackground != _feverTimeMapBackground)
		{
            Debug.Log(string.Format("[MapBackgroundMananger] Update() : ChangeMapBackgroundFeverTime \n"));
			ChangeMapBackgroundFeverTime();
			return;
        }
        
        // A pattern with no character keeps the current background, so after fever time ends the
        // fever background stays until a pattern with a character arrives.
        if (currPattern.CharacterType == CharacterType.none)
            return;

        if (_currMapBackground.CharacterType != currPattern.CharacterType)
        {
            Debug.Log(string.Format("[MapBackgroundMananger] Update() : ChangeMapBackground:{0} \n", currPattern.CharacterType.ToString()));
            ChangeMapBackground(currPattern.CharacterType);
        }
    }

    #endregion  MonoBehaviour
}
