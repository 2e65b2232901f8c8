// Stand-in for the Flurry analytics SDK that FlurryManager forwards to: it prints each event.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAnalytics
{
	public static void startSession(string apiKey)
	{
		Console.WriteLine("[flurry] session started");
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Console.WriteLine("[flurry] " + eventName + (parameters == null ? string.Empty : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}"));
	}
}
