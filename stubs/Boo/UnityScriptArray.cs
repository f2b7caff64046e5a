// Stand-in for UnityScript.Lang.Array (UnityScript's growable, untyped Array), written for this
// project to run headless. Writing past the end grows it with nulls, as in UnityScript.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }

		/// <summary>An Array holding the given items, in order.</summary>
		public Array(params object[] items)
		{
			if (items != null) InnerList.AddRange(items);
		}

		/// <summary>A copy of a .NET array's elements.</summary>
		public static implicit operator Array(System.Array items)
		{
			if (items == null) return null;
			Array a = new Array();
			foreach (object o in items) a.InnerList.Add(o);
			return a;
		}

		public int length
		{
			get { return InnerList.Count; }
			set
			{
				if (value < InnerList.Count) InnerList.RemoveRange(value, InnerList.Count - value);
				while (InnerList.Count < value) InnerList.Add(null);
			}
		}

		/// <summary>Reading past the end throws; writing past the end grows the Array to fit.</summary>
		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				if (index >= InnerList.Count) length = index + 1;
				InnerList[index] = value;
			}
		}

		public void Add(object value) { InnerList.Add(value); }

		/// <summary>Appends value and returns the new length.</summary>
		public int Push(object value) { InnerList.Add(value); return InnerList.Count; }
	}
}
