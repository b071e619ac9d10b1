/*
 * Shows the gatcha results of a hero, with up to five reward slots, a grade for each slot and an
 * overall average grade. Show casts its parameter, sets the hero portrait when the character is
 * buyable, fills the slots through SetGatcha and plays a sound. SetGatcha first collects the
 * nonzero reward indices from PlayHeroData into five parallel slot arrays. It then turns each
 * filled slot into an icon and a grade sprite and adds up grade points. Finally it maps the
 * average of those points to a letter sprite. One StringBuilder is cleared and reused to build
 * every sprite name.
 */
using UnityEngine;
using System.Text;

public class PopUp_GatchaFirst_param
{
    public CharacterType _characterType;
    public PlayHeroData _PlayHeroData;

    public PopUp_GatchaFirst_param()
    {
        _characterType = CharacterType.none;
        _PlayHeroData = null;
    }
}

public class Popup_GatchaFirst : APopup
{
    [SerializeField]
    private GameObject[] _gatchaSprite;
    [SerializeField]
    private GameObject[] _gatchaGradeSprite;
    [SerializeField]
    private GameObject[] _gatchaPurpleSprite;
    [SerializeField]
    private UISprite _Average;
    [SerializeField]
    private UISprite _heroSprite;

    /// <summary>
    /// Shared buffer for sprite names; every use clears it first.
    /// </summary>
    StringBuilder strings = new StringBuilder();
    /// <summary>
    /// Slot arrays, read in parallel by the same index; slots are filled from index 0 and at most
    /// five fit.
    /// </summary>
    GatchaType[] _gatchatype = new GatchaType[5];
    GatchaGradeType[] gatchaGradeTypes = new GatchaGradeType[5];
    /// <summary>
    /// ResetArray does not clear this array, but the display loop only reads slots that were
    /// written in the current SetGatcha call, because every read is gated on _gatchatype being set.
    /// </summary>
    GatchaGradeType2[] gatchaGradeTypes2 = new GatchaGradeType2[5];
    GatchaDataType[] gatchaDataTypes = new GatchaDataType[5];
    string[] gatchaDataTitle = new string[5];

    public PopUp_GatchaFirst_param popup_param;

    void Awake()
    {
    }

    public void Show(object param)
    {
        // As-cast: the next lines dereference popup_param, so the argument must be a
        // PopUp_GatchaFirst_param.
        popup_param = param as PopUp_GatchaFirst_param;

        strings.Remove(0, strings.Length);
        CharacterData characterData = DataManager.GetCharacterData(popup_param._characterType);
        // Only buyable characters get a portrait; the sprite name is the character type's enum
        // name plus "_storeselect", and MakePixelPerfect then resizes the sprite to its atlas
        // size.
        if (characterData.Buyable)
        {
            strings.Remove(0, strings.Length);
            strings.Append(popup_param._characterType.ToString());
            strings.Append("_storeselect");

            this._heroSprite.spriteName = strings.ToString();
            this._heroSprite.MakePixelPerfect();
        }


        SetGatcha(popup_param._PlayHeroData);


        string sfxName = "Gacha_Congratulations";
        AudioController.Play(sfxName, 1, 0, 0);
    }

    /// <summary>
    /// 팝업창 닫기
    /// <para>PopupManager와 연계해서 사용해야한다.</para>
    /// </summary>
    public void Close()
    {
        PopupManager.Instance.ShowPopupNext();
        PopupManager.Instance.PopUpDestroyCount();
        Destroy(gameObject);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }
    protected override void OverridedCancelBtn()
    {
        Close();
    }

    /// <summary>
    /// Clears four of the five slot arrays to none or empty so the previous call leaves no filled
    /// slots behind.
    /// </summary>
    void ResetArray()
    {
        for (int i = 0; i < 5; i++)
        {
            _gatchatype[i] = GatchaType.none;
            gatchaGradeTypes[i] = GatchaGradeType.none;
            gatchaDataTypes[i] = GatchaDataType.none;
            gatchaDataTitle[i] = string.Empty;
        }
    }

