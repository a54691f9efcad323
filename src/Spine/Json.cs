/*
 * Parses a whole JSON text with SharpJson and reads every number as a float.
 */
using System;
using System.IO;

namespace Spine {
public static class Json {
	public static System.Object Deserialize (TextReader text) {
		SharpJson.JsonDecoder decoder = new SharpJson.JsonDecoder();
		decoder.parseNumbersAsFloat = true;
		return decoder.Decode(text.ReadToEnd());
	}
}
}
