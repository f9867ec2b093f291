// Stand-in for SimpleJSON (outside library): a small facade over System.Text.Json with the members
// the game calls. A missing key gives an empty node (null as text, 0 as a number).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

public class JSONNode : IEnumerable {
	protected readonly JsonNode node;

	public JSONNode(JsonNode node) { this.node = node; }

	public static JSONNode Parse(string json) { return Wrap(JsonNode.Parse(json)); }

	internal static JSONNode Wrap(JsonNode n) {
		if (n is JsonArray) return new JSONArray(n);
		if (n is JsonObject) return new JSONClass(n);
		return new JSONNode(n);
	}

	public JSONNode this[string key] {
		get { JsonNode v = null; return Wrap(node is JsonObject && ((JsonObject)node).TryGetPropertyValue(key, out v) ? v : null); }
	}

	public JSONNode this[int index] {
		get { JsonArray a = node as JsonArray; return Wrap(a != null && index >= 0 && index < a.Count ? a[index] : null); }
	}

	public int Count { get { return node is JsonArray ? ((JsonArray)node).Count : node is JsonObject ? ((JsonObject)node).Count : 0; } }

	public string Value {
		get {
			JsonValue v = node as JsonValue;
			if (v == null) return null;
			string s;
			return v.TryGetValue(out s) ? s : v.ToJsonString();
		}
	}

	public int AsInt { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0; } }
	public float AsFloat { get { float f; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f; } }
	public JSONArray AsArray { get { return this as JSONArray; } }
	public JSONClass AsObject { get { return this as JSONClass; } }

	public static implicit operator string(JSONNode n) { return n == null ? null : n.Value; }

	public override string ToString() { return node == null ? "null" : node.ToJsonString(); }

	/// <summary>
	/// Over an object this yields only the wrapped values, without their keys, whereas SimpleJSON's
	/// JSONClass enumerates key and value pairs.
	/// </summary>
	public virtual IEnumerator GetEnumerator() {
		if (node is JsonArray) foreach (JsonNode n in (JsonArray)node) yield return Wrap(n);
		else if (node is JsonObject) foreach (KeyValuePair<string, JsonNode> p in (JsonObject)node) yield return Wrap(p.Value);
	}
}

public class JSONArray : JSONNode {
	public JSONArray(JsonNode node) : base(node) {}
}

public class JSONClass : JSONNode {
	public JSONClass(JsonNode node) : base(node) {}
}
