// Stand-in for the MiniJSON library that the Woobi SDK ships: Deserialize only, handing on to System.Text.Json.
using System.Collections;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Objects as Hashtable, arrays as ArrayList, whole numbers as long, others as double; null for text that is not JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (var document = JsonDocument.Parse(json)) return Convert(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var table = new Hashtable();
					foreach (var p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
					return table;
				case JsonValueKind.Array:
					var list = new ArrayList();
					foreach (var item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out var whole) ? (object)whole : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
