/*
 * Fills a popup that sets a passed gacha result beside the record stored under the
 * "OldCharInfoData_" key for the same character type. Show loads that stored record and reads the
 * gacha price from the goods list. It then runs SetGatchaNew on the passed data and SetGatchaOld
 * on the stored data. Each fills its own five-slot arrays with the kinds whose index is non-zero,
 * in a fixed order, then draws each filled slot's icon and grade badge and averages the grade
 * points into one more badge. Closing goes through the popup manager, and a flag decides whether
 * Confirm first calls the caller's delegate.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// Derives from APopup, whose cancel hook is overridden below. Show must run with its parameter
/// object before any slot holds data.
/// </summary>
public class Popup_GatchaSelect : APopup
{
    /// <summary>
    /// Shared scratch buffer for sprite names. Every user clears it with Remove(0, Length) before
    /// appending. The average block in each Set method leaves a name in it, and the lines right
    /// after that block read it.
    /// </summary>
    private StringBuilder strings = new StringBuilder();

	[SerializeField]
	UISprite _heroSprite;

	/// <summary>
	/// Slot icon objects for the passed result. The draw loops index these from 0 to 4, so the
	/// array set in the inspector needs at least five entries.
	/// </summary>
	[SerializeField]
	GameObject[] _gatchaSpriteNew;

	/// <summary>
	/// Grade badge per slot. Each redraw multiplies its scale by the ratio of the new sprite's size
	/// to the old one's, so the badge keeps each sprite's own proportions.
	/// </summary>
	[SerializeField]
	GameObject[] _gatchaGradeSpriteNew;

	/// <summary>
	/// Backing per slot. It is shown with alpha 1 when the slot holds a kind and hidden with alpha
	/// 0 when the slot is empty.
	/// </summary>
	[SerializeField]
	GameObject[] _gatchaPurpleSpriteNew;

	/// <summary>
	/// Shows the averaged grade letter for the passed result.
	/// </summary>
	[SerializeField]
	UISprite _AverageNew;

	[SerializeField]
	string	_audioCongratulationsName;

	/// <summary>
	/// These four fields mirror the fields above for the stored record that SetGatchaOld draws.
	/// </summary>
	[SerializeField]
	GameObject[] _gatchaSpriteOld;
	
	[SerializeField]
	GameObject[] _gatchaGradeSpriteOld;
	
	[SerializeField]
	GameObject[] _gatchaPurpleSpriteOld;
	
	[SerializeField]
	UISprite _AverageOld;

	/// <summary>
	/// Per-slot kind, where none marks an empty slot. The draw loops test only this value to decide
	/// whether a slot is drawn.
	/// </summary>
	GatchaType[] _gatchatypeNew = new GatchaType[5];
	GatchaType[] _gatchatypeOld = new GatchaType[5];

	/// <summary>
	/// Per-slot note of which data table the slot's grade came from. Every filled slot in one call
	/// gets the record's single GatchaDataType.
	/// </summary>
	GatchaDataType[] gatchaDataTypesNew = new GatchaDataType[5];
	GatchaDataType[] gatchaDataTypesOld = new GatchaDataType[5];

	/// <summary>
	/// Grades for Gatcha1 records, with the arrays below holding Gatcha2 grades. The record's
	/// GatchaDataType decides which of the two is read, not the slot.
	/// </summary>
	GatchaGradeType[] gatchaGradeTypesNew = new GatchaGradeType[5];
	GatchaGradeType[] gatchaGradeTypesOld = new GatchaGradeType[5];

	GatchaGradeType2[] gatchaGradeTypesNew2 = new GatchaGradeType2[5];
	GatchaGradeType2[] gatchaGradeTypesOld2 = new GatchaGradeType2[5];

	/// <summary>
	/// Per-slot display name, taken from the Gatcha1 or Gatcha2 table for the slot's kind.
	/// </summary>
	string[] gatchaDataTitleNew = new string[5];
	string[] gatchaDataTitleOld = new string[5];

	/// <summary>
	/// When true, Confirm calls the caller's delegate before closing. When false, Confirm only
	/// closes.
	/// </summary>
	bool _ConfirmFlag = false;

	[SerializeField]
	UILabel	_Price;

	/// <summary>
	/// Coin price of the matching gacha goods, copied from the goods list in Show.
	/// </summary>
	int Price;

	/// <summary>
	/// Set in Show. Holds the new result, the character type, and the delegate with its argument
	/// for Confirm.
	/// </summary>
	public PopUp_GatchaSelect_param popup_param;

	/// <summary>
	/// Clears the confirm flag when the object wakes, before Show runs.
	/// </summary>
	void Awake()
	{
		NewSelectCheck ();
	}

	/// <summary>
	/// param must be a PopUp_GatchaSelect_param, because the as cast gives null for any other type.
	/// The passed result's slots are drawn before the stored record's, and the sound plays last.
	/// </summary>
	public void Show(System.Object param)
	{
		popup_param = param as PopUp_GatchaSelect_param;

		// The key is "OldCharInfoData_" followed by the character type's enum name, so each
		// character type reads its own stored record.
		PlayHeroData _PData = (PlayHeroData)MyApplication.Instance.InfoManager.GetInfo ("OldCharInfoData_" + popup_param._characterType);
		
		strings.Remove (0, strings.Length);
		CharacterData data = DataManager.GetCharacterData ( popup_param._characterType );

		// Only buyable characters get a new hero picture, and others keep the sprite already set
		// in the scene. The name is the type name plus "_storeselect", and MakePixelPerfect sizes
		// the widget to that sprite.
		if(true == data.Buyable){
			strings.Remove (0, strings.Length);
			strings.Append (popup_param._characterType.ToString());
			strings.Append ("_storeselect");
			_heroSprite.spriteName = strings.ToString();
			_heroSprite.MakePixelPerfect();
		}

		GoodsInfo goodinfo = MyApplication.Instance.UserInfoManager.GetGoodsInfo ();
		System.Collections.IEnumerator ienum = goodinfo.GetGoodsEnumeratorList ();
		// Walks every goods entry. If several are gacha goods with item index 3, the price of the
		// last one found stays in both the label and the field.
		while (ienum.MoveNext ()) {
			GoodsUnitInfo goods = (GoodsUnitInfo)ienum.Current;
			if ( goods.Type == GoodsType.Gatcha && goods.ItemIndex == 3 ){
				_Price.text = goods.PriceCoin.ToString();
				Price = goods.PriceCoin;
			}
		}

		// The two Set calls share the strings buffer but write separate arrays and sprites, so
		// their order does not change either result.
		SetGatchaNew (popup_param._PlayHeroData);
		SetGatchaOld (_PData);
		
		string value1 = "Gacha_Congratulations";
		AudioController.Play(value1); 
	}

	public void Close()
	{
		// These manager calls run before either the close animation or the Destroy below, so they
		// happen even when the close is animated.
		PopupManager.Instance.ShowPopupNext ();
		PopupManager.Instance.PopUpDestroyCount ();
		
		//アニメーションしているならアニメーションを再生し、アニメーション終了時にDestroyを呼ぶ
		RootPopUpAnim ac = GetComponent<RootPopUpAnim> ();
		if( null != ac ){
			ac.Close();
		}
		//アニメーションしていないならそのままDestroy
		else{
			Destroy( gameObject );
		}		
	}
		

	/// <summary>
	/// Polled every frame while the popup exists.
	/// </summary>
	void Update()
	{
		// GetKeyDown is true only on the frame the key is pressed, so holding it reaches Close once.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Close ();
		}
	}

	/// <summary>
	/// Sends APopup's cancel action down the same Close path as the Escape key.
	/// </summary>
	protected override void OverridedCancelBtn()
	{
		Close ();
	}

	/// <summary>
	/// Both branches end in Close. The delegate is called with Value1_param first only when the
	/// flag is set and neither the param nor the delegate is null.
	/// </summary>
	void Confirm()
	{
		if (_ConfirmFlag == true) {
			if(popup_param != null) {
						if(popup_param.Value1_del != null) popup_param.Value1_del( popup_param.Value1_param );
			}

			Close ();

		} else {
			Close ();
		}
	}
		
	/// <summary>
	/// Clears the flag so that a later Confirm only closes.
	/// </summary>
	void NewSelectCheck()
	{
		_ConfirmFlag = false;
	}
	
	/// <summary>
	/// Sets the flag and confirms at once, so in one call the delegate runs and then the popup
	/// closes.
	/// </summary>
	void OldSelectCheck()
	{
		_ConfirmFlag = true;
		Confirm();
	}

	/// <summary>
	/// Empties the new-result slots before refilling. The Gatcha2 grade array is left as it is.
	/// Each filled slot gets its grade written during filling, and the grades of empty slots are
	/// never read.
	/// </summary>
	void ResetArray()
	{
		for (int i = 0; i < 5; i++) {
			_gatchatypeNew[i] = GatchaType.none;
			gatchaGradeTypesNew[i] = GatchaGradeType.none;
			gatchaDataTypesNew[i] = GatchaDataType.none;
			gatchaDataTitleNew[i] = string.Empty;
		}
	}

	/// <summary>
	/// The same reset for the stored-record arrays that SetGatchaOld uses.
	/// </summary>
	void ResetArrayOld()
	{
		for (int i = 0; i < 5; i++) {
			_gatchatypeOld[i] = GatchaType.none;
			gatchaGradeTypesOld[i] = GatchaGradeType.none;
			gatchaDataTypesOld[i] = GatchaDataType.none;
			gatchaDataTitleOld[i] = string.Empty;
		}
	}

	/// <summary>
	/// Fills slots in a fixed order of ten kinds, and each kind with a non-zero index takes the
	/// next free slot. With only the KeepInvincible and MoreCoin indexes set, slot 0 gets
	/// KeepInvincible, slot 1 gets MoreCoin, and slots 2 to 4 stay none. The index is the key into
	/// the grade table. The record's GatchaDataType picks both the grade column and the table the
	/// name comes from.
	/// </summary>
	public void SetGatchaOld(PlayHeroData _PData)
	{
		int count = 0;

		ResetArrayOld ();
		
		// count only grows, so the slot written is the number of kinds already found before this
		// one.
		if (_PData.GatchaKeepHeroIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaKeepHeroIndex);
			_gatchatypeOld[count] = GatchaType.KeepHero;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			
			// Gatcha1 records read the first grade column and the Gatcha1 name table. Any other
			// data type reads the second column and the Gatcha2 table.
			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesOld[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.KeepHero);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.KeepHero);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaKeepInvincibleIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaKeepInvincibleIndex);
			_gatchatypeOld[count] = GatchaType.KeepInvincible;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			
			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesOld[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.KeepInvincible);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.KeepInvincible);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaKeepMagneticIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaKeepMagneticIndex);
			_gatchatypeOld[count] = GatchaType.KeepMagnetic;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			
			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesOld[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.KeepMagnetic);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.KeepMagnetic);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaMoreCoinIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaMoreCoinIndex);
			_gatchatypeOld[count] = GatchaType.MoreCoin;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			
			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesOld[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.MoreCoin);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.MoreCoin);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaRunDeathIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaRunDeathIndex);
			_gatchatypeOld[count] = GatchaType.RunDeath;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			
			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesOld[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.RunDeath);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.RunDeath);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaSAGaugeChargeIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaSAGaugeChargeIndex);
			_gatchatypeOld[count] = GatchaType.SAGaugeCharge;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			
			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesOld[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.SAGaugeCharge);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.SAGaugeCharge);
				gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			}			
			count++;
		}
		
		// From here on, the kinds have no Gatcha1 branch. They always take the second grade column
		// and the Gatcha2 name table, whatever the record's data type.
		if (_PData.GatchaSAGaugeHeroIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaSAGaugeHeroIndex);
			_gatchatypeOld[count] = GatchaType.SAGaugeHero;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.SAGaugeHero);
			gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		if (_PData.GatchaObstacleSAIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaObstacleSAIndex);
			_gatchatypeOld[count] = GatchaType.ObstacleSA;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.ObstacleSA);
			gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		if (_PData.GatchaMostCoinIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaMostCoinIndex);
			_gatchatypeOld[count] = GatchaType.MostCoin;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.MostCoin);
			gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		if (_PData.GatchaObstacleCoinIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaObstacleCoinIndex);
			_gatchatypeOld[count] = GatchaType.ObstacleCoin;
			gatchaDataTypesOld[count] = _PData.GatchaDataType;
			gatchaGradeTypesOld2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.ObstacleCoin);
			gatchaDataTitleOld[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		// Running sum of grade points over the filled slots.
		int ponit = 0;
		
		// Loops over all five slot positions rather than up to count. The record's data type
		// decides which grade array every slot reads.
		for (int i = 0; i < 5; i++) {
			if(_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				if(_gatchatypeOld[i] != GatchaType.none) {
					strings.Remove (0, strings.Length);
					// The icon name is "Gacha_" plus the kind's enum name, for example
					// "Gacha_MoreCoin".
					strings.Append("Gacha_");
					strings.Append(_gatchatypeOld[i].ToString());
					_gatchaSpriteOld[i].SetActive(true);
					_gatchaSpriteOld[i].GetComponent<UISprite>().spriteName = strings.ToString();
					
					strings.Remove (0, strings.Length);
					strings.Append("grade_");
					// The badge name is "grade_" followed by the grade's enum name in upper case.
					strings.Append(gatchaGradeTypesOld[i].ToString().ToUpper());
					_gatchaGradeSpriteOld[i].SetActive(true);
					
					// The inner size is read before the sprite name changes and again after, so
					// the scale can be multiplied by their ratio. With an old inner width of 40, a
					// new one of 60 and an x scale of 1, the x scale becomes 1.5. z is kept.
					float OldHeight = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float OldWidth = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					_gatchaGradeSpriteOld[i].GetComponent<UISprite>().spriteName = strings.ToString();
					float NewHeight = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float NewWidth = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					_gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale = new Vector3( NewWidth/OldWidth * _gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale.x, NewHeight/OldHeight * _gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale.y, _gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale.z);
					
					_gatchaPurpleSpriteOld[i].GetComponent<UISprite>().alpha = 1f;
					// Points come from Common.GatchaPoint called with the grade's enum name as it
					// is, not upper-cased.
					ponit += Common.GatchaPoint(gatchaGradeTypesOld[i].ToString());
				}else {
					// An empty slot only hides its backing and adds nothing to the sum.
					_gatchaPurpleSpriteOld[i].GetComponent<UISprite>().alpha = 0f;
				}
			}else {
				if(_gatchatypeOld[i] != GatchaType.none) {
					strings.Remove (0, strings.Length);
					strings.Append("Gacha_");
					strings.Append(_gatchatypeOld[i].ToString());
					_gatchaSpriteOld[i].SetActive(true);
					_gatchaSpriteOld[i].GetComponent<UISprite>().spriteName = strings.ToString();
					
					strings.Remove (0, strings.Length);
					strings.Append("grade_");
					strings.Append(gatchaGradeTypesOld2[i].ToString().ToUpper());
					_gatchaGradeSpriteOld[i].SetActive(true);
					
					float OldHeight = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float OldWidth = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					_gatchaGradeSpriteOld[i].GetComponent<UISprite>().spriteName = strings.ToString();
					float NewHeight = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float NewWidth = _gatchaGradeSpriteOld[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					_gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale = new Vector3( NewWidth/OldWidth * _gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale.x, NewHeight/OldHeight * _gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale.y, _gatchaGradeSpriteOld[i].GetComponent<UISprite>().transform.localScale.z);
					
					_gatchaPurpleSpriteOld[i].GetComponent<UISprite>().alpha = 1f;
					ponit += Common.GatchaPoint(gatchaGradeTypesOld2[i].ToString());
				}else {
					_gatchaPurpleSpriteOld[i].GetComponent<UISprite>().alpha = 0f;
				}
			}
		}
		
		// The sum is always divided by five, so empty slots count as zero. If points 3, 3 and 2
		// fill three slots, 8 / 5 = 1.6 gives "C". A zero total gives "E".
		{
			float average = 0;
			strings.Remove (0, strings.Length);
			strings.Append("grade_");
			// The float cast keeps the fraction. For example, 7 points give 1.4 rather than 1,
			// which lands in the D band.
			average =(float)ponit / (float)5;
			string grad = GetGatchaGradeAverage (average);
			strings.Append (grad);
		}
		
		// The same resize as for the slot grades. The builder holds the average name built above.
		float height = _AverageOld.GetAtlasSprite().inner.height;
		float width = _AverageOld.GetAtlasSprite().inner.width;
		_AverageOld.spriteName = strings.ToString();
		float Nheight = _AverageOld.GetAtlasSprite().inner.height;
		float Nwidth = _AverageOld.GetAtlasSprite().inner.width;
		_AverageOld.transform.localScale = new Vector3( Nwidth/width * _AverageOld.transform.localScale.x, Nheight/height * _AverageOld.transform.localScale.y, _AverageOld.transform.localScale.z);
	}
	
	/// <summary>
	/// Does the same filling and drawing as SetGatchaOld, but writes to the new-result arrays and
	/// sprites. Show passes it the record from the popup parameter.
	/// </summary>
	public void SetGatchaNew(PlayHeroData _PData)
	{
		int count = 0;

		ResetArray();
		
		if (_PData.GatchaKeepHeroIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaKeepHeroIndex);
			_gatchatypeNew[count] = GatchaType.KeepHero;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;

			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesNew[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.KeepHero);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.KeepHero);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaKeepInvincibleIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaKeepInvincibleIndex);
			_gatchatypeNew[count] = GatchaType.KeepInvincible;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;

			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesNew[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.KeepInvincible);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.KeepInvincible);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaKeepMagneticIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaKeepMagneticIndex);
			_gatchatypeNew[count] = GatchaType.KeepMagnetic;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;

			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesNew[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.KeepMagnetic);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.KeepMagnetic);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaMoreCoinIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaMoreCoinIndex);
			_gatchatypeNew[count] = GatchaType.MoreCoin;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;

			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesNew[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.MoreCoin);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.MoreCoin);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaRunDeathIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaRunDeathIndex);
			_gatchatypeNew[count] = GatchaType.RunDeath;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;

			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesNew[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.RunDeath);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.RunDeath);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			}
			
			count++;
		}
		
		if (_PData.GatchaSAGaugeChargeIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaSAGaugeChargeIndex);
			_gatchatypeNew[count] = GatchaType.SAGaugeCharge;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;

			if (_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				gatchaGradeTypesNew[count] = grad.Gatcha1GradeType;
				Gatcha1Data GatchaId = DataManager.GetGatcha1Data (GatchaType.SAGaugeCharge);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			} else {
				gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
				Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.SAGaugeCharge);
				gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			}

			count++;
		}
		
		// As in SetGatchaOld, the last four kinds always use the second grade column and the
		// Gatcha2 table.
		if (_PData.GatchaSAGaugeHeroIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaSAGaugeHeroIndex);
			_gatchatypeNew[count] = GatchaType.SAGaugeHero;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;
			gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.SAGaugeHero);
			gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		if (_PData.GatchaObstacleSAIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaObstacleSAIndex);
			_gatchatypeNew[count] = GatchaType.ObstacleSA;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;
			gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.ObstacleSA);
			gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		if (_PData.GatchaMostCoinIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaMostCoinIndex);
			_gatchatypeNew[count] = GatchaType.MostCoin;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;
			gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.MostCoin);
			gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		if (_PData.GatchaObstacleCoinIndex != 0) {
			GatchaGradeData grad = DataManager.GetGatchaGradeData (_PData.GatchaObstacleCoinIndex);
			_gatchatypeNew[count] = GatchaType.ObstacleCoin;
			gatchaDataTypesNew[count] = _PData.GatchaDataType;
			gatchaGradeTypesNew2[count] = grad.Gatcha2GradeType;
			Gatcha2Data GatchaId = DataManager.GetGatcha2Data (GatchaType.ObstacleCoin);
			gatchaDataTitleNew[count] = GatchaId.GetGatchaName();
			count++;
		}
		
		int ponit = 0;
		
		// Draws each slot. The two branches differ only in which grade array supplies the badge
		// name and the points.
		for (int i = 0; i < 5; i++) {
			if(_PData.GatchaDataType == GatchaDataType.Gatcha1) {
				if(_gatchatypeNew[i] != GatchaType.none) {
					strings.Remove (0, strings.Length);
					strings.Append("Gacha_");
					strings.Append(_gatchatypeNew[i].ToString());
					_gatchaSpriteNew[i].SetActive(true);
					_gatchaSpriteNew[i].GetComponent<UISprite>().spriteName = strings.ToString();
					
					strings.Remove (0, strings.Length);
					strings.Append("grade_");
					strings.Append(gatchaGradeTypesNew[i].ToString().ToUpper());
					_gatchaGradeSpriteNew[i].SetActive(true);
					
					float OldHeight = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float OldWidth = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					_gatchaGradeSpriteNew[i].GetComponent<UISprite>().spriteName = strings.ToString();
					float NewHeight = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float NewWidth = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					// Scales the badge on each axis by the ratio of the new inner sprite size to
					// the old one, and leaves z unchanged.
					_gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale = new Vector3( NewWidth/OldWidth * _gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale.x, NewHeight/OldHeight * _gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale.y, _gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale.z);
					
					_gatchaPurpleSpriteNew[i].GetComponent<UISprite>().alpha = 1f;
					ponit += Common.GatchaPoint(gatchaGradeTypesNew[i].ToString());
				}else {
					_gatchaPurpleSpriteNew[i].GetComponent<UISprite>().alpha = 0f;
				}
			}else {
				if(_gatchatypeNew[i] != GatchaType.none) {
					strings.Remove (0, strings.Length);
					strings.Append("Gacha_");
					strings.Append(_gatchatypeNew[i].ToString());
					_gatchaSpriteNew[i].SetActive(true);
					_gatchaSpriteNew[i].GetComponent<UISprite>().spriteName = strings.ToString();
					
					strings.Remove (0, strings.Length);
					strings.Append("grade_");
					strings.Append(gatchaGradeTypesNew2[i].ToString().ToUpper());
					_gatchaGradeSpriteNew[i].SetActive(true);
					
					float OldHeight = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float OldWidth = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					_gatchaGradeSpriteNew[i].GetComponent<UISprite>().spriteName = strings.ToString();
					float NewHeight = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.height;
					float NewWidth = _gatchaGradeSpriteNew[i].GetComponent<UISprite>().GetAtlasSprite().inner.width;
					_gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale = new Vector3( NewWidth/OldWidth * _gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale.x, NewHeight/OldHeight * _gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale.y, _gatchaGradeSpriteNew[i].GetComponent<UISprite>().transform.localScale.z);
					
					_gatchaPurpleSpriteNew[i].GetComponent<UISprite>().alpha = 1f;
					ponit += Common.GatchaPoint(gatchaGradeTypesNew2[i].ToString());
				}else {
					_gatchaPurpleSpriteNew[i].GetComponent<UISprite>().alpha = 0f;
				}
			}
		}
		
		// The divisor is always five, whatever the number of filled slots; a zero total gives "E".
		{
			float average = 0;
			strings.Remove (0, strings.Length);
			strings.Append("grade_");
			average =(float)ponit / (float)5;
			string grad = GetGatchaGradeAverage (average);
			strings.Append (grad);
		}
		
		// Resizes the average badge the same way. At this point the buffer holds the name built in
		// the block just above.
		float height = _AverageNew.GetAtlasSprite().inner.height;
		float width = _AverageNew.GetAtlasSprite().inner.width;
		_AverageNew.spriteName = strings.ToString();
		float Nheight = _AverageNew.GetAtlasSprite().inner.height;
		float Nwidth = _AverageNew.GetAtlasSprite().inner.width;
		_AverageNew.transform.localScale = new Vector3( Nwidth/width * _AverageNew.transform.localScale.x, Nheight/height * _AverageNew.transform.localScale.y, _AverageNew.transform.localScale.z);
	}
	
	/// <summary>
	/// Maps an average point value to a grade letter using fixed bands, where callers pass the
	/// point sum divided by five. A sum of 15 gives 3.0, which falls in the 2.6 to 3.5 band and
	/// returns "B". A sum of 20 gives 4.0 and returns "A".
	/// </summary>
	string GetGatchaGradeAverage(float _AveragePoint)
	{
		string Rank = string.Empty;
		
		// The bands are tested from the lowest up and the first match wins. So 6.5, which lies in
		// both the AA and AAA bands, returns "AA".
		if( 0.5f >= _AveragePoint ) Rank = "E";
		else if( 0.6f <= _AveragePoint && 1.5f >= _AveragePoint) Rank = "D";
		else if( 1.6f <= _AveragePoint && 2.5f >= _AveragePoint) Rank = "C";
		else if( 2.6f <= _AveragePoint && 3.5f >= _AveragePoint) Rank = "B";
		else if( 3.6f <= _AveragePoint && 5.5f >= _AveragePoint) Rank = "A";
		else if( 5.6f <= _AveragePoint && 6.5f >= _AveragePoint) Rank = "AA";
		else if( 6.5f <= _AveragePoint && 7f >= _AveragePoint) Rank = "AAA";

		// Callers append the returned letter after "grade_" to form the average badge's sprite
		// name.
		return Rank;
	}
		
}
