/*
 * Keeps an ordered, growable list of Contract references in one array, where _count marks how many
 * leading slots are in use and the slots past it are kept null. Every member that changes the
 * contents bumps _version, and the nested Enumerator captures that number and refuses to go on
 * once it differs. Growth goes through EnsureCapacity, which assigns the Capacity property, so all
 * reallocation and copying happens in that one setter. The untyped IList and ICollection members
 * forward to the typed ones, converting arguments with as or a cast. Argument errors are handed to
 * ExceptionManager.Throw.
 */
#pragma warning disable 1591

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    using System;
    using System.Collections;

     // Is Serializable
     [Serializable]
	 public class ContractCollection : IList, ICloneable
	 {
	 	#region Constants
			
		/// <summary>
		/// Size of the first buffer, and also what the Capacity setter allocates when asked for
		/// zero.
		/// </summary>
		private const int _defaultCapacity = 16;
			
		#endregion
			
		#region Fields
			
		/// <summary>
		/// Backing store; only indexes below _count hold items.
		/// </summary>
		private Contract[] _array;
		private int _count;
		/// <summary>
		/// Changes on each mutation so that live enumerators can tell the list was edited.
		/// </summary>
		private int _version;
			
		#endregion
	 
	 	#region Constructors
	 
	 	public ContractCollection()
	 	{
	 		_array = new Contract[_defaultCapacity];
	 	}
	 
	 	/// <summary>
	 	/// A capacity of zero gives an empty array here, unlike the Capacity setter; the first Add
	 	/// then grows it to 16 through EnsureCapacity.
	 	/// </summary>
	 	public ContractCollection(
	 		int capacity)
	 	{
	 		if (capacity < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
	 		}
	 
	 		_array = new Contract[capacity];
	 	}
	 
	 	public ContractCollection(
	 		ContractCollection collection)
	 	{
	 		if (collection == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
	 		}
	 
	 		// Sizing to the source's Count leaves no spare room, so the next Add doubles the
	 		// buffer.
	 		_array = new Contract[collection.Count];
	 
	 		AddRange(collection);
	 	}
	 
	 	public ContractCollection(
	 		Contract[] array)
	 	{
	 		if (array == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
	 		}
	 
	 		_array = new Contract[array.Length];
	 
	 		AddRange(array);
	 	}
			
		#endregion
	 
		#region Properties
	 
		/// <summary>
		/// Exposes the raw buffer, spare slots included, so AddRange can copy straight out of
		/// another instance.
		/// </summary>
		protected virtual Contract[] InnerArray
		{
		      get { return _array; }
		}
	 
	 	public virtual int Capacity
	 	{
	 		get { return _array.Length; }
	 		// Resizes by copying the first _count items into a new array; a value below _count is
	 		// refused, and zero allocates 16 slots rather than an empty array, so TrimToSize on an
	 		// empty list leaves a capacity of 16.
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
					_array = new Contract[_defaultCapacity];
					return;
				}
	 			
				Contract[] array = new Contract[value];
				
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

		public virtual Contract this[int index]
	 	{
	 		get
			{
				ValidateIndex(index);
	 			return _array[index];
			}
			// Bumps the version, so replacing an item while a foreach is running stops that
			// enumerator.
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
	 		// A non-Contract value becomes null through as, and that null is stored.
	 		set { this[index] = value as Contract; }
	 	}
			
		public virtual object SyncRoot
		{
		    get { return this; }
		}
			
					
		#endregion
	
	 	#region Methods
			
		/// <summary>
		/// Returns the slot the item landed in, which is the count before the add; adding to a list
		/// of 3 stores at slot 3 and returns 3.
		/// </summary>
		public virtual int Add(Contract value)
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
	 		return Add(value as Contract);
	 	}
	 
	 	public virtual void AddRange(
	 		ContractCollection collection)
	 	{
	 		if (collection == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
	 		}
	 
	 		if (collection.Count == 0)
	 		{
	 			return;
	 		}
	 
	 		// Example: 10 items in 16 slots plus 20 more needs 30; doubling gives 32, which
	 		// suffices.
	 		if (_count + collection.Count > _array.Length)
	 		{
	 			EnsureCapacity(_count + collection.Count);
	 		}
	 
	 		_version++;
	 
	 		// Only the source's first Count slots are read from its InnerArray, so its spare slots
	 		// are never copied.
	 		Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
	 	}
	 
	 	public virtual void AddRange(
	 		Contract[] array)
	 	{
	 		if (array == null)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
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
	 	/// The first _count items must already be sorted by the default comparer; a miss returns
	 	/// the bitwise complement of the insertion point, which is negative.
	 	/// </summary>
	 	public virtual int BinarySearch(
	 		Contract value)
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
	 		
	 		// Nulling the used slots drops the references, while the array keeps its capacity.
	 		Array.Clear(_array, 0, _count);
            _count = 0;
	  	}
	 
	 	/// <summary>
	 	/// The clone gets a buffer exactly _count long holding the same references, not copies of
	 	/// the contracts; _version is carried over, but enumerators stay tied to their own source.
	 	/// </summary>
	 	public virtual object Clone()
	 	{
	 		ContractCollection clone = new ContractCollection(_count);
	 
	 		Array.Copy(_array, 0, clone._array, 0, _count);
	 		
	 		clone._count = _count;
            clone._version = _version;
	 
	 		return clone;
	 	}
	 
	 	/// <summary>
	 	/// Not virtual, but it goes through the virtual IndexOf, so an override of IndexOf changes
	 	/// its answer too.
	 	/// </summary>
	 	public bool Contains(
	 		Contract value)
	 	{
	 		return (IndexOf(value) >= 0);
	 	}
	 
	 	bool IList.Contains(
	 		object value)
	 	{
	 		return Contains(value as Contract);
	 	}
	 
	 	public virtual void CopyTo(
	 		Contract[] array)
	 	{
	 		CheckTargetArray(array, 0);
	 
	 		Array.Copy(_array, array, _count);
	 	}
	 
	 	public virtual void CopyTo(
	 		Contract[] array,
	 		int arrayIndex)
	 	{
	 		CheckTargetArray(array, arrayIndex);
	 
	 		Array.Copy(_array, 0, array, arrayIndex, _count);
	 	}

        void ICollection.CopyTo(
	 		Array array,
	 		int arrayIndex)
	 	{
	 		// Array.Copy raises an exception if the target's element type cannot hold Contract.
	 		CheckTargetArray(array, arrayIndex);
	 
	 		Array.Copy(_array, 0, array, arrayIndex, _count);
	 	}
	 
	 	public virtual System.Collections.IEnumerator GetEnumerator()
	 	{
	 		return new ContractCollection.Enumerator(this);
	 	}
			
		public virtual int IndexOf(
	 		Contract value)
	 	{
	 		// Searches only the used slots, comparing with Equals, so a null value finds the first
	 		// null item.
	 		return Array.IndexOf(_array, value, 0, _count);
	 	}
	 
	 	int IList.IndexOf(
	 		object value)
	 	{
	 		return IndexOf(value as Contract);
	 	}
	 
	 	public virtual void Insert(
	 		int index,
	 		Contract value)
	 	{
	 		if (index < 0)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
	 		}
	 
	 		// index may equal _count, which appends.
	 		if (index > _count)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
	 		}

			// Growth comes before the shift so that slot _count exists for the moved item.
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			_version++;
	 
	 		if (index < _count)
	 		{
	 			// Example: inserting at 1 into 4 items moves slots 1 to 3 into 2 to 4, then writes
	 			// slot 1.
	 			Array.Copy(_array, index, _array, index + 1, _count - index);
	 		}
	 
	 		_array[index] = value;
            _count++;
		}
	 
	 	void IList.Insert(
	 		int index,
	 		object value)
	 	{
	 		Insert(index, value as Contract);
	 	}
	 
	 	public virtual void Remove(
	 		Contract value)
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
	 		// The cast throws InvalidCastException for a non-Contract argument, while the other
	 		// IList members turn such a value into null.
	 		Remove((Contract) value);
	 	}
	 
	 	public virtual void RemoveAt(
	 		int index)
	 	{
	 		ValidateIndex(index);
	 
			_version++;
	 
	 		// _count is lowered before the test; with 5 items, removing index 2 makes _count 4,
	 		// moves slots 3 and 4 down to 2 and 3, then nulls slot 4. Removing the last item skips
	 		// the copy.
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
	 
	 		// index + count may equal _count, so a range ending at the last item is accepted.
	 		if (index + count > _count)
	 		{
	 			RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
	 		}

			if (count == 0)
			{
				return;
			}
	 
			_version++;
	 
			// Example: 10 items and RemoveRange(3, 4) set _count to 6, move slots 7 to 9 into 3 to
			// 5, then clear slots 6 to 9.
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

			// A range of one item or none is left as it is and does not invalidate enumerators.
			if (count <= 1 || _count <= 1)
			{
				return;
			}
				
			_version++;
	 
	 		Array.Reverse(_array, index, count);
	 	}
	 
	 	/// <summary>
	 	/// Uses the default comparer, so the items must be comparable; only the used slots are
	 	/// sorted.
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
	 
	 		// A null comparer makes Array.Sort fall back to the default comparison.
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
	 
	 		Array.Sort(_array, index, count, comparer);
	 	}

        /// <summary>
        /// The result is exactly _count long and holds the same references; later changes to the
        /// list do not touch it.
        /// </summary>
        public virtual Contract[] ToArray()
        {
            Contract[] array = new Contract[_count];

            Array.Copy(_array, array, _count);

            return array;
        }
			
		public virtual void TrimToSize()
		{
			Capacity = _count;
		}
		
		/// <summary>
		/// Called from Enumerator.Current, before the version check.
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
		/// Example: 3 items, a target of length 5 and index 3 leave room for 2, so the last check
		/// fails.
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
	 	/// Doubles the buffer, starts at 16 from an empty one, and uses minimum when doubling is
	 	/// too small; 16 slots needing 40 give 40, not 32.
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
		/// Valid indexes run from 0 to _count - 1, so any index fails on an empty list.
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
	 	/// Walks the live collection by index starting at -1; it holds a reference to the list, not
	 	/// a copy.
	 	/// </summary>
	 	[Serializable]
	 	private sealed class Enumerator : IEnumerator
	 	{
            private readonly ContractCollection _collection;
            private readonly int _version;
	 		private int _index;
	 
	 		internal Enumerator(
	 			ContractCollection collection)
	 		{
	 			_collection = collection;
	 			_version = collection._version;
	 			_index = -1;
	 		}

			/// <summary>
			/// The index check comes first, so reading before MoveNext or after the end reports a
			/// position error even if the list has also changed.
			/// </summary>
			public Contract Current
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
				
				// Each call advances _index, even past the end, so after false Current stays
				// unreadable until Reset.
				return (++_index < _collection.Count);
			}
	 	
		    /// <summary>
		    /// The version check means a changed list cannot be walked again with this enumerator;
		    /// a new one from GetEnumerator is needed.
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
