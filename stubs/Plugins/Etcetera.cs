// Stand-in for Prime31's Etcetera plugin on the device: local notifications kept with their due time
// in persistent data; the gallery, the share sheet and the progress dialog print what they would show.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EtceteraAndroidManager
{
	public static Action<string> notificationReceivedEvent;
}

public static class EtceteraAndroid
{
	static bool progressShown;

	static string NotificationFile
	{
		get { return Path.Combine(Application.persistentDataPath, "notifications.txt"); }
	}

	static List<string> Notifications
	{
		get { return File.Exists(NotificationFile) ? new List<string>(File.ReadAllLines(NotificationFile)) : new List<string>(); }
	}

	public static void saveImageToGallery(string pathToPhoto, string title)
	{
		Console.WriteLine("[gallery] saved " + pathToPhoto);
	}

	public static void shareImageWithNativeShareIntent(string pathToImage, string chooserText)
	{
		Console.WriteLine("[share] " + pathToImage);
	}

	public static void cancelAllNotifications()
	{
		File.Delete(NotificationFile);
	}

	// Each notification is a line: its due time in UTC ticks, a tab, and its extra data.
	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		List<string> notifications = Notifications;
		notifications.Add(DateTime.UtcNow.AddSeconds(secondsFromNow).Ticks + "\t" + extraData);
		File.WriteAllLines(NotificationFile, notifications);
		Console.WriteLine("[notification] \"" + title + ": " + subtitle + "\" in " + secondsFromNow + " s");
		return notifications.Count;
	}

	public static void checkForNotifications()
	{
		List<string> pending = new List<string>(), due = new List<string>();
		foreach (string line in Notifications)
			(long.Parse(line.Split('\t')[0]) <= DateTime.UtcNow.Ticks ? due : pending).Add(line);
		File.WriteAllLines(NotificationFile, pending);
		foreach (string line in due)
		{
			Console.WriteLine("[notification] received");
			if (EtceteraAndroidManager.notificationReceivedEvent != null)
				EtceteraAndroidManager.notificationReceivedEvent(line.Substring(line.IndexOf('\t') + 1));
		}
	}

	public static void showProgressDialog(string title, string message)
	{
		progressShown = true;
		Console.WriteLine("[dialog] progress shown");
	}

	public static void hideProgressDialog()
	{
		if (progressShown)
			Console.WriteLine("[dialog] progress hidden");
		progressShown = false;
	}
}
