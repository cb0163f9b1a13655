// Stand-in for the MiniJSON encoder/decoder: JSON objects are Hashtables, arrays ArrayLists,
// numbers doubles; anything unparsable decodes to null. The parsing and writing are handed to
// System.Text.Json.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public static class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json)) return Value(doc.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Value(JsonElement e)
	{
		switch (e.ValueKind) {
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Value(p.Value);
				return table;
			case JsonValueKind.Array:
				var list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Value(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	public static string jsonEncode(object json)
	{
		var stream = new MemoryStream();
		using (var writer = new Utf8JsonWriter(stream)) Write(writer, json);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		if (value == null) w.WriteNullValue();
		else if (value is string) w.WriteStringValue((string)value);
		else if (value is bool) w.WriteBooleanValue((bool)value);
		else if (value is IDictionary) {
			w.WriteStartObject();
			var table = (IDictionary)value;
			var keys = new ArrayList(table.Keys);
			// Keys are written in ordinal order here; MiniJSON follows the table's own order.
			keys.Sort(StringComparer.Ordinal);
			foreach (object key in keys) {
				w.WritePropertyName(key.ToString());
				Write(w, table[key]);
			}
			w.WriteEndObject();
		} else if (value is IEnumerable) {
			w.WriteStartArray();
			foreach (object item in (IEnumerable)value) Write(w, item);
			w.WriteEndArray();
		} else if (value is char) w.WriteStringValue(value.ToString());
		else w.WriteNumberValue(System.Convert.ToDouble(value));
	}
}
