/*
 * A growable array-backed list of CropVariety references that the non-generic IList, ICollection
 * and IEnumerable interfaces can also use. Items sit in the first _count slots of _array. The
 * array grows through EnsureCapacity and the Capacity setter, which copy the live items into a
 * larger array. Every mutating call bumps _version, so an Enumerator created earlier fails on its
 * next MoveNext, Reset or Current. Argument checks hand their exceptions to
 * ExceptionManager.Throw.
 */
using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData {
	// A strongly-typed collection of CropVariety objects.
	[Serializable()]
	public class CropVarietyCollection : IList, ICollection, IEnumerable, ICloneable {
		#region Overhead

		public CropVarietyCollection() {
			_array = new CropVariety[_defaultCapacity];
		}

		public CropVarietyCollection(int capacity) {
			if (capacity < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));

			_array = new CropVariety[capacity];
		}

		/// <summary>
		/// Sizes the new array to exactly the source's Count. An empty source therefore yields a
		/// zero-length array, and the first Add then grows it to _defaultCapacity.
		/// </summary>
		public CropVarietyCollection(CropVarietyCollection collection) {
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));

			_array = new CropVariety[collection.Count];
			AddRange(collection);
		}

		public CropVarietyCollection(CropVariety[] array) {
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			_array = new CropVariety[array.Length];
			AddRange(array);
		}

		protected virtual CropVariety[] InnerArray {
			get { return _array; }
		}

		public virtual int Capacity {
			get { return _array.Length; }
			// Only the first _count items are copied into the replacement array. A request of 0
			// when Count is 0 gives a fresh array of _defaultCapacity rather than an empty one, so
			// TrimToSize on an empty collection leaves Capacity at 16.
			set {
				if (value == _array.Length)
					return;

				if (value < _count)
					ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));

				if (value == 0) {
					_array = new CropVariety[_defaultCapacity];
					return;
				}

				CropVariety[] newArray = new CropVariety[value];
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

		public virtual CropVariety this[int index] {
			get {
				ValidateIndex(index);
				return _array[index];
			}
			// Replacing an element also bumps _version, so enumerators are invalidated even though
			// Count does not change.
			set {
				ValidateIndex(index);
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index] {
			get { return (this[index]); }
			set { this[index] = value as CropVariety; }
		}

		/// <summary>
		/// Returns the collection itself as the lock object. IsSynchronized is false, so callers
		/// must lock it themselves.
		/// </summary>
		public virtual object SyncRoot {
			get { return this; }
		}

		#endregion

		#region IList

		/// <summary>
		/// Returns the index the item was stored at, which is the Count from before the call.
		/// </summary>
		public virtual int Add(CropVariety value) {
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			_array[_count] = value;
			return _count++;
		}

		int IList.Add(object value) {
			return Add(value as CropVariety);
		}

		public virtual void AddRange(CropVarietyCollection collection) {
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));

			if (collection.Count == 0)
				return;

			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);

			++_version;
			// Copies only the first Count slots of the source's InnerArray, so a source's spare
			// capacity is never read.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(CropVariety[] array) {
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

		/// <summary>
		/// Uses Array.BinarySearch over the live range. The result is only meaningful if the items
		/// are already sorted in the order Array.Sort() uses. A miss returns the bitwise complement
		/// of the insertion point.
		/// </summary>
		public virtual int BinarySearch(CropVariety value) {
			return (Array.BinarySearch(_array, 0, _count, value));
		}

		public virtual void Clear() {
			if (_count == 0)
				return;

			++_version;
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Gives a shallow copy: the new collection has capacity equal to Count and holds the same
		/// CropVariety references. The version is carried over.
		/// </summary>
		public virtual object Clone() {
			CropVarietyCollection newColl = new CropVarietyCollection(_count);
			Array.Copy(_array, 0, newColl._array, 0, _count);
			newColl._count = _count;
			newColl._version = _version;

			return newColl;
		}

		public bool Contains(CropVariety value) {
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value) {
			return Contains(value as CropVariety);
		}

		public virtual void CopyTo(CropVariety[] array) {
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(CropVariety[] array, int arrayIndex) {
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex) {
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Hands out a snapshot of the current _version, so any later mutation makes the enumerator
		/// throw.
		/// </summary>
		public virtual IEnumerator GetEnumerator() {
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public virtual int IndexOf(CropVariety value) {
			return (Array.IndexOf(_array, value, 0, _count));
		}

		int IList.IndexOf(object value) {
			return IndexOf(value as CropVariety);
		}

		/// <summary>
		/// An index equal to Count is accepted and appends. For example, with Count 3, Insert(1, x)
		/// shifts items 1..2 to slots 2..3 before x goes into slot 1.
		/// </summary>
		public virtual void Insert(int index, CropVariety value) {
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

			if (index > _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));

			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, _count - index);

			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value) {
			Insert(index, value as CropVariety);
		}

		public virtual void Remove(CropVariety value) {
			int index = IndexOf(value);

			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value) {
			Remove((CropVariety)value);
		}

		/// <summary>
		/// The decrement happens inside the test. For example, with Count 5, RemoveAt(2) drops
		/// _count to 4, copies two items from slots 3..4 down to 2..3, then nulls slot 4. Nulling
		/// that slot keeps the unused slots empty.
		/// </summary>
		public virtual void RemoveAt(int index) {
			ValidateIndex(index);

			++_version;
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);

			_array[_count] = null;
		}

		/// <summary>
		/// For example, with Count 10, RemoveRange(2, 3) sets _count to 7, moves slots 5..9 down to
		/// 2..6, and clears slots 7..9.
		/// </summary>
		public virtual void RemoveRange(int index, int count) {
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));

			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

			if (count == 0)
				return;

			++_version;
			_count -= count;
			if (index < _count)
				Array.Copy(_array, index + count, _array, index, _count - index);

			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse() {
			if (_count <= 1)
				return;

			++_version;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count) {
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));

			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

			// A range of zero or one item is left alone and does not bump _version.
			if (count <= 1 || _count <= 1)
				return;

			++_version;
			Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// With no comparer, Array.Sort orders the items through their IComparable implementation.
		/// </summary>
		public virtual void Sort() {
			if (_count <= 1)
				return;

			++_version;
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(System.Collections.IComparer comparer) {
			if (_count <= 1)
				return;

			++_version;
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, System.Collections.IComparer comparer) {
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

		public virtual CropVariety[] ToArray() {
			CropVariety[] newArray = new CropVariety[_count];
			Array.Copy(_array, newArray, _count);

			return newArray;
		}

		/// <summary>
		/// Goes through the Capacity setter, so the same copy and the zero-count rule apply.
		/// </summary>
		public virtual void TrimToSize() {
			Capacity = _count;
		}

		#endregion

		#region Enumerator

		/// <summary>
		/// Walks the collection by index. It starts before the first item at -1 and remembers the
		/// version it was created at.
		/// </summary>
		[Serializable()]
		private sealed class Enumerator : IEnumerator {
			readonly CropVarietyCollection _collection;
			readonly int _version;

			int _index;

			internal Enumerator(CropVarietyCollection collection) {
				_collection = collection;
				_version = collection._version;
				_index = -1;
			}

			public CropVariety Current {
				get {
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);

					return (_collection[_index]);
				}
			}

			object IEnumerator.Current {
				get { return (Current); }
			}

			/// <summary>
			/// Checks the version before advancing. Once past the end it returns false, and a later
			/// Current call fails the index check.
			/// </summary>
			public bool MoveNext() {
				_collection.CheckEnumVersion(_version);

				return (++_index < _collection.Count);
			}

			public void Reset() {
				_collection.CheckEnumVersion(_version);

				_index = -1;
			}
		}

		#endregion

		#region Utilities

		private void CheckEnumIndex(int index) {
			if (index < 0 || index >= _count)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
		}

		private void CheckEnumVersion(int version) {
			if (version != _version)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
		}

		/// <summary>
		/// Shared by the three CopyTo overloads. It rejects a null array, a multidimensional array,
		/// a negative start, and a destination with too little room.
		/// </summary>
		private void CheckTargetArray(Array array, int arrayIndex) {
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			if (array.Rank > 1)
				ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));

			if (arrayIndex < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));

			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));

			// For example, a 10-slot array with arrayIndex 7 has 3 free slots, so a collection of
			// 4 items is rejected.
			if (_count > array.Length - arrayIndex)
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
		}

		/// <summary>
		/// Doubles the current length, or uses _defaultCapacity when the length is 0. It takes the
		/// requested minimum if that is larger. For example, adding a 40-item array to a full
		/// 16-slot collection gives max(32, 56) = 56.
		/// </summary>
		private void EnsureCapacity(int minimum) {
			int newCapacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;
			if (newCapacity < minimum)
				newCapacity = minimum;

			Capacity = newCapacity;
		}

		/// <summary>
		/// Allows only indexes of existing items, 0 through Count-1, not the spare capacity.
		/// </summary>
		private void ValidateIndex(int index) {
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

			if (index >= _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
		}
		private const int _defaultCapacity = 16;

		/// <summary>
		/// Slots from _count upward stay null, because Clear, RemoveAt and RemoveRange clear any
		/// slots they vacate.
		/// </summary>
		private CropVariety[] _array;
		private int _count;
		/// <summary>
		/// Incremented by every mutating call and compared against each Enumerator's snapshot.
		/// </summary>
		private int _version;

		#endregion
	}
}
