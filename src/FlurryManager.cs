using System.Collections.Generic;

/// <summary>
/// Static wrapper over the Flurry analytics SDK.
/// </summary>
public class FlurryManager
{
	public static void StartSession(string apiKey)
	{
		FlurryAnalytics.startSession(apiKey);
	}

	public static void LogEvent(string eventName)
	{
		FlurryAnalytics.logEvent(eventName, null);
	}

	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		FlurryAnalytics.logEvent(eventName, parameters);
	}
}
