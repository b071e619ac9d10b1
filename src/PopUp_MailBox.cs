using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Popup that holds the gift rows; _uiUnits mirrors the rows added under the grid.
/// </summary>
public class PopUp_MailBox : MyUIRoot
{
	/// <summary>
	/// 선물 전달 팝업 UI유닛
	/// </summary>
	[SerializeField]
	PopUp_MailBoxUnit _PopUp_MailBoxUnitAsset;
	
	/// <summary>
	/// 선물 전달 팝업 UI 유닛 컨테이너
	/// </summary>
	[SerializeField]
	MyNGUIGrid _giftListGrid;
	
	/// <summary>
	/// 선물 전달 팝업 UI에 대한 카메라 
	/// </summary>
	[SerializeField]
	UIDraggableCameraForMainLobby _giftCamera;

	/// <summary>
	/// Progress를 위한 Progress 팝업 
	/// </summary>
	[SerializeField]
	Popup_ProgressManager progress;

    [SerializeField]
    GameObject NoMailInfo;

	/// <summary>
	/// 팝업 UI 유닛 목록
	/// </summary>
	private List<PopUp_MailBoxUnit> _uiUnits = new List<PopUp_MailBoxUnit>();

	/// <summary>
	/// 보덜 팝업을 보여준다.
	/// </summary>
	public void Show()
	{
		OnMyEnable();
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Gets the mail box unit.
	/// </summary>
	/// <returns>The mail box unit.</returns>
	/// <param name="index">.</param>
	public PopUp_MailBoxUnit GetMailBoxUnit(int index)
	{
		return _uiUnits[index];
	}
	
	/// <summary>
	/// Gets the mail box units enumerator. 팝업 UI 목록 열거자
	/// </summary>
	/// <returns>.</returns>
	public IEnumerator GetMailBoxUnitsEnumerator()
	{
		return _uiUnits.GetEnumerator();
	}
	
	/// <summary>
	/// 팝업 초기화
	/// </summary>
	void Awake()
	{
		//binding -> Asset에 인스턴스가 있는 상태에서 Awake.Start 문제없이 작동하도록 인스턴스 하나 지운다. 
		foreach(Transform element in _giftListGrid.transform)
		{
			GameObject.Destroy(element.gameObject);
		}
		OnMyDisable();
	}
	
	/// <summary>
	/// 팝업 UI 목록을 초기화 한다
	/// </summary>
	public void ClearMailBoxUnits()
	{
		foreach (PopUp_MailBoxUnit unit in _uiUnits)
		{
			GameObject.Destroy(unit.gameObject);
		}
		_uiUnits.Clear();
	}

    public void SetNoMailInfo(bool _Flag)
    {
        NoMailInfo.SetActive(_Flag);
    }

	/// <summary>
	/// Deletes my gift cell.
	/// </summary>
	/// <param name="unit">Unit.</param>
	void DeleteMyGiftCell(PopUp_MailBoxUnit unit)
	{
		// The reward is credited to the inventory before any list or mail bookkeeping.
		SetInventory(unit.ItemType, unit.ItemCount);

		// The count after this gift is removed, e.g. 5 rows give 4, and it is sent with the
		// analytics event.
		int mailListCount = _uiUnits.Count - 1;

		// Type 3 credits nothing and sends no event; any type not listed is ignored.
		if (unit.ItemType == 1)
		{
			TaldaTix.itemInfo energy = new TaldaTix.itemInfo("Energy", unit.ItemCount.ToString());
			MyApplication.Instance.SendDMOinAppCurrencyAction("Energy", (float)1.0f, "GUI_Tap_Mailbox_Accept_Case", energy, "consumable", mailListCount);
		}
		else if (unit.ItemType == 2)
		{
			TaldaTix.itemInfo gold = new TaldaTix.itemInfo("Gold", unit.ItemCount.ToString());
			MyApplication.Instance.SendDMOinAppCurrencyAction("Gold", (float)1.0f, "GUI_Tap_Mailbox_Accept_Case", gold, "consumable", mailListCount);
		}
		else if (unit.ItemType == 3) 
		{
		}
		else if(unit.ItemType == 20 ||
		        unit.ItemType == 21 ||
		        unit.ItemType == 22 ||
		        unit.ItemType == 23 ||
		        unit.ItemType == 24 ||
		        unit.ItemType == 25)
		{
			// Items are always reported with amount "1", whatever ItemCount is.
			TaldaTix.itemInfo item = new TaldaTix.itemInfo(((ItemType)unit.ItemType).ToString(), "1");
			MyApplication.Instance.SendDMOinAppCurrencyAction("Item", (float)1.0f, "GUI_Tap_Mailbox_Accept_Case",
			                                                  item, "consumable", mailListCount);
		}

		int rank = 0;
		// This finds the row that was tapped, even when several gifts share one sender.
		foreach (PopUp_MailBoxUnit element in _uiUnits)
		{
			if (element == unit)
				break;
			rank++;
		}
		// If no row matches, rank equals Count and RemoveAt throws ArgumentOutOfRangeException.
		_uiUnits.RemoveAt(rank);

		int removeIndex = 0;
		rank = 0;
		MailInfo mailInfo = MyApplication.Instance.UserInfoManager.GetMailInfo();
		for(rank=0;rank<mailInfo.Count();++rank)
		{
			// If no mail matches, removeIndex stays 0 and the first mail entry is removed.
			if(unit.Sequence == mailInfo.GetMailUnitInfo(rank).Sequence)
			{
				removeIndex = rank;
				break;
			}
		}
		mailInfo.RemoveMailUnitInfo(removeIndex);

		if(_uiUnits.Count > 0)
		{
			SetNoMailInfo(false);
		}
		else
		{
			SetNoMailInfo(true);
		}

		unit.DestroyOnUint();
		
		// Reposition runs now and again after 0.5 seconds, because the destroyed row is removed
		// only at the end of the frame.
		_giftListGrid.repositionNow = true;
		_giftListGrid.Reposition();

		StartCoroutine("DeleteCell");

		CheckMailCount();
	}

	/// <summary>
	/// 선물에 따른 보유 재화 갱신
	/// </summary>
	/// <param name="_ItemType"></param>
	/// <param name="_ItemCount"></param>
	void SetInventory(int _ItemType, int _ItemCount)
	{
		switch(_ItemType)
		{
			//에너지
		case 1:
			int tempE = MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy;
			MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy = tempE + _ItemCount;
			break;

			//골드
		case 2:
			int tempG = MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney;
			MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney = tempG + _ItemCount;
			break;

			//펫
		case 3:
			break;

			//아이템
		case 20:
		case 21:
		case 22:
		case 23:
		case 24:
		case 25:
			// Types 20 to 25 map to ItemType 1 to 6, e.g. 22 minus 19 gives 3.
			SetItemForInventory(_ItemType - 19, _ItemCount);
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// 재화가 아이템일시 호출
	/// </summary>
	/// <param name="_ItemType"></param>
	/// <param name="_ItemCount"></param>
	void SetItemForInventory(int _ItemType, int _ItemCount)
	{
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		ItemListInfo itemInfo = userInfo.ItemListInfo;
		ItemType itemType = (ItemType)_ItemType;
		int itemCount = 0;
		// This uses GetItemInfo's result without a null check, so it needs an entry for every item
		// type that can arrive.
		itemCount = itemInfo.GetItemInfo(itemType).Amount;
		itemInfo.ReplaceItemInfo(new ItemInfo(itemType, itemCount + _ItemCount));
	}

	IEnumerator DeleteCell()
	{
		yield return new WaitForSeconds(0.5f);
		_giftListGrid.repositionNow = true;
		_giftListGrid.Reposition();
	}

	/// <summary>
	/// 선물 팝업 UI 목록 정보 갱신
	/// </summary>
	public void AddMailListUnit(MailUnitInfo info, int rank)
	{
		PopUp_MailBoxUnit asset = null;

		asset = BuildMailListUnit(info, rank);
		if(asset == null)
			return;
		
		asset.transform.parent = _giftListGrid.transform;
		asset.transform.localPosition = new Vector3(0.0f, 0.0f, -8.0f);
		asset.transform.localScale = Vector3.one;
		asset.gameObject.name = string.Format("{0:00}", rank);

		_uiUnits.Add(asset);

		CheckMailCount();

		//배치
		_giftListGrid.Reposition();
	}

	private PopUp_MailBoxUnit BuildMailListUnit(MailUnitInfo info, int rank)
	{
		PopUp_MailBoxUnit asset = null;

		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		// Mail sent by the player is skipped, compared by the string forms of the ids.
		if(userInfo.Wid.ToString() != info.SenderWid.ToString())
		{
			asset = _PopUp_MailBoxUnitAsset;
		}
		else
		{
			return null;
		}

		if (asset == null)
			return null;

		PopUp_MailBoxUnit unit = (PopUp_MailBoxUnit)GameObject.Instantiate(asset);

		unit.MessageTarget = this.MessageTarget;
		unit.UIDragCamera.draggableCamera = _giftCamera;

		unit.Init(this.gameObject, info, rank);

		Debug.Log(string.Format(
			"Mail list unit instantiated at coordinates ({0},{1}).",
			unit.transform.position.x,
			unit.transform.position.y));

		return unit;
	}

	/// <summary>
	/// 프로그레스를 시작한다
	/// </summary>
	void OnBtnStartProgress()
	{
		progress.StartProgressScen();
	}
	
	/// <summary>
	/// 프로그레스를 멈춘다
	/// </summary>
	void OnBtnEndProgress()
	{
		progress.StopProgressScene();
	}

    /// <summary>
    /// 선물 팝업을 숨긴다
    /// </summary>
    void OnBtnDisablemailListPopUp()
    {
        MailBox.Instance.OnBtnDisablemailListPopUp();
        gameObject.SetActive(false);
    }

	void CheckMailCount()
	{
	}
}
