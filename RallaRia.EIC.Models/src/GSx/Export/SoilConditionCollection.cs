/*
 * Stores SoilCondition references in a growable array whose first _count slots hold the live
 * items, and exposes them through the non-generic IList and ICloneable contracts. Growth goes
 * through EnsureCapacity, which picks a size and applies it through the Capacity setter, so each
 * resize copies only the live prefix. Each change to the contents bumps _version. The nested
 * Enumerator records that number when it is created and throws once it differs. The object-typed
 * interface members forward to the typed ones, converting with 'as' so that a value of another
 * type arrives as null; IList.Remove casts instead.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
	[Serializable]
	public class SoilConditionCollection : IList, ICloneable
	{
		#region Fields
		/// <summary>
		/// Slots from _count upward are nulled by Clear, RemoveAt and RemoveRange, so the array
		/// keeps no references past the live items.
		/// </summary>
		private SoilCondition[] _array;
		private int _count;
		/// <summary>
		/// The Capacity setter leaves this unchanged, since reallocating keeps the items and their
		/// order.
		/// </summary>
		private int _version;
		private const int _defaultCapacity = 16;
		#endregion

		#region Constructors
		public SoilConditionCollection()
		{
			_array = new SoilCondition[_defaultCapacity];
		}

		public SoilConditionCollection(int capacity)
		{
			if (capacity < 0)
				throw new ArgumentOutOfRangeException(Models.capacity,
													  capacity,
													  Models.argumentNegative);

			// A zero capacity is accepted here; the first Add then grows the array to
			// _defaultCapacity through EnsureCapacity.
			_array = new SoilCondition[capacity];
		}

		public SoilConditionCollection(SoilConditionCollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException(Models.collection);

			// Sized exactly to the source, so the AddRange below never has to grow the array.
			_array = new SoilCondition[collection.Count];
			AddRange(collection);
		}

		public SoilConditionCollection(SoilCondition[] array)
		{
			if (array == null)
				throw new ArgumentNullException(Models.array);

			_array = new SoilCondition[array.Length];
			AddRange(array);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Lets AddRange read another instance's backing array directly; only its first Count slots
		/// are meaningful.
		/// </summary>
		protected virtual SoilCondition[] InnerArray
		{
			get { return _array; }
		}

		public virtual int Capacity
		{
			get { return _array.Length; }
			set
			{
				if (value == _array.Length)
					return;

				// Shrinking below the live count would drop items, so it is refused.
				if (value < _count)
					throw new ArgumentOutOfRangeException(Models.capacity,
														  value,
														  Models.valueCount);

				// This is reached only when _count is zero, and it yields a fresh array of
				// _defaultCapacity slots rather than a zero-length one.
				if (value == 0)
				{
					_array = new SoilCondition[_defaultCapacity];
					return;
				}

				var arr = new SoilCondition[value];
				Array.Copy(_array, arr, _count);
				_array = arr;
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

		/// <summary>
		/// Bounds are checked against _count, not the array length, so the spare slots past the
		/// live items cannot be read or written.
		/// </summary>
		public virtual SoilCondition this[int index]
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
			// A value of another type becomes null and is stored without error.
			set { this[index] = value as SoilCondition; }
		}

		public virtual object SyncRoot
		{
			get { return this; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the slot the item landed in, which is the count before the increment.
		/// </summary>
		public virtual int Add(SoilCondition value)
		{
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			++_version;
			_array[_count] = value;
			return _count++;
		}

		int IList.Add(object value)
		{
			return Add(value as SoilCondition);
		}

		public virtual void AddRange(SoilConditionCollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException(Models.collection);
			if (collection.Count == 0)
				return;
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);
			++_version;
			// Copies only the source's live prefix out of its backing array.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(SoilCondition[] array)
		{
			if (array == null)
				throw new ArgumentNullException(Models.array);
			if (array.Length == 0)
				return;
			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);
			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// The result is meaningful only when the live items are sorted in the order
		/// Array.BinarySearch uses; a miss returns the bitwise complement of the insertion point,
		/// which is negative.
		/// </summary>
		public virtual int BinarySearch(SoilCondition value)
		{
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
				return;
			++_version;
			// Nulls the live slots so the removed items are no longer referenced by the array.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// The clone's array is sized to exactly _count and copies the version number. Its
		/// enumerators are separate from this instance's.
		/// </summary>
		public virtual object Clone()
		{
			var clone = new SoilConditionCollection(_count);
			Array.Copy(_array, 0, clone._array, 0, _count);
			clone._count = _count;
			clone._version = _version;
			return clone;
		}

		public bool Contains(SoilCondition value)
		{
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(object value)
		{
			return Contains(value as SoilCondition);
		}

		public virtual void CopyTo(SoilCondition[] array)
		{
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(SoilCondition[] array, int arrayIndex)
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

		/// <summary>
		/// Array.IndexOf compares with Equals and searches only the first _count slots. Searching
		/// for null therefore matches only a live null and never a spare slot.
		/// </summary>
		public virtual int IndexOf(SoilCondition value)
		{
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as SoilCondition);
		}

		public virtual void Insert(int index, SoilCondition value)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException(Models.index,
													  index,
													  Models.argumentNegative);
			// An index equal to _count is accepted and appends the item.
			if (index > _count)
				throw new ArgumentOutOfRangeException(Models.index,
													  index,
													  Models.argumentCount);
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			++_version;
			// Example: with 3 items, Insert(1, x) moves the items at 1 and 2 up to 2 and 3, then
			// writes x at 1. Insert(3, x) needs no shift.
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, _count - index);
			_array[index] = value;
			++_count;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as SoilCondition);
		}

		public virtual void Remove(SoilCondition value)
		{
			var index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			// Unlike the other object-typed members, this one casts, so a value of another type
			// throws InvalidCastException rather than being treated as null.
			Remove((SoilCondition) value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			++_version;
			// Example: with 5 items, RemoveAt(2) drops _count to 4 and moves the items at 3 and 4
			// down to 2 and 3. It then nulls slot 4, the old last position.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException(Models.index,
													  index,
													  Models.argumentNegative);
			if (count < 0)
				throw new ArgumentOutOfRangeException(Models.count,
													  count,
													  Models.argumentNegative);
			if (index + count > _count)
				throw new ArgumentException(Models.argumentInvalidRange);
			if (count == 0)
				return;
			++_version;
			_count -= count;
			// Example: with 5 items, RemoveRange(1, 2) sets _count to 3 and moves the items at 3
			// and 4 down to 1 and 2. It then clears slots 3 and 4.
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
				throw new ArgumentOutOfRangeException(Models.index,
													  index,
													  Models.argumentNegative);
			if (count < 0)
				throw new ArgumentOutOfRangeException(Models.count,
													  count,
													  Models.argumentNegative);
			if (index + count > _count)
				throw new ArgumentException(Models.argumentInvalidRange);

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
			// With no comparer, Array.Sort uses the items' IComparable implementation and throws
			// InvalidOperationException if they lack one.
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
				throw new ArgumentOutOfRangeException(Models.index,
													  index,
													  Models.argumentNegative);
			if (count < 0)
				throw new ArgumentOutOfRangeException(Models.count,
													  count,
													  Models.argumentNegative);
			if (index + count > _count)
				throw new ArgumentException(Models.argumentInvalidRange);

			if (count <= 1 || _count <= 1)
				return;
			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual SoilCondition[] ToArray()
		{
			var arr = new SoilCondition[_count];
			Array.Copy(_array, arr, _count);
			return arr;
		}

		public virtual void TrimToSize()
		{
			// On an empty collection this does not give a zero-length array; the setter's zero
			// case leaves _defaultCapacity slots.
			Capacity = _count;
		}

		private void CheckEnumIndex(int index)
		{
			if (index < 0 || index >= _count)
				throw new InvalidOperationException(Models.enumeratorCollectionElement);
		}

		private void CheckEnumVersion(int version)
		{
			if (version != _version)
				throw new InvalidOperationException(Models.enumeratorInvalidated);
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				throw new ArgumentNullException(Models.array);
			if (array.Rank > 1)
				throw new ArgumentException(Models.argumentMultidimensional,
											Models.array);
			if (arrayIndex < 0)
				throw new ArgumentOutOfRangeException(Models.arrayIndex,
													  arrayIndex,
													  Models.argumentNegative);
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
				throw new ArgumentException(Models.argumentArrayLength,
											Models.arrayIndex);
			// Example: 3 items into a 5-slot array at arrayIndex 3 leave only 2 free slots, so
			// this throws.
			if (_count > array.Length - arrayIndex)
				throw new ArgumentException(Models.argumentSectionCollection,
											Models.array);
		}

		private void EnsureCapacity(int minimum)
		{
			// Example: a full 16-slot array that gets one Add receives minimum 17, and doubling
			// gives 32. Adding 40 items to 10 held in 16 slots gives 32, which is below 50, so 50
			// is used.
			var newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length*2;
			if (newCapacity < minimum)
				newCapacity = minimum;
			Capacity = newCapacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException(Models.index,
													  index,
													  Models.argumentNegative);
			if (index >= _count)
				throw new ArgumentOutOfRangeException(Models.index,
													  index,
													  Models.argumentCount);
		}
		#endregion


		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			private readonly SoilConditionCollection _collection;
			private readonly int _version;
			private int _index;

			internal Enumerator(SoilConditionCollection collection)
			{
				_collection = collection;
				// Snapshot compared on each MoveNext, Reset and Current read.
				_version = collection._version;
				_index = -1;
			}

			public SoilCondition Current
			{
				get
				{
					// The index is checked before the version, so reading before the first
					// MoveNext or after the end reports a bad position even if the collection has
					// also changed.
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
				// Past the end, each further call keeps increasing _index and returns false.
				return ++_index < _collection.Count;
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}
		}
	}
}
