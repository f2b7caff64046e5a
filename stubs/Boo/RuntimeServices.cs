// Stand-in for Boo.Lang.Runtime.RuntimeServices (the Boo runtime helpers that decompiled UnityScript
// calls for string concatenation, late-bound equality, casts and unboxing), written for this project
// to run headless.
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(object lhs, string rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }

		/// <summary>Arrays are equal when both are null, or when they have the same length and equal elements.</summary>
		public static bool op_Equality(Array lhs, Array rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null || rhs == null || lhs.Length != rhs.Length) return false;
			for (int i = 0; i < lhs.Length; ++i)
				if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i))) return false;
			return true;
		}

		/// <summary>
		/// Boo's ==: null only equals null; numbers of any numeric type compare by value (3 == 3.0f);
		/// arrays compare element by element; anything else by Equals (strings by content).
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (IsNumeric(lhs) && IsNumeric(rhs))
			{
				if (IsFloating(lhs) || IsFloating(rhs))
					return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				if (lhs is decimal || rhs is decimal)
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) == Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				if (lhs is ulong || rhs is ulong)
				{
					if (IsNegative(lhs) || IsNegative(rhs)) return false;
					return Convert.ToUInt64(lhs, CultureInfo.InvariantCulture) == Convert.ToUInt64(rhs, CultureInfo.InvariantCulture);
				}
				return Convert.ToInt64(lhs, CultureInfo.InvariantCulture) == Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
			}
			Array la = lhs as Array, ra = rhs as Array;
			if (la != null && ra != null) return op_Equality(la, ra);
			return lhs.Equals(rhs);
		}

		/// <summary>
		/// Boo's cast of a late-bound value: null stays null, a value of the type is kept, numbers and
		/// enums convert to each other, and a user-defined implicit/explicit conversion is used;
		/// anything else throws InvalidCastException.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			Type from = value.GetType();
			if ((IsNumeric(value) || from.IsEnum || value is bool || value is char) && (IsNumericType(toType) || toType.IsEnum || toType == typeof(bool) || toType == typeof(char)))
			{
				if (toType.IsEnum) return Enum.ToObject(toType, Convert.ToInt64(value, CultureInfo.InvariantCulture));
				return Convert.ChangeType(from.IsEnum ? Convert.ToInt64(value, CultureInfo.InvariantCulture) : value, toType, CultureInfo.InvariantCulture);
			}
			MethodInfo op = FindConversion(from, from, toType) ?? FindConversion(toType, from, toType);
			if (op != null) return op.Invoke(null, new object[] { value });
			throw new InvalidCastException("Cannot cast from '" + from.FullName + "' to '" + toType.FullName + "'.");
		}

		/// <summary>Any boxed number (or enum) as an int, rounded like Convert.</summary>
		public static int UnboxInt32(object value)
		{
			if (value is int) return (int)value;
			return ((IConvertible)value).ToInt32(CultureInfo.InvariantCulture);
		}

		/// <summary>Any boxed number as a float.</summary>
		public static float UnboxSingle(object value)
		{
			if (value is float) return (float)value;
			return ((IConvertible)value).ToSingle(CultureInfo.InvariantCulture);
		}

		static MethodInfo FindConversion(Type owner, Type from, Type to)
		{
			foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if ((m.Name != "op_Implicit" && m.Name != "op_Explicit") || !to.IsAssignableFrom(m.ReturnType)) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from)) return m;
			}
			return null;
		}

		static bool IsNumeric(object o) { return o != null && IsNumericType(o.GetType()); }

		static bool IsNumericType(Type t)
		{
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return !t.IsEnum;
				default:
					return false;
			}
		}

		static bool IsFloating(object o) { return o is float || o is double; }

		static bool IsNegative(object o) { return !(o is ulong) && Convert.ToDecimal(o, CultureInfo.InvariantCulture) < 0; }
	}
}
