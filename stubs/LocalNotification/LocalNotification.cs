// Stand-in for the local notification plugin: no device gets the notification; the scheduled
// ones are kept by id.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification {
	public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

	public static readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();

	public static void SendNotification(int id, long delaySeconds, string title, string message, Color32 bgColor,
		bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode) {
		scheduled[id] = title;
	}
}
