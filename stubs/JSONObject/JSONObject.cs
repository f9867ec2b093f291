// Stand-in for the JSONObject library (Defective Studios): an object's keys and values in order, and
// a string's text. It hands the parsing on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject {
	public List<string> keys = new List<string>();
	public List<JSONObject> list = new List<JSONObject>();
	public string str;

	public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement) {}

	private JSONObject(JsonElement element) {
		if (element.ValueKind == JsonValueKind.Object) {
			foreach (JsonProperty property in element.EnumerateObject()) {
				keys.Add(property.Name);
				list.Add(new JSONObject(property.Value));
			}
		} else if (element.ValueKind == JsonValueKind.Array) {
			foreach (JsonElement item in element.EnumerateArray()) list.Add(new JSONObject(item));
		} else if (element.ValueKind == JsonValueKind.String) {
			str = element.GetString();
		}
	}
}