    /// <summary>
    /// Each check below gives one reward kind a slot when its index is nonzero, in a fixed order.
    /// It looks up that index in the grade data and takes the reward name from the Gatcha1 or
    /// Gatcha2 table.
    /// </summary>
    public void SetGatcha(PlayHeroData _PData)
    {
        // Index of the next free slot; it only grows when a kind is present, so filled slots have
        // no gaps between them.
        int nGatchaCountPlus = 0;

        ResetArray();

        // A zero index means the hero does not have this kind. E.g. with KeepHero 0,
        // KeepInvincible 3 and MoreCoin 7, slot 0 gets KeepInvincible and slot 1 gets MoreCoin.
        if (0 != _PData.GatchaKeepHeroIndex)
        {
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaKeepHeroIndex);

            _gatchatype[nGatchaCountPlus] = GatchaType.KeepHero;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;

            // For the first six kinds, the hero's data type decides whether the Gatcha1 grade and
            // table or the Gatcha2 grade and table are used.
            if (_PData.GatchaDataType == GatchaDataType.Gatcha1)
            {
                gatchaGradeTypes[nGatchaCountPlus] = tempGatchaGradeData.Gatcha1GradeType;
                Gatcha1Data tempGatcha1Data = DataManager.GetGatcha1Data(GatchaType.KeepHero);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha1Data.GetGatchaName();
            }
            else
            {
                gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
                Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.KeepHero);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            }

            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaKeepInvincibleIndex)
        {
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaKeepInvincibleIndex);
            _gatchatype[nGatchaCountPlus] = GatchaType.KeepInvincible;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            if (_PData.GatchaDataType == GatchaDataType.Gatcha1)
            {
                gatchaGradeTypes[nGatchaCountPlus] = tempGatchaGradeData.Gatcha1GradeType;
                Gatcha1Data tempGatcha1Data = DataManager.GetGatcha1Data(GatchaType.KeepInvincible);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha1Data.GetGatchaName();
            }
            else
            {
                gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
                Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.KeepInvincible);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();

            }

            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaKeepMagneticIndex)
        {
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaKeepMagneticIndex);
            _gatchatype[nGatchaCountPlus] = GatchaType.KeepMagnetic;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            if (_PData.GatchaDataType == GatchaDataType.Gatcha1)
            {
                gatchaGradeTypes[nGatchaCountPlus] = tempGatchaGradeData.Gatcha1GradeType;
                Gatcha1Data tempGatcha1Data = DataManager.GetGatcha1Data(GatchaType.KeepMagnetic);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha1Data.GetGatchaName();
            }
            else
            {
                gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
                Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.KeepMagnetic);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            }

            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaMoreCoinIndex)
        {
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaMoreCoinIndex);
            _gatchatype[nGatchaCountPlus] = GatchaType.MoreCoin;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            if (_PData.GatchaDataType == GatchaDataType.Gatcha1)
            {
                gatchaGradeTypes[nGatchaCountPlus] = tempGatchaGradeData.Gatcha1GradeType;
                Gatcha1Data tempGatcha1Data = DataManager.GetGatcha1Data(GatchaType.MoreCoin);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha1Data.GetGatchaName();
            }
            else
            {
                gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
                Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.MoreCoin);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            }

            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaRunDeathIndex)
        {
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaRunDeathIndex);
            _gatchatype[nGatchaCountPlus] = GatchaType.RunDeath;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            if (_PData.GatchaDataType == GatchaDataType.Gatcha1)
            {
                gatchaGradeTypes[nGatchaCountPlus] = tempGatchaGradeData.Gatcha1GradeType;
                Gatcha1Data tempGatcha1Data = DataManager.GetGatcha1Data(GatchaType.RunDeath);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha1Data.GetGatchaName();
            }
            else
            {
                gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
                Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.RunDeath);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            }

            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaSAGaugeChargeIndex)
        {
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaSAGaugeChargeIndex);
            _gatchatype[nGatchaCountPlus] = GatchaType.SAGaugeCharge;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            if (_PData.GatchaDataType == GatchaDataType.Gatcha1)
            {
                gatchaGradeTypes[nGatchaCountPlus] = tempGatchaGradeData.Gatcha1GradeType;
                Gatcha1Data tempGatcha1Data = DataManager.GetGatcha1Data(GatchaType.SAGaugeCharge);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha1Data.GetGatchaName();
            }
            else
            {
                gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
                Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.SAGaugeCharge);
                gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            }

            nGatchaCountPlus++;
        }
        // Records how many slots the first six kinds took, so that in Gatcha1 mode the display
        // loop knows which slots read gatchaGradeTypes and which read gatchaGradeTypes2.
        int nGatcha1SlotCount = nGatchaCountPlus;
        // The last four kinds always take their grade and name from Gatcha2 data, whatever the
        // hero's data type is.
        if (0 != _PData.GatchaSAGaugeHeroIndex)
        {
            Debug.Log(_PData.GatchaSAGaugeHeroIndex);
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaSAGaugeHeroIndex);
            _gatchatype[nGatchaCountPlus] = GatchaType.SAGaugeHero;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            Debug.Log(tempGatchaGradeData.Gatcha2GradeType);
            gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
            Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.SAGaugeHero);
            gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();

            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaObstacleSAIndex)
        {
            Debug.Log(_PData.GatchaObstacleSAIndex);
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaObstacleSAIndex);
            _gatchatype[nGatchaCountPlus] = GatchaType.ObstacleSA;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            Debug.Log(tempGatchaGradeData.Gatcha2GradeType);
            gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
            Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.ObstacleSA);
            gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaMostCoinIndex)
        {
            Debug.Log(_PData.GatchaMostCoinIndex);
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaMostCoinIndex);

            _gatchatype[nGatchaCountPlus] = GatchaType.MostCoin;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            Debug.Log(tempGatchaGradeData.Gatcha2GradeType);
            gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
            Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.MostCoin);
            gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            nGatchaCountPlus++;
        }
        if (0 != _PData.GatchaObstacleCoinIndex)
        {
            Debug.Log(_PData.GatchaObstacleCoinIndex);
            GatchaGradeData tempGatchaGradeData = DataManager.GetGatchaGradeData(_PData.GatchaObstacleCoinIndex);

            _gatchatype[nGatchaCountPlus] = GatchaType.ObstacleCoin;
            gatchaDataTypes[nGatchaCountPlus] = _PData.GatchaDataType;
            Debug.Log(tempGatchaGradeData.Gatcha2GradeType);
            gatchaGradeTypes2[nGatchaCountPlus] = tempGatchaGradeData.Gatcha2GradeType;
            Gatcha2Data tempGatcha2Data = DataManager.GetGatcha2Data(GatchaType.ObstacleCoin);
            gatchaDataTitle[nGatchaCountPlus] = tempGatcha2Data.GetGatchaName();
            nGatchaCountPlus++;
        }

        // Running sum of the grade points of every filled slot.
        int nGatchaAverage = 0;

        for (int i = 0; i < 5; i++)
        {
            // Picks which grade array this slot reads. E.g. in Gatcha1 mode with two slots from
            // the first six kinds and one from the rest, slots 0 and 1 read gatchaGradeTypes and
            // slot 2 reads gatchaGradeTypes2; in any other mode every slot reads
            // gatchaGradeTypes2.
            if (_PData.GatchaDataType == GatchaDataType.Gatcha1 && i < nGatcha1SlotCount)
            {
                if (_gatchatype[i] != GatchaType.none)
                {

                    strings.Remove(0, strings.Length);
                    // The icon name is "Gacha_" plus the enum name, e.g. "Gacha_MoreCoin".
                    strings.Append("Gacha_");
                    strings.Append(_gatchatype[i].ToString());

                    _gatchaSprite[i].SetActive(true);
                    _gatchaSprite[i].GetComponent<UISprite>().spriteName = strings.ToString();

                    strings.Remove(0, strings.Length);
                    strings.Append("grade_");
                    // The grade sprite name is "grade_" plus the grade's enum name in upper case.
                    strings.Append(gatchaGradeTypes[i].ToString().ToUpper());

                    // These default to 1, so the scale ratio stays 1 when the atlas sprite lookup
                    // returns null.
                    float _oldwidth = 1;
                    float _oldheight = 1;
                    float _newwidth = 1;
                    float _newheight = 1;

                    _gatchaGradeSprite[i].SetActive(true);
                    // The old sprite's inner size is measured before spriteName changes, so the
                    // two sizes can be compared.
                    if (_gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite() != null)
                    {
                        _oldheight = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
                        _oldwidth = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
                    }


                    _gatchaGradeSprite[i].GetComponent<UISprite>().spriteName = strings.ToString();

                    if (_gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite() != null)
                    {
                        _newheight = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
                        _newwidth = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
                    }

                    // The scale is multiplied by the new/old inner-size ratio on each axis; e.g.
                    // old width 40, new width 60 and x scale 2 give 3, so the displayed size
                    // follows the sprite's pixel size.
                    _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale = new Vector3((_newwidth / _oldwidth) * _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale.x,
                        (_newheight / _oldheight) * _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale.y,
                        _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale.z);

                    // The purple backing is shown for filled slots and hidden for empty ones; the
                    // icon and grade objects of empty slots are not switched off here.
                    _gatchaPurpleSprite[i].GetComponent<UISprite>().alpha = 1;
                    // Common.GatchaPoint turns the grade name into points that are added to the
                    // sum.
                    nGatchaAverage += Common.GatchaPoint(gatchaGradeTypes[i].ToString());
                }
                else
                {
                    _gatchaPurpleSprite[i].GetComponent<UISprite>().alpha = 0;
                }
            }
            else
            {
                if (_gatchatype[i] != GatchaType.none)
                {

                    strings.Remove(0, strings.Length);
                    strings.Append("Gacha_");
                    strings.Append(_gatchatype[i].ToString());

                    _gatchaSprite[i].SetActive(true);
                    _gatchaSprite[i].GetComponent<UISprite>().spriteName = strings.ToString();

                    strings.Remove(0, strings.Length);
                    strings.Append("grade_");
                    strings.Append(gatchaGradeTypes2[i].ToString().ToUpper());

                    _gatchaGradeSprite[i].SetActive(true);
                    float _oldwidth = 1;
                    float _oldheight = 1;
                    float _newwidth = 1;
                    float _newheight = 1;

                    if (_gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite() != null)
                    {
                        _oldheight = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
                        _oldwidth = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
                    }


                    _gatchaGradeSprite[i].GetComponent<UISprite>().spriteName = strings.ToString();

                    if (_gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite() != null)
                    {
                        _newheight = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
                        _newwidth = _gatchaGradeSprite[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
                    }

                    _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale = new Vector3((_newwidth / _oldwidth) * _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale.x,
                        (_newheight / _oldheight) * _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale.y,
                        _gatchaGradeSprite[i].GetComponent<UISprite>().transform.localScale.z);

                    _gatchaPurpleSprite[i].GetComponent<UISprite>().alpha = 1;
                    nGatchaAverage += Common.GatchaPoint(gatchaGradeTypes2[i].ToString());
                }
                else
                {
                    _gatchaPurpleSprite[i].GetComponent<UISprite>().alpha = 0;
                }
            }
        }
        // The sum is always divided by 5, whatever the number of filled slots; e.g. two slots
        // worth 3 and 4 give 7 / 5 = 1.4, which maps to "D".
        if (nGatchaAverage != 0)
        {
            float _AveragePoint = 0;
            strings.Remove(0, strings.Length);

            strings.Append("grade_");

            _AveragePoint = nGatchaAverage / 5f;
            Debug.Log(_AveragePoint);

            string _AverageValue = GetGatchaGradeAverage(_AveragePoint);
            strings.Append(_AverageValue);

        }
        // The average sprite is rescaled by the same inner-size ratio as the slot grades.
        Debug.Log(strings.ToString());
        // Despite their names, the *width variables hold inner heights and scale y, and the
        // *height variables hold inner widths and scale x.
        float _oldAveragewidth = _Average.GetAtlasSprite().inner.height;
        float _oldAverageheight = _Average.GetAtlasSprite().inner.width;

        _Average.spriteName = strings.ToString();

        float _newAveragewidth = _Average.GetAtlasSprite().inner.height;
        float _newAverageheight = _Average.GetAtlasSprite().inner.width;
        _Average.transform.localScale = new Vector3((_newAverageheight / _oldAverageheight) * _Average.transform.localScale.x,
                        (_newAveragewidth / _oldAveragewidth) * _Average.transform.localScale.y,
                        _Average.transform.localScale.z);
       

    }
    /// <summary>
    /// Maps an average to a grade letter: ≤0.5 E, 0.6–1.5 D, 1.6–2.5 C, 2.6–3.5 B, 3.6–5.5 A,
    /// 5.6–6.5 AA, then up to 7 AAA. The earlier branch wins, so 6.5 gives AA. An integer sum
    /// divided by 5 moves in steps of 0.2, so e.g. 8 / 5 = 1.6 gives C. Values outside every range,
    /// such as above 7, return an empty string.
    /// </summary>
    private string GetGatchaGradeAverage(float _AveragePoint)
    {
        string returnString = string.Empty;
        if (0.5f >= _AveragePoint)
        {
            returnString = "E";
        }
        else if (0.6f <= _AveragePoint && 1.5f >= _AveragePoint)
        {
            returnString = "D";
        }
        else if (1.6f <= _AveragePoint && 2.5f >= _AveragePoint)
        {
            returnString = "C";
        }
        else if (2.6f <= _AveragePoint && 3.5f >= _AveragePoint)
        {
            returnString = "B";
        }
        else if (3.6f <= _AveragePoint && 5.5f >= _AveragePoint)
        {
            returnString = "A";
        }
        else if (5.6f <= _AveragePoint && 6.5f >= _AveragePoint)
        {
            returnString = "AA";
        }
        else if (6.5f <= _AveragePoint && 7f >= _AveragePoint)
        {
            returnString = "AAA";
        }
        return returnString;
    }
}
