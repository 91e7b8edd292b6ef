// Small working replacements for the two MiniJSON copies that src uses (outside code): the global
// MiniJSON.jsonEncode (Hashtables, lists, strings, numbers, booleans) and Facebook.MiniJSON.Json.Deserialize
// (objects as Dictionary<string, object>, arrays as List<object>). Both hand on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public static class MiniJSON
{
    public static string jsonEncode(object json)
    {
        using (var stream = new MemoryStream())
        {
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Write(writer, json);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    static void Write(Utf8JsonWriter w, object value)
    {
        if (value == null) { w.WriteNullValue(); return; }
        if (value is string || value is char) { w.WriteStringValue(value.ToString()); return; }
        if (value is bool) { w.WriteBooleanValue((bool)value); return; }
        if (value is IDictionary)
        {
            w.WriteStartObject();
            foreach (DictionaryEntry e in (IDictionary)value)
            {
                w.WritePropertyName(e.Key.ToString());
                Write(w, e.Value);
            }
            w.WriteEndObject();
            return;
        }
        if (value is IEnumerable)
        {
            w.WriteStartArray();
            foreach (object item in (IEnumerable)value) Write(w, item);
            w.WriteEndArray();
            return;
        }
        if (value is float || value is double || value is decimal) { w.WriteNumberValue(Convert.ToDouble(value)); return; }
        if (value is IConvertible && value.GetType().IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
        w.WriteStringValue(value.ToString());
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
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
