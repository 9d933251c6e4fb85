// Stand-in for UnityScript.Lang.Array, UnityScript's growable array, as CarAI uses it.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;

		/// <summary>Writing at length adds an item.</summary>
		public object this[int index]
		{
			get => items[index];
			set
			{
				if (index == items.Count) items.Add(value);
				else items[index] = value;
			}
		}

		public IEnumerator GetEnumerator() => items.GetEnumerator();

		public static explicit operator Array(UnityEngine.Component[] components)
		{
			Array array = new Array();
			array.items.AddRange(components);
			return array;
		}
	}
}
