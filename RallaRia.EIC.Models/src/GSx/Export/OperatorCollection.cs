/*
 * Keeps Operator references in an array that grows on demand, with items only in slots below
 * _count. They are offered through typed methods and through the non-generic IList, ICollection
 * and ICloneable contracts. Add, AddRange and Insert call EnsureCapacity when they run out of
 * room; it chooses double the current size and sets Capacity, which is where any later array is
 * allocated. Each content or order change increments _version, which the nested Enumerator
 * compares with the value it recorded at creation, so a list modified mid-walk makes the walk
 * throw. The object-taking IList members other than Remove use as, so a value of another type
 * becomes null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.GSx.Export
{
	/// <summary>
	/// Implements a strongly typed, resizable list of operators.
	/// </summary>
	[Serializable]
	public class OperatorCollection : IList, ICloneable
	{
		#region Collection implementation

		public OperatorCollection()
        {
			_array = new Operator[_defaultCapacity];
		}
		
		public OperatorCollection(int capacity)
        {
			if (capacity < 0) {
				throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);;;
			}
			_array = new Operator[capacity];
		}
		
		/// <summary>
		/// The new array is sized to the source Count, so AddRange fits without growing. An empty
		/// source leaves a zero-length array, which the first Add grows to 16.
		/// </summary>
		public OperatorCollection(OperatorCollection collection)
        {
			if (collection == null) {
				throw new ArgumentNullException(Models.collection);
			}
			_array = new Operator[collection.Count];
			AddRange(collection);
		}
		
		public OperatorCollection(Operator[] array)
        {
			if (array == null) {
				throw new ArgumentNullException(Models.array);
			}
			_array = new Operator[array.Length];
			AddRange(array);
		}

		// Operator this[int index] is the default Item property

		private const int _defaultCapacity = 16;  

		/// <summary>
		/// Slots from _count upward are null, because fresh arrays start null and Clear, RemoveAt
		/// and RemoveRange null out what they vacate.
		/// </summary>
		private Operator[] _array;

		/// <summary>
		/// Stays between 0 and _array.Length, and is the slot where the next Add writes.
		/// </summary>
		private int _count;
		
		// whenever the collection is modified this number is incremented - used to invalidate enumerators
		private int _version;

		#endregion

		#region Inherited properties

		/// <summary>
		/// Another collection's AddRange copies from this array, taking only its first Count slots.
		/// </summary>
		protected virtual Operator[] InnerArray 
		{
			get { return _array; }
		}

		public virtual int Capacity
		{
			get { return _array.Length; } 
			set {
				if (value == _array.Length) return;
				// A value below _count would drop items and throws. A larger value copies the live
				// items into a new array; for example, 5 items at capacity 16 set to 8 leave an
				// 8-slot array with the same 5 items.
				if (value < _count) {
					throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);;;
				}

				if (value == 0) {
					_array = new Operator[_defaultCapacity];
				}
				else 
				{
					Operator[] newarr = new Operator[value];
					Array.Copy(_array, newarr, _count);
					_array = newarr;
				}
			}
		}
		
		public virtual int Count
		{
			get {return _count;}
		}
		
		public virtual bool IsFixedSize
		{
			get {return false;}
		}
		
		public virtual bool IsReadOnly
		{
			get {return false;}
		}
		
		public virtual bool IsSynchronized
		{
			get {return false;}
		}
		
		/// <summary>
		/// Only live slots may be read or written, so Count itself is out of range even with spare
		/// capacity. Every set increments _version, even when it stores the same reference.
		/// </summary>
		public virtual Operator this[int index] {
			get {
				ValidateIndex(index);
				return _array[index];
			}
			set {
				ValidateIndex(index);
				++_version;
				_array[index] = value;
			}
		}
		
				
				object IList.this[int index] {
			get {return this[index];}
			// A value of another type becomes null through as, and null is what gets stored.
			set {this[index] = value as Operator;}
		}
		
		public virtual object SyncRoot
		{
			get {return this;}
		}

		#endregion

		#region Inherited methods

		/// <summary>
		/// Grows only when the array is full; for example, 16 items at capacity 16 go to 32. The
		/// returned index is the slot just written, the count before the increment.
		/// </summary>
		public virtual int Add(Operator value)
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
			return Add(value as Operator);
		}

		public virtual void AddRange(OperatorCollection collection)
		{
			if (collection == null) {
				throw new ArgumentNullException(Models.collection);
			}

			if (collection.Count == 0)
            {
                return;
            }

			// For example, 10 items at capacity 16 plus 40 more asks for 50; doubling to 32 is too
			// small, so 50 is used.
			if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }

			++_version;
			// InnerArray is fetched after any growth, so appending a collection to itself copies
			// from the current array into the slots after its items.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(Operator[] array)
        {
			if (array == null) {
				throw new ArgumentNullException(Models.array);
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

		public virtual int BinarySearch(Operator value)
        {
			// Searches only the live range with the default comparer. This works only if the items
			// are sorted in that order, and a miss returns the bitwise complement of where the
			// value would go.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
        {
			if (_count == 0)
            {
                return;
            }

			++_version;
			// Nulls only the live slots and keeps the array, so Capacity is unchanged.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// The new collection's array has exactly _count slots and receives the same references, so
		/// the operators are shared rather than duplicated. Cloning an empty list gives capacity 0.
		/// </summary>
		public virtual object Clone()
        {
			OperatorCollection newcoll = new OperatorCollection(_count);
			Array.Copy(_array, 0, newcoll._array, 0, _count);
			newcoll._count = _count;
			newcoll._version = _version;
			return newcoll;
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
			// Validation runs first, so a bad target throws before any item is written.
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
			// Only slots below _count are compared, with the default equality, so spare nulls
			// never give a match past Count. Passing null finds the first null item.
			return Array.IndexOf(_array, value, 0, _count);
		}
		
		int IList.IndexOf(object value)
        {
			return IndexOf(value as Operator);
		}

		/// <summary>
		/// index equal to _count appends. Growth comes before the shift so the extra slot exists;
		/// for example, inserting at 1 into A B C moves B and C to slots 2 and 3, then fills slot
		/// 1.
		/// </summary>
		public virtual void Insert(int index, Operator value)
        {
			if (index < 0) {
				throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);;;
			}
			if (index > _count) {
				throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);;;
			}

			if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

			++_version;
			if (index < _count)
            {
				Array.Copy(_array, index, _array, index + 1, _count - index);
            }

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
            {
                RemoveAt(index);
            }
		}

		void IList.Remove(object value)
        {
			// The cast throws InvalidCastException for a value of another type, while null is
			// allowed and removes the first null item.
			Remove((Operator)value);
		}

		/// <summary>
		/// _count drops before the shift, so _count - index counts the items after the removed one.
		/// For example, removing index 1 of 5 moves 3 items left, and then the freed last slot is
		/// nulled.
		/// </summary>
		public virtual void RemoveAt(int index)
        {
			ValidateIndex(index);
			++_version;
			if (--_count > index)
            {
				Array.Copy(_array, index + 1, _array, index, _count - index);
            }
			_array[_count] = null;
		}

		/// <summary>
		/// For example, with 10 items, RemoveRange(2, 3) sets _count to 7, moves items 5 through 9
		/// into slots 2 through 6, and nulls slots 7 through 9.
		/// </summary>
		public virtual void RemoveRange(int index, int count)
        {
			if (index < 0) {
				throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);;;
			}
			if (count < 0) {
				throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);;;
			}
			if (index + count > _count) {
				throw new ArgumentException(Models.argumentInvalidRange);
			}
			
			if (count == 0)
            {
                return;
            }

			++_version;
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

		/// <summary>
		/// Range checks come before the early return, so an invalid range throws even for a count
		/// of 0 or 1.
		/// </summary>
		public virtual void Reverse(int index, int count)
        {
			if (index < 0) {
				throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);;;
			}
			if (count < 0) {
				throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);;;
			}
			if (index + count > _count) {
				throw new ArgumentException(Models.argumentInvalidRange);
			}
			
			if (count <= 1 || _count <= 1)
            {
                return;
            }

			++_version;
			Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// Array.Sort is not stable, so equal operators can swap places; _version is bumped even if
		/// nothing moves.
		/// </summary>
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

		/// <summary>
		/// Passing a null comparer makes Array.Sort fall back to the default comparer.
		/// </summary>
		public virtual void Sort(int index, int count, IComparer comparer)
        {
			if (index < 0) {
				throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);;;
			}
			if (count < 0) {
				throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);;;
			}
			if (index + count > _count) {
				throw new ArgumentException(Models.argumentInvalidRange);
			}
			
			if (count <= 1 || _count <= 1)
            {
                return;
            }

			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual Operator[] ToArray()
        {
			Operator[] array = new Operator[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		public virtual void TrimToSize()
        {
			Capacity = _count;
		}
		#endregion

		#region Utility methods

		/// <summary>
		/// Rejects the index before the first MoveNext, which is -1, and after the last one, which
		/// equals Count.
		/// </summary>
		private void CheckEnumIndex(int index) 
        {
			if (index < 0 || index >= _count) {
				throw new InvalidOperationException(Models.enumeratorCollectionElement);;
			}
		}

		private void CheckEnumVersion(int version) {
			if (version != _version) {
				throw new InvalidOperationException(Models.enumeratorInvalidated);
			}
		}

		/// <summary>
		/// For example, a length-5 target at arrayIndex 3 fits 2 items; with 3 items, the final
		/// check throws.
		/// </summary>
		private void CheckTargetArray(Array array, int arrayIndex) {
			if (array == null) {
				throw new ArgumentNullException(Models.array);
			}
			if (array.Rank > 1) {
				throw new ArgumentException(Models.argumentMultidimensional, Models.array);;
			}
			if (arrayIndex < 0) {
				throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);;;
			}
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length) {
				throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);;
			}
			  
			if (_count > array.Length - arrayIndex)
            {
				throw new ArgumentException(Models.argumentSectionCollection, Models.array);
			}
		}

		/// <summary>
		/// Doubling keeps repeated appends cheap on average, and minimum wins when one batch needs
		/// more than double. A zero-length array grows to 16.
		/// </summary>
		private void EnsureCapacity(int minimum)
        {
			int newCapacity = (_array.Length == 0)
                ? _defaultCapacity
                : _array.Length * 2;

			if (newCapacity < minimum)
            {
                newCapacity = minimum;
            }

			Capacity = newCapacity;
		}

		private void ValidateIndex(int index) {
			if (index < 0) {
				throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);;;
			}
			if (index >= _count) {
				throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);;;
			}
		}
		#endregion

		#region OperatorCollection enumerator class

		/// <summary>
		/// Reads items through the collection indexer instead of a snapshot, so each Current
		/// reflects the live list.
		/// </summary>
		[Serializable()]
		private sealed class Enumerator : IEnumerator
        {
			private readonly OperatorCollection _collection;
			private readonly int _version;
			private int _index;
			
			internal Enumerator(OperatorCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				_index = -1;
			}

			public Operator Current
			{
				get
				{					
                    // The index is checked before the version, so Current outside the walk reports
                    // the element error even if the list has also changed.
                    _collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}
			
			object IEnumerator.Current
			{
				get {return Current;}
			}

			/// <summary>
			/// Checks the version first, then advances. Once the index reaches Count it returns
			/// false and keeps incrementing on later calls.
			/// </summary>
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

		#endregion
	}
}
