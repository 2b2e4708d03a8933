// Stand-in for JsonFx.Json, which is not served here: reading and writing hand on to Newtonsoft.Json.
// Public fields map to JSON keys of the same name.
namespace JsonFx.Json
{
	public static class JsonReader
	{
		public static T Deserialize<T> (string value) { return Newtonsoft.Json.JsonConvert.DeserializeObject<T> (value); }
	}

	public static class JsonWriter
	{
		public static string Serialize (object value) { return Newtonsoft.Json.JsonConvert.SerializeObject (value); }
	}
}
