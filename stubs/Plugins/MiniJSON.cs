// Stand-in for the MiniJSON parser: hands on to System.Text.Json and gives back dictionaries, lists,
// strings, longs, doubles, bools and null, as MiniJSON does; text that does not parse gives null.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
					return Convert(document.RootElement);
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Convert(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
