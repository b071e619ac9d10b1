/*
 * Decides when to schedule a local reminder and hands the actual scheduling and clearing to a
 * platform subclass through two abstract hooks. The shared Instance accessor lazily creates the
 * Android implementation under a double-checked lock. UpdateShieldNotification works out when
 * shield credits will be full and skips the call if that time is already stored. It also skips it
 * if the time falls within 24 hours of an earlier stored time that has passed; otherwise it
 * clears, schedules and saves the new time in PlayerPrefs. The come-back path schedules a 24-hour
 * reminder without touching the stored time.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Notifications
{
	abstract class NotificationController
	{
		private const int MaxShieldCredits = 5;
		private const int ShieldGrantIntervalMinutes = 10;
		private const string LastTimeSetKey = "LastTimeSet";

        private static readonly TimeSpan MinNotificationInterval = TimeSpan.FromHours (24);

		private static NotificationController instance;		
		private static readonly object syncRoot = new object ();

		protected NotificationController ()
		{

		}

		public static NotificationController Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
							instance = new AndroidNotificationController ();
					}
				}
				return instance;
			}
		}

		protected abstract void ScheduleNotification (DateTime time, string message);
		protected abstract void ClearNotifications ();

		public void UpdateShieldNotification(int currentShieldCredits, DateTime nextGrant)
		{
			if(currentShieldCredits >= MaxShieldCredits)
			{
				Debug.Log ("NotificationController: not scheduling a notification because the user currently has " + currentShieldCredits + " shield credits.");
				return;
			}

			// Example: with 3 credits this is 5 − 3 = 2 credits still to earn; the first arrives
			// at nextGrant, so the time below is nextGrant + (2 − 1) × 10 = 10 minutes later.
			int secondsUntilMaxShields = (MaxShieldCredits - currentShieldCredits);
			DateTime notificationTime = nextGrant + TimeSpan.FromMinutes ((secondsUntilMaxShields - 1) * ShieldGrantIntervalMinutes);

			DateTime currentNotificationTime = LastNotificationTime;
			var delta = notificationTime - currentNotificationTime;
			// A stored time within one second of the computed one means this notification is
			// already pending, so it is not rescheduled.
			if (Math.Abs (delta.TotalSeconds) < 1)
			{
				Debug.Log ("NotificationController: Not scheduling notification because it is already set.");
				return;
			}

			var now = DateTime.Now;
			// Applies only once the stored time lies more than 5 seconds in the past, and then
			// refuses a new time less than 24 hours after it. With no stored key the time is
			// DateTime.MinValue, so delta is far above 24 hours and scheduling goes ahead.
			if(currentNotificationTime < now.AddSeconds(-5) && delta < MinNotificationInterval)
			{
				Debug.Log ("NotificationController: Can't schedule another notification within 24 hours");
				return;
			}

			ClearNotifications ();

			string message = DataManager.GetStringMapData (5925).Data;
			ScheduleNotification (notificationTime, message);

			Debug.Log ("NotificationController: \"" + message + "\" set to fire at " + notificationTime.ToString ());

			LastNotificationTime = notificationTime;
		}
        
		private DateTime LastNotificationTime
		{
			get
			{
				if(PlayerPrefs.HasKey (LastTimeSetKey))
				{
					long lastTimeSet = Convert.ToInt64 (PlayerPrefs.GetString (LastTimeSetKey));
					
					return DateTime.FromBinary (lastTimeSet);
				}
				
				return DateTime.MinValue;
			}
			set
			{
				PlayerPrefs.SetString (LastTimeSetKey, value.ToBinary ().ToString ());
			}
		}
        
        //NotificationController.Instance.scheduleComeBackNotification() - service to call to schedule the "come back" notifications. Can be called whenever.

		public void scheduleComeBackNotification()
		{
			// Push counts as on for any stored value except exactly "false".
			bool isPushEnabled = SaveManager.GetString ("PUSHMODE").Equals ("false") ? false : true;
			if (!isPushEnabled)
			{
				return;
			}
			DateTime notificationTime = DateTime.Now + TimeSpan.FromHours (24);
			
			ClearNotifications ();

			string message = DataManager.GetStringMapData (5925).Data;
			ScheduleNotification (notificationTime, message);
			
			Debug.Log ("NotificationController: \"" + message + "\" set to fire at " + notificationTime.ToString ());
		}

		//NotificationController.Instance.clearPendingNotifications() - service to call to remove the "come back" notifications. Can be called whenever.
	
		public void clearPendingNotifications()
		{
			ClearNotifications ();
		}
	}
}
