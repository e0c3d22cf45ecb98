#region [Base class usings]

using System;
using System.Collections;
using RallaRia.Exceptions;


#endregion

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// Collection of VarietyLocatorLayer.
	/// </summary>
	[Serializable]			
	public class VarietyLocatorLayerCollection : IList, ICloneable
	{
		#region Fields

		/// <summary>
		/// Default used by the parameterless constructor, by EnsureCapacity when the array is
		/// empty, and whenever Capacity is set to zero, so a zero-length array is replaced with 16
		/// slots rather than kept.
		/// </summary>
		private const int _defaultCapacity = 16;

		/// <summary>
		/// Backing store. Only the first _count slots hold elements; every slot from _count up to
		/// the array length is kept null so removed layers are not held on to.
		/// </summary>
		VarietyLocatorLayer[] _array;
		/// <summary>
		/// Number of live elements. It is always at most _array.Length, and each operation that
		/// reads the array limits itself to this count.
		/// </summary>
		int _count;
		/// <summary>
		/// Incremented by every mutation that changes contents or order. Enumerators copy it when
		/// created and compare it on each step to detect changes made during enumeration.
		/// </summary>
		int _version;

		#endregion
		
		// Constructors
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the VarietyLocatorLayerCollection class that is empty and has the 
		/// default initial capacity.
		/// </summary>
		/// <remarks>
		/// <para>See the <see cref="VarietyLocatorLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>
		public VarietyLocatorLayerCollection()
		{
			// Starts with 16 slots, so the first 16 Add calls need no reallocation.
			_array = new VarietyLocatorLayer[_defaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the VarietyLocatorLayerCollection class that has the specified 
		/// initial capacity.
		/// </summary>
		/// <param name="capacity">The number of elements that the collection can initially store.</param>
		/// <remarks>
		/// <para>See the <see cref="VarietyLocatorLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>
		public VarietyLocatorLayerCollection(int capacity)
		{
			// A negative capacity is rejected here. Zero is accepted and gives an empty array,
			// which EnsureCapacity grows to 16 on the first Add.
			if (capacity < 0)
				{
				 ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));			
				}

			// Unlike the Capacity setter, this keeps a requested zero as a zero-length array
			// instead of using the default of 16.
			_array = new VarietyLocatorLayer[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the VarietyLocatorLayerCollection class that contains elements copied from the specified VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="collection">The VarietyLocatorLayerCollection whose elements are copied to the new collection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="collection"/> is null.</exception>
		/// <remarks>
		/// <para>See the <see cref="VarietyLocatorLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>
		public VarietyLocatorLayerCollection(VarietyLocatorLayerCollection collection)
		{
			// The null check must come before collection.Count is read on the next line.
			if (collection == null)
				{
				 ExceptionManager.Throw(new ArgumentNullException(Strings.collection));			
				}


			// The array is sized exactly to the source count, so AddRange below fills it without
			// growing. A source with 3 layers gives Capacity 3 and Count 3.
			_array = new VarietyLocatorLayer[collection.Count];
			// This copies element references only. Both collections then point to the same
			// VarietyLocatorLayer objects.
			AddRange(collection);
		}
	
		/// <summary>
		/// Initializes a new instance of the VarietyLocatorLayerCollection class that contains elements copied from the specified VarietyLocatorLayer array.
		/// </summary>
		/// <param name="array">The VarietyLocatorLayer array whose elements are copied to the new collection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null.</exception>
		/// <remarks>
		/// <para>See the <see cref="VarietyLocatorLayerCollection.Capacity"/> property for details.</para>
		/// </remarks>	
		public VarietyLocatorLayerCollection(VarietyLocatorLayer[] array)
		{
			if (array == null)
				{
				 ExceptionManager.Throw(new ArgumentNullException(Strings.array));			
				}


			// Sized exactly to the source length. An empty source array leaves a zero-length store
			// until the first Add.
			_array = new VarietyLocatorLayer[array.Length];
			// References are copied, including any null entries in the source array.
			AddRange(array);
		}

		#endregion
		
		// Properties
		#region Properties

		/// <summary>
		/// Gets the internal array that holds the elements of the VarietyLocatorLayerCollection.
		/// </summary>
		protected virtual VarietyLocatorLayer[] InnerArray
		{
			get
			{
				// This exposes the live array, including the unused slots past Count. Callers must
				// read only the first Count entries, as AddRange(collection) does.
				return _array;
			}
		}

		/// <summary>
		/// Gets or sets the number of elements that the VarietyLocatorLayerCollection can contain.
		/// </summary>
		/// <value>
		/// The number of elements that the VarietyLocatorLayerCollection can contain.
		/// </value>
		/// <remarks>
		/// <para><b>Capacity</b> is the number of elements that the VarietyLocatorLayerCollection can store. 
		/// <b>Count</b> is the number of elements that are actually in the VarietyLocatorLayerCollection.</para>
		/// <para><b>Capacity</b> is always greater than or equal to <b>Count</b>. If <b>Count</b> exceeds 
		/// <b>Capacity</b> while adding elements, the capacity is increased by automatically reallocating the internal array before 
		/// copying the old elements and adding the new elements.</para>
		/// <para>If the capacity is significantly larger than the count and you want to reduce the memory used by the VarietyLocatorLayerCollection, 
		/// <b>Capacity</b> can be decreased by calling <see cref="VarietyLocatorLayerCollection.TrimToSize"/>.</para>
		/// <para>Retrieving the value of this property is an O(1) operation; setting the property is an O(<b>n</b>) operation, where <b>n</b> is the new capacity.</para>
		/// </remarks>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>Capacity</b> is set to a value less than <see cref="VarietyLocatorLayerCollection.Count"/>.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		public virtual int Capacity
		{
			get
			{
				// This is the allocated length, not the element count. After the default
				// constructor it is 16 even while Count is 0.
				return _array.Length;
			}

			set
			{
				// Setting the current length does nothing, so no reallocation happens and the
				// version stays unchanged.
				if (value == _array.Length)
				{					
					return;
				}

				// Shrinking below Count would drop live elements, so such values are refused.
				if (value < _count)
				{
				 ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));			
				}

				// A request for zero only reaches this point when Count is 0. It gives the default
				// 16 slots rather than an empty array, so TrimToSize on an empty collection leaves
				// Capacity at 16.
				if (value == 0)
				{
					_array = new VarietyLocatorLayer[_defaultCapacity];
					return;
				}

				// Growing or shrinking always allocates a fresh array and copies only the live
				// prefix. For example, Count 5 with a new Capacity of 8 copies 5 references and
				// leaves 3 null slots.
				VarietyLocatorLayer[] newArray = new VarietyLocatorLayer[value];
				Array.Copy(_array, newArray, _count);
				// The version is not incremented here because contents and order are unchanged, so
				// existing enumerators stay valid across a resize.
				_array = newArray;
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the VarietyLocatorLayerCollection.
		/// </summary>
		/// <value>
		/// The number of elements actually contained in the VarietyLocatorLayerCollection.
		/// </value>
		public virtual int Count
		{
			get
			{
				return _count;
			}
		}
			
		/// <summary>
		/// Gets a value indicating whether the VarietyLocatorLayerCollection has a fixed size.
		/// </summary>
		/// <value>
		/// true if the VarietyLocatorLayerCollection has a fixed size; otherwise, false.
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
		/// Gets a value indicating whether the VarietyLocatorLayerCollection is read-only.
		/// </summary>
		/// <value>
		/// true if the VarietyLocatorLayerCollection is read-only; otherwise, false.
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
		/// Gets a value indicating whether access to the VarietyLocatorLayerCollection is synchronized (thread-safe).
		/// </summary>
		/// <value>
		/// true if access to the VarietyLocatorLayerCollection is synchronized (thread-safe); otherwise, false.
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
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is not a valid index in the VarietyLocatorLayerCollection.</exception>
		/// <remarks>
		/// <para>Retrieving the value of this property is an O(1) operation; setting the property is also an O(1) operation.</para>
		/// </remarks>
		public virtual VarietyLocatorLayer this[int index]
		{
			get
			{
				// The index is checked against Count, not Capacity. Slots past Count exist in the
				// array but are reported as out of range.
				ValidateIndex(index);
				return _array[index];
			}

			set
			{
				ValidateIndex(index);
				// Replacing an element counts as a change, so any open enumerator fails on its
				// next MoveNext.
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
				// The 'as' cast turns an object of any other type into null, which is then stored
				// without an error.
				this[index] = value as VarietyLocatorLayer;
			}
		}
		#endregion

		/// <summary>
		/// Gets an object that can be used to synchronize access to the VarietyLocatorLayerCollection.
		/// </summary>
		/// <value>
		/// An object that can be used to synchronize access to the VarietyLocatorLayerCollection.
		/// </value>
		/// <remarks>
		/// <para>This property is provided to support the interface, and returns the VarietyLocatorLayerCollection instance.</para>
		/// </remarks>
		public virtual object SyncRoot
		{
			get
			{
				// Returns the collection itself. No member of this class takes this lock, so
				// locking on it only coordinates callers that also lock on it.
				return this;
			}
		}

		#endregion

		// Methods
		#region Methods

		/// <summary>
		/// Adds a VarietyLocatorLayer to the end of the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="value">The VarietyLocatorLayer to be added to the end of the VarietyLocatorLayerCollection.</param>
		/// <returns>The VarietyLocatorLayerCollection index at which the value has been added.</returns>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>The <b>Count</b> property is adjusted as new elements are added.</para>
		/// <para>Adding a new element is an O(<b>n</b>) operation, where <b>n</b> is the current capacity after the add operation.</para>
		/// </remarks>
		public virtual int Add(VarietyLocatorLayer value)
		{
			// The collection grows only when full. From 16 slots the 17th Add goes through
			// EnsureCapacity and doubles the store to 32.
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			// The version is bumped before the store, so an enumerator taken earlier sees the
			// change on its next step.
			++_version;

			_array[_count] = value;

			// Post-increment returns the slot index just written. For example, an Add on a
			// collection of 4 returns 4 and leaves Count at 5.
			return _count++;
		}
		#region IList Implementation
		int IList.Add(object value)
		{
			// A non-matching object arrives as null and is appended as a null element.
			return Add(value as VarietyLocatorLayer);
		}
		#endregion

		/// <summary>
		/// Adds the elements of another VarietyLocatorLayerCollection to the end of the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="collection">The VarietyLocatorLayerCollection whose elements are to be added to the end of the VarietyLocatorLayerCollection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="collection"/> is null.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>The <b>Count</b> property is adjusted as new elements are added.</para>
		/// <para>Adding a new element is an O(<b>n + m</b>) operation, where <b>n</b> is collection e.Count and 
		/// <b>m</b> is the current capacity after the add operation.</para>
		/// </remarks>
		public virtual void AddRange(VarietyLocatorLayerCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			// An empty source causes no growth and no version change, so enumerators stay valid.
			if (collection.Count == 0)
			{
				return;
			}

			// EnsureCapacity takes the larger of double the current size and the exact total.
			// Count 10 and Capacity 16 plus 40 incoming gives a new Capacity of 50, because 32
			// would be too small.
			if (_count + collection.Count > _array.Length)
			{
				EnsureCapacity(_count + collection.Count);
			}
		
			++_version;

			// The copy reads the source's inner array for only its Count entries, so the unused
			// slots in the source are never copied.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}
	
		/// <summary>
		/// Adds the elements of a VarietyLocatorLayer array to the end of the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="array">The VarietyLocatorLayer array whose elements are to be added to the end of the VarietyLocatorLayerCollection.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is null.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>The <b>Count</b> property is adjusted as new elements are added.</para>
		/// <para>Adding a new element is an O(<b>n + m</b>) operation, where <b>n</b> is array.Length and 
		/// <b>m</b> is the current capacity after the add operation.</para>
		/// </remarks>
		public virtual void AddRange(VarietyLocatorLayer[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			// An empty array returns early without touching the version.
			if (array.Length == 0)
			{
				return;
			}

			// Growth follows the same rule as the collection overload: Count 14 and Capacity 16
			// plus 5 incoming doubles to 32.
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
		/// Searches a section of the VarietyLocatorLayerCollection for a given element using a binary search algorithm.
		/// </summary>
		/// <param name="value">The VarietyLocatorLayer value to locate. The value can be null.</param>
		/// <returns>
		/// The zero-based index of <b>value</b> in the sorted VarietyLocatorLayerCollection, if <b>value</b> is found; otherwise, a negative number.
		/// If <b>value</b> is not found and <b>value</b> is less than one or more elements in the VarietyLocatorLayerCollection, the negative number returned is the bitwise complement of the index of the first element that is greater than <b>value</b>. 
		/// If <b>value</b> is not found and <b>value</b> is greater than any of the elements in the VarietyLocatorLayerCollection, the negative number returned is the bitwise complement of (the index of the last element plus 1).
		/// </returns>
		/// <exception cref="System.InvalidOperationException">The VarietyLocatorLayerCollection is not sorted. -or- The comparer customarily throws an exception.</exception>
		/// <remarks>
		/// <para>This method uses the Array.BinarySearch method and the default comparer <see cref="System.IComparer.Compare"/>.</para>
		/// </remarks>
		public virtual int BinarySearch(VarietyLocatorLayer value)
		{
			// The search is limited to the first Count slots so the null padding past Count is
			// never compared. The result is meaningful only if that range is sorted the same way
			// the elements compare by default.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		/// <summary>
		/// Removes all elements from the VarietyLocatorLayerCollection.
		/// </summary>
		/// <remarks>
		/// <para><see cref="VarietyLocatorLayerCollection.Capacity"/> remains unchanged. To reset the capacity of the VarietyLocatorLayerCollection, call <see cref="VarietyLocatorLayerCollection.TrimToSize"/>.</para>
		/// <para>Clearing the contents of the VarietyLocatorLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Clear()
		{
			// Clearing an empty collection returns before the version is bumped, so enumerators
			// stay valid.
			if (_count == 0)
			{
				return;
			}

			++_version;

			// Slots are nulled rather than only zeroing the count, so cleared layers are not kept
			// reachable through the array. Capacity is unchanged.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the VarietyLocatorLayerCollection.
		/// </summary>
		/// <returns>A shallow copy of the VarietyLocatorLayerCollection.</returns>
		/// <remarks>
		/// <para>Creating a new VarietyLocatorLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is the number of elements in the VarietyLocatorLayerCollection.
		/// If the elements are objects, the VarietyLocatorLayerCollection is not a self-contained copy, because it shares the referenced elements with the original.</para>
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
			// The copy is sized to Count. A source with Count 0 therefore yields a zero-length
			// array that grows to 16 on its first Add.
			VarietyLocatorLayerCollection newColl = new VarietyLocatorLayerCollection(_count);
			// This is a shallow copy: the clone's slots refer to the same layer objects as the
			// original.
			Array.Copy(_array, 0, newColl._array, 0, _count);
			newColl._count = _count;
			// The version is copied too, but an enumerator is bound to the collection it came
			// from, so the clone does not share enumerators with the source.
			newColl._version = _version;

			return newColl;
		}

		/// <summary>
		/// Determines whether an element is in the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="value">The VarietyLocatorLayer value to locate in the VarietyLocatorLayerCollection. The value can be null.</param>
		/// <returns>true if <b>value</b> is found in the VarietyLocatorLayerCollection; otherwise, false.</returns>
		/// <remarks>
		/// <para>This method determines equality using <see cref="System.Object.Equals(object)"/>.</para>
		/// <para>This method performs a linear search; therefore, this method is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public bool Contains(VarietyLocatorLayer value)
		{
			// Equality follows IndexOf, so Contains matches whatever Equals the element type uses.
			return (IndexOf(value) >= 0);
		}
		#region IList Implementation
		bool IList.Contains(object value)
		{
			// An object of another type becomes null, so this reports whether the collection holds
			// a null element.
			return Contains(value as VarietyLocatorLayer);
		}
		#endregion

		/// <summary>
		/// Copies the entire VarietyLocatorLayerCollection to a compatible one-dimensional Array, starting at the beginning of the target array.
		/// </summary>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="System.ArgumentException"><paramref name="array"/> is multidimensional. -or- The number of elements in the source VarietyLocatorLayerCollection is greater than the available space in the destination <b>array</b>. -or- <b>index</b> is equal to or greater than the length of <b>array</b>.</exception>
		/// <remarks>
		/// <para>This method uses <see cref="System.Array.Copy"/> to perform the copy.</para>
		/// </remarks>
		public virtual void CopyTo(VarietyLocatorLayer[] array)
		{
			// The check runs before the copy, so an argument problem is reported before any
			// element is written into the target.
			CheckTargetArray(array, 0);
			// Only Count elements are written. Target slots after them keep their previous
			// contents.
			Array.Copy(_array, array, _count);
		}

		/// <summary>
		/// Copies the entire VarietyLocatorLayerCollection to a compatible one-dimensional Array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from VarietyLocatorLayerCollection. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <b>array</b> at which copying begins.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="array"/> is a null reference (Nothing in Visual Basic).</exception>
		/// <exception cref="System.ArgumentException"><paramref name="array"/> is multidimensional. -or- The number of elements in the source VarietyLocatorLayerCollection is greater than the available space from <b>index</b> to the end of the destination <b>array</b>.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than the lower bound of <b>array</b>.</exception>
		/// <exception cref="System.ArgumentException"><b>index</b> is equal to or greater than the length of <b>array</b>. -or- The number of elements in the target Array from <b>index</b> to the end of the Array is greater than <b>Count</b>.</exception>
		/// <remarks>
		/// <para>This method uses <see cref="System.Array.Copy"/> to perform the copy.</para>
		/// </remarks>
		public virtual void CopyTo(VarietyLocatorLayer[] array, int arrayIndex)
		{
			// Space is checked from arrayIndex onward. An 8-slot target with arrayIndex 5 accepts
			// at most 3 elements.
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
		/// Returns an enumerator that can iterate through the VarietyLocatorLayerCollection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> for the entire VarietyLocatorLayerCollection.</returns>
		/// <remarks>
		/// <para>For a detailed example, see <see cref="VarietyLocatorLayerCollection.GetEnumerator()"/>.</para>
		/// <para>Enumerators can be used to read the data in the VarietyLocatorLayerCollection, but they cannot be used to modify the underlying collection.</para>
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
			// Each call makes a new cursor that records the current version. Any later mutation of
			// the collection invalidates it.
			return new VarietyLocatorLayerCollection.Enumerator(this);
		}
		#region IList Implementation
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Searches for the specified VarietyLocatorLayer and returns the zero-based index of the first occurrence within the entire VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="value">The VarietyLocatorLayer value to locate in the VarietyLocatorLayerCollection. The value can be null.</param>
		/// <returns>
		/// The zero-based index of the first occurrence of <b>value</b> within the entire VarietyLocatorLayerCollection, if found; otherwise, -1.
		/// </returns>
		/// <remarks>
		/// <para>This method determines equality using <see cref="System.Object.Equals(object)"/>.</para>
		/// <para>This method performs a linear search; therefore, this method is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual int IndexOf(VarietyLocatorLayer value)
		{
			// The search stops at Count, so the null padding past Count cannot produce a match for
			// a null argument.
			return Array.IndexOf(_array, value, 0, _count);
		}
		#region IList Implementation
		int IList.IndexOf(object value)
		{
			// An object of another type becomes null and finds the first null element, if there is
			// one.
			return IndexOf(value as VarietyLocatorLayer);
		}
		#endregion

		/// <summary>
		/// Inserts an element into the VarietyLocatorLayerCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <b>value</b> should be inserted.</param>
		/// <param name="value">The VarietyLocatorLayer value to insert.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>index</b> is greater than <see cref="VarietyLocatorLayerCollection.Count"/>.</exception>
		/// <exception cref="System.OutOfMemoryException">There is not enough memory available on the system.</exception>
		/// <remarks>
		/// <para>
		/// If <b>Count</b> already equals <b>Capacity</b>, the capacity of the VarietyLocatorLayerCollection is increased by automatically reallocating the internal array before inserting the new element.
		/// If <b>index</b> is equal to <b>Count</b>, <paramref name="value"/> is added to the end of VarietyLocatorLayerCollection.
		/// </para>
		/// <para>Inserting a new element is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Insert(int index, VarietyLocatorLayer value)
		{
			// Insert allows index == Count to append. That is one position more than ValidateIndex
			// permits, so ValidateIndex is not used here.
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));			
			}

			if (index > _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));			
			}

			// Growth must happen before the shift below, because the shift writes one slot past
			// the current last element.
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			++_version;

			// This shifts the tail right by one; Array.Copy handles the overlapping range. For
			// example, inserting at 1 into [a,b,c] moves b,c to slots 2 and 3, then writes slot 1.
			if (index < _count)
			{
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}

			_array[index] = value;
			// Count is raised only after the slot is written, so a failure during growth leaves
			// Count unchanged.
			_count++;
		}
		#region IList Implementation
		void IList.Insert(int index, object value)
		{
			Insert(index, value as VarietyLocatorLayer);
		}
		#endregion

		/// <summary>
		/// Removes the first occurrence of a specific object from the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="value">The VarietyLocatorLayer value to remove from the VarietyLocatorLayerCollection.</param>
		/// <remarks>
		/// <para>This method determines equality using <see cref="System.Object.Equals(object)"/>.</para>
		/// <para>Removing an element is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Remove(VarietyLocatorLayer value)
		{
			// Only the first match is removed. Later duplicates stay in place.
			int index = IndexOf(value);

			// A value that is not found is ignored silently and the version is not changed.
			if (index >= 0)
			{
				RemoveAt(index);
			}
		}
		#region IList Implementation
		void IList.Remove(object value)
		{
			// A direct cast is used here, unlike the 'as' casts in the other IList members, so an
			// object of another type raises InvalidCastException.
			Remove((VarietyLocatorLayer)value);
		}
		#endregion

		/// <summary>
		/// Removes the element at the specified index of the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>index</b> is greater than or equal to <see cref="VarietyLocatorLayerCollection.Count"/>.</exception>
		/// <remarks>
		/// <para>Removing an element is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void RemoveAt(int index)
		{
			// The index must be in the range from 0 to Count-1.
			ValidateIndex(index);

			++_version;

			// Count is decremented first, so the comparison is against the new count. Removing the
			// last element needs no shift.
			if (index < --_count)
			{
				// This shifts the tail left over the removed slot. Removing index 1 from [a,b,c,d]
				// copies c,d into slots 1 and 2.
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}

			// The vacated last slot is nulled to keep the rule that every slot past Count holds
			// null.
			_array[_count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>count</b> is less than zero.</exception>
		/// <exception cref="System.ArgumentException"><b>index</b> and <b>count</b> do not denote a valid range of elements in the VarietyLocatorLayerCollection.</exception>
		/// <remarks>
		/// <para>Removing a range of elements is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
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

			// This also accepts an empty range at the end, where index equals Count and count is
			// 0. That case returns below without a change.
			if (index + count > _count)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			// A zero-length removal returns after validation and leaves the version unchanged.
			if (count == 0)
			{
				return;
			}

			++_version;

			// The new Count is computed first and used both as the shift length and as the start
			// of the clearing.
			_count -= count;

			// The elements after the removed block are moved down. With Count 10, removing index 2
			// and count 3 makes Count 7 and moves slots 5 to 9 into slots 2 to 6.
			if (index < _count)
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// The count slots freed at the end are nulled. In the example above, slots 7 to 9 are
			// nulled.
			Array.Clear(_array, _count, count);

		}

		/// <summary>
		/// Reverses the order of the elements in the entire VarietyLocatorLayerCollection.
		/// </summary>
		/// <remarks>
		/// <para>Reversing the order of the elements in the VarietyLocatorLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Reverse()
		{
			// Reversing zero or one element changes nothing, so the version is left alone.
			if (_count <= 1)
			{
				return;
			}

			++_version;

			// The range is limited to Count so the null padding is not swapped into the live
			// range.
			Array.Reverse(_array, 0, _count);
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range of the VarietyLocatorLayerCollection.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><b>index</b> is less than zero. -or- <b>count</b> is less than zero.</exception>
		/// <exception cref="System.ArgumentException"><b>index</b> and <b>count</b> do not denote a valid range of elements in the VarietyLocatorLayerCollection.</exception>
		/// <remarks>
		/// <para>Reversing the order of the elements in the VarietyLocatorLayerCollection is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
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

			// Zero- or one-element ranges, or collections of at most one element, return without
			// bumping the version.
			if (count <= 1 || _count <= 1)
			{
				return;
			}

			++_version;

			Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// Sorts the elements in the VarietyLocatorLayerCollection using the <see cref="System.IComparable"/> implementation of each VarietyLocatorLayer element in the list.
		/// </summary>
		/// <exception cref="System.InvalidOperationException">The implementation of <see cref="System.IComparable"/> for VarietyLocatorLayers in the list fails.</exception>
		/// <remarks>
		/// <para>
		/// This method uses the Array.Sort method, which uses the IntrospectiveSort algorithm,
		/// as described in: "Introspective Sorting and Selection Algorithms", David R. Musser, Software-Practice and Experience, Vol. 27(8), 983-993 (August 1997).
		/// This algorithm is a hybrid sorting algorithm that provides both fast average performance and (unlike many other hybrid sorts) optimal worst-case performance.
		/// It begins with quick sort, switches to heap sort when the recursion depth exceeds a level based on the number of elements being sorted, and switches to insertion sort when the partition size is less than 16.
		/// </para>
		/// <para>Because this is an unstable sort (that is, it does not preserve the order of elements that are equal), it is possible that the order of equal elements will be reversed by the sort.</para>
		/// <para>Because C# null references (Nothing in Visual Basic) represent the lowest possible value, any null references in the VarietyLocatorLayerCollection appear at the beginning of the sorted VarietyLocatorLayerCollection.</para>
		/// <para>Sorting the elements in the VarietyLocatorLayerCollection is an O(<b>n Log n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Sort()
		{
			// Collections with at most one element are left untouched and keep their version.
			if (_count <= 1)
			{
				return;
			}

			++_version;

			// Only the live range is sorted, so nulls from the padding never enter it. Each
			// element must implement IComparable for the default comparison to work.
			Array.Sort(_array, 0, _count);
		}

		/// <summary>
		/// Sorts the elements in the VarietyLocatorLayerCollection using the specified <see cref="System.IComparer"/>.
		/// </summary>
		/// <param name="comparer">The <see cref="System.IComparer"/> implementation to use when comparing VarietyLocatorLayers, or null reference (Nothing in Visual Basic) to use the <see cref="System.IComparable"/> implementation of each VarietyLocatorLayer.</param>
		/// <exception cref="System.ArgumentException">The implementation of <paramref name="comparer"/> caused an error during the sort. For example, it might not return 0 when comparing an item with itself.</exception>
		/// <exception cref="System.InvalidOperationException">IComparer is null reference (Nothing in Visual Basic), and the <see cref="System.IComparable"/> implementation of at least one VarietyLocatorLayer fails.</exception>
		/// <remarks>
		/// <para>
		/// This method uses the Array.Sort method, which uses the IntrospectiveSort algorithm,
		/// as described in: "Introspective Sorting and Selection Algorithms", David R. Musser, Software-Practice and Experience, Vol. 27(8), 983-993 (August 1997).
		/// This algorithm is a hybrid sorting algorithm that provides both fast average performance and (unlike many other hybrid sorts) optimal worst-case performance.
		/// It begins with quick sort, switches to heap sort when the recursion depth exceeds a level based on the number of elements being sorted, and switches to insertion sort when the partition size is less than 16.
		/// </para>
		/// <para>Because this is an unstable sort (that is, it does not preserve the order of elements that are equal), it is possible that the order of equal elements will be reversed by the sort.</para>
		/// <para>Because C# null references (Nothing in Visual Basic) represent the lowest possible value, any null references in the VarietyLocatorLayerCollection appear at the beginning of the sorted VarietyLocatorLayerCollection.</para>
		/// <para>Sorting the elements in the VarietyLocatorLayerCollection is an O(<b>n Log n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
			{
				return;
			}

			++_version;

			// A null comparer falls back to the elements' own IComparable implementation, as
			// Array.Sort does.
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in VarietyLocatorLayerCollection using the specified <see cref="System.IComparer"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The number of elements in the range to sort.</param>
		/// <param name="comparer">
		/// The <see cref="System.IComparer"/> implementation to use when comparing VarietyLocatorLayers, or null reference (Nothing in Visual Basic) to use the <see cref="System.IComparable"/> implementation of each VarietyLocatorLayer.
		/// </param>
		/// <exception cref="System.ArgumentException">The implementation of <paramref name="comparer"/> caused an error during the sort. For example, it might not return 0 when comparing an item with itself.</exception>
		/// <exception cref="System.InvalidOperationException"><paramref name="comparer"/> is null reference (Nothing in Visual Basic), and the <see cref="System.IComparable"/> implementation of at least one VarietyLocatorLayer fails.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="index"/> is less than zero.
		/// -or- <paramref name="count"/> is less than zero.</exception>
		/// <exception cref="System.ArgumentException"><paramref name="index"/> and <paramref name="count"/> do not specify a valid range in the VarietyLocatorLayerCollection.</exception>
		/// <remarks>
		/// <para>
		/// This method uses the Array.Sort method, which uses the IntrospectiveSort algorithm,
		/// as described in: "Introspective Sorting and Selection Algorithms", David R. Musser, Software-Practice and Experience, Vol. 27(8), 983-993 (August 1997).
		/// This algorithm is a hybrid sorting algorithm that provides both fast average performance and (unlike many other hybrid sorts) optimal worst-case performance.
		/// It begins with quick sort, switches to heap sort when the recursion depth exceeds a level based on the number of elements being sorted, and switches to insertion sort when the partition size is less than 16.
		/// </para>
		/// <para>Because this is an unstable sort (that is, it does not preserve the order of elements that are equal), it is possible that the order of equal elements will be reversed by the sort.</para>
		/// <para>Because C# null references (Nothing in Visual Basic) represent the lowest possible value, any null references in the VarietyLocatorLayerCollection appear at the beginning of the sorted VarietyLocatorLayerCollection.</para>
		/// <para>Sorting the elements in the VarietyLocatorLayerCollection is an O(<b>n Log n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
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

			// Trivial ranges skip the sort and the version bump.
			if (count <= 1 || _count <= 1)
			{
				return;
			}

			++_version;

			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>
		/// Copies the elements of the VarietyLocatorLayerCollection to a new VarietyLocatorLayer array.
		/// </summary>
		/// <returns>A VarietyLocatorLayer array containing copies of the elements of the VarietyLocatorLayerCollection.</returns>
		/// <remarks>
		/// <para>Creating and populating a new VarietyLocatorLayer array is an O(<b>n</b>) operation, where <b>n</b> is <see cref="VarietyLocatorLayerCollection.Count"/>.</para>
		/// </remarks>
		public virtual VarietyLocatorLayer[] ToArray()
		{
			// The result is exactly Count long. An empty collection gives an empty array, never
			// null.
			VarietyLocatorLayer[] array = new VarietyLocatorLayer[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the VarietyLocatorLayerCollection.
		/// </summary>
		/// <remarks>
		/// <para>This method can be used to minimize a collection's memory overhead if no new elements will be added to the collection.
		/// If the collection is empty, the capacity is reset to the default capacity.</para>
		/// <para>When an element is added to the collection, the collection uses the <see cref="VarietyLocatorLayerCollection.Capacity"/> property to determine if there is enough room in its internal array to store the new element;
		/// if there is not enough room to store the element, the collection allocates a new internal array with a larger capacity. The new capacity is twice the current capacity.</para>
		/// </remarks>
		public virtual void TrimToSize()
		{
			// Goes through the Capacity setter, so an empty collection gets the default 16 slots
			// rather than zero.
			Capacity = _count;
		}

		#endregion
		
		// Helpers
		#region Helpers

		private void CheckEnumIndex(int index)
		{
			// This rejects Current before the first MoveNext (index -1) and after the end (index
			// equal to Count).
			if (index < 0 || index >= _count)
			{
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
			}
		}

		/// <summary>
		/// Compares the enumerator's saved version with the live one. Any mismatch means the
		/// collection changed after the enumerator was created.
		/// </summary>
		private void CheckEnumVersion(int version)
		{
			if (version != _version)
			{
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
			}
		}

		/// <summary>
		/// Shared argument checks for both public CopyTo overloads, run in the order the exceptions
		/// are documented.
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

			// The subtraction avoids overflow. For example, Count 4, target length 6 and index 3
			// fails because only 3 slots remain.
			if (_count > array.Length - arrayIndex)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));			
			}
		}

		/// <summary>
		/// Growth policy: double the current length, or use 16 when the array is empty. The exact
		/// requirement wins if it is larger. A length of 0 with a minimum of 1 gives 16, a length
		/// of 16 gives 32, and a length of 16 with a minimum of 40 gives 40.
		/// </summary>
		private void EnsureCapacity(int minimum)
		{
			int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

			if (newCapacity < minimum)
			{
				newCapacity = minimum;
			}

			// The resize goes through the Capacity setter, so copying the live prefix happens in
			// one place.
			Capacity = newCapacity;
		}

		/// <summary>
		/// Element access is valid only for indexes from 0 to Count-1. Insert uses its own checks
		/// because it also allows Count.
		/// </summary>
		private void ValidateIndex(int index)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));			
			}

			// An index that is beyond Count but inside Capacity is still rejected, so the null
			// padding is never exposed.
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
			/// The enumerator reads through the collection on each step rather than copying its
			/// elements, so it sees their current values.
			/// </summary>
			private readonly VarietyLocatorLayerCollection _collection;
			private int _index;
			private readonly int _version;
			#endregion
			#region constructors

			//constructor
			internal Enumerator(VarietyLocatorLayerCollection collection)
			{
				_collection = collection;
				// Starts before the first element, so Current is invalid until MoveNext has been
				// called.
				_index = -1;
				// The version saved here is the only one the enumerator accepts. Any later
				// mutation of the collection makes its next step fail.
				_version = collection._version;
			}
			#endregion
			#region Methods
			public bool MoveNext()
			{
				// The version is checked before advancing, so a changed collection fails even when
				// the enumerator is already past the end.
				_collection.CheckEnumVersion(_version);			
				// After the end the index keeps increasing and this keeps returning false. Current
				// stays invalid at that point.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				// Reset also fails once the collection has changed, so a stale enumerator cannot
				// be reused by resetting it.
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}

			#endregion
			#region Properties
			public VarietyLocatorLayer Current
			{
				get
				{
					// The position is checked first, so reading Current before MoveNext or after
					// the end is reported as a position error even if the version also changed.
					_collection.CheckEnumIndex(_index);			
					_collection.CheckEnumVersion(_version);			
					// The element is read through the public indexer, which checks the index
					// against Count again.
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
