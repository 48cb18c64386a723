using System;
using System.Collections;
using System.Collections.Generic;

namespace ConstructorMap_implementation______
{
	public sealed partial class BeginEndMatrixArray : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<ConstructorMap.begin_and_end_matrix>
	{
		public ConstructorMap.begin_and_end_matrix[] NullBasedArray;

		/// <summary>
		/// Builds three entries and calls Reset on each so none is left in its default state.
		/// </summary>
		public BeginEndMatrixArray()
		{
			NullBasedArray = new ConstructorMap.begin_and_end_matrix[3];
			for (int i = 0; i < 3; ++i)
			{
				NullBasedArray[i].Reset();
			}
		}

		/// <summary>
		/// Array.Copy copies the three struct entries by value into a fresh instance.
		/// </summary>
		public BeginEndMatrixArray Clone()
		{
			BeginEndMatrixArray copy = new BeginEndMatrixArray();
			System.Array.Copy(NullBasedArray, copy.NullBasedArray, 3);
			return copy;
		}

		/// <summary>
		/// Takes a 1-based index and returns a reference, so the caller can change the stored entry
		/// in place.
		/// </summary>
		internal ref ConstructorMap.begin_and_end_matrix get_val(int param)
		{
			return ref NullBasedArray[param - 1];
		}

		internal void set_val(int left, ConstructorMap.begin_and_end_matrix right)
		{
			NullBasedArray[left - 1] = right;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)NullBasedArray).GetEnumerator();
		}

		public System.Collections.Generic.IEnumerator<ConstructorMap.begin_and_end_matrix> GetEnumerator()
		{
			return ((System.Collections.Generic.IEnumerable<ConstructorMap.begin_and_end_matrix>)NullBasedArray).GetEnumerator();
		}
	}

	public sealed partial class MapArray : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<ConstructorMap.TileEntry>
	{
		public ConstructorMap.TileEntry[] NullBasedArray;

		/// <summary>
		/// Holds 1500 tile entries; each is set up with EnsureName before use.
		/// </summary>
		public MapArray()
		{
			NullBasedArray = new ConstructorMap.TileEntry[1500];
			for (int i = 0; i < 1500; ++i)
			{
				NullBasedArray[i].EnsureName();
			}
		}

		/// <summary>
		/// Copies every tile through Clone instead of a plain array copy.
		/// </summary>
		public MapArray Clone()
		{
			MapArray copy = new MapArray();
			for (int i = 0; i < 1500; ++i)
			{
				copy.NullBasedArray[i] = NullBasedArray[i].Clone();
			}
			return copy;
		}

		/// <summary>
		/// 1-based index: get_val(1) returns NullBasedArray[0]; 0 or 1501 throws
		/// IndexOutOfRangeException.
		/// </summary>
		internal ref ConstructorMap.TileEntry get_val(int param)
		{
			return ref NullBasedArray[param - 1];
		}

		internal void set_val(int left, ConstructorMap.TileEntry right)
		{
			// Writes through CopyFrom on the existing entry rather than replacing it.
			NullBasedArray[left - 1].CopyFrom(right);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)NullBasedArray).GetEnumerator();
		}

		public System.Collections.Generic.IEnumerator<ConstructorMap.TileEntry> GetEnumerator()
		{
			return ((System.Collections.Generic.IEnumerable<ConstructorMap.TileEntry>)NullBasedArray).GetEnumerator();
		}
	}
}
