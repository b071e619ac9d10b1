/*
 * In-game pause popup. Creating it pauses all audio and picks up an optional resume callback from
 * the shared info table; destroying it unpauses audio, then pauses sound effects again when the
 * saved SFX setting is not "true". Resume destroys the popup and then runs that callback. The quit
 * path shows an OK/Cancel popup whose OK runs a chain: non-guest players refresh shield info, then
 * fetch the gift list, then save the tutorial state and load the common UI scene with the ready
 * lobby as its target. Guests skip the network calls and reset start-up state instead.
 */
using UnityEngine;

public class InGamePopUpPause : MonoBehaviour
{
    /// <summary>
    /// Static handle, set in Awake and cleared in OnDestroy.
    /// </summary>
    public static InGamePopUpPause instance;
    [SerializeField]
    private string _onEndDelInfoKey;
    [SerializeField]
    private string _onEndIngameDelInfoKey;
    [SerializeField]
    private Transform _popupRoot;
    [SerializeField]
	private Popup_OK_Cancel _popupOKCancelAsset;
    [SerializeField]
	private int _quitPopupStringMapId;
    [SerializeField]
    private GameObject _prefab_Popup_Option;

    private DefaultDelegate _onEndDel;
    private DefaultDelegate _onEndInGameDel;

	void Awake()
	{
        instance = this;
        AudioController.PauseAll(0.0f);
        if (MyApplication.Instance.InfoManager.ContainsKey(_onEndDelInfoKey))
        {
            // When the key is absent, _onEndDel stays null and Resume runs no callback.
            _onEndDel = MyApplication.Instance.InfoManager.RemoveInfo(_onEndDelInfoKey) as DefaultDelegate;
        }
	}

    public void OnDestroy()
    {
        AudioController.UnpauseAll(0.0f);
        // Must follow UnpauseAll, because it pauses again the effects that UnpauseAll has just
        // resumed when SFX is off.
        this.CheckSoundEffects();
        instance = null;
    }

    public void Resume()
    {
        // Unity defers Destroy to the end of the frame, so the callback below still runs on a live
        // object before OnDestroy unpauses audio.
        Destroy(this.gameObject);
        if (_onEndDel != null)
        {
            _onEndDel();
        }
    }

    private void CheckSoundEffects()
    {
        Debug.Log("CheckSoundEffects()");
        string _isSfx = SaveManager.GetString("SFX");
        Debug.Log(string.Format("Sound effects are '{0}' enabled.", _isSfx));
        AudioObject[] _playingSounds = AudioController.GetPlayingAudioObjects(true);
        foreach (AudioObject _sound in _playingSounds)
        {
            if (this.IsSoundEffect(_sound))
            {
                // Any value other than exactly "true", including null or empty, counts as disabled
                // and pauses the sound.
                if (!("true".Equals(_isSfx)))
                {
                    _sound.Pause(0.0f);
                    Debug.LogWarning(string.Format("Stopped '{0}' sound effect.", _sound.audioID));
                }
                else
                {
                    _sound.Unpause(0.0f);
                }                
            }
        }
    }

    /// <summary>
    /// Every sound counts as an effect unless its category is named "BGM"; a sound with no category
    /// counts as an effect.
    /// </summary>
    private bool IsSoundEffect(AudioObject sound)
    {
        if (sound.category == null)
        {
            return true;
        }
        if ("BGM".Equals(sound.category.Name))
        {
            return false;
        }
        return true;
    }

	public void OnOptionsBtn()
    {
		GameObject _popupUIPrefab = (GameObject)Instantiate(_prefab_Popup_Option);
		
		_popupUIPrefab.transform.parent = _popupRoot;
		_popupUIPrefab.transform.localPosition = Vector3.zero;
		// Puts the options popup at local z -20 under the popup root; the quit popup uses -10.
		_popupUIPrefab.transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, -20f);
		_popupUIPrefab.transform.localScale = Vector3.one;
		
		_popupUIPrefab.SetActive(true);
		
		Popup_Option_param _PopUpOptionParam = new Popup_Option_param();
		
		Popup_Option _popupOption = _popupUIPrefab.GetComponent<Popup_Option>();
        _popupOption.audioBGMName = "052413";
        _popupOption.DisableAttackSelect();
        _popupOption.Show(_PopUpOptionParam);
    }

    public void LoadSceneReadyLobby()
    {
        MyApplication.Instance.NetworkManager.enabled = true;
		Popup_OK_Cancel _popupOKCancel = (Popup_OK_Cancel)Instantiate(_popupOKCancelAsset);

        _popupOKCancel.transform.parent = _popupRoot;
		_popupOKCancel.transform.localPosition = new Vector3(0, 0, -10f);
		_popupOKCancel.transform.localScale = Vector3.one;
		_popupOKCancel.gameObject.SetActive(true);
		
		Popup_OK_Cancel_param _popupParam = new Popup_OK_Cancel_param();
		
        StringMapData _popupContents = DataManager.GetStringMapData(_quitPopupStringMapId);
		_popupParam._contents = _popupContents.Data;
        // OK starts the quit chain at CheckShieldPoint; Cancel maps to an empty handler.
        _popupParam.Value1_del = CheckShieldPoint;
		_popupParam.Value2_del = OnCancelQuit;
		_popupOKCancel.Show(_popupParam);
    }

    void OnOkQuit()
    {
        MyUIInGameTutorial.Instance.SaveIsTutorialPlayed();

        MyApplication.Instance.InfoManager.SetInfo("UIRootName", "MyUIReadyLobby");
        MyApplication.Instance.LoadLevel(SceneName.UICommon);
        // Restores normal time scale before the scene changes.
        Time.timeScale = 1.0F;
        // Unity's overloaded comparison makes this false once the object has been destroyed, so a
        // destroyed popup is not destroyed a second time.
        if (this != null)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    void CheckShieldPoint()
    {
        // Guest play skips the shield and gift requests and never reaches OnOkQuit.
        if (Play.Instance.PlayDataController.IsGuestPlay)
        {
            
            MyApplication.Instance.SetStartInit(E_StartInitState.UnityCI);
            return;
        }
        Debug.Log("InGamePopUpPause : CheckShieldPoint!!");
        // Success goes on to GetGiftList and then OnOkQuit; a failure at either step only logs and
        // leaves the player paused in game.
        MyApplication.Instance.UserInfoManager.GetMyShieldReflashInfo(GetGiftList, DelReflashShieldPointFaield);
    }

    void GetGiftList()
    {
        MyApplication.Instance.NetworkManager.Net_GiftList(OnOkQuit, DelReflashShieldPointFaield);
    }

    void DelReflashShieldPointFaield()
    {
        Debug.Log("InGamePopUpPause : DelReflashShieldPointFaield!!");
    }

    void OnCancelQuit()
    {
    }

    void Update()
    {
    }
}
