/*
 * Builds and maintains the lobby's scrollable ranking list. Rows are instantiated from prefabs,
 * parented under a UITable and kept in _uiUnits in the order they were added, which index lookups
 * and enumeration follow. Each row receives this object's MessageTarget and the shared draggable
 * camera, so dragging any row drags the whole list. After adding rows with AddRankingUnit, callers
 * must call Reposition, because only the dummy-row method lays out the table itself. A separate
 * label shows the time left, formatted from a count of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyUIMainLobbyRanking : MyUI
{
	[SerializeField]
	private UILabel _rankingRemainTimeLabel;

	[SerializeField]
	private string _rankingRemainTimeTextFormatDay;

	[SerializeField]
	private string _rankingRemainTimeTextFormatHour;

	[SerializeField]
	private string _rankingRemainTimeTextFormatMinute;

	[SerializeField]
	private MyUIMainLobbyRankingUnitMe _rankingUnitMeAsset;

	[SerializeField]
	private MyUIMainLobbyRankingUnitFriend _rankingUnitFriendAsset;

	[SerializeField]
	private MyUIMainLobbyRankingUnitAlphaZeroDummy _rankingUnitAlphaZeroDummyAsset;

	[SerializeField]
	private UITable _rankingTable;

	[SerializeField]
	private UIDraggableCameraForMainLobby _rankingCamera;

	private float timer;

	public bool flagReFlashRankingList;

	/// <summary>
	/// Rows in the order they were added; ClearRankingUnits is the only place that empties it.
	/// </summary>
	private List<MyUIMainLobbyRankingUnit> _uiUnits = new List<MyUIMainLobbyRankingUnit>();

	public MyUIMainLobbyRankingUnit GetRankingUnit(int index)
	{
		return _uiUnits[index];
	}

	public IEnumerator GetRankingUnitsEnumerator()
	{
		return _uiUnits.GetEnumerator();
	}

	private void Awake()
	{
		// Removes any rows already placed under the table in the scene, so the list starts empty.
		foreach (Transform item in _rankingTable.transform)
		{
			Object.Destroy(item.gameObject);
		}
		_rankingCamera.OnPressDel = OnMyPress;
	}

	public void OnMyPress(bool isPressed)
	{
		if (!isPressed && flagReFlashRankingList)
		{
		}
	}

	private void Update()
	{
		timer += Time.deltaTime;
		// Checks the camera at most every 0.1 seconds; once its local y passes 23 the list is
		// flagged for refreshing, and nothing in this class clears the flag.
		if (timer > 0.1f)
		{
			timer = 0f;
			if (23f < _rankingCamera.gameObject.transform.localPosition.y)
			{
				flagReFlashRankingList = true;
			}
		}
	}

	private void KaKaoFriendReflashFnc()
	{
		MessageTarget.SendMessage("KaKaoFriendReflash");
	}

	public void InitDraggleCamera()
	{
		// Removing the SpringPosition stops any spring motion that would carry the camera away
		// from the reset position set next.
		Object.Destroy(_rankingCamera.GetComponent<SpringPosition>());
		_rankingCamera.transform.localPosition = Vector3.one;
	}

	public void Reposition()
	{
		_rankingTable.Reposition();
	}

	public void SetRankingRemainTime(int sec)
	{
		// Drops the leftover seconds and adds one hour, so any non-negative input lands in the
		// hour or day format: 90061 becomes 93660, shown as 1 day, 2 hours, 1 minute; 125 becomes
		// 3720, shown as 1 hour, 2 minutes.
		int num = sec % 60;
		sec += 3600 - num;
		string text = null;
		if (86400 <= sec)
		{
			int num2 = sec / 86400;
			int num3 = sec % 86400 / 3600;
			int num4 = sec % 3600 / 60;
			text = string.Format(_rankingRemainTimeTextFormatDay, num2, num3, num4);
		}
		else if (3600 <= sec)
		{
			int num5 = sec / 3600;
			int num6 = sec % 3600 / 60;
			text = string.Format(_rankingRemainTimeTextFormatHour, num5, num6);
		}
		else
		{
			int num7 = sec / 60;
			text = string.Format(_rankingRemainTimeTextFormatMinute, num7);
		}
		_rankingRemainTimeLabel.text = text;
	}

	public void ClearRankingUnits()
	{
		foreach (MyUIMainLobbyRankingUnit uiUnit in _uiUnits)
		{
			// Destroy takes effect at the end of the frame, so until then these rows stay under
			// the table; the prefix stops them carrying the two-digit rank names given to new
			// rows.
			uiUnit.gameObject.name = "9" + uiUnit.gameObject.name;
            uiUnit.StopCoroutineGiftTimer();
			Object.Destroy(uiUnit.gameObject);
		}
		_uiUnits.Clear();
	}

	public void AddRankingUnit(RankingUnit info, int rank)
	{
		MyUIMainLobbyRankingUnit myUIMainLobbyRankingUnit = BuildRankingUnit(info);
		myUIMainLobbyRankingUnit.transform.parent = _rankingTable.transform;
		myUIMainLobbyRankingUnit.transform.localScale = Vector3.one;
		// Zero-padded rank, e.g. rank 7 becomes "07".
		myUIMainLobbyRankingUnit.gameObject.name = string.Format("{0:00}", rank);
		_uiUnits.Add(myUIMainLobbyRankingUnit);
	}

	private MyUIMainLobbyRankingUnit BuildRankingUnit(RankingUnit info)
	{
		// Every row is built from the friend prefab, whatever info contains.
		MyUIMainLobbyRankingUnit rankingUnitFriendAsset = _rankingUnitFriendAsset;
		MyUIMainLobbyRankingUnit myUIMainLobbyRankingUnit = (MyUIMainLobbyRankingUnit)Object.Instantiate(rankingUnitFriendAsset);
		myUIMainLobbyRankingUnit.MessageTarget = MessageTarget;
		myUIMainLobbyRankingUnit.UIDragCamera.draggableCamera = _rankingCamera;
		myUIMainLobbyRankingUnit.Init(info);
		return myUIMainLobbyRankingUnit;
	}

	public void AddRankingUnitAlphaZeroDummy(int rank)
	{
		MyUIMainLobbyRankingUnit myUIMainLobbyRankingUnit = (MyUIMainLobbyRankingUnit)Object.Instantiate(_rankingUnitAlphaZeroDummyAsset);
		myUIMainLobbyRankingUnit.MessageTarget = MessageTarget;
		myUIMainLobbyRankingUnit.UIDragCamera.draggableCamera = _rankingCamera;
		myUIMainLobbyRankingUnit.transform.parent = _rankingTable.transform;
		myUIMainLobbyRankingUnit.transform.localScale = Vector3.one;
		myUIMainLobbyRankingUnit.gameObject.name = string.Format("{0:00}", rank);
		_uiUnits.Add(myUIMainLobbyRankingUnit);
		_rankingTable.Reposition();
	}

	public void AddRankingUnitFriendInvite(int rank)
	{
		Debug.Log("Repositioning ranking units.");
		_rankingTable.Reposition();
	}
}
