// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): nothing reaches a
// phone; NotificationManager keeps the list of scheduled reminders, CancelAll empties it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Heart }

	// One scheduled reminder: its delay and title.
	public class ScheduledNotification
	{
		public TimeSpan delay;
		public string title;
	}

	public static class NotificationManager
	{
		public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

		public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color color, NotificationIcon icon, bool flag)
		{
			Scheduled.Add(new ScheduledNotification { delay = delay, title = title });
		}

		public static void CancelAll()
		{
			Scheduled.Clear();
		}
	}
}
