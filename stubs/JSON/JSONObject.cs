// Stand-in for the Boomlagoon JSON reader (Boomlagoon.JSON.JSONObject): a JSON object, its keys in the
// order they were added.
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		private readonly List<KeyValuePair<string, JSONValue>> values = new List<KeyValuePair<string, JSONValue>>();

		// A key added again replaces its value.
		public void Add(string key, JSONValue value)
		{
			int index = values.FindIndex(pair => pair.Key == key);
			if (index >= 0)
				values[index] = new KeyValuePair<string, JSONValue>(key, value);
			else
				values.Add(new KeyValuePair<string, JSONValue>(key, value));
		}

		// Null when the key is absent.
		public JSONValue GetValue(string key)
		{
			foreach (KeyValuePair<string, JSONValue> pair in values)
				if (pair.Key == key)
					return pair.Value;
			return null;
		}

		// Null when the key is absent or its value is not a string.
		public string GetString(string key)
		{
			JSONValue value = GetValue(key);
			return value == null ? null : value.Str;
		}

		// 0 when the key is absent or its value is not a number.
		public double GetNumber(string key)
		{
			JSONValue value = GetValue(key);
			return value == null ? 0 : value.Number;
		}

		internal void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			foreach (KeyValuePair<string, JSONValue> pair in values)
			{
				writer.WritePropertyName(pair.Key);
				pair.Value.Write(writer);
			}
			writer.WriteEndObject();
		}
	}
}
