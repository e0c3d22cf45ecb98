/*
 * Keeps Boundary references in a growable array, of which only the first _count slots are in use,
 * and exposes it as a typed list and as a non-generic IList. Adding methods grow the array through
 * EnsureCapacity, which doubles the size and then sets Capacity to copy the live items over. Every
 * change to content or order increments _version. The nested Enumerator records that number when
 * it is created and compares it on each step, so changing the collection during enumeration is
 * reported. Bad arguments are passed to ExceptionManager.Throw rather than thrown directly.
 */
using System;
using System.Collections;
using System.Diagnostics;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	[Serializable]
	public class BoundaryCollection : IList, ICloneable
	{
		#region Declarations

		/// <summary>
		/// Used by the parameterless constructor, by EnsureCapacity when the array is empty, and by
		/// the Capacity setter when asked for zero.
		/// </summary>
		private const int _defaultCapacity = 16;
		/// <summary>
		/// Slots from _count onward hold null, because Clear, RemoveAt and RemoveRange null them
		/// out so removed items are not kept reachable.
		/// </summary>
		private Boundary[] _array;
		private int _count;
		/// <summary>
		/// Incremented by each change and compared by Enumerator to detect modification
		/// mid-enumeration.
		/// </summary>
		private int _version;

		#endregion Declarations
		#region Constructors

		public BoundaryCollection()
		{
			_array = new Boundary[_defaultCapacity];
		}

		/// <summary>
		/// A capacity of zero is allowed and gives an empty array; the first Add then grows it to
		/// 16.
		/// </summary>
		public BoundaryCollection(int capacity)
		{
			if (capacity < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));				
			}

			_array = new Boundary[capacity];
		}

		public BoundaryCollection(BoundaryCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			// Sized to the source's exact count, so the AddRange below never has to grow the
			// array.
			_array = new Boundary[collection.Count];
			this.AddRange(collection);
		}

		public BoundaryCollection(Boundary[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			_array = new Boundary[array.Length];
			this.AddRange(array);
		}

		#endregion Constructors
		#region Properties

		/// <summary>
		/// Lets AddRange copy straight from another collection's backing array, of which only the
		/// first Count entries are meaningful.
		/// </summary>
		protected virtual Boundary[] InnerArray
		{
			get { return _array; }
		}

		public virtual int Capacity
		{
			get
			{
				return _array.Length;
			}

			set
			{
				if (value == _array.Length)
				{
					return;
				}

				// Shrinking below the item count would lose items, so it is refused. This check
				// comes first, so the zero case below is reached only when the collection is
				// empty.
				if (value < _count)
				{
					ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));
				}

				if (value == 0)
				{
					// A zero request yields 16 slots, not an empty array; for example, TrimToSize
					// on an empty collection ends with Capacity 16.
					_array = new Boundary[_defaultCapacity];
					return;
				}

				Boundary[] array = new Boundary[value];
				// Only the live items are copied; the remaining slots of the new array stay null.
				Array.Copy(_array, array, _count);
				_array = array;
			}
		}

		public virtual int Count
		{
			[DebuggerStepThrough]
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

		public virtual Boundary this[int index]
		{
			[DebuggerStepThrough]
			get
			{
				ValidateIndex(index);
				return _array[index];
			}

			[DebuggerStepThrough]
			set
			{
				ValidateIndex(index);
				// Replacing an item also counts as a change, so an enumerator in progress fails on
				// its next step.
				_version++;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			[DebuggerStepThrough]
			get { return this[index]; }

			[DebuggerStepThrough]
			set { this[index] = value as Boundary; }
		}

		public virtual object SyncRoot
		{
			[DebuggerStepThrough]
			get { return this; }
		}

		#endregion Properties
		#region Methods

		public virtual int Add(Boundary value)
		{
			if (_count == _array.Length)
			{
				// Growth doubles the array: a full 16-slot array becomes 32 on the 17th Add.
				EnsureCapacity(_count + 1);
			}

			_version++;
			_array[_count] = value;
			// Post-increment returns the old count, which is the index the item was stored at, so
			// the first Add returns 0.
			return _count++;
		}

		int IList.Add(object value)
		{
			return this.Add(value as Boundary);
		}

		public virtual void AddRange(BoundaryCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			if (collection.Count == 0)
			{
				return;
			}

			if (_count + collection.Count > _array.Length)
			{
				// If doubling is not enough, the exact need wins. For example, 10 items in 16
				// slots plus 40 more needs 50, and doubling gives only 32, so capacity becomes 50.
				EnsureCapacity(_count + collection.Count);
			}

			_version++;
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(Boundary[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			if (array.Length == 0)
			{
				return;
			}

			if (_count + array.Length > _array.Length)
			{
				EnsureCapacity(_count + array.Length);
			}

			_version++;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Only meaningful when the live items are already sorted in the order Array.BinarySearch
		/// uses. A miss returns the bitwise complement of the insertion point, which is a negative
		/// number.
		/// </summary>
		public virtual int BinarySearch(Boundary value)
		{
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
			{
				return;
			}

			_version++;
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		public virtual object Clone()
		{
			// Shallow copy: the clone gets its own array sized to the count, but the Boundary
			// objects are shared with this collection.
			BoundaryCollection collection = new BoundaryCollection(_count);
			Array.Copy(_array, 0, collection._array, 0, _count);
			collection._count = _count;
			collection._version = _version;

			return collection;
		}

		/// <summary>
		/// Array.IndexOf compares with Equals and returns the first match, so Remove, which uses
		/// the same search, removes only the first equal item.
		/// </summary>
		public bool Contains(Boundary value)
		{
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(object value)
		{
			return this.Contains(value as Boundary);
		}

		public virtual void CopyTo(Boundary[] array)
		{
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(Boundary[] array, int arrayIndex)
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
			return this.GetEnumerator();
		}

		public virtual int IndexOf(Boundary value)
		{
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return this.IndexOf(value as Boundary);
		}

		public virtual void Insert(int index, Boundary value)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));				
			}

			if (index > _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));				
			}

			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			_version++;

			if (index < _count)
			{
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}

			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			this.Insert(index, value as Boundary);
		}

		public virtual void Remove(Boundary value)
		{
			int index = IndexOf(value);

			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		void IList.Remove(object value)
		{
			// Unlike the other IList members this uses a cast, so a value that is not a Boundary
			// raises InvalidCastException instead of becoming null.
			this.Remove((Boundary)value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			_version++;

			// The pre-decrement makes _count the index of the last slot. With 5 items and index 2,
			// _count becomes 4, items 3 and 4 shift down to 2 and 3, and slot 4 is cleared.
			// Removing the last item skips the shift.
			if (index < --_count)
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}

			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));				
			}

			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));				
			}

			// index + count may equal _count, so a range ending at the last item is accepted.
			if (index + count > _count)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			if (count == 0)
			{
				return;
			}

			_version++;
			// With 10 items, index 2 and count 3, _count becomes 7, items 5 to 9 move to 2 to 6,
			// and slots 7 to 9 are cleared.
			_count -= count;

			if (index < _count)
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse()
		{
			if (_count <= 1)
			{
				return;
			}

			_version++;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));				
			}

			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));				
			}

			if (index + count > _count)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			// A range of one item or less leaves the order as it is, so _version is not bumped and
			// live enumerators stay valid.
			if ((count <= 1) || (_count <= 1))
			{
				return;
			}

			_version++;
			Array.Reverse(_array, index, count);
		}

		public virtual void Sort()
		{
			if (_count <= 1)
			{
				return;
			}

			_version++;
			// Without a comparer, Array.Sort relies on each Boundary being comparable.
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
			{
				return;
			}

			_version++;
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));				
			}

			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));				
			}

			if (index + count > _count)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			if ((count <= 1) || (_count <= 1))
			{
				return;
			}

			_version++;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual Boundary[] ToArray()
		{
			Boundary[] array = new Boundary[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		public virtual void TrimToSize()
		{
			Capacity = _count;
		}

		#endregion Methods
		#region Helpers

		/// <summary>
		/// Used by Enumerator.Current. Before the first MoveNext the index is -1, and after the
		/// last it equals Count; both are rejected.
		/// </summary>
		private void CheckEnumIndex(int index)
		{
			if ((index < 0) || (index >= _count))
			{
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
			}
		}

		private void CheckEnumVersion(int version)
		{
			if (version != _version)
			{
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
			}
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			if (array.Rank > 1)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			}

			if (arrayIndex < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));				
			}

			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			}

			// Checks that every live item fits between arrayIndex and the end of the target array.
			if (_count > (array.Length - arrayIndex))
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
			}
		}

		private void EnsureCapacity(int minimum)
		{
			// An empty backing array, as left by the zero-capacity or copy constructors, grows to
			// 16 instead of doubling to 0.
			int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;
			
			if (capacity < minimum)
			{
				capacity = minimum;
			}

			Capacity = capacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));				
			}

			if (index >= _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));				
			}
		}

		#endregion Helpers
		#region Class Enumerator

		/// <summary>
		/// Walks the collection by index and takes the collection's _version at creation, so any
		/// later change makes MoveNext, Reset and Current report an error.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			#region Declarations

			private readonly BoundaryCollection _collection;
			private readonly int _version;
			private int _index;

			#endregion Declarations
			#region Constructors

			[DebuggerStepThrough]
			internal Enumerator(BoundaryCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				_index = -1;
			}

			#endregion Constructors
			#region Properties

			public Boundary Current
			{
				[DebuggerStepThrough]
				get
				{
					// Checks the index before the version, then reads through the indexer, which
					// validates the index a second time.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				[DebuggerStepThrough]
				get { return this.Current; }
			}

			#endregion Properties
			#region Methods

			[DebuggerStepThrough]
			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				// Advances first, then tests, so the first call moves from -1 to 0 and an empty
				// collection returns false immediately.
				return ++_index < _collection.Count;
			}

			[DebuggerStepThrough]
			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}

			#endregion Methods
		}
		#endregion Class Enumerator

	}
}
