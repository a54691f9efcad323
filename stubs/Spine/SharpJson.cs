// Stand-in for the SharpJson decoder the Spine runtime reads JSON with; hands the parsing on to
// System.Text.Json. Objects become Dictionary<string, object>, arrays List<object>, numbers double (float when
// parseNumbersAsFloat is set). Not SharpJson.
using System.Collections.Generic;
using System.Text.Json;

namespace SharpJson {
	public class JsonDecoder {
		public bool parseNumbersAsFloat;

		public object Decode (string text) {
			using (JsonDocument doc = JsonDocument.Parse(text)) return convert(doc.RootElement);
		}

		object convert (JsonElement e) {
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> map = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject()) map[p.Name] = convert(p.Value);
				return map;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(convert(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return parseNumbersAsFloat ? (object)e.GetSingle() : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}
