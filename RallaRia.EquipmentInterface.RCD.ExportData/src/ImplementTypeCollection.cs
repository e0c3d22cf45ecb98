using  System;
using System.Collections;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>Represents a strongly typed list of ImplementType that can be accessed
	/// by index. Provides methods to search, sort, and manipulate lists.
	/// </summary>
	[Serializable]
	public class ImplementTypeCollection : IList, ICloneable 
	{
		/// <summary>
		/// Starting capacity for growth. Setting Capacity to zero also reallocates to this size
		/// rather than to an empty array.
		/// </summary>
		private const  int _defaultCapacity = 16;

		/// <summary>
		/// Only slots below _count hold elements. The remove and clear paths null any slot beyond
		/// it.
		/// </summary>
		private  ImplementType[] _array;
		/// <summary>
		/// Live element count. It bounds every index check, search and copy.
		/// </summary>
		private  int    _count = 0;
		/// <summary>
		/// Bumped by each mutation so that enumerators taken earlier throw instead of reading
		/// changed contents.
		/// </summary>
		private  int    _version = 0;

		/// <summary>Initializes a new instance of the ImplementTypeCollection class
		/// that is empty and has the default initial capacity.</summary>
		public ImplementTypeCollection()
		{
			_array = new ImplementType[_defaultCapacity];
		}
				
		/// <summary>Initializes a new instance of the ImplementTypeCollection class
		/// that has the specified initial capacity.</summary>
		/// <param name="capacity">The initial number of elements that the
		/// ImplementTypeCollection collection can contain.</param>
		public ImplementTypeCollection(int capacity) 
		{
			// Zero is allowed and gives an empty array. The first Add then grows it to the default
			// of 16.
			if (capacity < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			}

			_array = new ImplementType[capacity];
		}
		
		/// <summary>Initializes a new instance of the ImplementTypeCollection class
		/// that contains elements copied from the specified collection.</summary>
		/// <param name="collection">The collection whose elements are copied
		/// to the new collection.</param>
		public ImplementTypeCollection(ImplementTypeCollection collection) 
		{
			if (collection == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
			}
			
			// Pre-sized to the source count, so AddRange copies without a resize.
			_array = new ImplementType[(collection as ICollection).Count];

			// Shares the same ImplementType instances with the source. Only references are copied.
			AddRange(collection);
		}

		/// <summary>Initializes a new instance of the ImplementTypeCollection class
		/// that contains elements copied from the specified array.</summary>
		/// <param name="array">The array whose elements are copied to the new
		/// list.</param>
		public ImplementTypeCollection(ImplementType[] array) 
		{
			if (array == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			// Exact fit for the source array. An empty source leaves a capacity of zero.
			_array = new ImplementType[array.Length];

			AddRange(array);
		}

		/// <summary>This property provides access to private member _array.</summary>
		protected virtual ImplementType[] InnerArray
		{
			// Returns the whole backing array, including null padding, so readers must stop at
			// Count.
			get {return _array;}
		}

		/// <summary>Gets or sets the number of elements that the
		/// ImplementTypeCollection collection can contain.</summary>
		public virtual int Capacity 
		{
			get {return _array.Length;} 
			set 
			{
				// An unchanged length does nothing, with no allocation.
				if (value == _array.Length) 
				{
					return;
				}

				// Capacity may not drop below the live count, because elements would be lost.
				if (value < _count) 
				{
                    RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
				}

				// Only reachable with zero live elements. The list ends up with capacity 16, so
				// TrimToSize on an empty list yields 16, not 0.
				if (value == 0) 
				{
					_array = new ImplementType[_defaultCapacity];

					return;
				}

				ImplementType[] temp = new ImplementType[value];

				// Only the live prefix is carried over to the new array.
				Array.Copy(_array, temp, _count);
	  
				_array = temp;
			}
		}

		/// <summary>Gets the number of elements actually contained in the
		/// ImplementTypeCollection collection.</summary>
		public virtual int Count 
		{
			get {return _count;}
		}

		/// <summary>Gets a value indicating whether the collection has a
		/// fixed size. Always false.</summary>	
		public virtual bool IsFixedSize 
		{
			get {return false;}
		}

		/// <summary>Gets a value indicating whether the collection is
		/// read-only. Always false.</summary>	
		public virtual bool IsReadOnly 
		{
			get {return false;}
		}

		/// <summary>Gets a value indicating whether access to the collection
		/// is synchronized (thread safe). Always false.</summary>	
		public virtual bool IsSynchronized 
		{
			get {return false;}
		}

		/// <summary> Gets or sets the element at the specified index.</summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
		/// <returns>The element at the specified index.</returns>
		/// <exception cref="ArgumentOutOfRangeException">If index is
		/// less than zero. -Or- If index is equal to or greater than
		/// <see cref="ImplementTypeCollection.Count"/>.</exception>		/// <remarks>C#:
		/// <para>This property provides the ability to access a specific element
		/// in the collection by using the following syntax: myCollection[index].</para></remarks>
		public virtual ImplementType this[int index] 
		{
			get 
			{
				// Index must be in 0..Count-1. Spare capacity slots are not readable.
				ValidateIndex(index);

				return _array[index];
			}
			set 
			{
				ValidateIndex(index);

				// A replacement counts as a mutation and invalidates open enumerators.
				_version++;

				_array[index] = value;
			}
		}

		object IList.this[int index] 
		{
			get {return this[index];}
			// A value of another type is converted to null by 'as' and stored as null.
			set {this[index] = value as ImplementType;}
		}

		/// <summary>This property provides access to the synchronization
		/// (thread safety) object for this collection. Use this object for
		/// critical sections relating to this list.</summary>
		public virtual object SyncRoot 
		{
			get {return this;}
		}

		/// <summary>Adds a <see cref="ImplementType"/> object to the end of the collection.</summary>
		/// <param name="value">The <see cref="ImplementType"/> item to be added to the end
		/// of the collection.</param>		/// <remarks>C#:
		/// <para>Use the Add method to add an item to the end of the collection.
		/// The capacity is increased when the collection is full.</para></remarks>
		/// <returns>The <see cref="IList"/> index at which the <paramref name="value"/>
		/// has been added.</returns>
		public virtual int Add(ImplementType value) 
		{
			// Resizes only when full. For example, a full 16-slot array grows to 32.
			if (_count == _array.Length) 
			{
				EnsureCapacity(_count + 1);
			}

			_version++;

			_array[_count] = value;
	
			// The index written is returned before the count is incremented.
			return _count++;
		}

		int IList.Add(object value) 
		{
			// A non-ImplementType argument is stored as null.
			return Add(value as ImplementType);
		}

		/// <summary>Copies the elements of another <see cref="ImplementTypeCollection"/>
		/// to the end of this collection.</summary>
		/// <param name="collection">The <see cref="ImplementTypeCollection"/> collection whose
		/// elements should be added to the end of the <see cref="ImplementTypeCollection"/>.</param>		
		/// <exception cref="ArgumentNullException">If collection is null.</exception>		/// <remarks>C#:
		/// <para>Use the <see cref="ImplementTypeCollection.AddRange(ImplementTypeCollection)"/> method to add the elements of a ImplementTypeCollection
		/// collection to the end of <see cref="ImplementTypeCollection"/>.</para></remarks>
		public virtual void AddRange(ImplementTypeCollection collection) 
		{
			if (collection == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
			}

			// An empty source changes nothing, including the version.
			if (collection.Count == 0) 
			{
				return;
			}

			// One resize is sized for the combined total. For example, 12 live plus 10 incoming in
			// 16 slots gives 22, and doubling to 32 covers it.
			if (_count + collection.Count > _array.Length) 
			{
				EnsureCapacity(_count + collection.Count);
			}

			_version++;

			// Copies only the source's first Count slots from its backing array.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);	
	
			_count += collection.Count;
		}

		/// <summary>Copies the elements of an array to the end of this collection.</summary>
		/// <param name="array">The array whose elements are to be added to the end
		/// of the collection.</param>
		/// <exception cref="ArgumentNullException">If array is null.</exception>		/// <remarks>C#:
		/// <para>Use the <see cref="ImplementTypeCollection.AddRange(ImplementType[])"/> method
		/// to add the elements of array to the end of <see cref="ImplementTypeCollection"/>.</para></remarks>
		public virtual void AddRange(ImplementType[] array) 
		{
			if (array == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			// An empty array leaves the list and its version as they were.
			if (array.Length == 0) 
			{
				return;
			}

			// If doubling is not enough, growth is to the exact total. For example, 0 live in 16
			// slots plus 50 incoming gives capacity 50.
			if (_count + array.Length > _array.Length) 
			{
				EnsureCapacity(_count + array.Length);
			}

			_version++;

			Array.Copy(array, 0, _array, _count, array.Length);	

			_count += array.Length;
		}

		/// <summary>Searches the entire sorted <see cref="ImplementTypeCollection"/>
		/// for a <see cref="ImplementType"/> element using a binary search algorithm.</summary>
		/// <param name="value">The item to locate in the array. The value
		/// can be null.</param>
		/// <returns><b>Zero-based:</b> the index of the element if it is
		/// found; otherwise a negative number.</returns>		/// <remarks>C#:
		/// <para>This method assumes the values in the <see cref="ImplementTypeCollection"/>
		/// are currently sorted in <b>ascending</b> order; otherwise the result is incorrect. Call the
		/// <see cref="ImplementTypeCollection.Sort()"/> method to sort the collection.</para></remarks>
		public virtual int BinarySearch(ImplementType value)
		{				
			// Searches only the live range. Results are meaningful only when that range is sorted
			// in ascending order by the elements' IComparable.
			return Array.BinarySearch(_array, 0, _count, value); 
		}

		/// <summary>Removes all objects from the
		/// <see cref="ImplementTypeCollection"/> collection.</summary>
		/// <remarks>C#:
		/// <para>The Clear method removes all items from a
		/// <see cref="ImplementTypeCollection"/> collection. The Clear method is an O(n) operation,
		/// where n is Count.</para></remarks>
		public virtual void Clear() 
		{
			// Clearing an already empty list does not bump the version.
			if (_count == 0) 
			{
				return;
			}
			
			_version++;

			// Drops references from the used slots. The backing array and its capacity stay the
			// same.
			Array.Clear(_array, 0, _count);

			_count = 0;
	   	}

		/// <summary>Creates a shallow copy of the <see cref="ImplementTypeCollection"/>.</summary>		
		/// <returns>A shallow copy of the <see cref="ImplementTypeCollection"/>.</returns>		/// <remarks>C#:
		/// <para>This method creates a shallow copy of the <see cref="ImplementTypeCollection"/>.</para>
		/// <para>A shallow copy consists of a new instance of ImplementTypeCollection that
		/// refers to the same elements as the original collection.</para></remarks>
		public virtual object Clone() 
		{
			// The clone gets capacity equal to the count, with no headroom. An empty source gives
			// capacity 0.
			ImplementTypeCollection clone = new ImplementTypeCollection(_count);
			
			Array.Copy(_array, 0, clone._array, 0, _count);

			clone._count   = _count;
			// The version is copied, but the clone's later changes are tracked separately from the
			// original.
			clone._version = _version;

			return clone;
		}

		/// <summary>Determines whether a <see cref="ImplementType"/> element is in
		/// this <see cref="ImplementTypeCollection"/> collection.</summary>
		/// <param name="value">The <see cref="ImplementType"/> element to
		/// locate within this collection. The value can be null.</param>
		/// <returns><b>true</b> if <paramref name="value"/> is found in the
		/// <see cref="ImplementTypeCollection"/>; otherwise, <b>false</b>. </returns>		/// <remarks>C#:
		/// <para>The Contains method determines whether an element
		/// exists in the <see cref="ImplementTypeCollection"/> collection. The Contains
		/// method performs a linear search; therefore, this
		/// method is an O(n) operation, where n is Count.</para></remarks>
		public bool Contains(ImplementType value) 
		{
			// Matching uses Equals through Array.IndexOf over the live range.
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(object value)
		{
			// Other types are looked up as null.
			return Contains(value as ImplementType);
		}

		/// <summary>Copies all the <see cref="ImplementType"/> elements of this
		/// collection to a one-dimensional <see cref="Array"/>, starting at the first
		/// index of the target collection.</summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the
		/// destination of the elements copied from the <see cref="ImplementTypeCollection"/> collection.
		/// The array must have zero-based indexing.</param>
		/// <exception cref="ArgumentNullException">If array is null.</exception>
		/// <exception cref="ArgumentException">If the target array is multidimensional.</exception>
		/// <exception cref="ArgumentException">If the number of elements in the source <see cref="ImplementTypeCollection"/> is
		/// greater than the available space in the destination array. </exception>		/// <remarks>C#:
		/// <para>The CopyTo method copies the elements of this
		/// <see cref="ImplementTypeCollection"/> collection to the target array. This method is an O(n) operation,
		/// where n is Count.</para></remarks>
		public virtual void CopyTo(ImplementType[] array)
		{
			// The target must be non-null, one-dimensional and hold at least Count items.
			CheckTargetArray(array, 0);

			Array.Copy(_array, array, _count);
		}

		
		/// <summary>Copies all the <see cref="ImplementType"/> elements of this
		/// collection to a one-dimensional <see cref="Array"/>, starting at the specified
		/// index in the target array.</summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the
		/// destination of the elements copied from the <see cref="ImplementTypeCollection"/> collection.
		/// The array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The <b>zero-based</b> relative index in the target
		/// array at which copying begins.</param>
		/// <exception cref="ArgumentNullException">If array is null.</exception>
		/// <exception cref="ArgumentException">If array is multidimensional.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If arrayIndex is less than zero.</exception>
		/// <exception cref="ArgumentException">If arrayIndex is not less than the length of the
		/// target array, or if the number of elements in the source <see cref="ImplementTypeCollection"/>
		/// is greater than the available space from arrayIndex to the end of the target array. </exception>		/// <remarks>C#:
		/// <para>The CopyTo method copies the elements of this
		/// <see cref="ImplementTypeCollection"/> collection to the target array. This method is an O(n) operation,
		/// where n is Count.</para></remarks>
		public virtual void CopyTo(ImplementType[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);

			Array.Copy(_array, 0, array, arrayIndex, _count);	
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}
		
		/// <summary>Returns an enumerator that can iterate through a collection.</summary>
		/// <returns>An <see cref="IEnumerator"/> for the entire
		/// <see cref="ImplementTypeCollection"/> collection.</returns>		/// <remarks>C#:
		/// <para>The <see cref="GetEnumerator"/> method returns an object
		/// that can iterate through all the elements of a collection.
		/// This object implements the <see cref="IEnumerator"/>
		/// interface. An enumerator is tied to a collection and is
		/// invalidated if the collection is modified.</para></remarks>
		public virtual IEnumerator GetEnumerator() 
		{
			// Captures the current version. Any later mutation makes the enumerator throw.
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		/// <summary>Returns the <b>zero-based</b> relative index of the first occurrence of a
		/// particular value within the entire <see cref="ImplementTypeCollection"/>
		/// collection.</summary>
		/// <param name="value">The item to locate in the <see cref="ImplementTypeCollection"/>
		/// collection.
		/// The value can be null.</param>
		/// <returns>The <b>zero-based</b> relative index of the entire <see cref="ImplementTypeCollection"/> collection,
		/// if found; otherwise, -1.</returns>		/// <remarks>C#:
		/// <para>The IndexOf method determines the index of a specific <see cref="ImplementType"/>
		/// item in the entire <see cref="ImplementTypeCollection"/> collection.
		/// This method is an O(n) operation, where
		/// n is the number of elements <b>before</b> value in
		/// array.</para></remarks>
		public virtual int IndexOf(ImplementType value) 
		{
			// Limited to Count, so a null search does not match empty padding slots.
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			// A non-ImplementType argument is searched as null.
			return IndexOf(value as ImplementType);
		}
		
		/// <summary>Inserts an element into the <see cref="ImplementTypeCollection"/> at the
		/// specified index.</summary>
		/// <param name="index">The zero-based index at which value should be
		/// inserted.</param>
		/// <param name="value">The <see cref="ImplementType"/> item to insert.</param>
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero. -Or- If index is greater than
		/// <see cref="ImplementTypeCollection.Count"/>.</exception>		/// <remarks>C#:
		/// <para>The Insert method is used to insert a new <see cref="ImplementType"/> item
		/// into the <see cref="ImplementTypeCollection"/> collection at the
		/// specified index. This method is an O(n) operation, where n is
		/// Count.</para></remarks>
		public virtual void Insert(int index, ImplementType value) 
		{
			if (index < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}

			// Insertion at index Count is allowed and appends the value.
			if (index > _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
			}

			// Ensures one free slot before shifting the tail.
			if (_count == _array.Length) 
			{
				EnsureCapacity(_count + 1);
			}

			_version++;

			// Moves elements from the index onward one place right. Nothing moves when appending
			// at the end.
			if (index < _count) 
			{
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}

			_array[index] = value;

			_count++;
		}

		void IList.Insert(int index, object value)
		{
			// A value of another type is inserted as null.
			Insert(index, value as ImplementType);
		}

		/// <summary>Removes the first occurrence of a specific <see cref="ImplementType"/> element
		/// from the <see cref="ImplementTypeCollection"/>.</summary>
		/// <param name="value">The <see cref="ImplementType"/> object to remove from the <see cref="ImplementTypeCollection"/>.
		/// The value can be null.</param>		/// <remarks>C#:
		/// <para>The Remove method removes the first occurrence of
		/// a specific <see cref="ImplementType"/> item from a <see cref="ImplementTypeCollection"/>.
		/// If the value is not found, the collection is left unchanged.
		/// This method performs a linear search;
		/// therefore, this method is an O(n) operation, where n is Count.</para></remarks>
		public virtual void Remove(ImplementType value) 
		{
			// Removes only the first Equals match. A missing value leaves the version unchanged.
			int index = IndexOf(value);

			if (index >= 0) 
			{
				RemoveAt(index);
			}
		}
		
		void IList.Remove(object value) 
		{
			// The direct cast throws InvalidCastException for other types, unlike the 'as'
			// conversion in the other IList members.
			Remove((ImplementType)value);
		}
		
		/// <summary>Removes an element from the <see cref="ImplementTypeCollection"/> at the
		/// specified index.</summary> 
		/// <param name="index">The <b>zero-based</b> index of the element to remove.</param>
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero. -Or- If index is equal to or greater than
		/// <see cref="ImplementTypeCollection.Count"/>.</exception>		/// <remarks>C#:
		/// <para>The RemoveAt method removes an element from an
		/// <see cref="ImplementTypeCollection"/> at the specified index.
		/// This method is an O(n) operation, where n is Count.</para></remarks>
		public virtual void RemoveAt(int index) 
		{
			// The index must be within the live range before the count is decremented.
			ValidateIndex(index); // Prevent Array.Copy from throwing exception

			_version++;

			// Pre-decrement makes _count - index the tail length. For example, removing index 0 of
			// 3 shifts 2 elements.
			if (index < --_count) 
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}

			// Clears the duplicate reference left at the old last position.
			_array[_count] = null;
		}
		
		/// <summary>Removes a range of elements from the
		/// <see cref="ImplementTypeCollection"/>.</summary>
		/// <param name="index">The <b>zero-based</b> starting index of
		/// the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param> 
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero -or- count is less than zero.</exception>
		/// <exception cref="ArgumentException">If index plus
		/// count denote an invalid range of elements in the
		/// <see cref="ImplementTypeCollection"/>
		/// to remove.</exception>
		/// <remarks>C#:
		/// <para>The RemoveRange method removes a range of elements from the
		/// <see cref="ImplementTypeCollection"/> collection.
		/// This method is an O(n) operation, where n is Count.</para></remarks>
		public virtual void RemoveRange(int index, int count) 
		{
			if (index < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}
			
			if (count < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			}

			// The range must end at or before Count. For example, index 5 with count 6 on 10
			// elements fails.
			if (index + count > _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			}
			
			// Zero-length removal is validated but changes nothing.
			if (count == 0) 
			{
				return;
			}

			_version++;

			// The count is reduced first, then any tail is moved down. For example, with 8
			// elements, removing index 1 count 2 leaves 6 and moves 5 elements.
			if ((_count -= count) > index) 
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// Nulls the slots freed at the end. In the example, these are slots 6 and 7.
			Array.Clear(_array, _count, count);
		}
			
		/// <summary>Reverses the order of the elements in the entire
		/// <see cref="ImplementTypeCollection"/>.</summary>
		/// <remarks>C#:
		/// <para>The Reverse method reverses the order of the
		/// elements in the <see cref="ImplementTypeCollection"/> collection.
		/// This method is an O(n) operation, where n is Count.</para></remarks>
		public virtual void Reverse() 
		{
			// Lists with fewer than two elements are unchanged and keep their version.
			if (_count <= 1) 
			{
				return;
			}
			
			_version++;

			Array.Reverse(_array, 0, _count);
		}
		
		/// <summary>Reverses the order of the elements in the specified
		/// range.</summary>
		/// <param name="index">The <b>zero-based</b> starting index of
		/// the range to reverse.</param>
		/// <param name="count">The number of elements in the range to
		/// reverse.</param>
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero -or- count is less than zero.</exception>
		/// <exception cref="ArgumentException">If index plus
		/// count denote an invalid range of elements in the
		/// <see cref="ImplementTypeCollection"/>
		/// to reverse.</exception>
		/// <remarks>C#:
		/// <para>The Reverse method reverses the order of the
		/// elements in the specified range.</para></remarks>
		public virtual void Reverse(int index, int count) 
		{
			if (index < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));	
			}

			if (count < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));	
			}

			if (index + count > _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));	
			}

			// Trivial ranges return without marking a modification.
			if (count <= 1 || _count <= 1) 
			{
				return;
			}

			_version++;

			Array.Reverse(_array, index, count);
		}

		/// <summary>Sorts the elements in the entire
		/// <see cref="ImplementTypeCollection"/> using the
		/// <see cref="IComparable"/> implementation of each element.</summary>
		/// <remarks>C#:
		/// <para>The Sort method sorts all elements of <see cref="ImplementTypeCollection"/>
		/// in <b>ascending</b> order.</para></remarks>
		public virtual void Sort() 
		{
			// Fewer than two elements means nothing is reordered and the version is kept.
			if (_count <= 1) 
			{
				return;
			}

			_version++;

			// Needs the elements to implement IComparable for the comparisons to succeed.
			Array.Sort(_array, 0, _count);
		}

		/// <summary>Sorts the elements in the entire
		/// <see cref="ImplementTypeCollection"/> using the specified comparer.</summary>
		/// <param name="comparer">The <see cref="IComparer"/> implementation to use when comparing
		/// elements, or a null reference to use the
		/// <see cref="IComparable"/> implementation of each element.</param>
		/// <remarks>C#:
		/// <para>If comparer is a null reference (<b>Nothing</b> in
		/// Visual Basic), this method sorts all elements of
		/// <see cref="ImplementTypeCollection"/> in ascending order using the
		/// <see cref="IComparable"/> interface.
		/// Otherwise, it sorts all elements of <see cref="ImplementTypeCollection"/> in
		/// ascending order using the specified <see cref="IComparer"/> object.</para></remarks>
		public virtual void Sort(IComparer comparer) 
		{
			if (_count <= 1) 
			{
				return;
			}
 
			_version++;

			// A null comparer means each element's IComparable is used.
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>Sorts the elements in a range of elements in
		/// <see cref="ImplementTypeCollection"/>
		/// using the specified <see cref="IComparer"/>.</summary>
		/// <param name="index">The <b>zero-based</b> starting index of
		/// the range to sort.</param>
		/// <param name="count">The number of elements in the range to sort.</param>
		/// <param name="comparer">The <see cref="IComparer"/> implementation to use when comparing
		/// elements, or a null reference to use the
		/// <see cref="IComparable"/> implementation of each element.</param>
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero -or- count is less than zero.</exception>
		/// <exception cref="ArgumentException">If index plus
		/// count denote an invalid range of elements in the
		/// <see cref="ImplementTypeCollection"/>
		/// to sort.</exception>
		/// <remarks>C#:
		/// <para>The Sort method sorts the elements in a range of
		/// elements. If comparer is a null reference (<b>Nothing</b> in
		/// Visual Basic), this method sorts the range in ascending order using the
		/// <see cref="IComparable"/> interface.
		/// Otherwise, it sorts the range of <see cref="ImplementTypeCollection"/> in
		/// ascending order using the specified <see cref="IComparer"/> object.</para></remarks>
		public virtual void Sort(int index, int count, IComparer comparer) 
		{
			if (index < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}

			if (count < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			}

			if (index + count > _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			}

			// Ranges of length 0 or 1 are left as they are, with no version change.
			if (count <= 1 || _count <= 1) 
			{
				return;
			}

			_version++;

			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>Returns a <see cref="ImplementType"/> array containing
		/// all the <see cref="ImplementTypeCollection"/> elements in sequence.</summary>
		/// <returns>An <see cref="Array"/> of <see cref="ImplementType"/> objects containing
		/// the <see cref="ImplementTypeCollection"/> elements.</returns>		/// <remarks>C#:
		/// <para>This method creates a copy of all elements in the
		/// <see cref="ImplementTypeCollection"/> collection; the resulting array has 
		/// zero-based indexing.</para></remarks>
		public virtual ImplementType[] ToArray() 
		{
			// A fresh array of exactly Count elements. The element references are shared.
			ImplementType[] temp = new ImplementType[_count];

			Array.Copy(_array, temp, _count);

			return temp;
		}

		/// <summary>Sets the capacity to the actual number of elements in the
		/// ImplementTypeCollection collection.</summary>
		/// <remarks>C#:
		/// <para>The TrimToSize method minimizes the memory an
		/// <see cref="ImplementTypeCollection"/> collection uses to store its elements
		/// in memory. This method sets the value of the <see cref="ImplementTypeCollection.Capacity"/> property to match
		/// value of the <see cref="ImplementTypeCollection.Count"/> property.</para></remarks>
		public virtual void TrimToSize() 
		{
			// For an empty list this produces capacity 16, because of the zero case in the
			// Capacity setter.
			Capacity = _count;
		}
		
		private void CheckEnumIndex(int index) 
		{
			// Index -1, before the first MoveNext, and positions past the end are both rejected.
			if (index < 0 || index >= _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
			}
		}

		private void CheckEnumVersion(int version) 
		{
			// A version mismatch means the list changed after the enumerator was created.
			if (version != _version) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
			}
		}

		private void CheckTargetArray(Array array, int arrayIndex) 
		{
			if (array == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			if (array.Rank > 1) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));
			}

			if (arrayIndex < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));
			}

			if (arrayIndex > array.Length) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
			}

			// The room from arrayIndex must hold all live elements. For example, a length of 5 at
			// index 3 holds at most 2.
			if (_count > array.Length - arrayIndex) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
			}
		}

		private void EnsureCapacity(int minimum) 
		{
			// Doubles the current length, or starts at 16 when the array is empty.
			int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

			// A large batch gets exactly the requested minimum rather than a doubled size.
			if (capacity < minimum) 
			{
				capacity = minimum;
			}

			Capacity = capacity;
		}

		/// <summary>
		/// Shared index rule for the indexer get, set and RemoveAt: 0 up to Count-1.
		/// </summary>
		private void ValidateIndex(int index) 
		{
			if (index < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}

			if (index >= _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
			}
		}

		// Implements a strongly typed enumerator for a ImplementTypeCollection. 
		[Serializable] 
		private sealed class Enumerator : IEnumerator
		{
			private readonly ImplementTypeCollection _collection;
			private readonly int              _version;
			private          int              _index;

			internal Enumerator(ImplementTypeCollection collection) 
			{
				_collection = collection;
				// Version snapshot used to detect later changes to the list.
				_version    = collection._version;
				// Positioned before the first element. Current throws until MoveNext returns true.
				_index      = -1;
			}

			public ImplementType Current 
			{
				get 
				{
					// The position is checked before the version, so reading past the end reports
					// position first.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);

					return _collection[_index];
				}
			}

			object IEnumerator.Current {get {return Current;}}

			public bool MoveNext() 
			{
				_collection.CheckEnumVersion(_version);

				// The index increases even on the false return, so Current then stays invalid
				// until Reset.
				return ++_index < _collection.Count;
			}

			public void Reset() 
			{
				// Reset also throws once the list has been modified.
				_collection.CheckEnumVersion(_version);

				_index = -1;
			}
		}
	}
}
