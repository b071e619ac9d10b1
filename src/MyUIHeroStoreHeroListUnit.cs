/*
 * Draws one hero slot of the store list and forwards its taps to the object in MessageTarget. Init
 * copies the id, index and purchase state from a HeroCharacterInfo, then sets the name label,
 * sprites and gacha slots from the hero's CharacterData. Buyable heroes, shown-only (LobbyShow)
 * heroes and hidden heroes each get a different look. Taps reach the list by SendMessage:
 * "OnBtnHeroListUnit" selects, and for the info button "OnBtnHeroShopInfoUnit" follows after a
 * short delay. A static flag shared by every unit blocks further info taps until UnlockInput
 * clears it, and OnInfoMessageBtn re-enables this unit's info button.
 */
using UnityEngine;
using System.Collections;
using System.Text;


/// <summary>
/// Hero가 선택되지 않았을 때 image와 Hero가 선택되었을 때 image를 바꾼다.
/// </summary>
public class MyUIHeroStoreHeroListUnit : MyUI
{
	[SerializeField]
	private UIPanel _unselectedPanel;
	[SerializeField]
	private UIPanel _selectedPanel;
	
	[SerializeField]
	private MyNGUIDragCamera _dragCamera;
	
	[SerializeField]
	private UITexture _heroTexture;
	[SerializeField]
	private UISprite _heroSprite;
	
	[SerializeField]
	private UITexture _heroTextureSelected;
	[SerializeField]
	private UISprite _heroSpriteSelected;

	[SerializeField]
	private Vector2 _heroTextureSize;
	
	[SerializeField]
	private UILabel _nameLabel;

	[SerializeField] 
	private UISprite _Lock;
	
	[SerializeField] 
	private UISprite _Info;

	[SerializeField]
	private UIButtonMessage _InfoBtn;
	

	private CharacterType _characterType;

	[SerializeField]
	private string _CommingSoonSprieName;
	[SerializeField]
	private float _CommingSonnSpriteOffsetY;
	
	private bool _isLocked;
	
	
	
	private int _index;
	
	private bool _isSelected;
	
	private bool _isPurchased;

	/// <summary>
	/// One builder is reused for every sprite name and action string, and each use clears it with
	/// Remove(0, Length) first.
	/// </summary>
	private StringBuilder _sb = new StringBuilder();
	/// <summary>
	/// Holds the grade string started in SetGatchaAverage.
	/// </summary>
	private StringBuilder strings = new StringBuilder();

	/// <summary>
	/// These are five parallel slots filled by SetGatchaAverage; slot i pairs a stat type with its
	/// grade, taken from one of the two grade arrays.
	/// </summary>
	private GatchaType[] _gatchatypeNew = new GatchaType[5];
	private GatchaGradeType[] gatchaGradeTypesNew = new GatchaGradeType[5];
	private GatchaGradeType2[] gatchaGradeTypesNew2 = new GatchaGradeType2[5];
	private GatchaDataType[] gatchaDataTypesNew = new GatchaDataType[5];
	private string[] gatchaDataTitleNew = new string[5];
	private bool _hasGatcha;

	
	private void Awake()
	{
		// Each unit gets its own copy of the material, so later changes to one unit's texture
		// material don't reach the shared asset or other units.
		_heroTexture.material = new Material(_heroTexture.material);
		_heroTextureSelected.material = new Material(_heroTextureSelected.material);
	}


