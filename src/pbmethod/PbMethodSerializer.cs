using System;
using System.IO;
using ProtoBuf.Meta;

namespace pbmethod
{
	/// <summary>
	/// Writes and reads the pbmethod messages; hands on to protobuf-net's runtime model.
	/// </summary>
	public class PbMethodSerializer
	{
		public void Serialize(Stream dest, object value)
		{
			RuntimeTypeModel.Default.Serialize(dest, value);
		}

		public object Deserialize(Stream source, object value, Type type)
		{
			return RuntimeTypeModel.Default.Deserialize(source, value, type);
		}
	}
}
