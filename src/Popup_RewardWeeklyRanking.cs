/*
 * Weekly ranking reward popup. Show hides every reward object, then shows only the one for last
 * week's rank and puts the rank into the title. It closes at once if that rank has no entry. Close
 * moves the popup queue on and destroys the object.
 */
using System;
using UnityEngine;

public class PopUp_RewardWeeklyRanking_param
{
}

public class Popup_RewardWeeklyRanking : APopup
{
	public PopUp_RewardWeeklyRanking_param popup_param;
	[SerializeField]
	private GameObject[] rewardList;
	[SerializeField]
	private UILabel title;

	private void Awake()
	{
	}

	public void Show(object param)
	{
		this.popup_param = (param as PopUp_RewardWeeklyRanking_param);
		GameObject[] array = this.rewardList;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject = array[i];
			gameObject.SetActive(false);
		}
		int num = MyApplication.Instance.UserInfoManager.GetRewardWeeklyInfo().LastWeekRank;
		// Ranks start at 1: with five entries, rank 3 shows rewardList[2], while rank 0 or 6
		// closes the popup.
		if (num < 1 || num > this.rewardList.Length)
		{
			this.Close();
			return;
		}
		this.rewardList[num - 1].SetActive(true);
		this.title.text = string.Format(DataManager.GetStringMapData(9055).Data, num);
	}

	public void Close()
	{
		PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.Close();
		}
	}

	protected override void OverridedCancelBtn()
	{
		this.Close();
	}

	private void Confirm()
	{
		this.Close();
	}
}
