/*
 * Opens a separate Android activity on top of the current Unity player activity.
 */
using UnityEngine;

public class ReferralStoreMgr
{
    static public void ShowReferralStore()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject ctx = activity.Call<AndroidJavaObject>("getApplicationContext");

        AndroidJavaClass callClass = new AndroidJavaClass("com.mobilenetwork.referralstore.DMNReferralStoreActivity");
        AndroidJavaObject param = new AndroidJavaObject("android.os.Bundle");
        // The intent is built from the current activity and the target activity class, then
        // started from that same activity.
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", new object[] { activity, callClass });
        activity.Call("startActivity", intent);
    }
}
