/*
 * Keeps TankMixComponent references in a growable array and exposes them through the non-generic
 * IList, so callers can add, insert, remove, search, sort and copy by index. Only the first _count
 * slots hold items. Every call that changes items or their order bumps _version, and the nested
 * enumerator captures that version so it can refuse to go on after a change. Growth goes through
 * EnsureCapacity, which picks a new length and assigns Capacity, whose setter reallocates and
 * copies the live prefix. Bad arguments are handed to ExceptionManager.Throw.
 */
namespace RallaRia.EquipmentInterface.GSxExportModel
{
	using System;
	using System.Collections;

	[Serializable()]
	public class TankMixComponentCollection : IList, ICloneable
	{
		#region Data members

		/// <summary>
		/// Used as the length for the parameterless constructor, as the first growth step from an
		/// empty array, and as the array length a zero Capacity request installs.
		/// </summary>
		private const int _defaultCapacity = 16;

		/// <summary>
		/// Slots from _count up to the array length are spare, and the removal methods keep them
		/// null.
		/// </summary>
		private TankMixComponent[] _array;
		private int _count;
		/// <summary>
		/// Bumped by each call that changes items or their order; enumerators compare it with the
		/// value they captured.
		/// </summary>
		private int _version;

		#endregion

		#region Construction

		public TankMixComponentCollection()
		{
			_array = new TankMixComponent[_defaultCapacity];
		}

		public TankMixComponentCollection(int capacity)
		{
			if (capacity < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
			}

			_array = new TankMixComponent[capacity];
		}

		public TankMixComponentCollection(TankMixComponentCollection collection)
		{
			if (collection == null)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			// The array is sized to exactly the source count, so a source with no items leaves an
			// empty array that the first Add grows to 16.
			_array = new TankMixComponent[collection.Count];
			this.AddRange(collection);
		}

		public TankMixComponentCollection(TankMixComponent[] array)
		{
			if (array == null)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			_array = new TankMixComponent[array.Length];
			this.AddRange(array);
		}

		#endregion
		#region Properties

		/// <summary>
		/// Lets AddRange read another instance's backing array directly; only that instance's first
		/// Count slots are copied.
		/// </summary>
		protected virtual TankMixComponent[] InnerArray => _array;

		public virtual int Capacity
		{
			get => _array.Length;

			set
			{
				if (value == _array.Length)
				{
					return;
				}

				// A length below the item count would drop items, so it is reported.
				if (value < _count)
				{
					Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));
				}

				// A zero request comes from TrimToSize on an empty collection, and it installs a
				// fresh 16-slot array rather than an empty one.
				if (value == 0)
				{
					_array = new TankMixComponent[_defaultCapacity];
					return;
				}

				var newArray = new TankMixComponent[value];

				Array.Copy(_array, newArray, _count);

