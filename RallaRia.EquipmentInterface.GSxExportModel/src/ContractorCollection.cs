/*
 * Holds an ordered, resizable list of Contractor references in a single array, with _count telling
 * how many leading slots are used and the rest kept null. Each change to the contents raises
 * _version, and the nested Enumerator stores the value it started with and stops with an error
 * once the two differ. All buffer growth runs through EnsureCapacity into the Capacity setter,
 * which does the one copy into a new array. The untyped IList and ICollection members forward to
 * the typed ones after converting with as or a cast, and argument errors go to
 * ExceptionManager.Throw.
 */
#pragma warning disable 1591

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    using System;
    using System.Collections;

     // Is Serializable
     [Serializable]
	 public class ContractorCollection : IList, ICloneable
	 {
	 	#region Constants
			
		/// <summary>
		/// First buffer size, and the size the Capacity setter falls back to when given zero.
		/// </summary>
		private const int _defaultCapacity = 16;
			
		#endregion
			
		#region Fields
			
		/// <summary>
		/// Only slots below _count hold items; the rest are null.
		/// </summary>
		private Contractor[] _array;
		private int _count;
		/// <summary>
		/// Raised by every mutation; enumerators compare against it.
		/// </summary>
		private int _version;
			
		#endregion
	 
	 	#region Constructors
	 
	 	public ContractorCollection()
	 	{
	 		_array = new Contractor[_defaultCapacity];
	 	}
	 
	 	/// <summary>
	 	/// Zero capacity yields an empty array here, and the first Add grows it to 16.
	 	/// </summary>
	 	public ContractorCollection(
	 		int capacity)
	 	{
	 		if (capacity < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
	 		}
	 
	 		_array = new Contractor[capacity];
	 	}
	 
	 	public ContractorCollection(
	 		ContractorCollection collection)
	 	{
	 		if (collection == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
	 		}
	 
	 		// An empty source gives a zero-length buffer, since AddRange returns early for an
	 		// empty collection.
	 		_array = new Contractor[collection.Count];
	 
	 		AddRange(collection);
	 	}
	 
	 	public ContractorCollection(
	 		Contractor[] array)
	 	{
	 		if (array == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
	 		}
	 
	 		_array = new Contractor[array.Length];
	 
	 		AddRange(array);
	 	}
			
		#endregion
	 
		#region Properties
	 
		/// <summary>
		/// Lets AddRange read another instance's raw buffer; only its first Count slots are used.
		/// </summary>
		protected virtual Contractor[] InnerArray
		{
		      get { return _array; }
		}
	 
	 	public virtual int Capacity
	 	{
	 		get { return _array.Length; }
	 		// Copies the first _count items into a new array of the requested size; values below
	 		// _count are refused, and zero gives 16 slots, not an empty buffer.
	 		set
			{
				if (value == _array.Length)
				{
					return;
				}
				
				if (value < _count)
				{
					RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));
				}
					
				if (value == 0)
				{
					_array = new Contractor[_defaultCapacity];
					return;
				}
	 			
				Contractor[] array = new Contractor[value];
				
				Array.Copy(_array, array, _count);
				_array = array;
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

		public virtual Contractor this[int index]
	 	{
	 		get
			{
				ValidateIndex(index);
	 			return _array[index];
			}
			// Changing a slot counts as a mutation, so an enumerator in progress fails on its next
			// step.
			set
			{
				ValidateIndex(index);
	 
				_version++;
	 			_array[index] = value;
			}
		}
	 	
	 	object IList.this[int index]
	 	{
	 		get { return this[index]; }
	 		// Values that are not Contractor are stored as null because of the as conversion.
	 		set { this[index] = value as Contractor; }
	 	}
			
		public virtual object SyncRoot
		{
		    get { return this; }
		}
			
					
		#endregion
	
	 	#region Methods
			
		/// <summary>
		/// The returned index is the old count; an empty list returns 0 for its first item.
		/// </summary>
		public virtual int Add(Contractor value)
		{
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			_version++;

			_array[_count] = value;
			return _count++;
		}
	 	
	 	int IList.Add(object value)
	 	{
	 		return Add(value as Contractor);
	 	}
	 
	 	public virtual void AddRange(
	 		ContractorCollection collection)
	 	{
	 		if (collection == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
	 		}
	 
	 		if (collection.Count == 0)
	 		{
	 			return;
	 		}
	 
	 		// Example: 30 items in 32 slots plus 5 more needs 35; doubling to 64 covers it.
	 		if (_count + collection.Count > _array.Length)
	 		{
	 			EnsureCapacity(_count + collection.Count);
	 		}
	 
	 		_version++;
	 
	 		Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
	 	}
	 
	 	public virtual void AddRange(
	 		Contractor[] array)
	 	{
	 		if (array == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
	 		}
	 
	 		if (array.Length == 0)
	 		{
	 			return;
	 		}
	 
	 		// Example: an empty list with 16 slots given 50 items needs 50; doubling gives 32, so
	 		// EnsureCapacity uses 50.
	 		if (_count + array.Length > _array.Length)
	 		{
	 			EnsureCapacity(_count + array.Length);
	 		}
	 
	 		_version++;
	 
	 		Array.Copy(array, 0, _array, _count, array.Length);
	 
            _count += array.Length;
	 	}
	 
	 	/// <summary>
	 	/// Assumes the used slots are already sorted; a negative result is the bitwise complement
	 	/// of where the value would go.
	 	/// </summary>
	 	public virtual int BinarySearch(
	 		Contractor value)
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
	 		
	 		// Clears the references in use but keeps the allocated length.
	 		Array.Clear(_array, 0, _count);
            _count = 0;
	  	}
	 
	 	/// <summary>
	 	/// The new list is sized exactly to _count and shares the Contractor references with this
	 	/// one.
	 	/// </summary>
	 	public virtual object Clone()
	 	{
	 		ContractorCollection clone = new ContractorCollection(_count);
	 
	 		Array.Copy(_array, 0, clone._array, 0, _count);
	 		
	 		clone._count = _count;
            clone._version = _version;
	 
	 		return clone;
	 	}
	 
	 	/// <summary>
	 	/// Goes through the virtual IndexOf, so overriding IndexOf also changes Contains.
	 	/// </summary>
	 	public bool Contains(
	 		Contractor value)
	 	{
	 		return (IndexOf(value) >= 0);
	 	}
	 
	 	bool IList.Contains(
	 		object value)
	 	{
	 		return Contains(value as Contractor);
	 	}
	 
	 	public virtual void CopyTo(
	 		Contractor[] array)
	 	{
	 		CheckTargetArray(array, 0);
	 
	 		Array.Copy(_array, array, _count);
	 	}
	 
	 	public virtual void CopyTo(
	 		Contractor[] array,
	 		int arrayIndex)
	 	{
	 		CheckTargetArray(array, arrayIndex);
	 
	 		// CheckTargetArray has already made sure _count items fit from arrayIndex on.
	 		Array.Copy(_array, 0, array, arrayIndex, _count);
	 	}

        void ICollection.CopyTo(
	 		Array array,
	 		int arrayIndex)
	 	{
	 		CheckTargetArray(array, arrayIndex);
	 
	 		Array.Copy(_array, 0, array, arrayIndex, _count);
	 	}
	 
	 	public virtual System.Collections.IEnumerator GetEnumerator()
	 	{
	 		return new ContractorCollection.Enumerator(this);
	 	}
			
		/// <summary>
		/// Only the used slots are searched, with Equals; the first match wins.
		/// </summary>
		public virtual int IndexOf(
	 		Contractor value)
	 	{
	 		return Array.IndexOf(_array, value, 0, _count);
	 	}
	 
	 	int IList.IndexOf(
	 		object value)
	 	{
	 		return IndexOf(value as Contractor);
	 	}
	 
	 	public virtual void Insert(
	 		int index,
	 		Contractor value)
	 	{
	 		if (index < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
	 		}
	 
	 		// An index equal to _count is allowed and appends at the end.
	 		if (index > _count)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
	 		}

			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			_version++;
	 
	 		if (index < _count)
	 		{
	 			// Example: inserting at 0 into 3 items moves slots 0 to 2 into 1 to 3 before
	 			// writing slot 0.
	 			Array.Copy(_array, index, _array, index + 1, _count - index);
	 		}
	 
	 		_array[index] = value;
            _count++;
		}
	 
	 	void IList.Insert(
	 		int index,
	 		object value)
	 	{
	 		Insert(index, value as Contractor);
	 	}
	 
	 	public virtual void Remove(
	 		Contractor value)
	 	{
	 		int index = IndexOf(value);

	 		if (index >= 0)
	 		{
	 			RemoveAt(index);
	 		}
	 	}
	 
	 	void IList.Remove(
	 		object value)
	 	{
	 		// A direct cast, so a non-Contractor argument throws InvalidCastException instead of
	 		// being turned into null.
	 		Remove((Contractor) value);
	 	}
	 
	 	public virtual void RemoveAt(
	 		int index)
	 	{
	 		ValidateIndex(index);
	 
			_version++;
	 
	 		// With 4 items, removing index 3 drops _count to 3; nothing needs moving, and slot 3
	 		// is nulled.
	 		if (index < --_count)
	 		{
	 			Array.Copy(_array, index + 1, _array, index, _count - index);
	 		}
	 		
	 		_array[_count] = null;
	 	}
	 
	 	public virtual void RemoveRange(
	 		int index,
	 		int count)
	 	{
	 		if (index < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
	 		}
	 
	 		if (count < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
	 		}
	 
	 		// Example: with 6 items, RemoveRange(4, 2) passes because 4 + 2 equals 6, while
	 		// RemoveRange(4, 3) does not.
	 		if (index + count > _count)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
	 		}

			if (count == 0)
			{
				return;
			}
	 
			_version++;
	 
			// Example: 6 items and RemoveRange(1, 2) give _count 4, move slots 3 to 5 into 1 to 3,
			// then clear slots 4 and 5.
			_count -= count;
	 
	 		if (index < _count)
	 		{
	 			Array.Copy(_array, index + count, _array, index, _count - index);
	 		}

			Array.Clear(_array, _count, count );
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
	 
	 	public virtual void Reverse(
	 		int index,
	 		int count)
	 	{
	 		if (index < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
	 		}
	 
	 		if (count < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
	 		}
	 
	 		if (index + count > _count)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
	 		}

			// Reversing one item or none changes nothing, so the version is left alone.
			if (count <= 1 || _count <= 1)
			{
				return;
			}
				
			_version++;
	 
	 		Array.Reverse(_array, index, count);
	 	}
	 
	 	/// <summary>
	 	/// Sorts only the used slots with the default comparer; Contractor items need to be
	 	/// comparable for this to work.
	 	/// </summary>
	 	public virtual void Sort()
	 	{
			if (_count <= 1)
			{
				return;
			}
	 
			_version++;
	 
	 		Array.Sort(_array, 0, _count);
	 	}
	 
	 	public virtual void Sort(
	 		IComparer comparer)
	 	{
			if (_count <= 1)
			{
				return;
			}
	 
			_version++;
	 
	 		Array.Sort(_array, 0, _count, comparer);
	 	}
	 
	 	public virtual void Sort(
	 		int index,
	 		int count,
	 		IComparer comparer)
	 	{
	 		if (index < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
	 		}
	 
	 		if (count < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
	 		}
	 
	 		if (index + count > _count)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
	 		}

			if (count <= 1 || _count <= 1)
			{
				return;
			}
	 
			_version++;
	 
	 		// Sorts only the given range; items outside it keep their places.
	 		Array.Sort(_array, index, count, comparer);
	 	}

        public virtual Contractor[] ToArray()
        {
            Contractor[] array = new Contractor[_count];

            Array.Copy(_array, array, _count);

            return array;
        }
			
		/// <summary>
		/// Goes through the Capacity setter, so an empty list ends with 16 slots.
		/// </summary>
		public virtual void TrimToSize()
		{
			Capacity = _count;
		}
		
		/// <summary>
		/// Also fails once MoveNext has run past the end, since _index then equals or exceeds
		/// _count.
		/// </summary>
		private void CheckEnumIndex(
            int index)
		{
			// index < 0 occurs when the enumerator is before the first element or after the last element
			if (index < 0 || index >= _count)
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
			}
		}
		
		private void CheckEnumVersion(
            int version)
		{
			if (version != _version)
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
			}
		}
		
		/// <summary>
		/// Example: 4 items copied to a target of length 4 at index 1 find room for 3, so the final
		/// check fails.
		/// </summary>
		private void CheckTargetArray(
			Array array,
			int arrayIndex)
		{
			if (array == null)
			{
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			if (array.Rank > 1)
			{
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			}
				
			if (arrayIndex < 0)
			{
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
			}
				
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
			{
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			}
				
			if (_count > array.Length - arrayIndex)
			{
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
			}
		}

	 	/// <summary>
	 	/// Growth rule: 16 when the buffer is empty, otherwise double, and never below minimum; 8
	 	/// slots needing 9 give 16.
	 	/// </summary>
	 	private void EnsureCapacity(
	 		int minimum)
	 	{
            int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
	 
	 		if (capacity < minimum)
	 		{
	 			capacity = minimum;
	 		}
	 
	 		Capacity = capacity;
	 	}

		/// <summary>
		/// Accepts 0 through _count - 1 only.
		/// </summary>
		private void ValidateIndex(
			int index)
		{
			if (index < 0)
			{
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (index >= _count)
			{
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			}
		}
		
		#endregion
	 
	 	#region Classes
	 
	 	/// <summary>
	 	/// Iterates the live list by position from -1 and fails once the list's version moves away
	 	/// from the one it captured.
	 	/// </summary>
	 	[Serializable]
	 	private sealed class Enumerator : IEnumerator
	 	{
            private readonly ContractorCollection _collection;
            private readonly int _version;
	 		private int _index;
	 
	 		internal Enumerator(
	 			ContractorCollection collection)
	 		{
	 			_collection = collection;
	 			_version = collection._version;
	 			_index = -1;
	 		}

			/// <summary>
			/// The position is checked before the version, so an out-of-range read reports that
			/// first.
			/// </summary>
			public Contractor Current
			{
	            get
	            {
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
				
				// _index keeps climbing on further calls after the end; only Reset brings it back
				// to -1.
				return (++_index < _collection.Count);
			}
	 	
		    /// <summary>
		    /// Throws on a changed list as well, so a fresh enumerator is needed after edits.
		    /// </summary>
		    public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				
				_index = -1;
			}
	 	}
	 	
	 	#endregion
	 }
 }
 
 #pragma warning restore 1591
