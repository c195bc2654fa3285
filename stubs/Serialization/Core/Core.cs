// Replacement for SharpSerializer's Polenter.Serialization.Core(.Binary): which properties are saved, type names, value tags.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Polenter.Serialization.Core
{
	internal static class SerializableProperties
	{
		// Public instance properties with a public getter and setter, no indexers.
		public static List<PropertyInfo> of(Type type)
		{
			List<PropertyInfo> list = new List<PropertyInfo>();
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetGetMethod() != null && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0)
				{
					list.Add(property);
				}
			}
			return list;
		}

		public static Type findType(string fullName)
		{
			Type type = Type.GetType(fullName);
			if (type != null)
			{
				return type;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(fullName);
				if (type != null)
				{
					return type;
				}
			}
			throw new InvalidDataException("Unknown type in serialized data: " + fullName);
		}

		// A stored value as the target type wants it (enums from their number, numbers of another width).
		public static object convert(object value, Type target)
		{
			if (value == null || target == null || target.IsInstanceOfType(value))
			{
				return value;
			}
			Type plain = Nullable.GetUnderlyingType(target) ?? target;
			if (plain.IsEnum)
			{
				return Enum.ToObject(plain, value);
			}
			if (value is Enum)
			{
				value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
			}
			return Convert.ChangeType(value, plain);
		}
	}
}

namespace Polenter.Serialization.Core.Binary
{
	internal enum BinaryValueTag : byte
	{
		Null,
		Bool,
		Byte,
		SByte,
		Int16,
		UInt16,
		Int32,
		UInt32,
		Int64,
		UInt64,
		Single,
		Double,
		Decimal,
		Char,
		String,
		Enum,
		Dictionary,
		Object,
	}
}
