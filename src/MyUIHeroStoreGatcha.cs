/*
 * Drives the hero store gacha panel. It turns a hero's stored gacha results into up to five
 * display slots, hands each slot to a gacha unit and reports an average grade. SetGatcha packs the
 * non-zero per-perk indices of the play data into five parallel arrays, in a fixed perk order. It
 * then counts the filled slots into GatchaNum, sets or runs each unit, and sums grade points.
 * GatchaAnimNum counts GatchaNum back down and sends the end popup message at zero, while the
 * buy-button and event-button methods pass straight through to child objects.
 */
using UnityEngine;

public class MyUIHeroStoreGatcha : MyUIHeroStoreHeroDetailInfo {
    [SerializeField]
    private MyUIGatchaUnit[] _uiGatchaUnits;
    [SerializeField]
    private MyUIHeroStoreGatchaUnit[] _uiHeroStoreGatchaUnit;

    [SerializeField]
    private GameObject buyCheap;
    [SerializeField]
    private GameObject buyExpensive;

    [SerializeField]
    private MyUIHeroStoreGatchaEvent1 _eventGatcha;

    int _GatchaNum = 0;
    /// <summary>
    /// Holds the number of filled slots from the last SetGatcha. GatchaAnimNum counts it down, so
    /// setting it from outside changes when the end message fires.
    /// </summary>
    public int GatchaNum { get { return _GatchaNum; } set { _GatchaNum = value; } }

    public void InitGatchaUnits() {
        foreach(MyUIGatchaUnit gachaUnit in _uiGatchaUnits) {
            gachaUnit.Enable();
        }
    }

    public void Init_GatchaEvent() {
        _eventGatcha.SetStartGatchaBtnPositionForEvent();
    }

    /// <summary>
    /// These handlers forward to the event child. The event button switches it to its Off state,
    /// the already-used button opens the remaining-time popup, and the end of the timer switches it
    /// back to On.
    /// </summary>
    public void ClieckEventGatchaBtn() {
        _eventGatcha.SendReadyBtnEvent();
    }

    public void ClieckAlReadyEventGatchaBtn() {
        _eventGatcha.AlReadyBtnEvent();
    }

    public void EventTimerOnComplete() {
        _eventGatcha.SetBtnEventStatReady();
    }

    /// <summary>
    /// Turns on the press, scale, offset and message components of both buy buttons, plus the cheap
    /// button's collider. DisableBuyButton mirrors it.
    /// </summary>
    public void EnableBuyButton() {
        this.buyCheap.collider.enabled = true;
        this.buyCheap.GetComponent<UIButton>().enabled = true;
        this.buyCheap.GetComponent<UIButtonScale>().enabled = true;
        this.buyCheap.GetComponent<UIButtonOffset>().enabled = true;
        this.buyCheap.GetComponent<UIButtonMessage>().enabled = true;

        this.buyExpensive.GetComponent<UIButton>().enabled = true;
        this.buyExpensive.GetComponent<UIButtonScale>().enabled = true;
        this.buyExpensive.GetComponent<UIButtonOffset>().enabled = true;
        this.buyExpensive.GetComponent<UIButtonMessage>().enabled = true;
    }

    public void DisableBuyButton() {
        this.buyCheap.collider.enabled = false;
        this.buyCheap.GetComponent<UIButton>().enabled = false;
        this.buyCheap.GetComponent<UIButtonScale>().enabled = false;
        this.buyCheap.GetComponent<UIButtonOffset>().enabled = false;
        this.buyCheap.GetComponent<UIButtonMessage>().enabled = false;

        this.buyExpensive.GetComponent<UIButton>().enabled = false;
        this.buyExpensive.GetComponent<UIButtonScale>().enabled = false;
        this.buyExpensive.GetComponent<UIButtonOffset>().enabled = false;
        this.buyExpensive.GetComponent<UIButtonMessage>().enabled = false;
    }

