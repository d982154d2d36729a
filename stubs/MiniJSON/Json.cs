// Stand-in for the MiniJSON library: Json.Deserialize(string) only, handing on to System.Text.Json.
// Arrays become List<object>, objects Dictionary<string, object>, whole numbers long, other
// numbers double, and strings, bools and null stay as they are.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            // Malformed text, or anything after the first value, makes JsonDocument.Parse throw a
            // JsonException here, while MiniJSON's own parser gives null for most malformed input
            // and ignores text after the first value.
            using (JsonDocument document = JsonDocument.Parse(json))
                return ToObject(document.RootElement);
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.Object:
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                        dictionary[property.Name] = ToObject(property.Value);
                    return dictionary;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    if (element.TryGetInt64(out whole))
                        return whole;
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
