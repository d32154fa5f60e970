// Replacement of UnityScript's growable Array (UnityScript.Lang.Array). Elements are read as
// dynamic, as UnityScript reads them late-bound, so `cubes[t] == true` compiles and runs.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array()
		{
		}

		public dynamic this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public int push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public int Push(object value)
		{
			return push(value);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public static implicit operator Array(System.Array values)
		{
			Array array = new Array();
			foreach (object value in values)
				array.push(value);
			return array;
		}
	}
}
