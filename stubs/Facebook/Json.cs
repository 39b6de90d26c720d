// Stand-in for Facebook's MiniJSON: Json.Deserialize, handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Gives Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long (a number
		/// without a fraction), double, bool or null; null too for text that is not JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;

			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> table = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = ToObject(property.Value);
					return table;

				case JsonValueKind.Array:
					List<object> array = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(ToObject(item));
					return array;

				case JsonValueKind.String:
					return element.GetString();

				case JsonValueKind.Number:
					long integer;
					if (element.TryGetInt64(out integer))
						return integer;
					return element.GetDouble();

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
