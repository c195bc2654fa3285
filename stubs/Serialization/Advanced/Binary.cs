// Replacement for SharpSerializer's Polenter.Serialization.Advanced.Binary: writes and reads values as tagged binary.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Polenter.Serialization.Core;
using Polenter.Serialization.Core.Binary;

namespace Polenter.Serialization.Advanced.Binary
{
	// Stream: "PSER", format 1, then the root value. A value is a tag and its data; an enum is its number;
	// a dictionary is a count and key, value pairs; an object is its type's full name, a count and name, value pairs.
	internal class BinaryValueWriter
	{
		public static readonly byte[] Header = { (byte)'P', (byte)'S', (byte)'E', (byte)'R', 1 };

		private BinaryWriter writer_;

		public BinaryValueWriter(BinaryWriter writer)
		{
			writer_ = writer;
		}

		public void writeRoot(object data)
		{
			writer_.Write(Header);
			writeValue(data);
		}

		private void writeTag(BinaryValueTag tag)
		{
			writer_.Write((byte)tag);
		}

		private void writeValue(object value)
		{
			if (value == null)
			{
				writeTag(BinaryValueTag.Null);
				return;
			}
			Type type = value.GetType();
			if (type.IsEnum)
			{
				writeTag(BinaryValueTag.Enum);
				writeValue(Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
				return;
			}
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.Boolean: writeTag(BinaryValueTag.Bool); writer_.Write((bool)value); return;
			case TypeCode.Byte: writeTag(BinaryValueTag.Byte); writer_.Write((byte)value); return;
			case TypeCode.SByte: writeTag(BinaryValueTag.SByte); writer_.Write((sbyte)value); return;
			case TypeCode.Int16: writeTag(BinaryValueTag.Int16); writer_.Write((short)value); return;
			case TypeCode.UInt16: writeTag(BinaryValueTag.UInt16); writer_.Write((ushort)value); return;
			case TypeCode.Int32: writeTag(BinaryValueTag.Int32); writer_.Write((int)value); return;
			case TypeCode.UInt32: writeTag(BinaryValueTag.UInt32); writer_.Write((uint)value); return;
			case TypeCode.Int64: writeTag(BinaryValueTag.Int64); writer_.Write((long)value); return;
			case TypeCode.UInt64: writeTag(BinaryValueTag.UInt64); writer_.Write((ulong)value); return;
			case TypeCode.Single: writeTag(BinaryValueTag.Single); writer_.Write((float)value); return;
			case TypeCode.Double: writeTag(BinaryValueTag.Double); writer_.Write((double)value); return;
			case TypeCode.Decimal: writeTag(BinaryValueTag.Decimal); writer_.Write((decimal)value); return;
			case TypeCode.Char: writeTag(BinaryValueTag.Char); writer_.Write((ushort)(char)value); return;
			case TypeCode.String: writeTag(BinaryValueTag.String); writer_.Write((string)value); return;
			case TypeCode.Object: break;
			default: throw new NotSupportedException("Cannot serialize " + type.FullName);
			}
			if (value is IDictionary)
			{
				IDictionary dictionary = (IDictionary)value;
				writeTag(BinaryValueTag.Dictionary);
				writer_.Write(dictionary.Count);
				foreach (DictionaryEntry entry in dictionary)
				{
					writeValue(entry.Key);
					writeValue(entry.Value);
				}
				return;
			}
			// Any collection other than a dictionary, such as an array or list, throws here,
			// unlike SharpSerializer, which serializes collections.
			if (value is IEnumerable)
			{
				throw new NotSupportedException("Cannot serialize " + type.FullName);
			}
			List<PropertyInfo> properties = SerializableProperties.of(type);
			writeTag(BinaryValueTag.Object);
			writer_.Write(type.FullName);
			writer_.Write(properties.Count);
			foreach (PropertyInfo property in properties)
			{
				writer_.Write(property.Name);
				writeValue(property.GetValue(value));
			}
		}
	}

	internal class BinaryValueReader
	{
		private BinaryReader reader_;

		public BinaryValueReader(BinaryReader reader)
		{
			reader_ = reader;
		}

