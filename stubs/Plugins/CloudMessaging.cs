// Stand-in for Prime31's Google Cloud Messaging plugin on the device: registration gives an id made
// once for this install, the badge count is kept, and the host delivers pushes.
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

public static class GoogleCloudMessagingManager
{
	public static Action<Dictionary<string, object>> notificationReceivedEvent;
	public static Action<string> registrationSucceededEvent;
}

public static class GoogleCloudMessaging
{
	static int badge;

	public static void checkForNotifications() { }

	/// <summary>
	/// The sender id is ignored: the id is a random string kept in a file, not a token from
	/// Google's servers.
	/// </summary>
	public static void register(string gcmSenderId)
	{
		string file = Path.Combine(Application.persistentDataPath, "push-registration.txt");
		if (!File.Exists(file))
			File.WriteAllText(file, Guid.NewGuid().ToString("N"));
		string id = File.ReadAllText(file);
		Console.WriteLine("[push] registered " + id);
		if (GoogleCloudMessagingManager.registrationSucceededEvent != null)
			GoogleCloudMessagingManager.registrationSucceededEvent(id);
	}

	public static int getBadge()
	{
		return badge;
	}

	public static void setBadge(int count)
	{
		badge = count;
		Console.WriteLine("[push] badge " + count);
	}

	public static void clearBadge()
	{
		setBadge(0);
	}

	public static void cancelAll()
	{
		Console.WriteLine("[push] notifications cleared");
	}

	internal static void Deliver(string json)
	{
		Console.WriteLine("[push] received " + json);
		if (GoogleCloudMessagingManager.notificationReceivedEvent != null)
			GoogleCloudMessagingManager.notificationReceivedEvent(Json.Deserialize(json) as Dictionary<string, object>);
	}
}
