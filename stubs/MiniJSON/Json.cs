// Stand-in for MiniJSON: JSON text to and from Dictionary<string, object>, List<object>, string, long,
// double, bool and null. Parsing is handed on to Newtonsoft.Json; text that is no JSON gives null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (var reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
                    return ToPlain(JToken.ReadFrom(reader));
            }
            catch (JsonException) { return null; }
        }

        static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array: return token.Select(ToPlain).ToList();
                // An integer too large for a long makes this conversion throw, and the exception
                // leaves Deserialize, which catches only JsonException. MiniJSON's own parser
                // reads such a number with Int64.TryParse and does not throw.
                case JTokenType.Integer: return Convert.ToInt64(((JValue)token).Value, CultureInfo.InvariantCulture);
                case JTokenType.Float: return Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
                case JTokenType.Null: case JTokenType.Undefined: return null;
                default: return ((JValue)token).Value;
            }
        }

        public static string Serialize(object obj)
        {
            var sb = new StringBuilder();
            Write(sb, obj);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object value)
        {
            if (value == null) sb.Append("null");
            else if (value is string || value is char) sb.Append(JsonConvert.ToString(value.ToString()));
            else if (value is bool) sb.Append((bool)value ? "true" : "false");
            else if (value is float) sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
            else if (value is double || value is decimal) sb.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
            else if (value.GetType().IsPrimitive) sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (value is IDictionary)
            {
                var dict = (IDictionary)value;
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry e in dict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, e.Key.ToString());
                    sb.Append(':');
                    Write(sb, e.Value);
                }
                sb.Append('}');
            }
            else if (value is IEnumerable)
            {
                // Any IEnumerable that is not a dictionary, a HashSet for instance, is written as
                // an array in this stub. MiniJSON itself writes only an IList this way and gives
                // other objects as their ToString text.
                sb.Append('[');
                bool first = true;
                foreach (var item in (IEnumerable)value)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, item);
                }
                sb.Append(']');
            }
            else Write(sb, value.ToString());
        }
    }
}
