// Stand-in for the local notification plugin: no device gets the notification.
using UnityEngine;

public static class LocalNotification {
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

	public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor,
		bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode) {}
}
