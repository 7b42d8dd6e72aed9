// Stand-in for the Boomlagoon JSON reader (Boomlagoon.JSON.JSONArray): a JSON array; Parse hands the text
// to System.Text.Json, ToString writes the array back as JSON text.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONArray : IEnumerable<JSONValue>
	{
		private readonly List<JSONValue> values = new List<JSONValue>();

		public int Length { get { return values.Count; } }

		public JSONValue this[int index] { get { return values[index]; } }

		public void Add(JSONValue value) { values.Add(value); }

		public void Remove(int index) { values.RemoveAt(index); }

		// Null when the text is not JSON or its top level is not an array.
		public static JSONArray Parse(string text)
		{
			try
			{
				using (JsonDocument document = JsonDocument.Parse(text))
				{
					if (document.RootElement.ValueKind != JsonValueKind.Array)
						return null;
					return JSONValue.FromElement(document.RootElement).Array;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public IEnumerator<JSONValue> GetEnumerator() { return values.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		internal void Write(Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (JSONValue value in values)
				value.Write(writer);
			writer.WriteEndArray();
		}

		// Compact JSON; non-ASCII text is written as is, not as \u escapes.
		public override string ToString()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					Write(writer);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}
	}
}