				_array = newArray;
			}
		}

		public virtual int Count => _count;

		public virtual bool IsFixedSize => false;

		public virtual bool IsReadOnly => false;

		public virtual bool IsSynchronized => false;

		public virtual TankMixComponent this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}

			set
			{
				ValidateIndex(index);
				// Replacing an element counts as a change, so an open enumerator fails on its next
				// step.
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			get => (TankMixComponent)this[index];

			set => this[index] = value as TankMixComponent;
		}

		public virtual object SyncRoot => this;

		#endregion
		#region Methods

		/// <summary>
		/// Returns the index the item landed at: with all 16 slots filled, the call grows the array
		/// to 32 and returns 16.
		/// </summary>
		public virtual int Add(TankMixComponent value)
		{
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			++_version;
			_array[_count] = value;
			return _count++;
		}

		int IList.Add(object value)
		{
			return Add(value as TankMixComponent);
		}

		public virtual void AddRange(TankMixComponentCollection collection)
		{
			if (collection == null)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			if (collection.Count == 0)
			{
				return;
			}

			// Growth example: with 16 slots holding 10 items, adding 40 needs 50 slots; doubling
			// gives only 32, so EnsureCapacity uses 50.
			if (_count + collection.Count > _array.Length)
			{
				EnsureCapacity(_count + collection.Count);
			}

			++_version;
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(TankMixComponent[] array)
		{
			if (array == null)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			if (array.Length == 0)
			{
				return;
			}

			if (_count + array.Length > _array.Length)
			{
				EnsureCapacity(_count + array.Length);
			}

			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Array.BinarySearch needs the items already sorted by their default comparison. A miss
		/// returns the bitwise complement of the insertion point, so -3 means the value belongs at
		/// index 2.
		/// </summary>
		public virtual int BinarySearch(TankMixComponent value)
		{
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			// An empty collection returns here without bumping _version, so enumerators stay
			// valid.
			if (_count == 0)
			{
				return;
			}

			++_version;
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		public virtual object Clone()
		{
			// The clone gets its own array, sized to the count, holding the same item references;
			// the items themselves are not duplicated.
			TankMixComponentCollection collection = new TankMixComponentCollection(_count);
			Array.Copy(_array, 0, collection._array, 0, _count);
			collection._count = _count;
			collection._version = _version;
			return collection;
		}

		public bool Contains(TankMixComponent value)
		{
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains(value as TankMixComponent);
		}

		public virtual void CopyTo(TankMixComponent[] array)
		{
			this.CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(TankMixComponent[] array, int arrayIndex)
		{
			this.CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			this.CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		public virtual int IndexOf(TankMixComponent value)
		{
			// The search stops at _count, so spare null slots never match; equality follows the
			// items' Equals.
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as TankMixComponent);
		}

		public virtual void Insert(int index, TankMixComponent value)
		{
			if (index < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (index > _count)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			}

			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			++_version;

			// Insert example: with 3 items, inserting at 1 shifts slots 1 and 2 to slots 2 and 3,
			// while inserting at 3 appends with no shift.
			if (index < _count)
			{
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}

			_array[index] = value;
			++_count;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as TankMixComponent);
		}

		public virtual void Remove(TankMixComponent value)
		{
			int index = IndexOf(value);

			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		void IList.Remove(object value)
		{
			// Unlike the other non-generic members, this one casts, so an object of another type
			// raises InvalidCastException instead of being treated as null.
			Remove((TankMixComponent)value);
		}

		public virtual void RemoveAt(int index)
		{
			this.ValidateIndex(index);
			++_version;

			// The count is decremented before the comparison. With 5 items, removing index 1 makes
			// the count 4 and moves slots 2 to 4 down one; removing index 4 moves nothing.
			if (index < --_count)
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}

			// The vacated last slot is nulled so the array keeps no stale reference.
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (count < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			}

			if (index + count > _count)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			if (count == 0)
			{
				return;
			}

			++_version;
			// Range example: with 10 items, index 2 and count 3, the count becomes 7, slots 5 to 9
			// move down to 2 to 6, and then slots 7 to 9 are cleared.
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

			++_version;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}
			if (count < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			}
			if (index + count > _count)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			// Ranges of zero or one item return after validation without bumping _version.
			if (count <= 1 || _count <= 1)
			{
				return;
			}

			++_version;
			Array.Reverse(_array, index, count);
		}

		public virtual void Sort()
		{
			if (_count <= 1)
			{
				return;
			}
			++_version;
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
			{
				return;
			}
			++_version;
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (count < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			}

			if (index + count > _count)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			if (count <= 1 || _count <= 1)
			{
				return;
			}

			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual TankMixComponent[] ToArray()
		{
			TankMixComponent[] array = new TankMixComponent[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		public virtual void TrimToSize()
		{
			Capacity = _count;
		}

		#endregion
		#region Private & protected

		/// <summary>
		/// Walks the live prefix by index, starting before the first item. It keeps no copy of the
		/// items and reads through the indexer, so any change that bumps _version makes it fail.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			#region Data members

			private readonly TankMixComponentCollection _collection;
			private readonly int _version;
			private int _index;

			#endregion

			#region Construction

			internal Enumerator(TankMixComponentCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				_index = -1;
			}

			#endregion
			#region Properties

			public TankMixComponent Current
			{
				get
				{
					// An index that is still -1 before the first MoveNext, or past the end, is
					// reported here.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			object IEnumerator.Current => this.Current;

			#endregion
			#region Methods

			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				// The version check runs first, so the count compared against is the one the
				// collection had when the enumerator was made.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}

			#endregion
		}

		private void CheckEnumIndex(int index)
		{

			if ((index < 0) || (index >= _count))
			{
				Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
			}
		}

		private void CheckEnumVersion(int version)
		{
			if (version != _version)
			{
				Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
			}
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			if (array.Rank > 1)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			}

			if (arrayIndex < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
			}

			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			}

			// Space example: a target of length 10 with arrayIndex 8 leaves 2 slots, so 3 items
			// are refused.
			if (_count > (array.Length - arrayIndex))
			{
				Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
			}
		}

		private void EnsureCapacity(int minimum)
		{
			// Doubling keeps reallocations rare over repeated Add calls. The jump to 16 handles an
			// empty array, which doubling would leave at zero.
			int newCapacity = (_array.Length == 0) ? _defaultCapacity : (_array.Length * 2);

			if (newCapacity < minimum)
			{
				newCapacity = minimum;
			}
			Capacity = newCapacity;
		}

		/// <summary>
		/// Shared by the indexer and RemoveAt. Valid indexes run from 0 to Count minus 1, so an
		/// empty collection accepts none.
		/// </summary>
		private void ValidateIndex(int index)
		{
			if (index < 0)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (index >= _count)
			{
				Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			}
		}

		#endregion
	}
}
