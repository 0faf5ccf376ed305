// Stand-in for the JSONObject class of namespace Rising that the socket and purchase code reads replies
// with: a parsed JSON object (handed on to Newtonsoft.Json) read by key. A missing key reads as null or 0.
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Rising
{
    public class JSONObject
    {
        readonly JObject obj;

        public JSONObject(string json)
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                obj = JObject.Load(reader);
        }

        JSONObject(JObject obj) { this.obj = obj; }

        public bool HasField(string name) { return obj.ContainsKey(name); }

        public JSONObject GetJSONObject(string name)
        {
            var value = obj[name] as JObject;
            return value == null ? null : new JSONObject(value);
        }

        public string GetString(string name)
        {
            var value = obj[name];
            if (value == null || value.Type == JTokenType.Null) return null;
            return value is JValue ? Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture) : value.ToString(Formatting.None);
        }

        public int GetInt(string name)
        {
            var value = obj[name];
            if (value == null || value.Type == JTokenType.Null) return 0;
            return Convert.ToInt32(((JValue)value).Value, CultureInfo.InvariantCulture);
        }

        public override string ToString() { return obj.ToString(Formatting.None); }
    }
}
