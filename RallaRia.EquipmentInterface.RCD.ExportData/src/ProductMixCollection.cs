/*
 * Stores ProductMix references in a growable array whose first _count slots hold the items, with
 * the standard IList, ICollection and ICloneable members. Every method that changes contents or
 * order increments _version, and the nested Enumerator compares its saved copy on each step, so
 * any change during a foreach makes the next MoveNext, Current or Reset fail. When the array
 * fills, EnsureCapacity picks a new size and the Capacity setter copies the live items into a new
 * array. Argument checks hand their exceptions to ExceptionManager.Throw.
 */
using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	[Serializable]
	public class ProductMixCollection : IList, ICollection, IEnumerable, ICloneable
	{
		/// <summary>
		/// Backing store; slots at or beyond _count are kept null by Clear, RemoveAt and
		/// RemoveRange, so removed items are not held.
		/// </summary>
		private ProductMix[] _array;
		private int _count = 0;
		/// <summary>
		/// Bumped by every mutation, including indexer sets, so enumerators can detect changes.
		/// </summary>
		private int _version = 0;
		private const int _defaultCapacity = 16;

		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			private readonly ProductMixCollection _collection;
			private readonly int _version;
			/// <summary>
			/// Starts before the first element; Current is only valid after MoveNext has returned
			/// true.
			/// </summary>
			private int _index = -1;

			internal Enumerator(ProductMixCollection collection)
			{
				_collection = collection;
				_version = collection._version;
			}

			public ProductMix Current
			{
				get
				{
					// The index check runs before the version check, so reading Current before
					// MoveNext or after the end reports position, not modification.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}
		}
		
		public ProductMixCollection()
		{
			_array = new ProductMix[_defaultCapacity];
		}

		public ProductMixCollection(int capacity)
		{
			if (capacity < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			_array = new ProductMix[capacity];
		}

		public ProductMixCollection(ProductMixCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));

			// Sized exactly to the source; an empty source gives a zero-length array, which
			// EnsureCapacity later grows to 16.
			_array = new ProductMix[collection.Count];
			AddRange(collection);
		}

		public ProductMixCollection(ProductMix[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			_array = new ProductMix[array.Length];
			AddRange(array);
		}

		protected virtual ProductMix[] InnerArray
		{
			get { return _array; }
		}

		public virtual int Capacity
		{
			get { return _array.Length; }
			set
			{
				// Setting the current length is a no-op, so no new array is made.
				if (value == _array.Length) return;

				if (value < _count)
					ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));

				// A request for zero allocates the default 16 slots instead; this only passes the
				// check above when _count is 0.
				if (value == 0)
				{
					_array = new ProductMix[_defaultCapacity];
					return;
				}

				ProductMix[] temp = new ProductMix[value];
				// Only the live items are copied, so the new array's tail is null.
				Array.Copy(_array, temp, _count);
				_array = temp;
			}
		}

		public virtual int Count
		{
			get { return _count; }
		}

		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		public virtual ProductMix this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			// A value that is not a ProductMix arrives as null through the as conversion.
			set { this[index] = value as ProductMix; }
		}

		public virtual object SyncRoot
		{
			get { return this; }
		}

		public virtual int Add(ProductMix value)
		{
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			_array[_count] = value;
			// Returns the index the item was stored at, then increments; on an empty collection it
			// returns 0 and Count becomes 1.
			return _count++;
		}

		int IList.Add(object value)
		{
			return Add(value as ProductMix);
		}

		public virtual void AddRange(ProductMixCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));

			if (collection.Count == 0)
				return;

			// Growth happens once for the whole range; 30 items plus 10 into 32 slots asks
			// EnsureCapacity for 40.
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);

			++_version;
			// Copies only the source's live prefix through InnerArray; adding a collection to
			// itself copies its old Count items.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(ProductMix[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			if (array.Length == 0)
				return;

			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);

			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		public virtual int BinarySearch(ProductMix value)
		{
			// The live range must already be sorted by the elements' default comparison; a miss
			// returns the negative complement of the insertion point.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
				return;

			++_version;
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		public virtual object Clone()
		{
			// The clone's capacity equals _count and it shares the same ProductMix references, not
			// copies of them.
			ProductMixCollection clone = new ProductMixCollection(_count);
			Array.Copy(_array, 0, clone._array, 0, _count);
			clone._count = _count;
			// The clone starts with this collection's version, but the two count changes
			// separately from then on.
			clone._version = _version;
			return clone;
		}

		public bool Contains(ProductMix value)
		{
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains(value as ProductMix);
		}

		public virtual void CopyTo(ProductMix[] array)
		{
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(ProductMix[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public virtual int IndexOf(ProductMix value)
		{
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as ProductMix);
		}

		public virtual void Insert(int index, ProductMix value)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (index > _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));

			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			// Items at index and after shift up one slot; inserting at index == _count appends
			// without a copy.
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, _count - index);
			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as ProductMix);
		}

		public virtual void Remove(ProductMix value)
		{
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			// This uses a cast rather than as, so a non-ProductMix argument throws instead of
			// becoming null.
			Remove((ProductMix)value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			++_version;

			// Decrements first; removing index 2 from 5 items sets _count to 4, shifts the 2 items
			// at 3..4 down, then nulls slot 4.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			// Example: index 3, count 3 on 5 items fails because 6 exceeds 5.
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			if (count == 0)
				return;

			++_version;
			// Removing index 1, count 2 from 5 leaves _count 3, moves items 3..4 into 1..2, then
			// clears slots 3 and 4.
			_count -= count;
			if (index < _count)
				Array.Copy(_array, index + count, _array, index, _count - index);
			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse()
		{
			if (_count <= 1)
				return;

			++_version;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

			// Ranges of zero or one item return before _version changes, so enumerators stay
			// valid.
			if (count <= 1 || _count <= 1)
				return;

			++_version;
			Array.Reverse(_array, index, count);
		}
		public virtual void Sort()
		{
			if (_count <= 1)
				return;

			++_version;
			// Only the live prefix is sorted, so the null tail never reaches the comparer.
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
				return;

			++_version;
			Array.Sort(_array, 0, _count, comparer);
		}
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

			if (count <= 1 || _count <= 1)
				return;

			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual ProductMix[] ToArray()
		{
			ProductMix[] temp = new ProductMix[_count];
			Array.Copy(_array, temp, _count);
			return temp;
		}

		public virtual void TrimToSize()
		{
			// With _count 0 and a nonzero length this reallocates 16 default slots rather than
			// emptying the array.
			this.Capacity = _count;
		}

		private void CheckEnumIndex(int index)
		{
			if (index < 0 || index >= _count)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
		}

		private void CheckEnumVersion(int version)
		{
			if (version != _version)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));
			if (array.Rank > 1)
				ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));
			if (arrayIndex < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));
			// arrayIndex equal to array.Length passes here but only survives the next check when
			// the collection is empty.
			if (arrayIndex > array.Length)
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
			if (_count > array.Length - arrayIndex)
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
		}

		private void EnsureCapacity(int minimum)
		{
			// Doubles the length, or starts at 16 from a zero-length array; a full 16-slot array
			// grows to 32.
			int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;
			// Covers bulk adds larger than a doubling: 16 slots needing 40 become 40, not 32.
			if (capacity < minimum) capacity = minimum;
			this.Capacity = capacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (index >= _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
		}

	}
}
