/*
 * Schedules an Android local notification by turning a target time into a whole-second delay from
 * now. It passes the delay, a fixed title and the message to a static plugin method, together with
 * the current Unity activity. Nothing is scheduled off Android or for a time that is not in the
 * future.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Notifications
{
	class AndroidNotificationController : NotificationController
	{
		public AndroidNotificationController ()
		{
		}


		protected override void ScheduleNotification (System.DateTime time, string message)
		{
			if (Application.platform != RuntimePlatform.Android) return;

			int delayInSeconds;
			var now = DateTime.Now;
			var delayTimeSpan = time - now;
			// Example: a target 59.6 s away gives (int)60.1 = 60; one 0.4 s away gives (int)0.9 =
			// 0 and is dropped by the check below.
			delayInSeconds = (int)(delayTimeSpan.TotalSeconds + 0.5); //round to the nearest whole second.

			if (delayInSeconds <= 0) return;

			Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ScheduleNotification: Setting delay of " + delayInSeconds);

            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
                using (var pluginClass = new AndroidJavaClass("com.marvel.runjumpsmash.Notifications"))
				{
                    pluginClass.CallStatic("setNotification", unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"), "RJS!",
					                       message, delayInSeconds);
				}
			}
		}

		protected override void ClearNotifications ()
		{
		}
	}
}
