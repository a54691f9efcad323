// Stand-in for the engine's materials, shaders and colour parsing: they keep the shader and values the game
// sets; they draw nothing. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor(string name, Color value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
	}

	public static class ColorUtility
	{
		/// <summary>Reads "#RRGGBB" or "#RRGGBBAA".</summary>
		public static bool TryParseHtmlString(string html, out Color color)
		{
			color = Color.white;
			string h = html.TrimStart('#');
			uint v;
			if ((h.Length != 6 && h.Length != 8) || !uint.TryParse(h, System.Globalization.NumberStyles.HexNumber, null, out v)) return false;
			if (h.Length == 6) v = (v << 8) | 0xff;
			color = new Color((v >> 24) / 255f, ((v >> 16) & 0xff) / 255f, ((v >> 8) & 0xff) / 255f, (v & 0xff) / 255f);
			return true;
		}
	}
}
