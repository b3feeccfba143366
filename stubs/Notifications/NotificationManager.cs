// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): nothing reaches a
// phone; NotificationManager keeps the list of scheduled reminders, CancelAll empties it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Heart }

	// One scheduled reminder, as the game passed it (the last argument kept as given).
	public class ScheduledNotification
	{
		public TimeSpan delay;
		public string title;
		public string message;
		public Color color;
		public NotificationIcon icon;
		public bool flag;
	}

	public static class NotificationManager
	{
		public static readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

		public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color color, NotificationIcon icon, bool flag)
		{
			Scheduled.Add(new ScheduledNotification { delay = delay, title = title, message = message, color = color, icon = icon, flag = flag });
		}

		public static void CancelAll()
		{
			Scheduled.Clear();
		}
	}
}
