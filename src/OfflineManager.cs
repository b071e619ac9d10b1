/*
 * Sets the current user's CurrentAgent to 2 for offline play and logs that it did so.
 */
using UnityEngine;

public class OfflineManager
{
	public static void PopulatePlayerData()
	{
		UserInfo userInfo = MyApplication.Instance.UserInfoManager.GetUserInfo();
		userInfo.CurrentAgent = 2;

		Debug.Log("Populated offline mode user data.");
	}
}