	public CharacterType CharacterType
	{
		get { return _characterType; }
	}
	
	
	public int Index
	{
		get { return _index; }
	}
	
	
	public bool IsPurchased
	{
		get { return _isPurchased; }
	}
	
	
	public MyNGUIDragCamera DragCamera
	{
		get { return _dragCamera; }
	}
	
	
	/// <summary>
	/// 해당 Hero의 캐릭터 타입을 바탕으로 썸네일 텍스쳐를 불러온다.
	/// </summary>
	public void Init(HeroCharacterInfo info)
	{
		_characterType = info.HeroID;
		_index = info.Index;
		_isPurchased = info.IsPurchased;

		// SetInfo reads _characterType to decide whether to hide the name, so the fields above
		// must be set before this call.
		SetInfo(_characterType);
		SetGatchaAverage(info);

		CharacterData charaData = DataManager.GetCharacterData(info.HeroID);
		// Buyable heroes get their normal sprites. For example, CharacterType.Agent gives
		// "Agent_storeselect" when unselected and "Agent_s" when selected.
		if(charaData.Buyable)
			{
				_sb.Remove(0, _sb.Length);
				_sb.Append(info.HeroID.ToString());
				_sb.Append("_storeselect");
				_heroSprite.spriteName = _sb.ToString();
				_heroSprite.MakePixelPerfect();
			
				_sb.Remove(0, _sb.Length);
				_sb.Append(info.HeroID.ToString());
				_sb.Append("_s");
				_heroSpriteSelected.spriteName = _sb.ToString();
				_heroSpriteSelected.MakePixelPerfect();
			}
		else if (!charaData.Buyable && charaData.LobbyShow)
			{
				_sb.Remove(0, _sb.Length);
				_sb.Append(info.HeroID.ToString());
				_sb.Append("_storeselect");
				_heroSprite.spriteName = _sb.ToString();
				_heroSprite.MakePixelPerfect();
				
				_sb.Remove(0, _sb.Length);
				_sb.Append(info.HeroID.ToString());
				_sb.Append("_s");
				_heroSpriteSelected.spriteName = _sb.ToString();
				_heroSpriteSelected.MakePixelPerfect();

				// Heroes that are shown but not buyable use the same sprites, then SetSilhouette
				// blacks them out and shows the coming-soon marker.
				SetSilhouette();
			}
		else
			{
				// Heroes that are neither buyable nor LobbyShow hide both sprites. The prefab must
				// have a child named "SpriteAgentLocked", since its gameObject is read directly.
				_heroSprite.gameObject.SetActive(false);
				_heroSpriteSelected.gameObject.SetActive(false);
				transform.FindChild("SpriteAgentLocked").gameObject.SetActive(true);
			}
	}
	
	public void SetInfo(CharacterType characterType)
	{
		CharacterData charaData = DataManager.GetCharacterData(characterType);
		// The name comes from this parameter, but SetInfo(string) checks Buyable for
		// _characterType, not for characterType.
		SetInfo(charaData.GetName());
	}

	public void SetInfo(string name)
	{
		_nameLabel.text = name;

		CharacterData charaData = DataManager.GetCharacterData(_characterType);
		if(false == charaData.Buyable)
			_nameLabel.gameObject.SetActive(false);
	}

	public void SetSilhouette()
	{
		_heroSprite.color = Color.black;
		_heroSpriteSelected.color = Color.black;

		// Requires a child named "SpriteComingSoon"; tinting both sprites black leaves only the
		// hero's outline.
		transform.FindChild("SpriteComingSoon").gameObject.SetActive(true);

	}
	

	
	public bool IsLocked()
	{
		return _isLocked;
	}
	
	
	public void Lock()
	{
		// The lock shows through both the GameObject and the sprite component, and it is mirrored
		// in _isLocked for IsLocked.
		_Lock.gameObject.SetActive(true);
		_Lock.enabled = true;
		_isLocked = true;
	}
	
	
	public void UnLock()
	{
		_Lock.gameObject.SetActive(false);
		_Lock.enabled = false;
		_isLocked = false;
	}


