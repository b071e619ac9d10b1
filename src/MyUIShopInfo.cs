/*
 * The shop's character-info screen. Awake publishes the component as a static Instance and
 * OnDestroy clears it, so PlayShopInfo polls Instance until the screen's scene has loaded.
 * InitInfo fills the labels from character and shop data and opens the info section. The show and
 * hide buttons keep opposite states. Close or Escape starts PlayShopInfo's End, which in turn
 * calls End here to destroy the listed objects.
 */
using UnityEngine;

public class MyUIShopInfo : MyUI
{
    static private MyUIShopInfo _instance;
    static public MyUIShopInfo Instance
    {
        get
        {
            return _instance;
        }
    }

    [SerializeField]
    private GameObject[] _gameObjectsForDestroy;

    [SerializeField]
    private UIPanel[] _panelsForHide;

    [SerializeField]
    private MyUIRoot[] _myUIRootsForHide;

    [SerializeField]
    private MyUIRoot _showInfoButtonUI;
    [SerializeField]
    private MyUIRoot _hideInfoButtonUI;

    [SerializeField]
    private UILabel _labelName;

    [SerializeField]
    private UILabel _labelType;

    [SerializeField]
    private UILabel _labelMoving;

    [SerializeField]
    private UILabel _labelAttack;

    [SerializeField]
    private UILabel _labelSpecialAttack;

    private void Awake()
    {
        _instance = this;
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// Both data lookups must return objects. A null result throws a NullReferenceException at the
    /// first label.
    /// </summary>
    public void InitInfo(CharacterType characterType)
    {
        CharacterData characterData = DataManager.GetCharacterData(characterType);
        ShopInfoData shopInfoData = DataManager.GetShopInfoData(characterType);

        _labelName.text = characterData.GetName();
        _labelType.text = shopInfoData.GetTypeString();
        _labelMoving.text = shopInfoData.GetMovingString();
        _labelAttack.text = shopInfoData.GetAttackString();
        _labelSpecialAttack.text = shopInfoData.GetSpecialAttackString();

        ShowInfo();

        (_showInfoButtonUI.transform.FindChild("SpriteSelector")).gameObject.SetActive(true);
        (_hideInfoButtonUI.transform.FindChild("SpriteSelector")).gameObject.SetActive(false);

        // While the info shows, the show button is disabled with its selector lit, and the hide
        // button is enabled.
        _showInfoButtonUI.Disable();
        _hideInfoButtonUI.Enable();
    }

    public void HidePurchase()
    {
    }

    public void OnBtnShowInfo(GameObject btnObj)
    {
        ShowInfo();

        (_showInfoButtonUI.transform.FindChild("SpriteSelector")).gameObject.SetActive(true);
        (_hideInfoButtonUI.transform.FindChild("SpriteSelector")).gameObject.SetActive(false);

        _showInfoButtonUI.Disable();
        _hideInfoButtonUI.Enable();
    }

    public void OnBtnHideInfo(GameObject btnObj)
    {
        HideInfo();

        (_showInfoButtonUI.transform.FindChild("SpriteSelector")).gameObject.SetActive(false);
        (_hideInfoButtonUI.transform.FindChild("SpriteSelector")).gameObject.SetActive(true);

        _showInfoButtonUI.Enable();
        _hideInfoButtonUI.Disable();
    }

    public void OnBtnClose(GameObject btnObj)
    {
        // The cast requires the active Play to be a PlayShopInfo. Any other Play throws
        // InvalidCastException. The coroutine runs on this component.
        PlayShopInfo playShopInfo = (PlayShopInfo)Play.Instance;
        StartCoroutine(playShopInfo.End());
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so End is started once per
        // press.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            OnBtnClose(null);
        }
    }

    public void ShowInfo()
    {
        foreach (var myUIRoot in _myUIRootsForHide)
        {
            myUIRoot.Enable();
        }
    }

    public void HideInfo()
    {
        foreach (var myUIRoot in _myUIRootsForHide)
        {
            myUIRoot.Disable();
        }
    }

    public void End()
    {
        foreach (var go in _gameObjectsForDestroy)
        {
            Destroy(go);
        }
    }
}
