// Stand-in for JsonFx.Json (JsonFx 1.x): the reader the game calls, handing the work on to Newtonsoft.Json,
// which fills public fields and properties by name as JsonFx does.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }
    }
}
