/*
 * On Start, gets the current Android activity's application context through the Unity Java bridge,
 * starts the Census analytics singleton with that context plus a customer ID and secret, then sets
 * the app name on the DAx singleton.
 */
using UnityEngine;

public class ComScore : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject sActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject appContext = sActivity.Call<AndroidJavaObject>("getApplicationContext");

        AndroidJavaObject census = new AndroidJavaClass("com.comscore.analytics.Census").CallStatic<AndroidJavaObject>("getInstance");
        census.Call("notifyStart", appContext, "YOUR_COMSCORE_CUSTOMER_ID", "YOUR_COMSCORE_PUBLISHER_SECRET");

        string appName = "rjs";
        AndroidJavaObject dax = new AndroidJavaClass("com.comscore.analytics.DAx").CallStatic<AndroidJavaObject>("getInstance");
        dax.Call("setAppName", appName);

    }
}
