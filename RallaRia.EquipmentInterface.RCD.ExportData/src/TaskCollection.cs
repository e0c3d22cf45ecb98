using System;
using System.Collections;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>Represents a strongly typed list of Task that can be accessed
	/// by index. Provides methods to search, sort, and manipulate lists.
	/// </summary>
	[Serializable]
	public class TaskCollection : IList, ICloneable 
	{
		/// <summary>
		/// Growth starts from this size, and setting Capacity to zero also reallocates to this size
		/// rather than to an empty array.
		/// </summary>
		private const  int _defaultCapacity = 16;

		/// <summary>
		/// Backing store. Only slots below _count hold elements, and slots at or beyond _count are
		/// kept null by the remove and clear paths.
		/// </summary>
		private  Task[] _array;
		/// <summary>
		/// Number of live elements. Every index check and array copy is bounded by this value, not
		/// by _array.Length.
		/// </summary>
		private  int    _count = 0;
		/// <summary>
		/// Incremented by every mutating call so that live enumerators can detect a change and
		/// throw instead of returning stale items.
		/// </summary>
		private  int    _version = 0;

		/// <summary>Initializes a new instance of the TaskCollection class
		/// that is empty and has the default initial capacity.</summary>
		public TaskCollection()
		{
			_array = new Task[_defaultCapacity];
		}
				
		/// <summary>Initializes a new instance of the TaskCollection class
		/// that has the specified initial capacity.</summary>
		/// <param name="capacity">The initial number of elements that the
		/// TaskCollection collection can contain.</param>
		public TaskCollection(int capacity) 
		{
			// Zero is accepted here and gives an empty backing array. EnsureCapacity then jumps to
			// the default capacity on the first Add.
			if (capacity < 0) 
			{
                // ExceptionManager.Throw is expected to throw, so execution should not reach the
                // allocation with a negative size.
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			}

			_array = new Task[capacity];
		}
		
		/// <summary>Initializes a new instance of the TaskCollection class
		/// that contains elements copied from the specified collection.</summary>
		/// <param name="collection">The collection whose elements are copied
		/// to the new collection.</param>
		public TaskCollection(TaskCollection collection) 
		{
			if (collection == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
			}
			
			// Sized to the source count, so copying a full collection needs no growth step inside
			// AddRange.
			_array = new Task[(collection as ICollection).Count];

			// Copies element references only, so both collections share the same Task instances.
			AddRange(collection);
		}

		/// <summary>Initializes a new instance of the TaskCollection class
		/// that contains elements copied from the specified array.</summary>
		/// <param name="array">The array whose elements are copied to the new
		/// list.</param>
		public TaskCollection(Task[] array) 
		{
			if (array == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			// Exact-size allocation, so AddRange fits without resizing. An empty source array
			// leaves capacity at zero.
			_array = new Task[array.Length];

			AddRange(array);
		}

		/// <summary>This property provides access to private member _array.</summary>
		protected virtual Task[] InnerArray
		{
			// Exposes the full backing array, including unused null slots. Callers must bound
			// reads by Count.
			get {return _array;}
		}

		/// <summary>Gets or sets the number of elements that the
		/// TaskCollection collection can contain.</summary>
		public virtual int Capacity 
		{
			get {return _array.Length;} 
			set 
			{
				// Setting the current length is a no-op, so no reallocation occurs and the version
				// is not changed.
				if (value == _array.Length) 
				{
					return;
				}

				// Shrinking below the live count would drop elements, so it is rejected.
				if (value < _count) 
				{
                    RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
				}

				// Reached only when _count is zero, because of the check above. The result is an
				// empty list of capacity 16, not 0, so TrimToSize on an empty list also yields 16.
				if (value == 0) 
				{
					_array = new Task[_defaultCapacity];

					return;
				}

				Task[] temp = new Task[value];

				// Copies only the live prefix. Slots beyond _count in the new array start as null.
				Array.Copy(_array, temp, _count);
	  
				_array = temp;
			}
		}

		/// <summary>Gets the number of elements actually contained in the
		/// TaskCollection collection.</summary>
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
		/// <see cref="TaskCollection.Count"/>.</exception>		/// <remarks>C#:
		/// <para>This property provides the ability to access a specific element
		/// in the collection by using the following syntax: myCollection[index].</para></remarks>
		public virtual Task this[int index] 
		{
			get 
			{
				// Reads are limited to 0..Count-1. A slot inside the capacity but beyond Count is
				// never returned.
				ValidateIndex(index);

				return _array[index];
			}
			set 
			{
				ValidateIndex(index);

				// Replacing an element counts as a modification, so an open enumerator throws on
				// its next step.
				_version++;

				_array[index] = value;
			}
		}

		object IList.this[int index] 
		{
			get {return this[index];}
			// A non-Task value becomes null through 'as' and is stored as null rather than
			// rejected.
			set {this[index] = value as Task;}
		}

		/// <summary>This property provides access to the synchronization
		/// (thread safety) object for this collection. Use this object for
		/// critical sections relating to this list.</summary>
		public virtual object SyncRoot 
		{
			get {return this;}
		}

		/// <summary>Adds a <see cref="Task"/> object to the end of the collection.</summary>
		/// <param name="value">The <see cref="Task"/> item to be added to the end
		/// of the collection.</param>		/// <remarks>C#:
		/// <para>Use the Add method to add an item to the end of the collection.
		/// The capacity is increased when the collection is full.</para></remarks>
		/// <returns>The <see cref="IList"/> index at which the <paramref name="value"/>
		/// has been added.</returns>
		public virtual int Add(Task value) 
		{
			// Grows only when completely full. For example, 16 elements in a 16-slot array grows
			// it to 32 before the seventeenth is written.
			if (_count == _array.Length) 
			{
				EnsureCapacity(_count + 1);
			}

			_version++;

			_array[_count] = value;
	
			// Returns the index the item was written to, then increments the count.
			return _count++;
		}

		int IList.Add(object value) 
		{
			// A non-Task argument is added as a null entry because of the 'as' conversion.
			return Add(value as Task);
		}

		/// <summary>Copies the elements of another <see cref="TaskCollection"/>
		/// to the end of this collection.</summary>
		/// <param name="collection">The <see cref="TaskCollection"/> collection whose
		/// elements should be added to the end of the <see cref="TaskCollection"/>.</param>		
		/// <exception cref="ArgumentNullException">If collection is null.</exception>		/// <remarks>C#:
		/// <para>Use the <see cref="TaskCollection.AddRange(TaskCollection)"/> method to add the elements of a TaskCollection
		/// collection to the end of <see cref="TaskCollection"/>.</para></remarks>
		public virtual void AddRange(TaskCollection collection) 
		{
			if (collection == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
			}

			// An empty source returns early, so no version change is made.
			if (collection.Count == 0) 
			{
				return;
			}

			// Growth is sized for the whole batch at once. For example, 10 live in 16 slots plus
			// 20 incoming needs 30, which doubling to 32 covers.
			if (_count + collection.Count > _array.Length) 
			{
				EnsureCapacity(_count + collection.Count);
			}

			_version++;

			// Reads through InnerArray but bounds the read by collection.Count, so the source's
			// unused slots are not copied.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);	
	
			_count += collection.Count;
		}

		/// <summary>Copies the elements of an array to the end of this collection.</summary>
		/// <param name="array">The array whose elements are to be added to the end
		/// of the collection.</param>
		/// <exception cref="ArgumentNullException">If array is null.</exception>		/// <remarks>C#:
		/// <para>Use the <see cref="TaskCollection.AddRange(Task[])"/> method
		/// to add the elements of array to the end of <see cref="TaskCollection"/>.</para></remarks>
		public virtual void AddRange(Task[] array) 
		{
			if (array == null) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			// An empty array leaves the collection and its version untouched.
			if (array.Length == 0) 
			{
				return;
			}

			// A single resize covers the whole batch. For example, 0 live in 16 slots plus 40
			// incoming gives a doubled value of 32, which is below 40, so capacity becomes exactly
			// 40.
			if (_count + array.Length > _array.Length) 
			{
				EnsureCapacity(_count + array.Length);
			}

			_version++;

			Array.Copy(array, 0, _array, _count, array.Length);	

			_count += array.Length;
		}

		/// <summary>Searches the entire sorted <see cref="TaskCollection"/>
		/// for a <see cref="Task"/> element using a binary search algorithm.</summary>
		/// <param name="value">The item to locate in the array. The value
		/// can be null.</param>
		/// <returns><b>Zero-based:</b> the index of the element if it is
		/// found; otherwise a negative number.</returns>		/// <remarks>C#:
		/// <para>This method assumes the values in the <see cref="TaskCollection"/>
		/// are currently sorted in <b>ascending</b> order; otherwise the result is incorrect. Call the
		/// <see cref="TaskCollection.Sort()"/> method to sort the collection.</para></remarks>
		public virtual int BinarySearch(Task value)
		{				
			// The search is limited to the live range so that trailing null slots do not take
			// part. The list must already be in ascending order for the same comparison Sort()
			// uses.
			return Array.BinarySearch(_array, 0, _count, value); 
		}

		/// <summary>Removes all objects from the
		/// <see cref="TaskCollection"/> collection.</summary>
		/// <remarks>C#:
		/// <para>The Clear method removes all items from a
		/// <see cref="TaskCollection"/> collection. The Clear method is an O(n) operation,
		/// where n is Count.</para></remarks>
		public virtual void Clear() 
		{
			// Clearing an empty list leaves the version unchanged, so open enumerators remain
			// valid.
			if (_count == 0) 
			{
				return;
			}
			
			_version++;

			// Nulls the vacated slots so that they no longer hold element references. Capacity is
			// kept.
			Array.Clear(_array, 0, _count);

			_count = 0;
	   	}

		/// <summary>Creates a shallow copy of the <see cref="TaskCollection"/>.</summary>		
		/// <returns>A shallow copy of the <see cref="TaskCollection"/>.</returns>		/// <remarks>C#:
		/// <para>This method creates a shallow copy of the <see cref="TaskCollection"/>.</para>
		/// <para>A shallow copy consists of a new instance of TaskCollection that
		/// refers to the same elements as the original collection.</para></remarks>
		public virtual object Clone() 
		{
			// The clone's capacity equals the current count, so it has no spare slots. A clone of
			// an empty list starts at capacity 0.
			TaskCollection clone = new TaskCollection(_count);
			
			Array.Copy(_array, 0, clone._array, 0, _count);

			clone._count   = _count;
			// The clone inherits the version number but not any enumerators. Its counter then
			// advances independently.
			clone._version = _version;

			return clone;
		}

		/// <summary>Determines whether a <see cref="Task"/> element is in
		/// this <see cref="TaskCollection"/> collection.</summary>
		/// <param name="value">The <see cref="Task"/> element to
		/// locate within this collection. The value can be null.</param>
		/// <returns><b>true</b> if <paramref name="value"/> is found in the
		/// <see cref="TaskCollection"/>; otherwise, <b>false</b>. </returns>		/// <remarks>C#:
		/// <para>The Contains method determines whether an element
		/// exists in the <see cref="TaskCollection"/> collection. The Contains
		/// method performs a linear search; therefore, this
		/// method is an O(n) operation, where n is Count.</para></remarks>
		public bool Contains(Task value) 
		{
			// Equality is decided by Array.IndexOf, which uses each element's Equals.
			return IndexOf(value) >= 0;
		}

		bool IList.Contains(object value)
		{
			// A non-Task argument is searched as null, so it matches any null entry.
			return Contains(value as Task);
		}

		/// <summary>Copies all the <see cref="Task"/> elements of this
		/// collection to a one-dimensional <see cref="Array"/>, starting at the first
		/// index of the target collection.</summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the
		/// destination of the elements copied from the <see cref="TaskCollection"/> collection.
		/// The array must have zero-based indexing.</param>
		/// <exception cref="ArgumentNullException">If array is null.</exception>
		/// <exception cref="ArgumentException">If the target array is multidimensional.</exception>
		/// <exception cref="ArgumentException">If the number of elements in the source <see cref="TaskCollection"/> is
		/// greater than the available space in the destination array. </exception>		/// <remarks>C#:
		/// <para>The CopyTo method copies the elements of this
		/// <see cref="TaskCollection"/> collection to the target array. This method is an O(n) operation,
		/// where n is Count.</para></remarks>
		public virtual void CopyTo(Task[] array)
		{
			// Requires the target to be non-null, one-dimensional and at least Count long.
			CheckTargetArray(array, 0);

			Array.Copy(_array, array, _count);
		}

		
		/// <summary>Copies all the <see cref="Task"/> elements of this
		/// collection to a one-dimensional <see cref="Array"/>, starting at the specified
		/// index in the target array.</summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the
		/// destination of the elements copied from the <see cref="TaskCollection"/> collection.
		/// The array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The <b>zero-based</b> relative index in the target
		/// array at which copying begins.</param>
		/// <exception cref="ArgumentNullException">If array is null.</exception>
		/// <exception cref="ArgumentException">If array is multidimensional.</exception>
		/// <exception cref="ArgumentOutOfRangeException">If arrayIndex is less than zero.</exception>
		/// <exception cref="ArgumentException">If arrayIndex is not less than the length of the
		/// target array, or if the number of elements in the source <see cref="TaskCollection"/>
		/// is greater than the available space from arrayIndex to the end of the target array. </exception>		/// <remarks>C#:
		/// <para>The CopyTo method copies the elements of this
		/// <see cref="TaskCollection"/> collection to the target array. This method is an O(n) operation,
		/// where n is Count.</para></remarks>
		public virtual void CopyTo(Task[] array, int arrayIndex)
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
		/// <see cref="TaskCollection"/> collection.</returns>		/// <remarks>C#:
		/// <para>The <see cref="GetEnumerator"/> method returns an object
		/// that can iterate through all the elements of a collection.
		/// This object implements the <see cref="IEnumerator"/>
		/// interface. An enumerator is tied to a collection and is
		/// invalidated if the collection is modified.</para></remarks>
		public virtual IEnumerator GetEnumerator() 
		{
			// The enumerator captures the current version. Any later mutation makes MoveNext,
			// Reset and Current throw.
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		/// <summary>Returns the <b>zero-based</b> relative index of the first occurrence of a
		/// particular value within the entire <see cref="TaskCollection"/>
		/// collection.</summary>
		/// <param name="value">The item to locate in the <see cref="TaskCollection"/>
		/// collection.
		/// The value can be null.</param>
		/// <returns>The <b>zero-based</b> relative index of the entire <see cref="TaskCollection"/> collection,
		/// if found; otherwise, -1.</returns>		/// <remarks>C#:
		/// <para>The IndexOf method determines the index of a specific <see cref="Task"/>
		/// item in the entire <see cref="TaskCollection"/> collection.
		/// This method is an O(n) operation, where
		/// n is the number of elements <b>before</b> value in
		/// array.</para></remarks>
		public virtual int IndexOf(Task value) 
		{
			// Bounded by _count, so null padding beyond Count is never reported as a match for a
			// null value.
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			// A non-Task argument is looked up as null.
			return IndexOf(value as Task);
		}
		
		/// <summary>Inserts an element into the <see cref="TaskCollection"/> at the
		/// specified index.</summary>
		/// <param name="index">The zero-based index at which value should be
		/// inserted.</param>
		/// <param name="value">The <see cref="Task"/> item to insert.</param>
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero. -Or- If index is greater than
		/// <see cref="TaskCollection.Count"/>.</exception>		/// <remarks>C#:
		/// <para>The Insert method is used to insert a new <see cref="Task"/> item
		/// into the <see cref="TaskCollection"/> collection at the
		/// specified index. This method is an O(n) operation, where n is
		/// Count.</para></remarks>
		public virtual void Insert(int index, Task value) 
		{
			if (index < 0) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}

			// Index may equal Count, which appends at the end.
			if (index > _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
			}

			// Grows before shifting, so the one-slot move below always has room.
			if (_count == _array.Length) 
			{
				EnsureCapacity(_count + 1);
			}

			_version++;

			// Shifts the tail right by one, starting from the insertion point. When appending at
			// the end, nothing moves.
			if (index < _count) 
			{
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}

			_array[index] = value;

			_count++;
		}

		void IList.Insert(int index, object value)
		{
			// A non-Task argument is inserted as null.
			Insert(index, value as Task);
		}

		/// <summary>Removes the first occurrence of a specific <see cref="Task"/> element
		/// from the <see cref="TaskCollection"/>.</summary>
		/// <param name="value">The <see cref="Task"/> object to remove from the <see cref="TaskCollection"/>.
		/// The value can be null.</param>		/// <remarks>C#:
		/// <para>The Remove method removes the first occurrence of
		/// a specific <see cref="Task"/> item from a <see cref="TaskCollection"/>.
		/// If the value is not found, the collection is left unchanged.
		/// This method performs a linear search;
		/// therefore, this method is an O(n) operation, where n is Count.</para></remarks>
		public virtual void Remove(Task value) 
		{
			// Only the first match, by Equals, is removed. If the value is absent, the version
			// does not change.
			int index = IndexOf(value);

			if (index >= 0) 
			{
				RemoveAt(index);
			}
		}
		
		void IList.Remove(object value) 
		{
			// Unlike the other IList members, this uses a direct cast, so a non-Task argument
			// throws InvalidCastException instead of being treated as null.
			Remove((Task)value);
		}
		
		/// <summary>Removes an element from the <see cref="TaskCollection"/> at the
		/// specified index.</summary> 
		/// <param name="index">The <b>zero-based</b> index of the element to remove.</param>
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero. -Or- If index is equal to or greater than
		/// <see cref="TaskCollection.Count"/>.</exception>		/// <remarks>C#:
		/// <para>The RemoveAt method removes an element from an
		/// <see cref="TaskCollection"/> at the specified index.
		/// This method is an O(n) operation, where n is Count.</para></remarks>
		public virtual void RemoveAt(int index) 
		{
			// The index must lie within the live range before the count is decremented below.
			ValidateIndex(index); // Prevent Array.Copy from throwing exception

			_version++;

			// The count is decremented first, so the tail length is _count - index. For example,
			// removing index 1 of 4 moves 2 elements left.
			if (index < --_count) 
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}

			// Nulls the slot freed at the old end so that it no longer keeps the moved reference.
			_array[_count] = null;
		}
		
		/// <summary>Removes a range of elements from the
		/// <see cref="TaskCollection"/>.</summary>
		/// <param name="index">The <b>zero-based</b> starting index of
		/// the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param> 
		/// <exception cref="ArgumentOutOfRangeException">If index
		/// is less than zero -or- count is less than zero.</exception>
		/// <exception cref="ArgumentException">If index plus
		/// count denote an invalid range of elements in the
		/// <see cref="TaskCollection"/>
		/// to remove.</exception>
		/// <remarks>C#:
		/// <para>The RemoveRange method removes a range of elements from the
		/// <see cref="TaskCollection"/> collection.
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

			// Validates the range against the live count. For example, index 8 with count 3 on 10
			// elements is rejected.
			if (index + count > _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			}
			
			// A zero-length range is a no-op after validation, and the version is not changed.
			if (count == 0) 
			{
				return;
			}

			_version++;

			// Shrinks the count first, then shifts any tail. For example, with 10 elements,
			// removing index 2 count 3 leaves 7 and moves 5 elements from index 5 to index 2.
			if ((_count -= count) > index) 
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// Nulls the vacated block that now lies beyond the new count. In the example, these
			// are slots 7 to 9.
			Array.Clear(_array, _count, count);
		}
			
		/// <summary>Reverses the order of the elements in the entire
		/// <see cref="TaskCollection"/>.</summary>
		/// <remarks>C#:
		/// <para>The Reverse method reverses the order of the
		/// elements in the <see cref="TaskCollection"/> collection.
		/// This method is an O(n) operation, where n is Count.</para></remarks>
		public virtual void Reverse() 
		{
			// Empty and single-element lists are left as they are, and the version is kept.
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
		/// <see cref="TaskCollection"/>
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

			// Single-element ranges and tiny lists skip the work and keep the version.
			if (count <= 1 || _count <= 1) 
			{
				return;
			}

			_version++;

			Array.Reverse(_array, index, count);
		}

		/// <summary>Sorts the elements in the entire
		/// <see cref="TaskCollection"/> using the
		/// <see cref="IComparable"/> implementation of each element.</summary>
		/// <remarks>C#:
		/// <para>The Sort method sorts all elements of <see cref="TaskCollection"/>
		/// in <b>ascending</b> order.</para></remarks>
		public virtual void Sort() 
		{
			// Fewer than two elements need no sorting, so the version is not bumped.
			if (_count <= 1) 
			{
				return;
			}

			_version++;

			// Uses each element's IComparable, so the comparison succeeds only if the elements
			// implement it.
			Array.Sort(_array, 0, _count);
		}

		/// <summary>Sorts the elements in the entire
		/// <see cref="TaskCollection"/> using the specified comparer.</summary>
		/// <param name="comparer">The <see cref="IComparer"/> implementation to use when comparing
		/// elements, or a null reference to use the
		/// <see cref="IComparable"/> implementation of each element.</param>
		/// <remarks>C#:
		/// <para>If comparer is a null reference (<b>Nothing</b> in
		/// Visual Basic), this method sorts all elements of
		/// <see cref="TaskCollection"/> in ascending order using the
		/// <see cref="IComparable"/> interface.
		/// Otherwise, it sorts all elements of <see cref="TaskCollection"/> in
		/// ascending order using the specified <see cref="IComparer"/> object.</para></remarks>
		public virtual void Sort(IComparer comparer) 
		{
			if (_count <= 1) 
			{
				return;
			}
 
			_version++;

			// A null comparer falls back to each element's IComparable.
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>Sorts the elements in a range of elements in
		/// <see cref="TaskCollection"/>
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
		/// <see cref="TaskCollection"/>
		/// to sort.</exception>
		/// <remarks>C#:
		/// <para>The Sort method sorts the elements in a range of
		/// elements. If comparer is a null reference (<b>Nothing</b> in
		/// Visual Basic), this method sorts the range in ascending order using the
		/// <see cref="IComparable"/> interface.
		/// Otherwise, it sorts the range of <see cref="TaskCollection"/> in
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

			// After validation, trivial ranges return without marking a change.
			if (count <= 1 || _count <= 1) 
			{
				return;
			}

			_version++;

			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>Returns a <see cref="Task"/> array containing
		/// all the <see cref="TaskCollection"/> elements in sequence.</summary>
		/// <returns>An <see cref="Array"/> of <see cref="Task"/> objects containing
		/// the <see cref="TaskCollection"/> elements.</returns>		/// <remarks>C#:
		/// <para>This method creates a copy of all elements in the
		/// <see cref="TaskCollection"/> collection; the resulting array has 
		/// zero-based indexing.</para></remarks>
		public virtual Task[] ToArray() 
		{
			// Returns a new array of exactly Count items that shares the element references.
			Task[] temp = new Task[_count];

			Array.Copy(_array, temp, _count);

			return temp;
		}

		/// <summary>Sets the capacity to the actual number of elements in the
		/// TaskCollection collection.</summary>
		/// <remarks>C#:
		/// <para>The TrimToSize method minimizes the memory an
		/// <see cref="TaskCollection"/> collection uses to store its elements
		/// in memory. This method sets the value of the <see cref="TaskCollection.Capacity"/> property to match
		/// value of the <see cref="TaskCollection.Count"/> property.</para></remarks>
		public virtual void TrimToSize() 
		{
			// On an empty list this gives capacity 16, not 0, because of the zero case in the
			// Capacity setter.
			Capacity = _count;
		}
		
		private void CheckEnumIndex(int index) 
		{
			// Covers the positions before the first MoveNext (-1) and past the end.
			if (index < 0 || index >= _count) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
			}
		}

		private void CheckEnumVersion(int version) 
		{
			// Any mutation since the enumerator was created makes further enumeration fail.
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

			// Checks that the remaining room from arrayIndex can hold every live element. For
			// example, a length of 10 at index 7 fits at most 3 elements.
			if (_count > array.Length - arrayIndex) 
			{
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
			}
		}

		private void EnsureCapacity(int minimum) 
		{
			// Doubles the current length, or uses 16 when the length is zero, so repeated Adds
			// cost amortized constant time.
			int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

			// When the batch needs more than double the current length, growth is exactly to the
			// requested minimum.
			if (capacity < minimum) 
			{
				capacity = minimum;
			}

			Capacity = capacity;
		}

		/// <summary>
		/// Valid indexes are 0 through Count-1. This applies to both get and set.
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

		// Implements a strongly typed enumerator for a TaskCollection. 
		[Serializable] 
		private sealed class Enumerator : IEnumerator
		{
			private readonly TaskCollection _collection;
			private readonly int              _version;
			private          int              _index;

			internal Enumerator(TaskCollection collection) 
			{
				_collection = collection;
				// Snapshot of the version, compared on every step to detect modification.
				_version    = collection._version;
				// Starts before the first element. Current throws until MoveNext has returned
				// true.
				_index      = -1;
			}

			public Task Current 
			{
				get 
				{
					// The position check runs before the version check, so reading Current past
					// the end reports position rather than modification.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);

					// Goes through the indexer, which validates the index again against the live
					// count.
					return _collection[_index];
				}
			}

			object IEnumerator.Current {get {return Current;}}

			public bool MoveNext() 
			{
				_collection.CheckEnumVersion(_version);

				// Advances even when it returns false, so Current then throws until Reset is
				// called.
				return ++_index < _collection.Count;
			}

			public void Reset() 
			{
				// Reset is also refused after a modification. A new enumerator is needed instead.
				_collection.CheckEnumVersion(_version);

				_index = -1;
			}
		}
	}
}
