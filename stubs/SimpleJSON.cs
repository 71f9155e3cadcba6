// Stand-in for the SimpleJSON and JSONObject scripts (not on NuGet): a thin layer that hands the
// parsing and writing of JSON on to System.Text.Json, with only the members LeaderBoardManager uses.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text) { return new JSONNode(JsonDocument.Parse(text).RootElement); }
	}

	/// <summary>A missing key or index gives an empty node: Value "", AsBool false.</summary>
	public class JSONNode
	{
		readonly JsonElement? element;

		internal JSONNode(JsonElement? element) { this.element = element; }

		JsonValueKind Kind { get { return element.HasValue ? element.Value.ValueKind : JsonValueKind.Undefined; } }

		public JSONNode this[string key]
		{
			get { return new JSONNode(Kind == JsonValueKind.Object && element.Value.TryGetProperty(key, out JsonElement v) ? v : (JsonElement?)null); }
		}

		public JSONNode this[int index]
		{
			get { return new JSONNode(Kind == JsonValueKind.Array && index >= 0 && index < element.Value.GetArrayLength() ? element.Value[index] : (JsonElement?)null); }
		}

		public string Value
		{
			get
			{
				switch (Kind)
				{
					case JsonValueKind.String: return element.Value.GetString();
					case JsonValueKind.Undefined: case JsonValueKind.Null: return string.Empty;
					default: return element.Value.GetRawText();
				}
			}
		}

		public bool AsBool { get { return Kind == JsonValueKind.True || (Kind == JsonValueKind.String && Value.ToLowerInvariant() == "true"); } }
	}
}

public class JSONObject
{
	readonly JsonObject fields = new JsonObject();

	public void AddField(string name, string value) { fields[name] = value; }

	public override string ToString() { return fields.ToJsonString(); }
}
