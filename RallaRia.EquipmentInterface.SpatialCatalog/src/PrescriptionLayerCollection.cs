using System; // required for ArgumentOutOfRangeException and InvalidOperationException
using System.Collections; // required for IList and ICollection
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{

	/// <summary>
	/// Implements a strongly typed collection of <see cref="PrescriptionLayer"/>
	/// </summary>
	[Serializable]
	public class PrescriptionLayerCollection : IList, ICloneable
	{
		// constants -------------------------------------------------------------
		#region Constants
		private const int _defaultCapacity = 16;
		#endregion
		
		// member variables ------------------------------------------------------
		#region Member Variables
		private PrescriptionLayer[] _array;
		/// <summary>
		/// Number of slots in use. Slots from _count up to the array length are kept null, so only
		/// the first _count entries are ever read.
		/// </summary>
		private int _count;
		/// <summary>
		/// Incremented by every change to the contents or their order, so an enumerator can compare
		/// it with the value it saved and detect that the list changed under it.
		/// </summary>
		private int _version;
		#endregion

		// constructors ----------------------------------------------------------
		#region Constructors
		///<overloads>Constructs and initializes a new instance of the <see cref="PrescriptionLayerCollection"/> class.</overloads>
		///<summary>Constructs and initializes a new instance that is empty and has the default initial capacity.</summary>
		public PrescriptionLayerCollection()
		{
			// The parameterless constructor starts with room for 16 elements, so the first 16 Add
			// calls never reallocate.
			_array = new PrescriptionLayer[_defaultCapacity];
		}
		
		///<summary>Constructs and initializes a new instance that has the specified initial <see cref="PrescriptionLayerCollection.Capacity">Capacity</see>.</summary>
		///<remarks>This constructor allows you to allocate memory ahead of time. <see cref="PrescriptionLayerCollection.Capacity">Capacity</see> does not typically need to be set explicitly since the internal buffer grows automatically when <see cref="Add">Add</see> or <see cref="Insert">Insert</see> are called.</remarks>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>capacity</c> is less than zero.</exception>
		public PrescriptionLayerCollection(int capacity)
		{
			if (capacity < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
			// A capacity of zero is allowed here. The first Add then goes through EnsureCapacity,
			// which picks the default capacity of 16 instead of doubling zero.
			_array = new PrescriptionLayer[capacity];
		}
		
		///<summary>Copies the elements of another <see cref="PrescriptionLayerCollection"/> instance to a new instance.</summary>
		///<exception cref="ArgumentNullException">Parameter <c>collection</c> is <see langword="null"/>.</exception>
		public PrescriptionLayerCollection(PrescriptionLayerCollection collection)
		{
			if (collection == null) ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			// The buffer is sized to the source count, so the AddRange that follows fits without
			// growing. Copying an empty source leaves a zero-length buffer.
			_array = new PrescriptionLayer[collection.Count];
			AddRange(collection);
		}
		
		///<summary>Constructs and initializes a new instance with the the elements of an array.</summary>
		///<exception cref="ArgumentNullException">Parameter <c>array</c> is <see langword="null" />.</exception>
		public PrescriptionLayerCollection(PrescriptionLayer[] array)
		{
			if (array == null) ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			// Sized exactly to the array, so AddRange copies without reallocating. The elements
			// are copied by reference, and later changes to the source array do not reach this
			// list.
			_array = new PrescriptionLayer[array.Length];
			AddRange(array);
		}
		#endregion

		// properties ------------------------------------------------------------
		#region Properties
		protected virtual PrescriptionLayer[] InnerArray
		{
			// Exposes the whole buffer, including the unused null slots beyond Count. AddRange
			// reads another instance's elements through this property and copies only the first
			// Count entries.
			get { return _array; }
		}

		///<summary>Gets or sets the number of elements that the <see cref="PrescriptionLayerCollection"/> can contain.</summary>
		///<remarks><para>Capacity is the number of elements that the <see cref="PrescriptionLayerCollection"/> can store. <see cref="PrescriptionLayerCollection.Count">Count</see> is the number of elements that are actually in the <see cref="PrescriptionLayerCollection"/>.</para><para>Capacity is always greater than or equal to Count. If <see cref="Add">Add</see> or <see cref="Insert">Insert</see> is called and <see cref="PrescriptionLayerCollection.Count">Count</see> is already equal to <see cref="PrescriptionLayerCollection.Capacity">Capacity</see>, then the array is automatically reallocated to accommodate more elements. Setting Capacity to zero resets it to the default capacity.</para></remarks>
		///<value>The number of elements that the <see cref="PrescriptionLayerCollection"/> can contain.</value>
		///<exception cref="ArgumentOutOfRangeException"><c>Capacity</c> is set to a value less than <c>Count</c>.</exception>
		///<exception cref="OutOfMemoryException">There is insufficient memory available on the heap to allocate a array of the requested <c>Capacity</c>.</exception>
		public virtual int Capacity
		{
			get { return _array.Length; }
			set
			{
				// Setting the current length again returns early, so the buffer is not reallocated
				// and the version is not changed.
				if (value == _array.Length) return;
				// Refuses any capacity that would drop live elements. For example, with Count 5,
				// setting 4 throws and setting 5 is accepted.
				if (value < _count) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));
				// Zero is only reachable here when Count is also zero. It means "reset": the
				// buffer becomes the default 16 slots rather than an empty array.
				if (value == 0) 
				{
					_array = new PrescriptionLayer[_defaultCapacity];
				}
				else
				{
					PrescriptionLayer[] temp = new PrescriptionLayer[value];
					// Only the first _count slots are copied. The new slots past them start out
					// null, which keeps the rule that unused slots hold null.
					Array.Copy(_array, temp, _count);
					_array = temp;
				}
			}
		}

		///<summary>Gets the number of elements actually contained in the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<remarks>Count is the number of elements that are actually in the <see cref="PrescriptionLayerCollection"/>. <see cref="PrescriptionLayerCollection.Capacity">Capacity</see> is the number of elements that the <see cref="PrescriptionLayerCollection"/> can store.</remarks>
		public virtual int Count
		{
			get { return _count; }
		}

		///<summary>Gets a value indicating whether the <see cref="PrescriptionLayerCollection"/> has a fixed size.</summary>
		///<value>Always <see langword="false" />.</value>
		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		///<summary>Gets a value indicating whether the <see cref="PrescriptionLayerCollection"/> is read-only.</summary>
		///<value>Always <see langword="false" />.</value>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		///<summary>Gets a value indicating whether access to the <see cref="PrescriptionLayerCollection"/> is synchronized (thread safe).</summary>
		///<value>Always <see langword="false" />.</value>
		///<remarks>To access the collection from several threads, lock on <see cref="PrescriptionLayerCollection.SyncRoot">SyncRoot</see>.</remarks>
		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		///<summary>Gets or sets the element at the specified index.</summary>
		///<value>The element at the specified index.</value>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>index</c> is less than zero.<br/> -or-<br/>Parameter <c>index</c> is equal to or greater than <see cref="PrescriptionLayerCollection.Count">Count</see>.</exception>
		public virtual PrescriptionLayer this[int index] 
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
				// step even though Count is unchanged.
				++_version;
				_array[index] = value;
			}
		}

		///<summary>Gets or sets the element at the specified index.</summary>
		///<value>The element at the specified index.</value>
		///<exception cref="ArgumentOutOfRangeException"><c>index</c> is less than zero.<br/> -or-<br/>Parameter <c>index</c> is equal to or greater than <see cref="PrescriptionLayerCollection.Count">Count</see>.</exception>
		object IList.this[int index] 
		{ 
			get { return this[index]; }
			// A value of another type becomes null through the "as" cast, and null is stored
			// without an error.
			set { this[index] = value as PrescriptionLayer; }
		}

		///<summary>Gets an object that can be used to synchronize access to the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<value>An object that can be used to synchronize access to the <see cref="PrescriptionLayerCollection"/>.</value>
		public virtual object SyncRoot
		{
			// The list itself is the lock object. Callers that lock on SyncRoot and callers that
			// lock on the instance contend for the same lock.
			get { return this; }
		}
		#endregion

		// methods ---------------------------------------------------------------
		#region Methods
		///<summary>Adds a <see cref="PrescriptionLayer"/> to the end of a <see cref="PrescriptionLayerCollection"/>.</summary>
		///<returns>The index at which the value has been added.</returns>
		///<remarks>The element <c>value</c> is added to the end of the <see cref="PrescriptionLayerCollection"/>, so after the method returns successfully, <c>this[this.Count-1]</c> is <c>value</c>.<para>If the collection is full, its <see cref="PrescriptionLayerCollection.Capacity">Capacity</see> is doubled, or set to the number of elements required if that is larger.</para></remarks>
		public virtual int Add(PrescriptionLayer value)
		{
			// Growth happens only when the buffer is full. EnsureCapacity doubles it, so 16
			// elements become room for 32 on the 17th Add.
			if (_count == _array.Length) EnsureCapacity(_count + 1);
			++_version;
			_array[_count] = value;
			// Returns the slot just filled, then increments Count. The first Add on an empty list
			// returns 0.
			return _count++;
		}

		///<summary>Adds a <see cref="System.Object">object</see> to the end of a <see cref="PrescriptionLayerCollection"/>.</summary>
		///<returns>The index at which the value has been added.</returns>
		///<remarks>If <c>value</c> is not a <see cref="PrescriptionLayer"/>, <see langword="null" /> is added.</remarks>
		int IList.Add(object value)
		{
			// An argument of another type is added as null instead of throwing, and the returned
			// index points at that null.
			return Add(value as PrescriptionLayer);
		}

		///<summary>Copies the elements of a collection to the end of another collection.</summary>
		///<exception cref="ArgumentNullException">Parameter <c>collection</c> is <see langword="null" />.</exception>
		///<remarks><see cref="AddRange"/> enlarges the capacity of the current collection to accomodate all elements in parameter <c>collection</c> and then copies all the elements of <c>collection</c> to the end of the current collection.</remarks>
		public virtual void AddRange(PrescriptionLayerCollection collection)
		{
			if (collection == null) ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			// An empty source returns before the version changes, so open enumerators stay valid.
			if (collection.Count == 0) return;
			// The request is the full total, so a single reallocation is enough. For example, 10
			// existing elements plus 30 new ones with capacity 16 grow to max(32, 40) = 40.
			if (_count + collection.Count > _array.Length) EnsureCapacity(_count + collection.Count);
			++_version;
			// Reads the source's buffer directly and copies only its first Count entries. The
			// elements themselves are shared references, not copies.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		///<summary>Adds the elements of a <see cref="PrescriptionLayer"/> array to the end of the current collection.</summary>
		///<exception cref="ArgumentNullException">Parameter <c>array</c> is <see langword="null" />.</exception>
		///<remarks>This method enlarges the capacity of the current collection to accomodate all elements in parameter <c>array</c> and then copies all the elements of <c>array</c> to the end of the current collection.</remarks>
		public virtual void AddRange(PrescriptionLayer[] array)
		{
			if (array == null) ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			if (array.Length == 0) return;
			// Same growth rule as the collection overload. For example, 20 elements in 32 slots
			// plus an array of 5 need no growth, because 25 fits.
			if (_count + array.Length > _array.Length) EnsureCapacity(_count + array.Length);
			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		///<summary>Returns a zero-based index of the specified <see cref="PrescriptionLayer"/> value within the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<returns><see cref="BinarySearch"/> returns the zero-based index of <c>value</c> within the <see cref="PrescriptionLayerCollection"/>, if found; otherwise, a negative number that is the bitwise complement of the index of the next larger element.</returns>
		///<remarks><see cref="BinarySearch"/> performs a binary search; this method assumes each element of the <see cref="PrescriptionLayerCollection"/> implements the <see cref="IComparable"/> interface and that the elements of the collection are sorted according to that implementation. To sort a PrescriptionLayerCollection, use the <see cref="Sort()"/> method.</remarks>
		public virtual int BinarySearch(PrescriptionLayer value)
		{
			// The search covers only the first Count slots, so the null padding never takes part.
			// The result is meaningful only if that range is sorted under the elements'
			// IComparable order. A miss returns the bitwise complement of the insertion point; for
			// example, -3 means the value belongs at index 2.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		///<summary>Removes all elements from a <see cref="PrescriptionLayerCollection"/> instance.</summary>
		///<remarks>After this method is executed the <see cref="PrescriptionLayerCollection.Count">Count</see> of elements is zero; the <see cref="PrescriptionLayerCollection.Capacity">Capacity</see> remains unchanged.</remarks>
		public virtual void Clear()
		{
			// Clearing an empty list returns before the version changes, so open enumerators are
			// not invalidated.
			if (_count == 0) return;
			++_version;
			// The used slots are nulled so the list no longer holds references to the removed
			// elements. The buffer length is kept.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		///<summary>Creates a new PrescriptionLayerCollection with a shallow copy of the collection data.</summary>
		///<returns>A new <see cref="PrescriptionLayerCollection"/> with a shallow copy of the collection data.</returns>
		public virtual object Clone()
		{
			// The copy's capacity equals Count exactly. Cloning an empty list therefore gives a
			// zero-length buffer, which later grows to 16 on the first Add.
			PrescriptionLayerCollection copy = new PrescriptionLayerCollection(_count);
			Array.Copy(_array, 0, copy._array, 0, _count);
			copy._count = _count;
			// The version number is carried over to the copy. Enumerators always belong to one
			// instance, so this does not tie the two lists together.
			copy._version = _version;
			return copy;
		}

		///<summary>Determines whether the specified value belongs to the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<returns><see langword="true" /> if value exists in the <see cref="PrescriptionLayerCollection"/>; otherwise, <see langword="false" />.</returns>
		public bool Contains(PrescriptionLayer value)
		{
			// Equality is decided by Array.IndexOf, meaning Equals on the element, and only the
			// first Count slots are searched.
			return (IndexOf(value) >= 0);
		}

		///<summary>Determines whether the specified value belongs to the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<returns><see langword="true" /> if value exists in the <see cref="PrescriptionLayerCollection"/>; otherwise, <see langword="false" />.</returns>
		bool IList.Contains(object value)
		{
			// An argument of another type becomes null, so the result reports whether a null
			// element is present.
			return Contains(value as PrescriptionLayer);
		}

		///<summary>Copies the <see cref="PrescriptionLayerCollection"/> values to a one-dimensional, <see cref="PrescriptionLayer"/> array, starting at the beginning of the target array.</summary>
		///<exception cref="ArgumentNullException"><c>array</c> is <see langword="null" />.</exception>
		///<exception cref="ArgumentException"><c>array</c> is multidimensional. <br/>-or-<br/><c>Count</c> is greater than the available space in the destination array.</exception>
		///<remarks>This is an O(<c>n</c>) operation, where <c>n</c> is Count.</remarks>
		public virtual void CopyTo(PrescriptionLayer[] array)
		{
			CheckTargetArray(array, 0);
			// CheckTargetArray has already confirmed that the destination holds at least Count
			// elements from index 0.
			Array.Copy(_array, array, _count);
		}

		///<summary>Copies the <see cref="PrescriptionLayerCollection"/> values to a one-dimensional, <see cref="PrescriptionLayer"/> array, starting at the specified index of the target array.</summary>
		///<exception cref="ArgumentNullException"><c>array</c> is <see langword="null" />.</exception>
		///<exception cref="ArgumentException">
		/// <para>
		///     <c>array</c> is multidimensional. <br/>-or-<br/>
		///     Parameter <c>arrayIndex</c> is equal to or greater than the length of <c>array</c>.<br/>-or-<br/>
		///     The number of elements in <c>this</c> collection is greater than the available space from <c>arrayIndex</c> to the end of the destination <c>array</c>.</para>
		///</exception>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>arrayIndex</c> is less than zero.</exception>
		///<remarks>This is an O(<c>n</c>) operation, where <c>n</c> is Count.</remarks>
		public virtual void CopyTo(PrescriptionLayer[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		///<summary>Copies the <see cref="PrescriptionLayerCollection"/> values to a one-dimensional, <see cref="PrescriptionLayer"/> array, starting at the specified index of the target array.</summary>
		///<exception cref="ArgumentNullException"><c>array</c> is <see langword="null" />.</exception>
		///<exception cref="InvalidCastException"><c>array</c> is not a <see cref="PrescriptionLayer"/> array.</exception>
		///<exception cref="ArgumentException">
		/// <para><c>array</c> is multidimensional. <br/>-or-<br/>
		///     Parameter <c>arrayIndex</c> is equal to or greater than the length of <c>array</c>.<br/>-or-<br/>
		///     The number of elements in <c>this</c> collection is greater than the available space from <c>arrayIndex</c> to the end of the destination <c>array</c>.</para>
		///</exception>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>arrayIndex</c> is less than zero.</exception>
		///<remarks>This is an O(<c>n</c>) operation, where <c>n</c> is Count.</remarks>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		///<summary>Returns an enumerator that can iterate through a <see cref="PrescriptionLayerCollection"/> instance.</summary>
		///<returns>An <see cref="System.Collections.IEnumerator"/> for the entire <see cref="PrescriptionLayerCollection"/>.</returns>
		///<remarks>The enumerator throws an <see cref="InvalidOperationException"/> once the collection has been modified after the enumerator was created.</remarks>
		public virtual IEnumerator GetEnumerator()
		{
			// Each enumerator records the current version. Any change made after this call makes
			// its MoveNext, Reset and Current throw.
			return new Enumerator(this);
		}

		/// <summary>Returns an enumerator that iterates through a collection.</summary>
		/// <returns>An <see cref="System.Collections.IEnumerator"></see> that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		///<summary>Returns the zero-based index of the first occurrence of a value in the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<returns>The zero-based index of the first occurrence of <c>value</c> within the entire <see cref="PrescriptionLayerCollection"/>, if found; otherwise, -1.</returns>
		public virtual int IndexOf(PrescriptionLayer value)
		{
			// The search is limited to Count, so the trailing null slots cannot match a null
			// argument.
			return Array.IndexOf(_array, value, 0, _count);
		}

		///<summary>Returns the zero-based index of the first occurrence of a value in the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<returns>The zero-based index of the first occurrence of <c>value</c> within the entire <see cref="PrescriptionLayerCollection"/>, if found; otherwise, -1.</returns>
		int IList.IndexOf(object value)
		{
			return IndexOf(value as PrescriptionLayer);
		}

		///<summary>Inserts an element into the <see cref="PrescriptionLayerCollection"/> at the specified index.</summary>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>index</c> is less than zero.<br/> -or- <br/>Parameter <c>index</c> is greater than <see cref="PrescriptionLayerCollection.Count">Count</see>.</exception>
		///<remarks>Important: If <c>index</c> equals the number of items in the <see cref="PrescriptionLayerCollection"/>, then value is appended to the end.</remarks>
		public virtual void Insert(int index, PrescriptionLayer value)
		{
			if (index < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (index > _count) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			// The list grows before anything is shifted, so the shift one slot to the right always
			// has room.
			if (_count == _array.Length) EnsureCapacity(_count + 1);
			++_version;
			// When index equals Count nothing is shifted and the value is appended. For example,
			// inserting at 1 in [a,b,c] moves b and c to slots 2 and 3.
			if (index < _count) Array.Copy(_array, index, _array, index + 1, _count - index);
			_array[index] = value;
			++_count;
		} 

		///<summary>Inserts an element into the <see cref="PrescriptionLayerCollection"/> at the specified index.</summary>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>index</c> is less than zero.<br/> -or- <br/>Parameter <c>index</c> is greater than <see cref="PrescriptionLayerCollection.Count">Count</see>.</exception>
		///<remarks>Important: If <c>index</c> equals the number of items in the <see cref="PrescriptionLayerCollection"/>, then value is appended to the end.</remarks>
		void IList.Insert(int index, object value)
		{
			Insert(index, value as PrescriptionLayer);
		}

		///<summary>Removes the first occurrence of a specific object from the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<remarks>Elements that follow the removed element move up to occupy the vacated spot. If the parameter is not found in the <see cref="PrescriptionLayerCollection"/>, the <see cref="PrescriptionLayerCollection"/> remains unchanged. No exception is thrown.</remarks>
		public virtual void Remove(PrescriptionLayer value)
		{
			// Only the first equal element is removed. Duplicates later in the list stay where
			// they are.
			int index = IndexOf(value);
			if (index >= 0) RemoveAt(index);
		}

		///<summary>Removes the first occurrence of a specific object from the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<remarks>Elements that follow the removed element move up to occupy the vacated spot. If the parameter is not found in the <see cref="PrescriptionLayerCollection"/>, the <see cref="PrescriptionLayerCollection"/> remains unchanged.</remarks>
		void IList.Remove(object value)
		{
			// This overload casts directly, so an argument of another type throws
			// InvalidCastException. A null argument removes the first null element, if there is
			// one.
			Remove((PrescriptionLayer)value);
		}

		///<summary>Removes the element at the specified index of the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>index</c> is less than zero.<br/> -or- <br/>Parameter <c>index</c> is equal to or greater than <see cref="PrescriptionLayerCollection.Count">Count</see>.</exception>
		public virtual void RemoveAt(int index)
		{
			// Indexes from Count upward are rejected, even though the buffer has slots there.
			ValidateIndex(index);
			++_version;
			// Count is decremented before the comparison. Removing the last element therefore
			// skips the shift, and the vacated tail slot is nulled on the next line.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			// Nulls the slot left over at the end so the list no longer references the removed
			// element.
			_array[_count] = null;
		}

		///<summary>Removes a range of elements from the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<remarks>Removes a range of elements from the <see cref="PrescriptionLayerCollection"/>.</remarks>
		public virtual void RemoveRange(int index, int count)
		{
			// The three checks reject a negative index, a negative count, and a range that runs
			// past Count. For example, with Count 5, the range index 3 and count 3 throws, while
			// index 5 and count 0 is accepted.
			if (index < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if (index + count > _count) ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			// A zero-length removal returns after validation but before the version changes.
			if (count == 0) return;
			++_version;
			_count -= count;
			// Moves the tail left over the gap. For example, with Count 6, removing 2 elements
			// from index 1 leaves Count 4 and moves slots 3 to 5 into slots 1 to 3, after which
			// slots 4 and 5 are cleared.
			if (index < _count) Array.Copy(_array, index + count, _array, index, _count - index);
			// Array.Clear works here because T itself is a reference type
			Array.Clear(_array, _count, count);
		}

		///<summary>Reverses the order of the elements there currently are in the entire <see cref="PrescriptionLayerCollection"/>.</summary>
		///<remarks>This method reverses the order of all the elements there are currently in the <see cref="PrescriptionLayerCollection"/>.</remarks>
		public virtual void Reverse()
		{
			// A list of zero or one element is returned unchanged, and its version is not bumped.
			if (_count <= 1) return;
			++_version;
			Array.Reverse(_array, 0, _count);
		}

		///<summary>Reverses the order of a range of elements in the <see cref="PrescriptionLayerCollection"/>.</summary>
		///<remarks>This method reverses the order the elements in the specified range.</remarks>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if (index + count > _count) ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			// Ranges of fewer than two elements change nothing, so the method returns before the
			// version is bumped.
			if (count <= 1 || _count <= 1) return;
			++_version;
			Array.Reverse(_array, index, count);
		}

		///<summary>Sorts all of the elements in the <see cref="PrescriptionLayerCollection"/> in ascending order with the aid of the default <see cref="IComparer">IComparer</see> object.</summary>
		///<exception cref="InvalidOperationException">There is no default comparer implemented for objects contained within the list.</exception>
		///<remarks>This method sorts all the elements there currently are in the <see cref="PrescriptionLayerCollection"/>. This method is on average an O(<c>n</c> log <c>n</c>) operation, where <c>n</c> is Count.</remarks>
		public virtual void Sort()
		{
			// Sorts only the used slots, so the null padding is never compared. Elements must
			// implement IComparable, or Array.Sort throws InvalidOperationException.
			if (_count <= 1) return;
			++_version;
			Array.Sort(_array, 0, _count);
		}
		
		///<summary>Sorts all of the elements in the <see cref="PrescriptionLayerCollection"/> in ascending order with the aid of a <see cref="IComparer">IComparer</see> object.</summary>
		///<param name="comparer">The <see cref="IComparer"/> implementation to use when comparing elements.-or-<see langword="null" /> to use the default <c>IComparer</c> implementation.</param>
		///<remarks>This method sorts all the elements there currently are in the <see cref="PrescriptionLayerCollection"/>. This method is on average an O(<c>n</c> log <c>n</c>) operation, where <c>n</c> is Count.</remarks>
		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1) return;
			++_version;
			// A null comparer makes Array.Sort use the elements' IComparable order.
			Array.Sort(_array, 0, _count, comparer);
			
		}
		
		///<summary>Sorts the elements in a range of the <see cref="PrescriptionLayerCollection"/> in ascending order using a specified <see cref="IComparer">IComparer</see> object.</summary>
		///<param name="index">The zero-based starting index of the range to sort.</param>
		///<param name="count">The number of elements in the range to sort.</param>
		///<param name="comparer">The <see cref="IComparer"/> implementation to use when comparing elements.-or-<see langword="null" /> to use the default <c>IComparer</c> implementation.</param>
		///<exception cref="ArgumentOutOfRangeException">Parameter <c>index</c> or <c>count</c> is less than zero.</exception>
		///<exception cref="ArgumentException"><c>index</c> and <c>count</c> do not denote a valid range of elements in the PrescriptionLayerCollection.</exception>
		///<exception cref="InvalidOperationException">
		/// <para>The parameter <c>comparer</c> is <see langword="null" />, and the elements in the PrescriptionLayerCollection do not implement the <see cref="IComparable"/> interface.</para>
		///</exception>
		///<remarks>This method is on average an O(<c>n</c> log <c>n</c>) operation, where <c>n</c> is <c>count</c>.</remarks>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if (index + count > _count) ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			// The range has already been validated against Count, so the sort never reaches the
			// unused slots.
			if (count <= 1 || _count <= 1) return;
			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		///<summary>Copies all of the elements in the <see cref="PrescriptionLayerCollection"/> to a new array.</summary>
		///<returns>An <see cref="PrescriptionLayer"/> array containing the elements of the collection.</returns>
		public virtual PrescriptionLayer[] ToArray()
		{
			// The result is exactly Count long and separate from the internal buffer, but its
			// elements are the same references.
			PrescriptionLayer[] arrayList = new PrescriptionLayer[_count];
			Array.Copy(_array, arrayList, _count);
			return arrayList;
		}

		///<summary>Sets the capacity to the actual number of elements in the <see cref="PrescriptionLayerCollection"/>, or to the default capacity if the collection is empty.</summary>
		///<remarks>This method can be used to minimize a collection's memory overhead if no new elements will be added to the collection.</remarks>
		public virtual void TrimToSize()
		{
			// For an empty list this sets Capacity to 0, which the setter turns into a buffer of
			// 16 slots rather than an empty one.
			Capacity = _count;
		}
		#endregion

		// helpers ---------------------------------------------------------------
		#region Helpers
		private void CheckEnumIndex(int index)
		{
			// Rejects reading Current before the first MoveNext (index -1) or after MoveNext has
			// run past the end.
			if (index < 0 || index >= _count)
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
		}
		
		private void CheckEnumVersion(int version)
		{
			// Any difference from the saved version means the list was changed after the
			// enumerator was created.
			if (version != _version)
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null) ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			// Only one-dimensional arrays are accepted as copy targets.
			if (array.Rank > 1) ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			if (arrayIndex < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length) ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			// Checks the space left after arrayIndex. For example, copying 4 elements into an
			// array of length 10 at index 7 throws, because only 3 slots remain.
			if (_count > array.Length - arrayIndex) ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
		}
		
		private void EnsureCapacity(int minimum)
		{
			// A zero-length buffer grows to 16, because doubling zero would leave it at zero. Any
			// other buffer doubles, for example 16 slots become 32.
			int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;
			// A bulk add can need more than double the current size. The larger of the two values
			// wins; for example, 16 slots needing 50 become 50.
			if (capacity < minimum) capacity = minimum;
			Capacity = capacity;
		}
		
		private void ValidateIndex(int index)
		{
			if (index < 0) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (index >= _count) ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
		}

		///<summary>Supports a simple iteration over a <see cref="PrescriptionLayerCollection"/>.</summary>
		///<remarks><para>Initially, the enumerator is positioned before the first element in the collection. You must call <see cref="PrescriptionLayerCollection.Enumerator.MoveNext"/> to advance the enumerator to the first element of the collection before reading the value of <see cref="PrescriptionLayerCollection.Enumerator.Current"/>.</para><para>If the collection is modified after the enumerator was created, the enumerator throws an <see cref="InvalidOperationException"/>.</para></remarks>
		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			/// <summary>
			/// The enumerator holds a reference to the live list, not a snapshot, so it sees
			/// changes and detects them through the version number.
			/// </summary>
			private readonly PrescriptionLayerCollection _collection;
			private readonly int _version;
			private int _index;

			///<summary>Initializes a new instance of the class that can iterate through.</summary>
			internal Enumerator(PrescriptionLayerCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				// Starting at -1 puts the enumerator before the first element, so MoveNext must be
				// called before Current.
				_index = -1;
			}
			
			#region Properties

			///<summary>Gets the current element in the <see cref="PrescriptionLayerCollection"/> being enumerated.</summary>
			///<exception cref="InvalidOperationException">The enumerator is positioned before the first element or after the last element of the <see cref="PrescriptionLayerCollection"/>.<br/>-or-<br/>The <see cref="PrescriptionLayerCollection"/> was modified after the enumerator was created.</exception>
			public PrescriptionLayer Current 
			{
				get 
				{ 
					// The position is checked before the version. A stale enumerator that sits
					// outside the range therefore reports the position error.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					// Goes through the indexer, which validates the index against Count once more.
					return _collection[_index]; 
				}
			}

			///<summary>Gets the current element in the <see cref="PrescriptionLayerCollection"/> being enumerated.</summary>
			///<exception cref="InvalidOperationException">The enumerator is positioned before the first element or after the last element of the <see cref="PrescriptionLayerCollection"/>.<br/>-or-<br/>The <see cref="PrescriptionLayerCollection"/> was modified after the enumerator was created.</exception>
			object IEnumerator.Current 
			{
				get { return Current; }
			}
			#endregion

			#region Methods

			///<summary>Advances the enumerator to the next element of the <see cref="PrescriptionLayerCollection"/>.</summary>
			///<returns><see langword="true" /> if the enumerator was successfully advanced to the next element; <see langword="false" /> if the enumerator has passed the end of the collection.</returns>
			///<exception cref="InvalidOperationException">The <see cref="PrescriptionLayerCollection"/> was modified after the enumerator was created.</exception>
			public bool MoveNext() 
			{
				// The version is checked before the position moves, so a changed list throws even
				// when enumeration has already finished.
				_collection.CheckEnumVersion(_version);
				// After the last element, the position keeps rising with each call, and MoveNext
				// keeps returning false.
				return (++_index < _collection.Count); 
			}
			
			///<summary>Sets the enumerator to its initial position, which is before the first element in the <see cref="PrescriptionLayerCollection"/> .</summary>
			///<exception cref="InvalidOperationException">The <see cref="PrescriptionLayerCollection"/>  was modified after the enumerator was created.</exception>
			public void Reset() 
			{
				// Reset also throws on a changed list, so resetting cannot revive an invalidated
				// enumerator.
				_collection.CheckEnumVersion(_version);
				_index = -1; 
			}
			#endregion
		}
		#endregion
	}
}
