// Stand-in for LitJson (JsonMapper/JsonData): parsing handed on to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        readonly JsonElement _e;

        public JsonData(JsonElement e)
        {
            _e = e;
        }

        public JsonData this[string key]
        {
            get { return new JsonData(_e.GetProperty(key)); }
        }

        public static explicit operator int(JsonData d)
        {
            return d._e.GetInt32();
        }

        /// <summary>
        /// A non-string value gives its raw JSON text here; LitJson throws InvalidCastException.
        /// </summary>
        public static explicit operator string(JsonData d)
        {
            return d._e.ValueKind == JsonValueKind.String ? d._e.GetString() : d._e.GetRawText();
        }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonDocument.Parse(json).RootElement.Clone());
        }
    }
}
