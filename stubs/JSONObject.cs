// Stand-in for the Unity "JSONObject" asset: a parsed JSON value (over System.Text.Json) with its bool, string, number and object keys.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public bool b;
	public string str;
	public float n;
	public List<string> keys = new List<string>();

	private readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();

	// Text that is not JSON gives an empty value (no fields).
	public JSONObject(string str)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(str ?? ""))
				Fill(doc.RootElement);
		}
		catch (JsonException)
		{
		}
	}

	private JSONObject(JsonElement e)
	{
		Fill(e);
	}

	private void Fill(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.True: b = true; break;
			case JsonValueKind.False: b = false; break;
			case JsonValueKind.String: str = e.GetString(); break;
			case JsonValueKind.Number: n = (float)e.GetDouble(); break;
			case JsonValueKind.Object:
				foreach (JsonProperty p in e.EnumerateObject())
				{
					if (!fields.ContainsKey(p.Name)) keys.Add(p.Name);
					fields[p.Name] = new JSONObject(p.Value);
				}
				break;
		}
	}

	// The named field of an object, or null when absent or when this is not an object.
	public JSONObject GetField(string name)
	{
		JSONObject field;
		return fields.TryGetValue(name, out field) ? field : null;
	}
}
