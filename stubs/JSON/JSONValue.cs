// Stand-in for the Boomlagoon JSON reader (Boomlagoon.JSON.JSONValue): one JSON value (string, number,
// true/false/null, object or array), read from System.Text.Json and written back as JSON text
// by JSONArray.ToString.
using System.Text.Json;

namespace Boomlagoon.JSON
{
	/// <summary>
	/// Each value keeps a Kind tag and fills only the field that matches it. FromElement builds the
	/// tree by recursing through a JsonElement's objects and arrays. Write emits the tree again
	/// through a Utf8JsonWriter, and it writes any other kind as null.
	/// </summary>
	public class JSONValue
	{
		private enum Kind { String, Number, Boolean, Null, Object, Array }

		private readonly Kind kind;
		private readonly string str;
		private readonly double number;
		private readonly bool boolean;
		private readonly JSONObject obj;
		private readonly JSONArray array;

		public JSONValue(string str) { kind = Kind.String; this.str = str; }
		public JSONValue(double number) { kind = Kind.Number; this.number = number; }
		public JSONValue(JSONObject obj) { kind = Kind.Object; this.obj = obj; }
		private JSONValue(JSONArray array) { kind = Kind.Array; this.array = array; }
		private JSONValue(bool boolean) { kind = Kind.Boolean; this.boolean = boolean; }
		private JSONValue() { kind = Kind.Null; }

		public JSONObject Obj { get { return obj; } }
		public JSONArray Array { get { return array; } }

		public static implicit operator JSONValue(JSONArray array) { return new JSONValue(array); }

		// Null when the value is not a string.
		internal string Str { get { return kind == Kind.String ? str : null; } }
		// 0 when the value is not a number.
		internal double Number { get { return kind == Kind.Number ? number : 0; } }

		internal static JSONValue FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.String:
				return new JSONValue(element.GetString());
			case JsonValueKind.Number:
				return new JSONValue(element.GetDouble());
			case JsonValueKind.True:
				return new JSONValue(true);
			case JsonValueKind.False:
				return new JSONValue(false);
			case JsonValueKind.Object:
				JSONObject o = new JSONObject();
				foreach (JsonProperty property in element.EnumerateObject())
					o.Add(property.Name, FromElement(property.Value));
				return new JSONValue(o);
			case JsonValueKind.Array:
				JSONArray a = new JSONArray();
				foreach (JsonElement item in element.EnumerateArray())
					a.Add(FromElement(item));
				return new JSONValue(a);
			default:
				return new JSONValue();
			}
		}

		internal void Write(Utf8JsonWriter writer)
		{
			switch (kind)
			{
			case Kind.String: writer.WriteStringValue(str); break;
			case Kind.Number: writer.WriteNumberValue(number); break;
			case Kind.Boolean: writer.WriteBooleanValue(boolean); break;
			case Kind.Object: obj.Write(writer); break;
			case Kind.Array: array.Write(writer); break;
			default: writer.WriteNullValue(); break;
			}
		}
	}
}