	public void LockHeroInfo()
	{
		// Hides the info sprite; UnLockHeroInfo shows it again, and the list calls that for
		// Buyable heroes.
		_Info.gameObject.SetActive (false);
		_Info.enabled = false;
	}
	
	
	public  void UnLockHeroInfo()
	{
		_Info.gameObject.SetActive (true);
		_Info.enabled = true;
	}
	
	
	private void OnBtnHeroListUnit(GameObject btnObj)
	{		
		_sb.Remove(0, _sb.Length);
		_sb.Append("GUI_Tap_Shop_");
		_sb.Append(CharacterType.ToString());
		// Sends the store action name, for example "GUI_Tap_Shop_Agent", then asks the list to
		// select this unit. The list ignores the request if the unit is already selected.
		MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);
		MessageTarget.SendMessage("OnBtnHeroListUnit", this);
	}

	/// <summary>
	/// Static, so every unit shares it: once any unit's info button is tapped, all units ignore
	/// info taps until UnlockInput runs.
	/// </summary>
	private static bool mInputLock = false;
	
	public static void UnlockInput()
	{
		mInputLock = false;
	}

	private void OnBtnHeroInfoUnit(GameObject btnObj)
	{
		if(mInputLock)
			return;
		
		mInputLock = true;


		_sb.Remove(0, _sb.Length);
		_sb.Append("GUI_Tap_Shop_");
		_sb.Append(CharacterType.ToString());
		MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);



		// The info button stays disabled until OnInfoMessageBtn runs, which the list calls when
		// the info popup ends.
		_InfoBtn.enabled = false;
		MessageTarget.SendMessage("OnBtnHeroListUnit", this);
		// Started by name, so renaming CharacterInfoBtnAction breaks this call. Selection is sent
		// first, and the info request follows inside the coroutine.
		StartCoroutine("CharacterInfoBtnAction");
	}


	IEnumerator CharacterInfoBtnAction()
	{

		// Waits 0.2 seconds after the select message, then logs the "_Info" action and asks the
		// list to open the info popup.
		yield return new WaitForSeconds(0.2f);

		_sb.Remove(0, _sb.Length);
		_sb.Append("GUI_Tap_Shop_");
		_sb.Append(CharacterType.ToString());
		_sb.Append("_Info");
		MyApplication.Instance.SendDMOgameAction("store", _sb.ToString(), string.Empty, string.Empty);

		MessageTarget.SendMessage("OnBtnHeroShopInfoUnit", this);
	}

	public void OnInfoMessageBtn()
	{
		_InfoBtn.enabled = true;
	}
	
	public bool IsSelected()
	{
		return _isSelected;
	}
	
	public void Select()
	{
		// The name label is hidden while selected and shown again by Unselect; the two panels swap
		// so only one is drawn.
		_nameLabel.enabled = false;
		_selectedPanel.enabled = true;
		_unselectedPanel.enabled = false;
		_isSelected = true;
	}
	
	public void Unselect()
	{
		_nameLabel.enabled = true;
		_selectedPanel.enabled = false;
		_unselectedPanel.enabled = true;
		_isSelected = false;
	}

	private void ResetArray()
	{
		// Clears only the type slots and the price-level-1 grades; when points are summed, any
		// slot whose type is none is skipped.
		for (int i = 0; i < 5; ++i)
		{
			_gatchatypeNew[i] = GatchaType.none;
			gatchaGradeTypesNew[i] = GatchaGradeType.none;
		}
	}

	/// <summary>
	/// Packs the hero's nonzero gacha stats into the five slots in the fixed order below, then
	/// totals their grade points.
	/// </summary>
	public void SetGatchaAverage(HeroCharacterInfo _PData)
	{
		int index = 0;
		ResetArray();

		if( _PData.KeepHero != 0)
		{
			// Each stat's value is itself the key for its grade data. Price level 1 stores
			// Gatcha1GradeType in the first grade array, and any other level stores
			// Gatcha2GradeType in the second.
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.KeepHero );
			_gatchatypeNew[index] = GatchaType.KeepHero;
			
			if(_PData.PriceLevel == 1)
				gatchaGradeTypesNew[index] = GachaData.Gatcha1GradeType;
			else
				gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		if( _PData.KeepInvincible != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.KeepInvincible );
			_gatchatypeNew[index] = GatchaType.KeepInvincible;
			
			if(_PData.PriceLevel == 1)
				gatchaGradeTypesNew[index] = GachaData.Gatcha1GradeType;
			else
				gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		if( _PData.KeepMagnetic != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.KeepMagnetic );
			_gatchatypeNew[index] = GatchaType.KeepMagnetic;
			
			if(_PData.PriceLevel == 1)
				gatchaGradeTypesNew[index] = GachaData.Gatcha1GradeType;
			else
				gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		
		if( _PData.MoreCoin != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.MoreCoin );
			_gatchatypeNew[index] = GatchaType.MoreCoin;
			
			if(_PData.PriceLevel == 1)
				gatchaGradeTypesNew[index] = GachaData.Gatcha1GradeType;
			else
				gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		
		if( _PData.RunDeath != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.RunDeath );
			_gatchatypeNew[index] = GatchaType.RunDeath;
			
			if(_PData.PriceLevel == 1)
				gatchaGradeTypesNew[index] = GachaData.Gatcha1GradeType;
			else
				gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		if( _PData.SAGaugeCharge != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.SAGaugeCharge );
			_gatchatypeNew[index] = GatchaType.SAGaugeCharge;
			
			if(_PData.PriceLevel == 1)
				gatchaGradeTypesNew[index] = GachaData.Gatcha1GradeType;
			else
				gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		if( _PData.SAGaugeHero != 0)
		{
			// From here on, the stats always use Gatcha2GradeType, whatever the price level.
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.SAGaugeHero );
			_gatchatypeNew[index] = GatchaType.SAGaugeHero;
			gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		if( _PData.ObstacleSA != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.ObstacleSA );
			_gatchatypeNew[index] = GatchaType.ObstacleSA;
			gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		
		if( _PData.MostCoin != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.MostCoin );
			_gatchatypeNew[index] = GatchaType.MostCoin;
			gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		
		if( _PData.ObstacleCoin != 0)
		{
			GatchaGradeData GachaData = DataManager.GetGatchaGradeData((int)_PData.ObstacleCoin );
			_gatchatypeNew[index] = GatchaType.ObstacleCoin;
			gatchaGradeTypesNew2[index] = GachaData.Gatcha2GradeType;
			++index;
		}
		
		int point = 0;
		float averagePoint = 0;
		// Points come from each filled slot's grade name, read from the array that matches the
		// price level.
		for(int i = 0; i < 5; ++i)
		{
			if( _PData.PriceLevel == 1 )
			{
				if (_gatchatypeNew[i] != GatchaType.none)
				{
					point += Common.GatchaPoint(gatchaGradeTypesNew[i].ToString());
				}
			}
			else 
			{
				if( _gatchatypeNew[i] != GatchaType.none) 
				{
					point +=  Common.GatchaPoint(gatchaGradeTypesNew2[i].ToString()); 
				}

			}
		}
		
		if(point != 0)
		{
			strings.Remove(0, strings.Length);
			strings.Append("grade_");
			// Divides by the five slots, not by the number filled: two slots worth 3 points each
			// give 6 / 5 = 1.2.
			averagePoint = (float)point / 5.0f;

			_hasGatcha = true;
		}
		
	}
	
	/// <summary>
	/// Maps an average to a grade letter. For example, 1.2 falls in 0.6–1.5 and gives "D", 2.0
	/// gives "C", and 0.5 or less gives "E".
	/// </summary>
	private string GetGatchaGradeAverage(float _AveragePoint)
	{
		string gradeWord = string.Empty;
		
		if(0.5f >= _AveragePoint)
			gradeWord = "E";
		else if(0.6f <= _AveragePoint && 1.5f >= _AveragePoint)
			gradeWord = "D";
		else if(1.6f <= _AveragePoint && 2.5f >= _AveragePoint)
			gradeWord = "C";
		else if(2.6f <= _AveragePoint && 3.5f >= _AveragePoint)
			gradeWord = "B";
		else if(3.6f <= _AveragePoint && 5.5f >= _AveragePoint)
			gradeWord = "A";
		else if(5.6f <= _AveragePoint && 6.5f >= _AveragePoint)
			gradeWord = "AA";	
		else if(6.5f <= _AveragePoint && 7f >= _AveragePoint)
			gradeWord = "AAA";
		
		
		return gradeWord;
	}
}