    /// <summary>
    /// Five parallel slot arrays, where entry i of each describes the same display slot. SetGatcha
    /// rebuilds all of them on every call through ResetArray.
    /// </summary>
    GatchaType[] _gatchatype = new GatchaType[5];
    GatchaGradeType[] gatchaGradeTypes = new GatchaGradeType[5];
    GatchaGradeType2[] gatchaGradeTypes2 = new GatchaGradeType2[5];
    GatchaDataType[] gatchaDataTypes = new GatchaDataType[5];
    string[] gatchaDataTitle = new string[5];

    private void ResetArray() {
        for ( int i = 0 ; i < 5 ; i++ ) {
            _gatchatype[i] = GatchaType.none;
            gatchaGradeTypes[i] = GatchaGradeType.none;
            gatchaGradeTypes2[i] = GatchaGradeType2.none;
            gatchaDataTypes[i] = GatchaDataType.none;
            gatchaDataTitle[i] = string.Empty;
        }
    }

    public void SetGatcha(PlayHeroData _PData , bool isSet) {
        // arrayIndex is the next free slot. It advances only for perks with a non-zero index, so
        // slots are packed in the order of the checks below. Example: with only KeepInvincible and
        // MoreCoin set, slot 0 is KeepInvincible, slot 1 is MoreCoin, and slots 2 to 4 stay none.
        int arrayIndex = 0;

        // Clearing first matters because the checks below only write filled slots. Without it,
        // slots from a previous hero would survive.
        ResetArray();

        if ( _PData.GatchaKeepHeroIndex != 0 ) {
            // Grade data is looked up by the stored index, while the slot type is fixed by which
            // field was checked.
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaKeepHeroIndex);
            _gatchatype[arrayIndex] = GatchaType.KeepHero;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            // The play data's GatchaDataType picks which grade field and which name table are
            // used. Only the matching grade array is written; the other stays none for this slot.
            if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                gatchaGradeTypes[arrayIndex] = tData.Gatcha1GradeType;

                Gatcha1Data GatchaData1 = DataManager.GetGatcha1Data(GatchaType.KeepHero);
                gatchaDataTitle[arrayIndex] = GatchaData1.GetGatchaName();
            }
            else {
                gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;

                Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.KeepHero);
                gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();
            }

            arrayIndex += 1;
        }

        if ( _PData.GatchaKeepInvincibleIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaKeepInvincibleIndex);
            _gatchatype[arrayIndex] = GatchaType.KeepInvincible;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                gatchaGradeTypes[arrayIndex] = tData.Gatcha1GradeType;

                Gatcha1Data GatchaData1 = DataManager.GetGatcha1Data(GatchaType.KeepInvincible);
                gatchaDataTitle[arrayIndex] = GatchaData1.GetGatchaName();
            }
            else {
                gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;

                Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.KeepInvincible);
                gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();
            }

            arrayIndex += 1;
        }

        if ( _PData.GatchaKeepMagneticIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaKeepMagneticIndex);
            _gatchatype[arrayIndex] = GatchaType.KeepMagnetic;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                gatchaGradeTypes[arrayIndex] = tData.Gatcha1GradeType;

                Gatcha1Data GatchaData1 = DataManager.GetGatcha1Data(GatchaType.KeepMagnetic);
                gatchaDataTitle[arrayIndex] = GatchaData1.GetGatchaName();
            }
            else {
                gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;

                Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.KeepMagnetic);
                gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();
            }
            arrayIndex += 1;
        }

        if ( _PData.GatchaMoreCoinIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaMoreCoinIndex);
            _gatchatype[arrayIndex] = GatchaType.MoreCoin;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                gatchaGradeTypes[arrayIndex] = tData.Gatcha1GradeType;

                Gatcha1Data GatchaData1 = DataManager.GetGatcha1Data(GatchaType.MoreCoin);
                gatchaDataTitle[arrayIndex] = GatchaData1.GetGatchaName();
            }
            else {
                gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;

                Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.MoreCoin);
                gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();
            }
            arrayIndex += 1;
        }

        if ( _PData.GatchaRunDeathIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaRunDeathIndex);
            _gatchatype[arrayIndex] = GatchaType.RunDeath;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                gatchaGradeTypes[arrayIndex] = tData.Gatcha1GradeType;

                Gatcha1Data GatchaData1 = DataManager.GetGatcha1Data(GatchaType.RunDeath);
                gatchaDataTitle[arrayIndex] = GatchaData1.GetGatchaName();
            }
            else {
                gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;

                Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.RunDeath);
                gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();
            }
            arrayIndex += 1;
        }

        if ( _PData.GatchaSAGaugeChargeIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaSAGaugeChargeIndex);
            _gatchatype[arrayIndex] = GatchaType.SAGaugeCharge;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                gatchaGradeTypes[arrayIndex] = tData.Gatcha1GradeType;

                Gatcha1Data GatchaData1 = DataManager.GetGatcha1Data(GatchaType.SAGaugeCharge);
                gatchaDataTitle[arrayIndex] = GatchaData1.GetGatchaName();
            }
            else {
                gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;

                Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.SAGaugeCharge);
                gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();
            }
            arrayIndex += 1;
        }

        // The last four perks always read Gatcha2 grade and name data, whatever GatchaDataType is.
        // Under Gatcha1 their gatchaGradeTypes entry therefore stays none until the loop below
        // turns it into d.
        if ( _PData.GatchaSAGaugeHeroIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaSAGaugeHeroIndex);
            _gatchatype[arrayIndex] = GatchaType.SAGaugeHero;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;

            Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.SAGaugeHero);
            gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();

            arrayIndex += 1;
        }

        if ( _PData.GatchaObstacleSAIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaObstacleSAIndex);
            _gatchatype[arrayIndex] = GatchaType.ObstacleSA;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;
            Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.ObstacleSA);
            gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();

            arrayIndex += 1;
        }

        if ( _PData.GatchaMostCoinIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaMostCoinIndex);
            _gatchatype[arrayIndex] = GatchaType.MostCoin;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;
            Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.MostCoin);
            gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();

            arrayIndex += 1;
        }

        if ( _PData.GatchaObstacleCoinIndex != 0 ) {
            GatchaGradeData tData = DataManager.GetGatchaGradeData(_PData.GatchaObstacleCoinIndex);
            _gatchatype[arrayIndex] = GatchaType.ObstacleCoin;
            gatchaDataTypes[arrayIndex] = _PData.GatchaDataType;
            gatchaGradeTypes2[arrayIndex] = tData.Gatcha2GradeType;
            Gatcha2Data GatchaData2 = DataManager.GetGatcha2Data(GatchaType.ObstacleCoin);
            gatchaDataTitle[arrayIndex] = GatchaData2.GetGatchaName();

            arrayIndex += 1;
        }

        int i = 0;
        int gachaPoint = 0;
        GatchaNum = 0;

        // A slot counts as filled when its type is non-zero; filled slots get a visible purple
        // sprite and add to GatchaNum. This loop reads _uiGatchaUnits[0] to [4], so that array
        // needs at least five entries.
        for ( int j = 0 ; j < 5 ; j++ ) {
            if ( _gatchatype[j] != 0 ) {
                GatchaNum++;
                _uiGatchaUnits[j].PurpleSprite.alpha = 1f;
            }
            else {
                _uiGatchaUnits[j].PurpleSprite.alpha = 0f;
            }
        }

        // isSet calls SetGatcha on each unit, otherwise Run; apart from that, both branches do the
        // same title, default-grade and point work. The loop indexes the five slot arrays and
        // _uiHeroStoreGatchaUnit with the same counter it uses for the units, so those arrays need
        // at least as many entries as _uiGatchaUnits.
        if ( isSet ) {
            foreach ( MyUIGatchaUnit unit in _uiGatchaUnits ) {
                _uiHeroStoreGatchaUnit[i].SetTitleLabel(gatchaDataTitle[i]);

                // A filled slot with no Gatcha1 grade is given d before it is shown and scored.
                // Under Gatcha1, the Gatcha2-only perks therefore count as grade d.
                if ( _gatchatype[i] != GatchaType.none && gatchaGradeTypes[i] == GatchaGradeType.none ) {
                    gatchaGradeTypes[i] = GatchaGradeType.d;
                }
                if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                    unit.SetGatcha(_gatchatype[i], (int)gatchaGradeTypes[i], gatchaDataTypes[i], isSet);
                    // Points are summed over every slot, filled or not, using the grade name as
                    // text.
                    gachaPoint += Common.GatchaPoint(gatchaGradeTypes[i].ToString());
                }
                else {
                    unit.SetGatcha(_gatchatype[i], (int)gatchaGradeTypes2[i], gatchaDataTypes[i], isSet);
                    gachaPoint += Common.GatchaPoint(gatchaGradeTypes2[i].ToString());
                }



                i++;
            }
        }
        else {
            foreach ( MyUIGatchaUnit unit in _uiGatchaUnits ) {
                _uiHeroStoreGatchaUnit[i].SetTitleLabel(gatchaDataTitle[i]);

                if ( _gatchatype[i] != GatchaType.none && gatchaGradeTypes[i] == GatchaGradeType.none ) {
                    gatchaGradeTypes[i] = GatchaGradeType.d;
                }
                if ( _PData.GatchaDataType == GatchaDataType.Gatcha1 ) {
                    unit.Run(_gatchatype[i], (int)gatchaGradeTypes[i], gatchaDataTypes[i], isSet);
                    gachaPoint += Common.GatchaPoint(gatchaGradeTypes[i].ToString());
                }
                else {
                    unit.Run(_gatchatype[i], (int)gatchaGradeTypes2[i], gatchaDataTypes[i], isSet);
                    gachaPoint += Common.GatchaPoint(gatchaGradeTypes2[i].ToString());
                }


                i++;
            }
        }

        // The sum is always divided by five, not by the number of filled slots. Example: a sum of
        // 12 gives 2.4, which GetGatchaGradeAverage maps to C, so the message carries grade_C. A
        // zero sum sends nothing.
        if ( gachaPoint != 0 ) {
            float AveragePoint = 0;
            // The builder is a shared field, so it is emptied before reuse.
            strings.Remove(0, strings.Length);
            strings.Append("grade_");
            AveragePoint = (gachaPoint / 5f);
            string GradeAverage = GetGatchaGradeAverage(AveragePoint);
            strings.Append(GradeAverage);
            MessageTarget.SendMessage("SetAverageGrade", strings.ToString());
        }

    
    }

    System.Text.StringBuilder strings = new System.Text.StringBuilder();

    /// <summary>
    /// Each call counts one slot down, and only the call that reaches exactly zero sends the end
    /// message. A count already at zero drops below it and never triggers.
    /// </summary>
    private void GatchaAnimNum() {
        GatchaNum--;
        if ( GatchaNum == 0 ) {
            MessageTarget.SendMessage("OnGatchaEndPopUpShow");
        }
    }

    /// <summary>
    /// Bands are checked top to bottom with inclusive ends, so 6.5 lands in AA before the AAA
    /// check. A value that matches no band, such as one above 7, returns the empty string, and the
    /// message becomes just grade_.
    /// </summary>
    private string GetGatchaGradeAverage(float _AveragePoint) {
        string average = string.Empty;

        if ( 0.5f >= _AveragePoint ) {
            average = "E";
        }
        else if ( 0.6f <= _AveragePoint && 1.5f >= _AveragePoint ) {
            average = "D";
        }
        else if ( 1.6f <= _AveragePoint && 2.5f >= _AveragePoint ) {
            average = "C";
        }
        else if ( 2.6f <= _AveragePoint && 3.5f >= _AveragePoint ) {
            average = "B";
        }
        else if ( 3.6f <= _AveragePoint && 5.5f >= _AveragePoint ) {
            average = "A";
        }
        else if ( 5.6f <= _AveragePoint && 6.5f >= _AveragePoint ) {
            average = "AA";
        }
        else if ( 6.5f <= _AveragePoint && 7f >= _AveragePoint ) {
            average = "AAA";
        }

        return average;
    }
}
