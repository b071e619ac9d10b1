/*
 * Implements both NotificationController hooks with empty bodies, so scheduling and clearing
 * through it have no effect.
 */
using System;

namespace Assets.Scripts.Notifications
{
	class MockNotificationController : NotificationController
	{
		public MockNotificationController ()
		{
		}

		protected override void ScheduleNotification (System.DateTime time, string message)
		{
	
		}

	

		protected override void ClearNotifications ()
		{
			
		}
	}
}
