using UnityEngine;
using JsonFx.Json;

public class LevelLoader : MonoBehaviour
{
	#region Import from a file
	// Parse Object data from a file
	public static  T ParserDataFromTxtFile<T>(string from_file_txt) {
		// The path is relative to a Resources folder and has no extension. If the asset is
		// missing, asset is null and asset.text throws.
		TextAsset asset = Resources.Load(from_file_txt, typeof(TextAsset)) as TextAsset;
		return JsonReader.Deserialize<T> (asset.text);
	}
	#endregion

	#region Export to a file
	// Export Data from an object store in a string
	public static string ExportDataString<T>(T inputDataObj) {
		// JsonFx serializes public fields, the same ones ParserDataFromJsonString reads back.
		return JsonWriter.Serialize(inputDataObj);
	}
	#endregion

	#region Parse For Json String
	// Parse Object data from a string
	public static  T ParserDataFromJsonString<T>(string json) {
		return JsonReader.Deserialize<T> (json);
	}
	#endregion
}
