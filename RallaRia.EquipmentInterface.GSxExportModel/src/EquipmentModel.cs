/*
 * Two typed, growable lists are defined here, one holding ModuleID references and one holding
 * Operator references. Each keeps its items in a private array plus a count of the slots in use.
 * Public members check their arguments and pass failures to
 * RallaRia.Exceptions.ExceptionManager.Throw, and growth always goes through EnsureCapacity and
 * the Capacity setter. Every change to the contents or their order bumps a version number. A
 * nested enumerator records that version and checks it on each step. The nongeneric IList members
 * convert object arguments and forward to the typed members.
 */
using System;
using System.Collections;
namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// Only the first _count slots of _array hold items; the slots past _count stay null, because
	/// Clear, RemoveAt and RemoveRange null what they vacate and Capacity copies only used slots.
	/// </summary>
	[Serializable()]
	public class ModuleIDCollection: IList, ICloneable
	{
		#region Constructors
		public ModuleIDCollection()
		{
			// An empty collection starts with 16 slots, so the first 16 Add calls need no
			// reallocation.
			_array = new ModuleID[_defaultCapacity];
		}

		public ModuleIDCollection(int capacity)
		{
			if (capacity < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
			// A capacity of zero gives a zero-length array; the first Add then goes through
			// EnsureCapacity, which picks the default of 16 because doubling zero would stay zero.
			_array = new ModuleID[capacity];
		}

		public ModuleIDCollection(ModuleIDCollection collection)
		{
			if (collection == null)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentNullException(Strings.collection));
			// The array is sized exactly to the source count so AddRange fits without growing; for
			// an empty source the length is zero and the first Add grows it to 16.
			_array = new ModuleID[collection.Count];
			// Array.Copy copies element references, so both collections then share the same
			// ModuleID objects.
			AddRange(collection);
		}

		public ModuleIDCollection(ModuleID[] array)
		{
			if (array == null)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentNullException(Strings.array));
			_array = new ModuleID[array.Length];
			AddRange(array);
		}
		#endregion
		// Methods
		#region Public Methods

		public virtual int Add(ModuleID value)
		{
			// Growth happens only when every slot is used; with 16 items in 16 slots,
			// EnsureCapacity(17) doubles the array to 32.
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			_version++;
			_array[_count] = value;
			// Returns the index the item was stored at and then counts it, which is the value
			// IList.Add reports.
			return _count++;
		}

		int IList.Add(object value)
		{
			// The as conversion turns a value that is not a ModuleID into null, and that null is
			// stored as an item.
			return Add(value as ModuleID);
		}

		public virtual void AddRange(ModuleIDCollection collection)
		{
			if (collection == null)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentNullException(Strings.collection));
			if (collection.Count == 0)
				return;
			// The whole range is reserved at once so one reallocation covers it; with 10 items in
			// 16 slots plus 40 more, 50 are needed, doubling to 32 is too small, so EnsureCapacity
			// uses 50.
			if ((_count + collection.Count) > _array.Length)
				EnsureCapacity(_count + collection.Count);
			_version++;
			// Reads the source's backing array directly but copies only its first Count slots,
			// skipping its unused tail.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(ModuleID[] array)
		{
			if (array == null)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentNullException(Strings.array));
			if (array.Length == 0)
				return;
			if ((_count + array.Length) > _array.Length)
				EnsureCapacity(_count + array.Length);
			_version++;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		public virtual int BinarySearch(ModuleID value)
		{
			// Array.BinarySearch needs the used items sorted by their default comparison, as
			// Sort() leaves them; for an absent value it returns a negative number whose bitwise
			// complement is the insertion index.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
				return;
			_version++;
			// Nulls the used slots so the array drops its references; the capacity is kept.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		public virtual object Clone()
		{
			// Builds a shallow copy whose array is exactly _count long, so a clone of an empty
			// collection has capacity zero and grows to 16 on its first Add.
			ModuleIDCollection newColl =  new ModuleIDCollection(_count);
			Array.Copy(_array, 0, newColl._array, 0, _count);
			newColl._count = _count;
			newColl._version = _version;
			return newColl;
		}

		public bool Contains(ModuleID value)
		{
			// Equality comes from Array.IndexOf, which compares with each item's Equals.
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains(value as ModuleID);
		}

		public virtual void CopyTo(ModuleID[] array)
		{
			// Checking with index 0 means the target must hold at least Count items.
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(ModuleID[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Any one-dimensional Array passes the checks; Array.Copy itself rejects an element type
		/// that cannot take ModuleID references.
		/// </summary>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		public virtual IEnumerator GetEnumerator()
		{
			// The enumerator snapshots the current version; any later change makes its next
			// MoveNext, Reset or Current report the change.
			return new Enumerator(this);
		}

		public virtual int IndexOf(ModuleID value)
		{
			// Only used slots are searched, so the null tail past _count is never matched.
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as ModuleID);
		}

		public virtual void Insert(int index, ModuleID value)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			// index may equal _count, which appends without shifting anything.
			if (index > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			_version++;
			// Items at index and above move up one slot first; with 4 items, inserting at 1 moves
			// items 1..3 to 2..4, and Array.Copy handles the overlap.
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, (_count - index));
			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as ModuleID);
		}

		public virtual void Remove(ModuleID value)
		{
			// Only the first equal item is removed; an absent value is ignored without any report.
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			// This member uses a direct cast, so a value of another type raises
			// InvalidCastException, while null passes and is searched for.
			Remove((ModuleID)value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			_version++;
			// The count drops first so _count names the old last slot; with 5 items, removing
			// index 1 leaves _count at 4 and moves items 2..4 down to 1..3.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			// The vacated last slot is nulled so the array no longer references the removed item.
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			// The range may not run past the used items; with 10 items, index 8 and count 3 is
			// rejected.
			if ((index + count) > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentException(Strings.argumentInvalidRange));
			if (count == 0)
				return;
			_version++;
			// With 10 items, index 2 and count 3: _count becomes 7, items 5..9 move to 2..6, and
			// slots 7..9 are cleared.
			_count -= count;
			if (index < _count)
				Array.Copy(_array, index + count, _array, index, _count - index);
			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse()
		{
			// Zero or one item needs no reversal, and leaving the version alone keeps running
			// enumerators valid.
			if (_count <= 1)
				return;
			_version++;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if ((index + count) > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentException(Strings.argumentInvalidRange));
			// A range of at most one item changes nothing, so the version is not bumped.
			if (count <= 1 || _count <= 1)
				return;
			_version++;
			Array.Reverse(_array, index, count);
		}

		public virtual void Sort()
		{
			if (_count <= 1)
				return;
			_version++;
			// Without a comparer each item's IComparable implementation decides the order; only
			// the used slots are sorted, so the null tail takes no part.
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
				return;
			_version++;
			// Array.Sort uses the default comparison when comparer is null.
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if ((index + count) > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentException(Strings.argumentInvalidRange));
			if (count <= 1 || _count <= 1)
				return;
			_version++;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual ModuleID[] ToArray()
		{
			// The result is a new array exactly Count long, so later changes to the collection do
			// not show in it, though the items are shared references.
			ModuleID[] arr = new ModuleID[_count];
			Array.Copy(_array, arr, _count);
			return arr;
		}

		public virtual void TrimToSize()
		{
			// For an empty collection the Capacity setter turns zero into a fresh 16-slot array
			// rather than an empty one.
			Capacity = _count;
		}
		#endregion

		// Properties
		#region Public Properties
		public virtual int Capacity
		{
			get 
			{
				return _array.Length;
			}
			set
			{
				// Setting the current length does nothing and makes no copy.
				if (value == _array.Length)
					return;
				// A capacity below the number of items would drop items, so it is reported.
				if (value < _count)
					RallaRia.Exceptions.ExceptionManager.Throw(
						new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));
				// Zero gets this far only when the collection is empty, and it yields a 16-slot
				// array.
				if (value == 0)
				{
					_array = new ModuleID[_defaultCapacity];
					return;
				}
				ModuleID[] temp = new ModuleID[value];
				// Only the used slots are copied; the rest of the new array stays null.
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

		public virtual ModuleID this[int index]
		{
			get
			{
				// An index at or past Count is rejected even when the array has a slot there.
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);
				// Replacing an item counts as a change, so enumerators already running will report
				// it.
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = value as ModuleID; }
		}

		protected virtual ModuleID[] InnerArray
		{
			// Exposes the whole backing array including unused slots; AddRange pairs it with the
			// source Count to copy only used items.
			get { return _array; }
		}

		public virtual object SyncRoot
		{
			// The collection itself serves as the lock object; the class takes no lock of its own.
			get { return this; }
		}
		#endregion
		// Methods
		#region Private Methods
		private void CheckEnumIndex(int index)
		{
			// Fails before the first MoveNext, at index -1, and after MoveNext has returned false,
			// at index Count or beyond.
			if (index < 0 || index >= _count)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new InvalidOperationException(Strings.enumeratorCollectionElement));
		}

		private void CheckEnumVersion(int version)
		{
			// A mismatch means the collection changed after this enumerator was created.
			if (version != _version)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new InvalidOperationException(Strings.enumeratorInvalidated));
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentNullException(Strings.array));
			if (array.Rank > 1)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			if (arrayIndex < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			// The target needs room from arrayIndex for every item; 3 items, a 5-slot array and
			// arrayIndex 3 leave 2 slots and are rejected.
			if (_count > (array.Length - arrayIndex))
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentException(Strings.argumentSectionCollection, Strings.array));
		}

		private void EnsureCapacity(int minimum)
		{
			// Doubling keeps a run of appends cheap on average; a zero-length array jumps to the
			// default of 16 instead.
			int newCapacity = ((_array.Length == 0) ? _defaultCapacity : (_array.Length * 2));
			if (newCapacity < minimum)
				newCapacity = minimum;
			// The Capacity setter allocates the larger array and copies the used items into it.
			Capacity = newCapacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (index >= _count)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
		}
		#endregion

		// Fields
		#region Private Fields
		private const int _defaultCapacity = 16;
		private ModuleID[] _array;
		private int _count;
		/// <summary>
		/// Bumped on each change; enumerators compare it with their own snapshot.
		/// </summary>
		private int _version;
		#endregion

		#region Nested Types
		/// <summary>
		/// Starts before the first item at index -1 and reads items through the collection's public
		/// indexer, which checks the index again.
		/// </summary>
		[Serializable()]
		private sealed class Enumerator: IEnumerator
		{
			// Constructors
			internal Enumerator(ModuleIDCollection collection)
			{
				_collection = collection;
				_index = -1;
				_version = collection._version;
			}
			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				// The version is checked before advancing; past the end the index keeps growing,
				// so Current stays invalid until Reset.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				// Reset keeps the snapshot taken at creation, so after the collection changes it
				// still reports the change.
				_index = -1;
			}

			public ModuleID Current
			{
				get
				{
					// Position is checked before version, so reading before MoveNext or after the
					// end reports the position problem.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			private ModuleIDCollection _collection;
			private int _index;
			private int _version;
		}
		#endregion
	};

	/// <summary>
	/// Same layout and rules as ModuleIDCollection, for Operator references: items live in the
	/// first _count slots of _array, and _version tracks changes for the nested enumerator.
	/// </summary>
	[Serializable()]
	public class OperatorCollection: IList, ICloneable
	{
		/* Public Methods */
		#region Public Methods
		public OperatorCollection()
		{
			// The default array has 16 slots.
			_array = new Operator[_defaultCapacity];
		}

		public OperatorCollection(int capacity)
		{
			if (capacity < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
			_array = new Operator[capacity];
		}

		public OperatorCollection(OperatorCollection collection)
		{
			if (collection == null)
				RallaRia.Exceptions.ExceptionManager.Throw(
					new ArgumentNullException(Strings.collection));
			// Sized to the source count; an empty source gives a zero-length array that grows to
			// 16 on the first Add.
			_array = new Operator[collection.Count];
			AddRange(collection);
		}

		public OperatorCollection(Operator[] array)
		{
			if (array == null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			_array = new Operator[array.Length];
			AddRange(array);
		}

		public virtual int Add(Operator value)
		{
			// Grows only when full; EnsureCapacity doubles the length or uses 16 if it was zero.
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			_version++;
			_array[_count] = value;
			return _count++;
		}

		int IList.Add(object value)
		{
			return Add(value as Operator);
		}

		public virtual void AddRange(OperatorCollection collection)
		{
			if (collection == null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			if (collection.Count == 0)
				return;
			// One reservation for the whole range; 20 items in 32 slots plus 50 more needs 70,
			// above the doubled 64, so 70 is used.
			if ((_count + collection.Count) > _array.Length)
				EnsureCapacity(_count + collection.Count);
			_version++;
			// Copies only the source's used slots, and only references, so both collections share
			// the Operator objects.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(Operator[] array)
		{
			if (array == null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			if (array.Length == 0)
				return;
			if ((_count + array.Length) > _array.Length)
				EnsureCapacity(_count + array.Length);
			_version++;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		public virtual int BinarySearch(Operator value)
		{
			// The used items must already be sorted by their default comparison for the result to
			// hold.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
				return;
			_version++;
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		public virtual object Clone()
		{
			// The copy's array is exactly _count long and holds the same references.
			OperatorCollection newColl =  new OperatorCollection(_count);
			Array.Copy(_array, 0, newColl._array, 0, _count);
			newColl._count = _count;
			newColl._version = _version;
			return newColl;
		}

		public bool Contains(Operator value)
		{
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains(value as Operator);
		}

		public virtual void CopyTo(Operator[] array)
		{
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(Operator[] array, int arrayIndex)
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

		public virtual int IndexOf(Operator value)
		{
			// The search stops at _count, ignoring the null tail.
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as Operator);
		}

		public virtual void Insert(int index, Operator value)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			// index equal to _count appends at the end.
			if (index > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			_version++;
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, (_count - index));
			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as Operator);
		}

		public virtual void Remove(Operator value)
		{
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			// A value that is not an Operator raises InvalidCastException here.
			Remove((Operator)value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			_version++;
			// After the decrement _count is the old last index; later items move down one slot.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			// Clears the vacated slot so the removed Operator is not referenced by the array.
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if ((index + count) > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			if (count == 0)
				return;
			_version++;
			// The count shrinks first; later items close the gap and the freed tail of count slots
			// is cleared.
			_count -= count;
			if (index < _count)
				Array.Copy(_array, index + count, _array, index, _count - index);
			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse()
		{
			if (_count <= 1)
				return;
			_version++;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if ((index + count) > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			// At most one item in range leaves the order unchanged, so nothing is done.
			if (count <= 1 || _count <= 1)
				return;
			_version++;
			Array.Reverse(_array, index, count);
		}

		public virtual void Sort()
		{
			if (_count <= 1)
				return;
			_version++;
			// Sorting needs each item to implement IComparable.
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
				return;
			_version++;
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if ((index + count) > _count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			if (count <= 1 || _count <= 1)
				return;
			_version++;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual Operator[] ToArray()
		{
			Operator[] arr = new Operator[_count];
			// A separate array exactly Count long; edits to the collection do not affect it.
			Array.Copy(_array, arr, _count);
			return arr;
		}

		public virtual void TrimToSize()
		{
			// An empty collection ends up with 16 slots, since the setter maps zero to the
			// default.
			Capacity = _count;
		}
		#endregion

		// Properties
		#region Public Properties
		public virtual int Capacity
		{
			get 
			{
				return _array.Length;
			}
			set
			{
				if (value == _array.Length)
					return;
				if (value < _count)
					RallaRia.Exceptions.ExceptionManager.Throw(
						new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));
				// Reached only with no items, because any smaller value than _count was reported
				// above.
				if (value == 0)
				{
					_array = new Operator[_defaultCapacity];
					return;
				}
				Operator[] temp = new Operator[value];
				// Copies only used slots into the new array.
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

		public virtual Operator this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);
				// A replaced item bumps the version, invalidating running enumerators.
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = value as Operator; }
		}

		protected virtual Operator[] InnerArray
		{
			// The full backing array, unused tail included; readers must stop at Count.
			get { return _array; }
		}

		public virtual object SyncRoot
		{
			get { return this; }
		}
		#endregion

		// Methods
		#region Private Methods
		private void CheckEnumIndex(int index)
		{
			// Index -1 before the first MoveNext and Count or more after the end are both out of
			// position.
			if (index < 0 || index >= _count)
				RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
		}

		private void CheckEnumVersion(int version)
		{
			if (version != _version)
				RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			if (array.Rank > 1)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			if (arrayIndex < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
			// arrayIndex may equal the length; the next check then requires the collection to be
			// empty.
			if (arrayIndex > array.Length)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			// With 4 items, a 6-slot array and arrayIndex 3, only 3 slots remain, so the call is
			// rejected.
			if (_count > (array.Length - arrayIndex))
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
		}

		private void EnsureCapacity(int minimum)
		{
			// Zero length would stay zero when doubled, hence the default 16.
			int newCapacity = ((_array.Length == 0) ? _defaultCapacity : (_array.Length * 2));
			if (newCapacity < minimum)
				newCapacity = minimum;
			Capacity = newCapacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (index >= _count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
		}
		#endregion

		// Fields
		#region Private Fields
		private const int _defaultCapacity = 16;
		private Operator[] _array;
		private int _count;
		/// <summary>
		/// Snapshot source for enumerators; changed by every edit.
		/// </summary>
		private int _version;
		#endregion

		#region Nested Types
		[Serializable()]
		private sealed class Enumerator: IEnumerator
		{
			// Constructors
			internal Enumerator(OperatorCollection collection)
			{
				_collection = collection;
				_index = -1;
				_version = collection._version;
			}
			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				// Advances and reports whether the new index is still below Count.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}

			public Operator Current
			{
				get
				{
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					// Reads through the indexer, which validates the index against Count again.
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			private OperatorCollection _collection;
			private int _index;
			private int _version;
		}
		#endregion
	}
}
