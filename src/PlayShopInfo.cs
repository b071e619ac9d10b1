/*
 * A Play mode that shows one character in a shop-info demo. OnAwake can override the character
 * type, end callback and purchase flag from InfoManager, then loads the in-game UI and character
 * info scenes additively. OnStart sets up a tile pattern pool and map generation, then starts
 * StartPlay. StartPlay waits for both UI singletons from those scenes, spawns the character and
 * arms the special-attack cooldown. End tears the UI down, destroys this object and calls the end
 * callback. A pause, the close button or Escape triggers it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayShopInfo : Play
{
    [SerializeField]
    private CharacterType _characterType;

    [SerializeField]
    private bool _isPurchase;

    [SerializeField]
    private string _characterTypeInfoKey;

    [SerializeField]
    private string _onEndDelInfoKey;

    [SerializeField]
    private string _isPurchaseInfoKey;

    private DefaultDelegate _onEndDel;

    [SerializeField]
    private float _specialAttackCoolTime = 3.0f;

    private bool _isSpecialAttackCoolTime = true;

    public override bool IsPlaying()
    {
        return false;
    }

    /// <summary>
    /// Because IsPlaying always returns false, pauses here close the demo.
    /// </summary>
    public override void HandleNonPlayingPause()
    {
        Debug.Log("Pause during PlayShopInfo demo. Ending.");
        base.StartCoroutine(End());
    }

    /// <summary>
    /// When InfoManager holds a callback, OnAwake replaces any earlier value. A later call here
    /// replaces that one in turn.
    /// </summary>
    public void Init(DefaultDelegate onEndDel)
    {
        _onEndDel = onEndDel;
    }

    /// <summary>
    /// Unity calls this on both pausing and resuming, so End starts on either change.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log(string.Format("App {0}, closing info screen.", pauseStatus ? "RESUMED" : "PAUSED"));
        StartCoroutine(End());
    }

    protected override void OnAwake()
    {
        // Missing keys leave the inspector values as they are.
        if (MyApplication.Instance.InfoManager.ContainsKey(_characterTypeInfoKey))
        {
            // The stored value must be a boxed int. Any other boxed type throws
            // InvalidCastException.
            _characterType = (CharacterType)((int)MyApplication.Instance.InfoManager.GetInfo(_characterTypeInfoKey));
        }
        if (MyApplication.Instance.InfoManager.ContainsKey(_onEndDelInfoKey))
        {
            _onEndDel = (DefaultDelegate)MyApplication.Instance.InfoManager.GetInfo(_onEndDelInfoKey);
        }
        if (MyApplication.Instance.InfoManager.ContainsKey(_isPurchaseInfoKey))
        {
            _isPurchase = ((bool)MyApplication.Instance.InfoManager.GetInfo(_isPurchaseInfoKey));
        }

        // The additive loads finish later, which is why StartPlay and End poll for the UI
        // singletons.
        MyApplication.Instance.LoadLevelAdditive(SceneName.InGameUI);
        MyApplication.Instance.LoadLevelAdditive(SceneName.Character_info);
    }

    protected override void OnStart()
    {
        base.OnStart();

        {
            string setPath = null;
            // Several character types share one pattern folder. Unlisted types leave setPath null,
            // and no pool is set up.
            switch (_characterType)
            {
                case CharacterType.CaptainAmerica:
                case CharacterType.SpiderMan:                   // SpiderMan use CaptainAmerica's resource
                case CharacterType.Thor:                        // Thor use CaptainAmerica's resource
                case CharacterType.WinterSoldier:               // Winter Soldier use CaptainAmerica's resource
                case CharacterType.Falcon:
                    setPath = "CaptainAmerica";
                    break;
                case CharacterType.Hulk:
                case CharacterType.RedHulk:                     // RedHulk use Hulk's resource
                    setPath = "Hulk";
                    break;
                case CharacterType.IronMan:
                case CharacterType.MsMarvel:                    // Ms Marvel use IronMan's resource
                    setPath = "IronMan";
                    break;
                case CharacterType.MariaHill:
                    setPath = "MariaHill";
                    break;
                case CharacterType.BlackWidow:
                case CharacterType.HawkEye:                     // Hawkeye use BlackWidow's resource
                    setPath = "BlackWidow";
                    break;
            }

            if (setPath != null)
            {
                PoolManager.Init("ShareResources/Tiles/Patterns/" + setPath, 1, MyPoolManager.PathData.ObjReleaseMode.destroy);
            }
        }

        // This cast requires the generator to be a MapGeneratorBySelected2, or it throws
        // InvalidCastException.
        MapGeneratorBySelected2 mapGenerator = (MapGeneratorBySelected2)MapGenerator;
        ShopInfoData shopInfoData = DataManager.GetShopInfoData(_characterType);
        mapGenerator.SetPatternData(shopInfoData.PatternName);
        mapGenerator.StartGenerate();

        StartCoroutine(StartPlay());
    }

    private IEnumerator StartPlay()
    {
        // Yielding a plain value waits one frame, so each of these loops polls once per frame.
        while (null == MyUIInGame.instance)
        {
            yield return false;
        }
        MyUIInGame.instance.ShowOnlyController();

        while (null == MyUIShopInfo.Instance)
        {
            yield return false;
        }
        MyUIShopInfo.Instance.InitInfo(_characterType);
        if (_isPurchase == false)
        {
            MyUIShopInfo.Instance.HidePurchase();
        }

        // After one second, character setup starts. Completion is then polled every 0.1 seconds,
        // because the camera linker needs a ready character manager.
        yield return new WaitForSeconds(1.0f);
        {
            List<CharacterType> characterTypes = new List<CharacterType>();
            characterTypes.Add(_characterType);
            StartCoroutine(PlayCharacterManager.Init(characterTypes));
        }
        while (PlayCharacterManager.IsInitComplete == false)
        {
            yield return new WaitForSeconds(0.1f);
        }
        _characterCameraLinker.Init(PlayCharacterManager, PlayDataController.CharacterStartPos.x);
        _characterCameraLinker.Enable();

        ChangeCharacter(_characterType);

        PlayCharacterManager.CurrCharacter.TimeLimitController.Disable();

        {
            // Garbage is collected, and after a 0.1-second wait, unused assets are unloaded.
            GC.Collect();
            yield return new WaitForSeconds(0.1f);
            Resources.UnloadUnusedAssets();
        }

        // _isSpecialAttackCoolTime starts true, so the gauge stays still until this first timer
        // fires, 3 seconds by default.
        Invoke("OnEndSpecialAttackCoolTime", _specialAttackCoolTime);
    }

    /// <summary>
    /// Each use restarts the cooldown. Earlier pending Invoke calls are not cancelled, so the flag
    /// clears when the earliest of them fires.
    /// </summary>
    public override void ConsumeSpecialAttackGauge()
    {
        base.ConsumeSpecialAttackGauge();
        _isSpecialAttackCoolTime = true;
        Invoke("OnEndSpecialAttackCoolTime", _specialAttackCoolTime);
    }

    private void OnEndSpecialAttackCoolTime()
    {
        _isSpecialAttackCoolTime = false;
    }

    /// <summary>
    /// Nothing updates until a current character exists. After that, the gauge gets 1.0 per frame
    /// whenever no cooldown is active.
    /// </summary>
    protected override void OnUpdate()
    {
        if (null == PlayCharacterManager.CurrCharacter)
        {
            return;
        }

        UpdateCharacter();

        if (_isSpecialAttackCoolTime == false)
        {
            RechargeSpecialAttackGauge(1.0f);
        }
    }

    /// <summary>
    /// Everything after the last wait runs in the same frame. Destroy takes effect at the end of
    /// the frame, so the callback still runs.
    /// </summary>
    public IEnumerator End()
    {
        while (null == MyUIInGame.instance)
        {
            yield return false;
        }
        MyUIInGame.instance.End();

        while (null == MyUIShopInfo.Instance)
        {
            yield return false;
        }
        MyUIShopInfo.Instance.End();

        Destroy(gameObject);

        if (_onEndDel != null)
        {
            _onEndDel();
        }
    }
}
