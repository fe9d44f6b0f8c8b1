// Stand-in for the JSONObject library: a flat JSON object read into a dictionary of strings, through
// System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	readonly string text;

	public JSONObject(string text) { this.text = text; }

	public Dictionary<string, string> ToDictionary()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		using (JsonDocument doc = JsonDocument.Parse(text))
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
		return values;
	}
}
