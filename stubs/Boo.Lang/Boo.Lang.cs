// A small replacement for Boo's runtime library (Boo.Lang), which no registry here serves:
// only the members that the program calls, each doing the real work.
using System;
using System.Collections;

namespace Boo.Lang
{
	/// <summary>A non-generic list of objects.</summary>
	[Serializable()]
	public class List : ArrayList
	{
		public List()
		{
		}

		public List(object[] items, bool takeOwnership) : base(items)
		{
		}

		/// <summary>A new list: the left items, then the right ones.</summary>
		public static List operator +(List left, List right)
		{
			List sum = new List();
			sum.AddRange(left);
			sum.AddRange(right);
			return sum;
		}

		/// <summary>The items, separated by commas.</summary>
		public override string ToString()
		{
			return string.Join(", ", this.ToArray());
		}
	}

	public static class Builtins
	{
		/// <summary>Each item as object[] { index, item }.</summary>
		public static IEnumerable enumerate(object enumerable)
		{
			int index = 0;
			foreach (object item in Runtime.RuntimeServices.GetEnumerable(enumerable))
			{
				yield return new object[] { index++, item };
			}
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		/// <summary>The value itself where it already is of the type, else converted to it.</summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			return Convert.ChangeType(value, toType);
		}

		public static IEnumerable GetEnumerable(object enumerable)
		{
			return (IEnumerable)enumerable;
		}

		public static string op_Modulus(string format, object[] args)
		{
			return string.Format(format, args);
		}

		public static string op_Addition(string left, object right)
		{
			return left + right;
		}

		public static string op_Multiply(int count, string text)
		{
			System.Text.StringBuilder repeated = new System.Text.StringBuilder();
			for (int i = 0; i < count; ++i)
			{
				repeated.Append(text);
			}
			return repeated.ToString();
		}
	}
}
