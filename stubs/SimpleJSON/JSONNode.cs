// Stands in for the SimpleJSON library (JSONNode, JSONArray): reads JSON text through System.Text.Json.
// A missing key or index reads as an empty node: "" as Value, 0 as a number, an empty array.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		protected JsonElement e;

		public JSONNode(JsonElement e) { this.e = e; }

		public static JSONNode Parse(string aJSON) { return wrap(JsonDocument.Parse(aJSON).RootElement.Clone()); }

		static JSONNode wrap(JsonElement e) { return e.ValueKind == JsonValueKind.Array ? new JSONArray(e) : new JSONNode(e); }

		public JSONNode this[string key] {
			get { JsonElement v; return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) ? wrap(v) : new JSONNode(default); }
		}

		public JSONNode this[int i] {
			get { return e.ValueKind == JsonValueKind.Array && i >= 0 && i < e.GetArrayLength() ? wrap(e[i]) : new JSONNode(default); }
		}

		public int Count { get { return e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : 0; } }

		/// <summary>
		/// An object or array gives its raw JSON text here, while SimpleJSON gives "" for both.
		/// </summary>
		public string Value {
			get {
				switch (e.ValueKind) {
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Undefined: case JsonValueKind.Null: return "";
				default: return e.GetRawText();
				}
			}
		}

		double num { get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; } }
		public int AsInt { get { return (int)num; } }
		public long AsLong { get { return (long)num; } }
		public float AsFloat { get { return (float)num; } }
		/// <summary>
		/// A node that is present but not an array gives an empty array here, while SimpleJSON
		/// gives null.
		/// </summary>
		public JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(JsonDocument.Parse("[]").RootElement.Clone()); } }

		/// <summary>The node as JSON text.</summary>
		public override string ToString() { return e.ValueKind == JsonValueKind.Undefined ? "" : e.GetRawText(); }
	}

	public class JSONArray : JSONNode
	{
		public JSONArray(JsonElement e) : base(e) { }
		public System.Collections.IEnumerator GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
	}
}
