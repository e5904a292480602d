// Stand-in for the UnityScript runtime library: only the members that the scripts in src/ call,
// written here because the library is not served by the package registry.
using System.Collections.Generic;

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
}
