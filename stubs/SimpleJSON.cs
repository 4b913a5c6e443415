// Stands in for the SimpleJSON parser: a node by key and by index, Count and its string value;
// a missing key gives an empty node. The parsing is System.Text.Json's.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		JsonElement e;

		public JSONNode(JsonElement e) { this.e = e; }

		public JSONNode this[string key]
		{
			get
			{
				JsonElement c;
				return new JSONNode(e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out c) ? c : default(JsonElement));
			}
		}

		public JSONNode this[int i] { get { return new JSONNode(e[i]); } }

		public int Count { get { return e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : 0; } }

		public static implicit operator string(JSONNode n) { return n.e.ToString(); }
	}

	public static class JSON
	{
		public static JSONNode Parse(string text) { return new JSONNode(JsonDocument.Parse(text).RootElement); }
	}
}
