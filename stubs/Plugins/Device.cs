// Stand-ins for the device helpers: Android's display metrics, read from the screen, and Prime31's
// object logger.
using System.Text.Json;
using UnityEngine;

public static class DisplayMetricsAndroid
{
	public static int WidthPixels { get { return Screen.width; } }
	public static int HeightPixels { get { return Screen.height; } }
	public static float XDPI { get { return Screen.dpi; } }
	public static float YDPI { get { return Screen.dpi; } }
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true }));
		}
	}
}