		public object readRoot()
		{
			byte[] header = reader_.ReadBytes(BinaryValueWriter.Header.Length);
			if (header.Length != BinaryValueWriter.Header.Length)
			{
				throw new EndOfStreamException("No serialized data");
			}
			for (int i = 0; i < header.Length; ++i)
			{
				if (header[i] != BinaryValueWriter.Header[i])
				{
					throw new InvalidDataException("Not serialized data of a known format");
				}
			}
			return readValue(null, true);
		}

		private int readCount()
		{
			int count = reader_.ReadInt32();
			if (count < 0)
			{
				throw new InvalidDataException("Bad count in serialized data");
			}
			return count;
		}

		// target: the type that receives the value (null: the written one). keep false: only read past it.
		private object readValue(Type target, bool keep)
		{
			object value;
			BinaryValueTag tag = (BinaryValueTag)reader_.ReadByte();
			switch (tag)
			{
			case BinaryValueTag.Null: return null;
			case BinaryValueTag.Bool: value = reader_.ReadBoolean(); break;
			case BinaryValueTag.Byte: value = reader_.ReadByte(); break;
			case BinaryValueTag.SByte: value = reader_.ReadSByte(); break;
			case BinaryValueTag.Int16: value = reader_.ReadInt16(); break;
			case BinaryValueTag.UInt16: value = reader_.ReadUInt16(); break;
			case BinaryValueTag.Int32: value = reader_.ReadInt32(); break;
			case BinaryValueTag.UInt32: value = reader_.ReadUInt32(); break;
			case BinaryValueTag.Int64: value = reader_.ReadInt64(); break;
			case BinaryValueTag.UInt64: value = reader_.ReadUInt64(); break;
			case BinaryValueTag.Single: value = reader_.ReadSingle(); break;
			case BinaryValueTag.Double: value = reader_.ReadDouble(); break;
			case BinaryValueTag.Decimal: value = reader_.ReadDecimal(); break;
			case BinaryValueTag.Char: value = (char)reader_.ReadUInt16(); break;
			case BinaryValueTag.String: value = reader_.ReadString(); break;
			case BinaryValueTag.Enum: value = readValue(null, keep); break;
			case BinaryValueTag.Dictionary: return readDictionary(target, keep);
			case BinaryValueTag.Object: return readObject(target, keep);
			default: throw new InvalidDataException("Bad value tag " + (int)tag + " in serialized data");
			}
			return keep ? SerializableProperties.convert(value, target) : null;
		}

		private object readDictionary(Type target, bool keep)
		{
			int count = readCount();
			IDictionary dictionary = null;
			Type keyType = null;
			Type valueType = null;
			if (keep)
			{
				if (target == null || !typeof(IDictionary).IsAssignableFrom(target))
				{
					throw new InvalidDataException("A dictionary in serialized data where " + target + " is expected");
				}
				dictionary = (IDictionary)Activator.CreateInstance(target);
				foreach (Type face in target.GetInterfaces())
				{
					if (face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IDictionary<,>))
					{
						keyType = face.GetGenericArguments()[0];
						valueType = face.GetGenericArguments()[1];
					}
				}
			}
			for (int i = 0; i < count; ++i)
			{
				object key = readValue(keyType, keep);
				object value = readValue(valueType, keep);
				if (keep)
				{
					dictionary.Add(key, value);
				}
			}
			return dictionary;
		}

		private object readObject(Type target, bool keep)
		{
			string typeName = reader_.ReadString();
			int count = readCount();
			object result = null;
			List<PropertyInfo> properties = null;
			if (keep)
			{
				Type type = SerializableProperties.findType(typeName);
				if (target != null && !target.IsAssignableFrom(type))
				{
					throw new InvalidDataException(typeName + " in serialized data where " + target + " is expected");
				}
				result = Activator.CreateInstance(type, true);
				properties = SerializableProperties.of(type);
			}
			for (int i = 0; i < count; ++i)
			{
				string name = reader_.ReadString();
				PropertyInfo property = keep ? properties.Find(p => p.Name == name) : null;
				object value = readValue(property != null ? property.PropertyType : null, property != null);
				if (property != null)
				{
					property.SetValue(result, value);
				}
			}
			return result;
		}
	}
}
