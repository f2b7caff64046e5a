// Stand-in for UnityScript.Lang.UnityRuntimeServices (the helpers that decompiled UnityScript
// for-in loops call), written for this project to run headless.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>
		/// Enumerates a collection (an IList through an enumerator that Update can write back
		/// through); null or a value that is not a collection enumerates nothing.
		/// </summary>
		public static IEnumerator GetEnumerator(object obj)
		{
			IList list = obj as IList;
			if (list != null && !list.IsReadOnly) return new ListUpdateableEnumerator(list);
			IEnumerable e = obj as IEnumerable;
			if (e != null) return e.GetEnumerator();
			IEnumerator it = obj as IEnumerator;
			return it ?? new object[0].GetEnumerator();
		}

		/// <summary>
		/// Writes a loop variable back into the collection being enumerated (for value-type
		/// elements). Only lists can take it; for other collections, whose elements are
		/// references that the loop already changed in place, it does nothing.
		/// </summary>
		public static void Update(IEnumerator e, object newValue)
		{
			ListUpdateableEnumerator lu = e as ListUpdateableEnumerator;
			if (lu != null) lu.Update(newValue);
		}

		sealed class ListUpdateableEnumerator : IEnumerator
		{
			readonly IList mList;
			int mIndex = -1;

			public ListUpdateableEnumerator(IList list) { mList = list; }
			public object Current { get { return mList[mIndex]; } }
			public bool MoveNext() { return ++mIndex < mList.Count; }
			public void Reset() { mIndex = -1; }

			public void Update(object newValue)
			{
				if (mIndex >= 0 && mIndex < mList.Count && !ReferenceEquals(mList[mIndex], newValue)) mList[mIndex] = newValue;
			}
		}
	}
}
