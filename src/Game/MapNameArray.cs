/*
 * Holds exactly five map name strings, and every slot is set to a string when the array is
 * created, so no slot is null. The indexer is 1-based over a 0-based array, and Clone copies the
 * five references into a new instance. The two comparison methods check the five slots pairwise by
 * string value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Game
{
	public sealed partial class MapNameArray : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<string>
	{
		public string[] NullBasedArray;

		public MapNameArray()
		{
			NullBasedArray = new string[5];
			for (int i = 0; i < NullBasedArray.Length; ++i)
			{
				NullBasedArray[i] = "";
			}
		}

		public MapNameArray Clone()
		{
			MapNameArray copy = new MapNameArray();
			System.Array.Copy(NullBasedArray, copy.NullBasedArray, 5);
			return copy;
		}

		/// <summary>
		/// For example, this[1] reads slot 0; an index of 0 or 6 throws IndexOutOfRangeException.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("index")]
		internal string this[int param]
		{
			get
			{
				return NullBasedArray[param - 1];
			}
			set
			{
				NullBasedArray[param - 1] = value;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)NullBasedArray).GetEnumerator();
		}

		public System.Collections.Generic.IEnumerator<string> GetEnumerator()
		{
			return ((System.Collections.Generic.IEnumerable<string>)NullBasedArray).GetEnumerator();
		}

		/// <summary>
		/// These are ordinary static methods, so == on two instances still compares references. A
		/// null argument throws when its array is accessed.
		/// </summary>
		public static bool op_Equality(MapNameArray a, MapNameArray b)
		{
			for (int i = 0; i < 5; i++)
			{
				if (a.NullBasedArray[i] != b.NullBasedArray[i])
					return false;
			}
			return true;
		}

		public static bool op_Inequality(MapNameArray a, MapNameArray b)
		{
			for (int i = 0; i < 5; i++)
			{
				if (a.NullBasedArray[i] != b.NullBasedArray[i])
					return true;
			}
			return false;
		}
	}
}
