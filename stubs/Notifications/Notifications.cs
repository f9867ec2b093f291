// Stand-in for the Android local notification plugin: no notification reaches a device here; the
// manager keeps the notifications posted under each id, with their title and defaults.
using System;
using System.Collections.Generic;

public class Notification {
	public enum Icon { Default, Error, Info }

	[Flags]
	public enum Default { Sound = 1, Vibrate = 2, Lights = 4, All = 7 }

	public string contentTitle;
	public Default defaults;
	internal Notification Copy() { return (Notification)MemberwiseClone(); }
}

public static class NotificationCompat {
	public class Builder {
		private readonly Notification notification = new Notification();
		public Builder SetContentTitle(string title) { notification.contentTitle = title; return this; }
		/// <summary>
		/// SetContentText, SetTicker, SetSmallIcon, SetProgress, SetNumber and SetContentIntent
		/// ignore their argument in this stub, so only the title and defaults reach the built
		/// notification, unlike the plugin's builder, which puts each of them on it.
		/// </summary>
		public Builder SetContentText(string text) { return this; }
		public Builder SetTicker(string ticker) { return this; }
		public Builder SetSmallIcon(Notification.Icon icon) { return this; }
		public Builder SetProgress(int max, int progress, bool indeterminate) { return this; }
		public Builder SetNumber(int number) { return this; }
		public Builder SetDefaults(Notification.Default defaults) { notification.defaults = defaults; return this; }
		public Builder SetContentIntent(object intent) { return this; }
		public Notification Build() { return notification.Copy(); }
	}
}

public class NotificationManager {
	private static readonly NotificationManager manager = new NotificationManager();
	public readonly Dictionary<int, Notification> posted = new Dictionary<int, Notification>();
	public static NotificationManager GetNotificationManager() { return manager; }
	public void Notify(int id, Notification notification) { posted[id] = notification; }
}
