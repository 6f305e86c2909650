// Stand-in for the JsonFx reader bundled with the A* Pathfinding Project (Pathfinding.Serialization.JsonFx): hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx
{
    public static class JsonReader
    {
        // Public fields and properties by name, enums by name or number; string values stay as written
        // (no date parsing) and a member the JSON holds replaces, not extends, its initial value.
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, Settings);
        }
    }
}
