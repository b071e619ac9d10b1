/*
 * Shows the invite reward popup only at 5, 10, 20 or 30 invites and reveals the one reward entry
 * that matches the count; any other count closes it at once. Close advances the popup queue before
 * destroying the object, and Escape, cancel and the button all go through it.
 */
using UnityEngine;

public class Popup_Event_InviteBonus_param {}

public class Popup_Event_InviteBonus : MyUIRoot {

    public Popup_Event_InviteBonus_param popup_param = null;

	[SerializeField] private GameObject[] rewardItemList;

	void Awake() {
	}
	public static bool CanShow()
	{
        int inviteN = MyApplication.Instance.NetworkManager.NetInOutData.InviteInfo().InviteCount;
		if(inviteN != 30 && inviteN != 20 && inviteN != 10 && inviteN != 5)
			return false;
		return true;
	}

	public void Show(object param) {
		int inviteN = MyApplication.Instance.UserInfoManager.GetUserInfo().InviteCount;
		// The gate reads the count from the network invite info, while inviteN above comes from
		// user info and is used only in the log.
		if(!CanShow())
		{
			Debug.Log(string.Format("Can't show invite rewards. Invite Count: {0}", inviteN));
			Close();
			return;

		}

		popup_param = param as Popup_Event_InviteBonus_param;

		if (popup_param == null){
			LogManager.LogError("Popup_Event_InviteBonus_param Casting Error");
			return;
		}

		SetUI();
	}


	void CancelBtn() {
		Close();
	}

	void OnBtn1() {
        Close();
	}

	public void Close() {
		PopupManager.Instance.ShowPopupNext();
		PopupManager.Instance.PopUpDestroyCount();
		GameObject.Destroy(gameObject);
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Close();
		}
	}

	void SetUI() {
		foreach (GameObject item in rewardItemList) {
			item.SetActive(false);
		}

		int inviteNUser = MyApplication.Instance.UserInfoManager.GetUserInfo().InviteCount;
		// Needs at least four entries: 5 shows index 0, 10 index 1, 20 index 2 and 30 index 3.
		if (inviteNUser == 30)
			rewardItemList[0x03].SetActive(true);
		else if (inviteNUser == 20)
			rewardItemList[0x02].SetActive(true);
		else if (inviteNUser == 10)
			rewardItemList[0x01].SetActive(true);
		else if (inviteNUser == 5)
			rewardItemList[0x0].SetActive(true);
	}
}
