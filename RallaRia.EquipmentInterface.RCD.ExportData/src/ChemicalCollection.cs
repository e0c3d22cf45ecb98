/*
 * A growable, strongly typed list of Chemical objects backed by a single array, implementing the
 * non-generic IList, ICollection, IEnumerable and ICloneable contracts. Items occupy slots 0 to
 * _count - 1; every add path grows the array through EnsureCapacity, which sets Capacity, and
 * every remove path nulls the freed slots. Each mutating call bumps _version, and the private
 * Enumerator snapshots that number so it can reject use after the collection changes. Argument
 * faults are reported through ExceptionManager.Throw.
 */
using System;
using System.Xml.XPath;
using System.Collections;
using RallaRia.Exceptions;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	#region ChemicalCollection
	/// <summary>
	/// Only the first Count slots of the backing array hold items, and the rest stay null. Search,
	/// sort, copy and enumeration all work on that range alone.
	/// </summary>
	[Serializable]
	public class ChemicalCollection : IList, ICollection, IEnumerable, ICloneable {
		/// <summary>
		/// Used by the parameterless constructor and whenever a zero-length array has to grow or
		/// Capacity is set to 0.
		/// </summary>
		private const int _defaultCapacity = 16;
		/// <summary>
		/// Its length is the capacity, which is never below _count. The array is replaced, not
		/// resized, when capacity changes.
		/// </summary>
		private Chemical[] _array;
		/// <summary>
		/// Number of live items. Slots from this index up to the array length are null.
		/// </summary>
		private int _count;
		/// <summary>
		/// Change stamp raised by every mutation, including the indexer setter. Enumerators compare
		/// it against the value they captured.
		/// </summary>
		private int _version;
		
		public ChemicalCollection() {
			_array = new Chemical[_defaultCapacity];
		}

		/// <summary>
		/// A capacity of 0 is allowed and gives an empty array, which EnsureCapacity grows to 16 on
		/// the first add.
		/// </summary>
		public ChemicalCollection(int capacity) {
			if (capacity < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
            }
			_array = new Chemical[capacity];
		}

		/// <summary>
		/// Sizes the array to the source's Count, so AddRange copies without needing to grow.
		/// </summary>
		public ChemicalCollection(ChemicalCollection collection) {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("collection"));
            }
			_array = new Chemical[collection.Count];
			AddRange(collection);
		}

		public ChemicalCollection(Chemical[] array) {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }
			_array = new Chemical[array.Length];
			AddRange(array);
		}

		/// <summary>
		/// Gives AddRange direct access to another collection's backing array for a block copy,
		/// avoiding the enumerator.
		/// </summary>
		protected virtual Chemical[] InnerArray {
			get { return _array; }
		}
		
		/// <summary>
		/// The setter reallocates and copies only the live items. Setting the current length does
		/// nothing, and a value below Count is rejected.
		/// </summary>
		public virtual int Capacity {
			get { return _array.Length; }
			set {
				if (value == _array.Length)
                {
                    return;
                }
				if (value < _count)
                {
                    ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, 
                        "Value cannot be less than Count."));
                }
				// Zero is treated as a request for the default size. With Count 0, setting
				// Capacity to 0 leaves an array of 16, not an empty one.
				if (value == 0) {
					_array = new Chemical[_defaultCapacity];
					return;
				}
                Chemical[] newArray = new Chemical[value];
				Array.Copy(_array, newArray, _count);
				_array = newArray;
			}
		}

		public virtual int Count {
			get { return _count; }
		}

		public virtual bool IsFixedSize {
			get { return false; }
		}

		public virtual bool IsReadOnly {
			get { return false; }
		}

		public virtual bool IsSynchronized {
			get { return false; }
		}

		/// <summary>
		/// Both accessors reject any index outside 0..Count-1, even where the array has spare slots
		/// there.
		/// </summary>
		public virtual Chemical this[int index] {
			get { 
                ValidateIndex(index);
                return _array[index];
			}
			set { 
                ValidateIndex(index);
				// Replacing an item counts as a modification, so any enumerator open at that time
				// becomes invalid.
				_version++;
                _array[index] = value;
			}
		}

		object IList.this[int index] { 
			get { return this[index]; }
			// A value that is not a Chemical is stored as null through this path rather than
			// rejected.
			set { this[index] = value as Chemical; }
		}

		public virtual object SyncRoot {
			get { return this; }
		}

		/// <summary>
		/// Grows only when full. Returns the new item's index, which is the old Count.
		/// </summary>
		public virtual int Add(Chemical value) {
			if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }
			_version++;
            _array[_count] = value;
			return _count++;
		}

		int IList.Add(object value) {
			return Add(value as Chemical);
		}

		/// <summary>
		/// Reads the source's InnerArray directly. It grows at most once, to at least the combined
		/// count.
		/// </summary>
		public virtual void AddRange(ChemicalCollection collection) {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("collection"));
            }
			if (collection.Count == 0)
            {
                return;
            }
			if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }
			_version++;
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(Chemical[] array) {
            if (array == null)  {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }
            if (array.Length == 0)  {
                return;
            }
            if (_count + array.Length > _array.Length)  {
                EnsureCapacity(_count + array.Length);
            }
            _version++;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
		}

		/// <summary>
		/// Searches only the live range with the default comparer. The result is meaningful only if
		/// that range is sorted in the same order. A miss returns a negative number, as
		/// Array.BinarySearch does.
		/// </summary>
		public virtual int BinarySearch(Chemical value) {
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear() {
            if (_count == 0)
            {
                return;
            }
			_version++;
			// Nulls the used slots so the array no longer references removed items. Capacity stays
			// as it was.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Makes a shallow copy: references are copied into a new array sized exactly to Count, and
		/// the version is carried over. Cloning an empty collection gives a zero-length array,
		/// which the first Add grows to 16.
		/// </summary>
		public virtual object Clone() {
            ChemicalCollection new_col = new ChemicalCollection(_count);
			Array.Copy(_array, 0, new_col._array, 0, _count);
            new_col._count = _count;
            new_col._version = _version;
			return new_col;
		}

		public bool Contains(Chemical value) {
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value) {
			return Contains(value as Chemical);
		}

		/// <summary>
		/// Copies to the start of the target after the same checks as the indexed overload, so the
		/// target needs at least Count slots.
		/// </summary>
		public virtual void CopyTo(Chemical[] array) {
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(Chemical[] array, int arrayIndex) {
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex) {
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		public virtual IEnumerator GetEnumerator() {
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		/// <summary>
		/// Matches with Equals over the live range only, so null slots beyond Count are never
		/// found.
		/// </summary>
		public virtual int IndexOf(Chemical value) {
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value) {
			return IndexOf(value as Chemical);
		}

		/// <summary>
		/// Accepts index equal to Count, which appends. Example: inserting at 2 with Count 4 first
		/// shifts items 2..3 up to 3..4.
		/// </summary>
		public virtual void Insert(int index, Chemical value) {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
            if (index > _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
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

		void IList.Insert(int index, object value) {
			Insert(index, value as Chemical);
		}

		public virtual void Remove(Chemical value) {
			int index = IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
		}

		void IList.Remove(object value) {
			// A direct cast, so a non-Chemical argument throws InvalidCastException here, while
			// null passes through to Remove.
			Remove((Chemical)value);
		}

		/// <summary>
		/// Example: Count 5, RemoveAt(1). Count drops to 4, items 2..4 move down to 1..3, and slot
		/// 4 is nulled.
		/// </summary>
		public virtual void RemoveAt(int index) {
            ValidateIndex(index);
			_version++;
			if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
			_array[_count] = null;
		}

		/// <summary>
		/// Example: Count 5, RemoveRange(1, 2). Count becomes 3, the two items at 3..4 move to
		/// 1..2, and slots 3..4 are cleared.
		/// </summary>
		public virtual void RemoveRange(int index, int count) {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }
            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
            }
            if (count == 0)
            {
                return;
            }
			_version++;
			_count -= count;
            if (index < _count)
            {
                Array.Copy(_array, index + count, _array, index, _count - index);
            }
			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse() {
            if (_count <= 1)
            {
                return;
            }
			_version++;
			Array.Reverse(_array, 0, _count);
		}

		/// <summary>
		/// Checks the range first, then skips the work and the version bump when there is nothing
		/// to swap.
		/// </summary>
		public virtual void Reverse(int index, int count) {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
			if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }
			if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
            }
            if (count <= 1 || _count <= 1)
            {
                return;
            }
			_version++;
			Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// Uses the default comparer, so every live item must be comparable that way, or Array.Sort
		/// throws InvalidOperationException.
		/// </summary>
		public virtual void Sort() {
            if (_count <= 1)
            {
                return;
            }
			_version++;
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)  {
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
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
			if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }
			if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
            }
            if (count <= 1 || _count <= 1)
            {
                return;
            }
			_version++;
			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>
		/// The result has exactly Count elements, with no trailing null slots.
		/// </summary>
		public virtual Chemical[] ToArray() {
            Chemical[] new_array = new Chemical[_count];
			Array.Copy(_array, new_array, _count);
			return new_array;
		}

		/// <summary>
		/// Because Capacity treats 0 as the default, trimming an empty collection leaves 16 slots.
		/// </summary>
		public virtual void TrimToSize() {
			Capacity = _count;
		}

		/// <summary>
		/// Called from Enumerator.Current. It fails before MoveNext is first called and after
		/// MoveNext has returned false.
		/// </summary>
		private void CheckEnumIndex(int index) {
			if (index < 0 || index >= _count)
            {
                ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
            }
		}

		private void CheckEnumVersion(int version) {
            if (version != _version)
            {
                ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
            }
		}

		/// <summary>
		/// Shared by all three CopyTo overloads. Example: a target of length 10 at index 7 has 3
		/// free slots, so a collection of 4 is rejected by the last check.
		/// </summary>
		private void CheckTargetArray(Array array, int arrayIndex) {
			if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }
            if (array.Rank > 1)
            {
                ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));
            }
            if (arrayIndex < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, 
                    "Argument cannot be negative."));
            }
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
            }
            // Written as a subtraction, which stays in range once arrayIndex is known to be no
            // greater than the length.
            if (_count > array.Length - arrayIndex)
            {
                ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", 
                    "array"));
            }
		}

		/// <summary>
		/// Doubles the current length, or uses 16 when it is 0, and takes minimum if that is
		/// larger. Example: 10 items in 16 slots plus AddRange of 40 gives max(32, 50) = 50.
		/// </summary>
		private void EnsureCapacity(int minimum) {
			int new_capacity = (_array.Length == 0)? _defaultCapacity: (_array.Length * 2);
			if (new_capacity < minimum)
            {
                new_capacity = minimum;
            }
            Capacity = new_capacity;
		}

        /// <summary>
        /// Bounds are Count, not the array length, so spare capacity is never exposed.
        /// </summary>
        private void ValidateIndex(int index) {
            if (index < 0) {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
            if (index >= _count) {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, 
                    "Argument must be less than Count."));
            }
        }

        /// <summary>
        /// Not re-entrant against changes: any mutation after creation makes MoveNext, Reset and
        /// Current fail.
        /// </summary>
        [Serializable]
		private sealed class Enumerator: IEnumerator
		{
			private readonly ChemicalCollection _collection;
			private readonly int _version;
			private int _index;

			internal Enumerator(ChemicalCollection collection)
			{
				_collection = collection;
                // Snapshot compared on every call to detect changes made after creation.
                _version = collection._version;
				_index = -1;
			}

			public Chemical Current 
			{
				get
				{
                    // The position check comes before the version check. The item is then read
                    // through the public indexer, which validates the index again.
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
                // Advances first, then compares with the live Count. Once past the end, the index
                // keeps rising on later calls.
                return ++_index < _collection.Count;
			}

			public void Reset()
			{
                _collection.CheckEnumVersion(_version);
                _index = -1;
			}
		}
	}
	#endregion
}
