/*
 * Parses JSON array text into float or int arrays, one element per entry in order; an empty array
 * gives an empty result, and each call parses the string again.
 */
using System;
using SimpleJSON;

namespace ixranex.dependence {
	public class JsonUtil {
		public JsonUtil ()
		{

		}

		public static float[] arrToFloat (String value)
		{
			JSONArray node = JSON.Parse (value).AsArray;
			float[] fArr = new float[node.Count];
			for (int i = 0; i < node.Count; i++) {
	
				fArr [i] = node [i].AsFloat;
			}
			return fArr;
		}
		
		public static int[] arrToInt (String value)
		{
			JSONArray node = JSON.Parse (value).AsArray;
			int[] intArr = new int[node.Count];
			for (int i = 0; i < node.Count; i++) {
	
				intArr [i] = node [i].AsInt;
			}
			return intArr;
		}
	}
}
