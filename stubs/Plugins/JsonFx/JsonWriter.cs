// Stand-in for JsonFx's JsonWriter (JsonFx.Json): Serialize writes an object's public fields and properties as JSON through System.Text.Json.
namespace JsonFx.Json
{
    public class JsonWriter
    {
        public static string Serialize(object value) { return MiniJSON.Json.Serialize(value); }
    }
}

