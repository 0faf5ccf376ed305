using System.Text.Json;

namespace Rising
{
	/// <summary>
	/// JSON オブジェクトの読み出し. A missing key gives null, or 0 for GetInt.
	/// </summary>
	public class JSONObject
	{
		private JsonElement element;

		public JSONObject(string json)
		{
			element = JsonDocument.Parse(json).RootElement;
		}

		private JSONObject(JsonElement element)
		{
			this.element = element;
		}

		private bool TryGet(string key, out JsonElement value)
		{
			value = default(JsonElement);
			return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out value) && value.ValueKind != JsonValueKind.Null;
		}

		public bool HasField(string key)
		{
			JsonElement value;
			return TryGet(key, out value);
		}

		public JSONObject GetJSONObject(string key)
		{
			JsonElement value;
			return TryGet(key, out value) && value.ValueKind == JsonValueKind.Object ? new JSONObject(value) : null;
		}

		/// <summary>
		/// A number or other value is given as its JSON text.
		/// </summary>
		public string GetString(string key)
		{
			JsonElement value;
			if (!TryGet(key, out value))
			{
				return null;
			}
			return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
		}

		/// <summary>
		/// A number given as a string is read too.
		/// </summary>
		public int GetInt(string key)
		{
			int result;
			return int.TryParse(GetString(key), out result) ? result : 0;
		}

		public override string ToString()
		{
			return element.GetRawText();
		}
	}
}
