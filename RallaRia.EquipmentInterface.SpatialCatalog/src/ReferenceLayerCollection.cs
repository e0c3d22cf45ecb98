#region [Base class usings]

using System;
using System.Collections;
using RallaRia.Exceptions;


#endregion

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// Collection of ReferenceLayer.
	/// </summary>
	[Serializable]			
	public class ReferenceLayerCollection : IList, ICloneable
	{
		#region Fields

		/// <summary>
		/// Default used by the parameterless constructor, by EnsureCapacity when the array is
		/// empty, and whenever Capacity is set to zero.
		/// </summary>
		private const int _defaultCapacity = 16;

		/// <summary>
		/// Backing store. The first _count slots are live and every later slot is kept null.
		/// </summary>
		ReferenceLayer[] _array;
		/// <summary>
		/// Number of live elements. It never exceeds _array.Length.
		/// </summary>
		int _count;
		/// <summary>
		/// Incremented by every mutation of contents or order. Enumerators compare against it to
		/// detect changes during enumeration.
		/// </summary>
		int _version;

		#endregion
		
		// Constructors
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ReferenceLayerCollection class that is empty and has the 
		/// default initial capacity.
		/// </summary>
		/// <remarks>
		/// <para>See the <see cref="ReferenceLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>
		public ReferenceLayerCollection()
		{
			// Starts with 16 slots, so the first 16 Add calls need no reallocation.
			_array = new ReferenceLayer[_defaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the ReferenceLayerCollection class that has the specified 
		/// initial capacity.
		/// </summary>
		/// <param name="capacity">The number of elements that the collection can initially store.</param>
		/// <remarks>
		/// <para>See the <see cref="ReferenceLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>
		public ReferenceLayerCollection(int capacity)
		{
			// A negative capacity is rejected. Zero gives an empty array that EnsureCapacity grows
			// to 16 on the first Add.
			if (capacity < 0)
				{
				 ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));			
				}

			// Unlike the Capacity setter, this keeps a zero request as a zero-length array.
			_array = new ReferenceLayer[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the ReferenceLayerCollection class that contains elements copied from the specified ReferenceLayerCollection.
		/// </summary>
		/// <param name="collection">The ReferenceLayerCollection whose elements are copied to the new collection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="collection"/> is null.</exception>
		/// <remarks>
		/// <para>See the <see cref="ReferenceLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>
		public ReferenceLayerCollection(ReferenceLayerCollection collection)
		{
			// The null check must come before collection.Count is read below.
			if (collection == null)
				{
				 ExceptionManager.Throw(new ArgumentNullException(Strings.collection));			
				}


			// Sized exactly to the source count, so AddRange fills it without growing. A source of
			// 3 layers gives Capacity 3.
			_array = new ReferenceLayer[collection.Count];
			// Only references are copied, so both collections share the same ReferenceLayer
			// objects.
			AddRange(collection);
		}
	
		/// <summary>
		/// Initializes a new instance of the ReferenceLayerCollection class that contains elements copied from the specified ReferenceLayer array.
		/// </summary>
		/// <param name="array">The ReferenceLayer array whose elements are copied to the new collection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null.</exception>
		/// <remarks>
		/// <para>See the <see cref="ReferenceLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>	
		public ReferenceLayerCollection(ReferenceLayer[] array)
		{
			if (array == null)
				{
				 ExceptionManager.Throw(new ArgumentNullException(Strings.array));			
				}


			// Sized exactly to the source length. An empty source leaves a zero-length store.
			_array = new ReferenceLayer[array.Length];
			// References are copied, including any null entries in the source array.
			AddRange(array);
		}

		#endregion
		
		// Properties
		#region Properties

		/// <summary>
		/// Gets the internal array that holds the elements of the ReferenceLayerCollection.
		/// </summary>
		protected virtual ReferenceLayer[] InnerArray
		{
			get
			{
				// This is the live array including the slots past Count. Callers must read only
				// the first Count entries.
				return _array;
			}
		}

		/// <summary>
		/// Gets or sets the number of elements that the ReferenceLayerCollection can contain.
		/// </summary>
		/// <value>
		/// The number of elements that the ReferenceLayerCollection can contain.
		/// </value>
		/// <remarks>
		/// <para><b>Capacity</b> is the number of elements that the ReferenceLayerCollection can store. 
		/// <b>Count</b> is the number of elements that are actually in the ReferenceLayerCollection.</para>
		/// <para><b>Capacity</b> is always greater than or equal to <b>Count</b>. If <b>Count</b> exceeds 
		/// <b>Capacity</b> while adding elements, the capacity is increased by automatically reallocating the internal array before 
		/// copying the old elements and adding the new elements.</para>
		/// <para>If the capacity is significantly larger than the count and you want to reduce the memory used by the ReferenceLayerCollection, 
		/// <b>Capacity</b> can be decreased by calling <see cref="ReferenceLayerCollection.TrimToSize"/>.</para>
		/// <para>Retrieving the value of this property is an O(1) operation; setting the property is an O(<b>n</b>) operation, where <b>n</b> is the new capacity.</para>
		/// </remarks>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>Capacity</b> is set to a value less than <see cref="ReferenceLayerCollection.Count"/>.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		public virtual int Capacity
		{
			get
			{
				// This is the allocated length, not the element count.
				return _array.Length;
			}

			set
			{
				// Setting the same length does nothing and leaves the version unchanged.
				if (value == _array.Length)
				{					
					return;
				}

				// Shrinking below Count would lose live elements, so such values are refused.
				if (value < _count)
				{
				 ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));			
				}

				// A zero request only gets here when Count is 0, and it gives 16 slots rather than
				// an empty array.
				if (value == 0)
				{
					_array = new ReferenceLayer[_defaultCapacity];
					return;
				}

				// A resize always allocates a new array and copies only the live prefix. Count 5
				// moving to Capacity 8 copies 5 references.
				ReferenceLayer[] newArray = new ReferenceLayer[value];
				Array.Copy(_array, newArray, _count);
				// The version is not changed, so enumerators survive a resize.
				_array = newArray;
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the ReferenceLayerCollection.
		/// </summary>
		/// <value>
		/// The number of elements actually contained in the ReferenceLayerCollection.
		/// </value>
		public virtual int Count
		{
			get
			{
				return _count;
			}
		}
			
		/// <summary>
		/// Gets a value indicating whether the ReferenceLayerCollection has a fixed size.
		/// </summary>
		/// <value>
		/// true if the ReferenceLayerCollection has a fixed size; otherwise, false.
		/// </value>
		/// <remarks>
		/// <para>This property is provided to support the interface, and always returns false.</para>
		/// </remarks>
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the ReferenceLayerCollection is read-only.
		/// </summary>
		/// <value>
		/// true if the ReferenceLayerCollection is read-only; otherwise, false.
		/// </value>
		/// <remarks>
		/// <para>This property is provided to support the interface, and always returns false.</para>
		/// </remarks>
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether access to the ReferenceLayerCollection is synchronized (thread-safe).
		/// </summary>
		/// <value>
		/// true if access to the ReferenceLayerCollection is synchronized (thread-safe); otherwise, false.
		/// </value>
		/// <remarks>
		/// <para>This property is provided to support the interface, and always returns false.</para>
		/// </remarks>
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}


		
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <value>
		/// The element at the specified index.
		/// </value>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <returns>
		/// The element at the specified index.
		/// </returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is not a valid index in the ReferenceLayerCollection.</exception>
		/// <remarks>
		/// <para>Retrieving the value of this property is an O(1) operation; setting the property is also an O(1) operation.</para>
		/// </remarks>
		public virtual ReferenceLayer this[int index]
		{
			get
			{
				// The index is checked against Count, not Capacity.
				ValidateIndex(index);
				return _array[index];
			}

			set
			{
				ValidateIndex(index);
				// Replacing an element invalidates any open enumerator.
				++_version;
				_array[index] = value;
			}
		}

		#region IList Implementation
		/// <summary>
		/// Gets or sets the element at the specified index. For a detailed explanation of the implementation of these class members,
		/// see the documentation for Item.
		/// </summary>
		object IList.this[int index]		
		{
			get                               
			{
				return this[index];
			}
			set                              
			{
				// An object of another type becomes null through 'as' and is stored as null.
				this[index] = value as ReferenceLayer;
			}
		}
		#endregion

		/// <summary>
		/// Gets an object that can be used to synchronize access to the ReferenceLayerCollection.
		/// </summary>
		/// <value>
		/// An object that can be used to synchronize access to the ReferenceLayerCollection.
		/// </value>
		/// <remarks>
		/// <para>This property is provided to support the interface, and returns the ReferenceLayerCollection instance.</para>
		/// </remarks>
		public virtual object SyncRoot
		{
			get
			{
				// Returns the collection itself. No member here takes this lock.
				return this;
			}
		}

		#endregion

		// Methods
		#region Methods

		/// <summary>
		/// Adds a ReferenceLayer to the end of the ReferenceLayerCollection.
		/// </summary>
		/// <param name="value">The ReferenceLayer to be added to the end of the ReferenceLayerCollection.</param>
		/// <returns>The ReferenceLayerCollection index at which the value has been added.</returns>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>The <b>Count</b> property is adjusted as new elements are added.</para>
		/// <para>Adding a new element is an O(<b>n</b>) operation, where <b>n</b> is the current capacity after the add operation.</para>
		/// </remarks>
		public virtual int Add(ReferenceLayer value)
		{
			// The collection grows only when full. The 17th Add on the default size doubles it
			// from 16 to 32.
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			// The version is bumped before the store, so enumerators detect the change.
			++_version;

			_array[_count] = value;

			// Returns the index just written. An Add on a collection of 4 returns 4 and leaves
			// Count at 5.
			return _count++;
		}
		#region IList Implementation
		int IList.Add(object value)
		{
			// A non-matching object is appended as a null element.
			return Add(value as ReferenceLayer);
		}
		#endregion

		/// <summary>
		/// Adds the elements of another ReferenceLayerCollection to the end of the ReferenceLayerCollection.
		/// </summary>
		/// <param name="collection">The ReferenceLayerCollection whose elements are to be added to the end of the ReferenceLayerCollection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="collection"/> is null.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>The <b>Count</b> property is adjusted as new elements are added.</para>
		/// <para>Adding a new element is an O(<b>n + m</b>) operation, where <b>n</b> is collection e.Count and 
		/// <b>m</b> is the current capacity after the add operation.</para>
		/// </remarks>
		public virtual void AddRange(ReferenceLayerCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			// An empty source changes neither the capacity nor the version.
			if (collection.Count == 0)
			{
				return;
			}

			// Count 10 and Capacity 16 plus 40 incoming grows the store to 50, because doubling to
			// 32 would not be enough.
			if (_count + collection.Count > _array.Length)
			{
				EnsureCapacity(_count + collection.Count);
			}
		
			++_version;

			// Copies only the first Count entries of the source's inner array.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}
	
		/// <summary>
		/// Adds the elements of a ReferenceLayer array to the end of the ReferenceLayerCollection.
		/// </summary>
		/// <param name="array">The ReferenceLayer array whose elements are to be added to the end of the ReferenceLayerCollection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>The <b>Count</b> property is adjusted as new elements are added.</para>
		/// <para>Adding a new element is an O(<b>n + m</b>) operation, where <b>n</b> is array.Length and 
		/// <b>m</b> is the current capacity after the add operation.</para>
		/// </remarks>
		public virtual void AddRange(ReferenceLayer[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			// An empty array returns without a version change.
			if (array.Length == 0)
			{
				return;
			}

			// Count 14 and Capacity 16 plus 5 incoming doubles the store to 32.
			if (_count + array.Length > _array.Length)
			{
				EnsureCapacity(_count + array.Length);
			}
		
			++_version;

			// References are copied as they are, so nulls in the argument become null elements.
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Searches a section of the ReferenceLayerCollection for a given element using a binary search algorithm.
		/// </summary>
		/// <param name="value">The ReferenceLayer value to locate. The value can be null.</param>
		/// <returns>
		/// The zero-based index of <b>value</b> in the sorted ReferenceLayerCollection, if <b>value</b> is found; otherwise, a negative number.
		/// If <b>value</b> is not found and <b>value</b> is less than one or more elements in the ReferenceLayerCollection, the negative number returned is the bitwise complement of the index of the first element that is greater than <b>value</b>. 
		/// If <b>value</b> is not found and <b>value</b> is greater than any of the elements in the ReferenceLayerCollection, the negative number returned is the bitwise complement of (the index of the last element plus 1).
		/// </returns>
		/// <exception cref="System.InvalidOperationException">The ReferenceLayerCollection is not sorted. -or- The comparer customarily throws an exception.</exception>
		/// <remarks>
		/// <para>This method uses the Array.BinarySearch method and the default comparer <see cref="System.IComparer.Compare"/>.</para>
		/// </remarks>
		public virtual int BinarySearch(ReferenceLayer value)
		{
			// The search covers only the live range, which must already be sorted by the elements'
			// default comparison.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		/// <summary>
		/// Removes all elements from the ReferenceLayerCollection.
		/// </summary>
		/// <remarks>
		/// <para><see cref="ReferenceLayerCollection.Capacity"/> remains unchanged. To reset the capacity of the ReferenceLayerCollection, call <see cref="ReferenceLayerCollection.TrimToSize"/>.</para>
		/// <para>Clearing the contents of the ReferenceLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Clear()
		{
			// Clearing an empty collection does not bump the version.
			if (_count == 0)
			{
				return;
			}

			++_version;

			// Slots are nulled so cleared layers are not kept reachable. Capacity is unchanged.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the ReferenceLayerCollection.
		/// </summary>
		/// <returns>A shallow copy of the ReferenceLayerCollection.</returns>
		/// <remarks>
		/// <para>Creating a new ReferenceLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is the number of elements in the ReferenceLayerCollection.
		/// If the elements are objects, the ReferenceLayerCollection is not a self-contained copy, because it shares the referenced elements with the original.</para>
		/// <para>The clone method returns a same-level-deep copy of a collection.
		/// This means that the clone points to new objects containing all the original attributes and values of the object being copied.
		/// The attributes that are object references are not cloned, however; the clone references the same object that the original is referencing.
		/// Thus, cloning a collection of objects containing object references yields two collections whose elements reference the same objects.
		/// This process allocates memory for a new list and makes the same-level-deep copy of every element in the original collection,
		/// with each element in the clone pointing to the corresponding same-level-deep copied object of the original.
		/// Thus, if the collection were to contain only value types, an independent collection of equal values would be generated.
		/// However, since the collection holds object references,
		/// an independent collection of equal object references to the same objects as the original collection is created.
		/// Therefore, any changes made to an object held by either collection would be reflected in the object held by the other.
		/// This behavior creates a potential data integrity issue for any developer intending to clone a collection of references.
		/// To guarantee an independent deep copy of a collection containing object references,
		/// the developer should iterate through the collection and clone each individual element, then store references to these newly created objects in a new collection.
		/// If you want an independent copy of a list of objects and your objects support cloning,
		/// you can iterate through the list and assign a cloned instance of an item to the same index in the new list.
		/// This technique is described in the Array.Clone online help topic that describes arrays.</para>
		/// </remarks>
		public virtual object Clone()
		{
			// The copy is sized to Count. A clone of an empty collection starts with zero slots.
			ReferenceLayerCollection newColl = new ReferenceLayerCollection(_count);
			// Shallow copy: the clone shares the same layer objects as the original.
			Array.Copy(_array, 0, newColl._array, 0, _count);
			newColl._count = _count;
			// An enumerator is bound to the collection it came from, so copying the version does
			// not share enumerators between the two.
			newColl._version = _version;

			return newColl;
		}

		/// <summary>
		/// Determines whether an element is in the ReferenceLayerCollection.
		/// </summary>
		/// <param name="value">The ReferenceLayer value to locate in the ReferenceLayerCollection. The value can be null.</param>
		/// <returns>true if <b>value</b> is found in the ReferenceLayerCollection; otherwise, false.</returns>
		/// <remarks>
		/// <para>This method determines equality using <see cref="System.Object.Equals(object)"/>.</para>
		/// <para>This method performs a linear search; therefore, this method is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public bool Contains(ReferenceLayer value)
		{
			// Matching follows IndexOf and therefore the element type's Equals.
			return (IndexOf(value) >= 0);
		}
		#region IList Implementation
		bool IList.Contains(object value)
		{
			// An object of another type becomes null and is looked up as a null element.
			return Contains(value as ReferenceLayer);
		}
		#endregion

		/// <summary>
		/// Copies the entire ReferenceLayerCollection to a compatible one-dimensional Array, starting at the beginning of the target array.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="System.ArgumentException"><paramref name="array"/> is multidimensional. -or- The number of elements in the source ReferenceLayerCollection is greater than the available space in the destination <b>array</b>. -or- <b>index</b> is equal to or greater than the length of <b>array</b>.</exception>
		/// <remarks>
		/// <para>This method uses <see cref="System.Array.Copy"/> to perform the copy.</para>
		/// </remarks>
		public virtual void CopyTo(ReferenceLayer[] array)
		{
			// Arguments are checked before any element is written into the target.
			CheckTargetArray(array, 0);
			// Only Count elements are written. Later target slots are untouched.
			Array.Copy(_array, array, _count);
		}

		/// <summary>
		/// Copies the entire ReferenceLayerCollection to a compatible one-dimensional Array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from ReferenceLayerCollection. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <b>array</b> at which copying begins.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="System.ArgumentException"><paramref name="array"/> is multidimensional. -or- The number of elements in the source ReferenceLayerCollection is greater than the available space from <b>index</b> to the end of the destination <b>array</b>.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than the lower bound of <b>array</b>.</exception>
		/// <exception cref="System.ArgumentException"><b>index</b> is equal to or greater than the length of <b>array</b>. -or- The number of elements in the target Array from <b>index</b> to the end of the Array is greater than <b>Count</b>.</exception>
		/// <remarks>
		/// <para>This method uses <see cref="System.Array.Copy"/> to perform the copy.</para>
		/// </remarks>
		public virtual void CopyTo(ReferenceLayer[] array, int arrayIndex)
		{
			// An 8-slot target with arrayIndex 5 accepts at most 3 elements.
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}
		#region IList Implementation
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}
		#endregion

		/// <summary>
		/// Returns an enumerator that can iterate through the ReferenceLayerCollection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> for the entire ReferenceLayerCollection.</returns>
		/// <remarks>
		/// <para>For a detailed example, see <see cref="ReferenceLayerCollection.GetEnumerator()"/>.</para>
		/// <para>Enumerators can be used to read the data in the ReferenceLayerCollection, but they cannot be used to modify the underlying collection.</para>
		/// <para>Initially, the enumerator is positioned before the first element in the collection. The Reset method also brings the
		/// enumerator back to this position. At this position, calling the Current property is undefined. Therefore, you must call
		/// the MoveNext method to advance the enumerator to the first element of the collection before reading the value of Current. The
		/// Current property returns the same object until MoveNext is called. MoveNext sets Current to the next element.</para>
		/// <para>If MoveNext passes the end of the collection, the enumerator is positioned after the last element in the collection
		/// and MoveNext returns false. When the enumerator is at this position, subsequent calls to MoveNext also return false.
		/// If the last call to MoveNext returned false, Current is undefined. To set Current to the first element of the collection again,
		/// you can call Reset followed by MoveNext.</para>
		/// <para>An enumerator remains valid as long as the collection remains unchanged. If changes are made to the collection,
		/// such as adding, modifying or deleting elements, the enumerator is irrecoverably invalidated and the next call to MoveNext
		/// or Reset throws an InvalidOperationException. If the collection is modified between MoveNext and Current,
		/// Current returns the element that it is set to, even if the enumerator is already invalidated.</para>
		/// </remarks>
		public virtual IEnumerator GetEnumerator()
		{
			// Each call gives a new cursor bound to the current version.
			return new ReferenceLayerCollection.Enumerator(this);
		}
		#region IList Implementation
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Searches for the specified ReferenceLayer and returns the zero-based index of the first occurrence within the entire ReferenceLayerCollection.
		/// </summary>
		/// <param name="value">The ReferenceLayer value to locate in the ReferenceLayerCollection. The value can be null.</param>
		/// <returns>
		/// The zero-based index of the first occurrence of <b>value</b> within the entire ReferenceLayerCollection, if found; otherwise, -1.
		/// </returns>
		/// <remarks>
		/// <para>This method determines equality using <see cref="System.Object.Equals(object)"/>.</para>
		/// <para>This method performs a linear search; therefore, this method is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual int IndexOf(ReferenceLayer value)
		{
			// The search stops at Count, so the padding cannot match a null argument.
			return Array.IndexOf(_array, value, 0, _count);
		}
		#region IList Implementation
		int IList.IndexOf(object value)
		{
			// An object of another type becomes null and finds the first null element, if any.
			return IndexOf(value as ReferenceLayer);
		}
		#endregion

		/// <summary>
		/// Inserts an element into the ReferenceLayerCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <b>value</b> should be inserted.</param>
		/// <param name="value">The ReferenceLayer value to insert.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>index</b> is greater than <see cref="ReferenceLayerCollection.Count"/>.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>
		/// If <b>Count</b> already equals <b>Capacity</b>, the capacity of the ReferenceLayerCollection is increased by automatically reallocating the internal array before inserting the new element.
		/// If <b>index</b> is equal to <b>Count</b>, <paramref name="value"/> is added to the end of ReferenceLayerCollection.
		/// </para>
		/// <para>Inserting a new element is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Insert(int index, ReferenceLayer value)
		{
			// Insert allows index == Count to append, which ValidateIndex would refuse, so it uses
			// its own checks.
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));			
			}

			if (index > _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));			
			}

			// Growth must come before the shift, which writes one slot past the last element.
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			++_version;

			// Inserting at 1 into [a,b,c] moves b,c to slots 2 and 3, then writes slot 1.
			if (index < _count)
			{
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}

			_array[index] = value;
			// Count is raised only after the slot is written.
			_count++;
		}
		#region IList Implementation
		void IList.Insert(int index, object value)
		{
			Insert(index, value as ReferenceLayer);
		}
		#endregion

		/// <summary>
		/// Removes the first occurrence of a specific object from the ReferenceLayerCollection.
		/// </summary>
		/// <param name="value">The ReferenceLayer value to remove from the ReferenceLayerCollection.</param>
		/// <remarks>
		/// <para>This method determines equality using <see cref="System.Object.Equals(object)"/>.</para>
		/// <para>Removing an element is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Remove(ReferenceLayer value)
		{
			// Only the first match is removed.
			int index = IndexOf(value);

			// A missing value is ignored and the version is left unchanged.
			if (index >= 0)
			{
				RemoveAt(index);
			}
		}
		#region IList Implementation
		void IList.Remove(object value)
		{
			// A direct cast is used here, so an object of another type raises InvalidCastException
			// instead of becoming null.
			Remove((ReferenceLayer)value);
		}
		#endregion

		/// <summary>
		/// Removes the element at the specified index of the ReferenceLayerCollection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>index</b> is greater than or equal to <see cref="ReferenceLayerCollection.Count"/>.</exception>
		/// <remarks>
		/// <para>Removing an element is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void RemoveAt(int index)
		{
			// The index must be in the range from 0 to Count-1.
			ValidateIndex(index);

			++_version;

			// Count is decremented first. Removing the last element needs no shift.
			if (index < --_count)
			{
				// Removing index 1 from [a,b,c,d] copies c,d into slots 1 and 2.
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}

			// The freed last slot is nulled to keep the padding null.
			_array[_count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the ReferenceLayerCollection.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>count</b> is less than zero.</exception>
		/// <exception cref="System.ArgumentException"><b>index</b> and <b>count</b> do not denote a valid range of elements in the ReferenceLayerCollection.</exception>
		/// <remarks>
		/// <para>Removing a range of elements is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));			
			}

			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));			
			}

			// An empty range at index Count passes here and returns just below.
			if (index + count > _count)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			// A zero-length removal leaves the version unchanged.
			if (count == 0)
			{
				return;
			}

			++_version;

			// The new Count serves both as the shift length and as the start of the clearing.
			_count -= count;

			// With Count 10, removing index 2 and count 3 makes Count 7 and moves slots 5 to 9
			// into slots 2 to 6.
			if (index < _count)
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// The freed tail slots, 7 to 9 in that example, are nulled.
			Array.Clear(_array, _count, count);

		}

		/// <summary>
		/// Reverses the order of the elements in the entire ReferenceLayerCollection.
		/// </summary>
		/// <remarks>
		/// <para>Reversing the order of the elements in the ReferenceLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Reverse()
		{
			// Zero or one element needs no reversal and no version change.
			if (_count <= 1)
			{
				return;
			}

			++_version;

			Array.Reverse(_array, 0, _count);
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range of the ReferenceLayerCollection.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>count</b> is less than zero.</exception>
		/// <exception cref="System.ArgumentException"><b>index</b> and <b>count</b> do not denote a valid range of elements in the ReferenceLayerCollection.</exception>
		/// <remarks>
		/// <para>Reversing the order of the elements in the ReferenceLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));			
			}

			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));			
			}

			if (index + count > _count)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			// Trivial ranges return without bumping the version.
			if (count <= 1 || _count <= 1)
			{
				return;
			}

			++_version;

			Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// Sorts the elements in the ReferenceLayerCollection using the <see cref="System.IComparable"/> implementation of each ReferenceLayer element in the list.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The implementation of <see cref="System.IComparable"/> for ReferenceLayers in the list fails.</exception>
		/// <remarks>
		/// <para>
		/// This method uses the Array.Sort method, which uses the IntrospectiveSort algorithm,
		/// as described in: "Introspective Sorting and Selection Algorithms", David R. Musser, Software-Practice and Experience, Vol. 27(8), 983-993 (August 1997).
		/// This algorithm is a hybrid sorting algorithm that provides both fast average performance and (unlike many other hybrid sorts) optimal worst-case performance.
		/// It begins with quick sort, switches to heap sort when the recursion depth exceeds a level based on the number of elements being sorted, and switches to insertion sort when the partition size is less than 16.
		/// </para>
		/// <para>Because this is an unstable sort (that is, it does not preserve the order of elements that are equal), it is possible that the order of equal elements will be reversed by the sort.</para>
		/// <para>Because C# null references (Nothing in Visual Basic) represent the lowest possible value, any null references in the ReferenceLayerCollection appear at the beginning of the sorted ReferenceLayerCollection.</para>
		/// <para>Sorting the elements in the ReferenceLayerCollection is an O(<b>n Log n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Sort()
		{
			// Collections with at most one element keep their order and version.
			if (_count <= 1)
			{
				return;
			}

			++_version;

			// Only the live range is sorted, using each element's IComparable implementation.
			Array.Sort(_array, 0, _count);
		}

		/// <summary>
		/// Sorts the elements in the ReferenceLayerCollection using the specified <see cref="System.IComparer"/>.
		/// </summary>
		/// <param name="comparer">The <see cref="System.IComparer"/> implementation to use when comparing ReferenceLayers, or null reference (Nothing in Visual Basic) to use the <see cref="System.IComparable"/> implementation of each ReferenceLayer.</param>
		/// <exception cref="System.ArgumentException">The implementation of <paramref name="comparer"/> caused an error during the sort. For example, it might not return 0 when comparing an item with itself.</exception>
		/// <exception cref="System.InvalidOperationException">IComparer is null reference (Nothing in Visual Basic), and the <see cref="System.IComparable"/> implementation of at least one ReferenceLayer fails.</exception>
		/// <remarks>
		/// <para>
		/// This method uses the Array.Sort method, which uses the IntrospectiveSort algorithm,
		/// as described in: "Introspective Sorting and Selection Algorithms", David R. Musser, Software-Practice and Experience, Vol. 27(8), 983-993 (August 1997).
		/// This algorithm is a hybrid sorting algorithm that provides both fast average performance and (unlike many other hybrid sorts) optimal worst-case performance.
		/// It begins with quick sort, switches to heap sort when the recursion depth exceeds a level based on the number of elements being sorted, and switches to insertion sort when the partition size is less than 16.
		/// </para>
		/// <para>Because this is an unstable sort (that is, it does not preserve the order of elements that are equal), it is possible that the order of equal elements will be reversed by the sort.</para>
		/// <para>Because C# null references (Nothing in Visual Basic) represent the lowest possible value, any null references in the ReferenceLayerCollection appear at the beginning of the sorted ReferenceLayerCollection.</para>
		/// <para>Sorting the elements in the ReferenceLayerCollection is an O(<b>n Log n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
			{
				return;
			}

			++_version;

			// A null comparer falls back to the elements' IComparable implementation.
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in ReferenceLayerCollection using the specified <see cref="System.IComparer"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The number of elements in the range to sort.</param>
		/// <param name="comparer">
		/// The <see cref="System.IComparer"/> implementation to use when comparing ReferenceLayers, or null reference (Nothing in Visual Basic) to use the <see cref="System.IComparable"/> implementation of each ReferenceLayer.
		/// </param>
		/// <exception cref="System.ArgumentException">The implementation of <paramref name="comparer"/> caused an error during the sort. For example, it might not return 0 when comparing an item with itself.</exception>
		/// <exception cref="System.InvalidOperationException"><paramref name="comparer"/> is null reference (Nothing in Visual Basic), and the <see cref="System.IComparable"/> implementation of at least one ReferenceLayer fails.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than zero.
		/// -or- <paramref name="count"/> is less than zero.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not specify a valid range in the ReferenceLayerCollection.</exception>
		/// <remarks>
		/// <para>
		/// This method uses the Array.Sort method, which uses the IntrospectiveSort algorithm,
		/// as described in: "Introspective Sorting and Selection Algorithms", David R. Musser, Software-Practice and Experience, Vol. 27(8), 983-993 (August 1997).
		/// This algorithm is a hybrid sorting algorithm that provides both fast average performance and (unlike many other hybrid sorts) optimal worst-case performance.
		/// It begins with quick sort, switches to heap sort when the recursion depth exceeds a level based on the number of elements being sorted, and switches to insertion sort when the partition size is less than 16.
		/// </para>
		/// <para>Because this is an unstable sort (that is, it does not preserve the order of elements that are equal), it is possible that the order of equal elements will be reversed by the sort.</para>
		/// <para>Because C# null references (Nothing in Visual Basic) represent the lowest possible value, any null references in the ReferenceLayerCollection appear at the beginning of the sorted ReferenceLayerCollection.</para>
		/// <para>Sorting the elements in the ReferenceLayerCollection is an O(<b>n Log n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));			
			}

			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));			
			}

			if (index + count > _count)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			// Trivial ranges skip sorting and the version bump.
			if (count <= 1 || _count <= 1)
			{
				return;
			}

			++_version;

			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>
		/// Copies the elements of the ReferenceLayerCollection to a new ReferenceLayer array.
		/// </summary>
		/// <returns>A ReferenceLayer array containing copies of the elements of the ReferenceLayerCollection.</returns>
		/// <remarks>
		/// <para>Creating and populating a new ReferenceLayer array is an O(<b>n</b>) operation, where <b>n</b> is <see cref="ReferenceLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual ReferenceLayer[] ToArray()
		{
			// The result is exactly Count long. An empty collection gives an empty array, not
			// null.
			ReferenceLayer[] array = new ReferenceLayer[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the ReferenceLayerCollection.
		/// </summary>
		/// <remarks>
		/// <para>This method can be used to minimize a collection's memory overhead if no new elements will be added to the collection.
		/// If the collection is empty, the capacity is reset to the default capacity.</para>
		/// <para>When an element is added to the collection, the collection uses the <see cref="ReferenceLayerCollection.Capacity"/> property to determine if there is enough room in its internal array to store the new element;
		/// if there is not enough room to store the element, the collection allocates a new internal array with a larger capacity. The new capacity is twice the current capacity.</para>
		/// </remarks>
		public virtual void TrimToSize()
		{
			// Goes through the Capacity setter, so an empty collection gets 16 slots.
			Capacity = _count;
		}

		#endregion
		
		// Helpers
		#region Helpers

		private void CheckEnumIndex(int index)
		{
			// This rejects Current before the first MoveNext (index -1) and past the end (index
			// equal to Count).
			if (index < 0 || index >= _count)
			{
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
			}
		}

		/// <summary>
		/// Any version mismatch means the collection changed after the enumerator was created.
		/// </summary>
		private void CheckEnumVersion(int version)
		{
			if (version != _version)
			{
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
			}
		}

		/// <summary>
		/// Shared checks for both CopyTo overloads, in the documented order.
		/// </summary>
		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));			
			}

			if (array.Rank > 1)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));			
			}

			if (arrayIndex < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));			
			}
				
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));			
			}

			// Written as a subtraction to avoid overflow. Count 4, length 6 and index 3 fails.
			if (_count > array.Length - arrayIndex)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));			
			}
		}

		/// <summary>
		/// Double the current length, or use 16 when empty. The exact minimum wins if larger: a
		/// length of 16 with a minimum of 40 gives 40.
		/// </summary>
		private void EnsureCapacity(int minimum)
		{
			int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

			if (newCapacity < minimum)
			{
				newCapacity = minimum;
			}

			// Routed through the Capacity setter so the live prefix is copied in one place.
			Capacity = newCapacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));			
			}

			// An index beyond Count is rejected even when it lies inside Capacity.
			if (index >= _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));			
			}
		}

		#endregion

		// Types
		#region Types
		/// <summary>
		/// Enumerator over the elements of the collection.
		/// </summary>
		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			#region Fields
			/// <summary>
			/// Reads go through the collection on each step rather than through a copy.
			/// </summary>
			private readonly ReferenceLayerCollection _collection;
			private int _index;
			private readonly int _version;
			#endregion
			#region constructors

			//constructor
			internal Enumerator(ReferenceLayerCollection collection)
			{
				_collection = collection;
				// Positioned before the first element until MoveNext is called.
				_index = -1;
				// Any later mutation of the collection makes this enumerator's next step fail.
				_version = collection._version;
			}
			#endregion
			#region Methods
			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);			
				// Past the end the index keeps rising and the result stays false.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				// A changed collection cannot be re-enumerated through Reset.
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}

			#endregion
			#region Properties
			public ReferenceLayer Current
			{
				get
				{
					// The position is checked before the version, so an out-of-range Current is
					// reported as a position error first.
					_collection.CheckEnumIndex(_index);			
					_collection.CheckEnumVersion(_version);			
					// The public indexer checks the index against Count again.
					return _collection[_index];
				}
			}
			#region IEnumerator Implementation
			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}
			#endregion
			#endregion

		}
		#endregion

	}
}
