// Replacement for SharpSerializer (Polenter.Serialization), which can't be had here: binary save of public read/write properties.
using System;
using System.IO;
using System.Text;
using Polenter.Serialization.Advanced.Binary;

namespace Polenter.Serialization
{
	public enum BinarySerializationMode
	{
		SizeOptimized,
	}

	public class SharpSerializerBinarySettings
	{
		// One format serves every mode.
		public SharpSerializerBinarySettings(BinarySerializationMode mode)
		{
		}
	}

	public class SharpSerializer
	{
		public SharpSerializer(SharpSerializerBinarySettings settings)
		{
		}

		public void Serialize(object data, Stream stream)
		{
			using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8, true))
			{
				new BinaryValueWriter(writer).writeRoot(data);
				writer.Flush();
			}
		}

		public object Deserialize(Stream stream)
		{
			using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8, true))
			{
				return new BinaryValueReader(reader).readRoot();
			}
		}
	}
}
