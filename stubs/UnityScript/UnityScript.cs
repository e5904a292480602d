// Stand-in for the UnityScript and Boo runtime libraries: only the members that the scripts in
// src/ call, written here because Boo.Lang is not served by the package registry.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>The growable list of boxed values that UnityScript code uses as Array.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();

		public void Push(object value)
		{
			items.Add(value);
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}
	}

	public static class UnityBuiltins
	{
		/// <summary>The whole part of the value, truncated toward zero.</summary>
		public static int parseInt(float value)
		{
			return (int)Math.Truncate(value);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The value's text followed by the string.</summary>
		public static string op_Addition(object value, string text)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture) + text;
		}

		/// <summary>Equal values; numbers are compared by value whatever their boxed type.</summary>
		public static bool EqualityOperator(object left, object right)
		{
			if (left is IConvertible && right is IConvertible && IsNumber(left) && IsNumber(right))
				return Convert.ToDouble(left) == Convert.ToDouble(right);
			return Equals(left, right);
		}

		static bool IsNumber(object value)
		{
			TypeCode code = Convert.GetTypeCode(value);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}
}
