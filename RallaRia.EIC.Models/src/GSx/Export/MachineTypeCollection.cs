namespace RallaRia.EIC.Models.GSx.Export
{using System;using System.Collections;   [Serializable]
public class MachineTypeCollection : IList, ICloneable{
#region Class Members

/// <summary>
/// The default capacity of the list        
/// </summary>
private const int _defaultCapacity = 16;

#endregion

#region Class Member Declarations

/// <summary>
/// The items in the collection        
/// </summary>
private MachineType[] _array;

/// <summary>
/// The number of items in the collection      
/// </summary>
private int _count;

/// <summary>
/// The version of the collection        
/// </summary>
private int _version;

#endregion

#region Constructors

/// <summary>
/// Initializes a new instance of the <see cref="MachineTypeCollection"></see> class.        
/// </summary>
public MachineTypeCollection()
{
    // Starts with room for 16 items, so the first 16 calls to Add never reallocate.
    _array = new MachineType[_defaultCapacity];
}

/// <summary>
/// Initializes a new instance of the <see cref="MachineTypeCollection"></see> class.        
/// </summary>
/// <param name="capacity">The initial number of elements that the collection can contain.</param>
public MachineTypeCollection(int capacity)
{
    if(capacity < 0)
    {
        throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
    }

    // A zero capacity is allowed; the first Add then grows the array to the default of 16 through
    // EnsureCapacity.
    _array = new MachineType[capacity];
}

/// <summary>
/// Initializes a new instance of the <see cref="MachineTypeCollection"></see> class.        
/// </summary>
/// <param name="collection">The collection whose elements are copied to the new collection.</param>
public MachineTypeCollection(MachineTypeCollection collection)
{
    if(collection == null)
    {
        throw new ArgumentNullException(Models.collection);
    }

    // Sized to the source count, so AddRange fills it exactly. An empty source gives a zero-length
    // array that grows to 16 on first add.
    _array = new MachineType[collection.Count];

    AddRange(collection);
}

/// <summary>
/// Initializes a new instance of the <see cref="MachineTypeCollection"></see> class.        
/// </summary>
/// <param name="array">The array whose elements are copied to the new list.</param>
public MachineTypeCollection(MachineType[] array)
{
    if(array == null)
    {
        throw new ArgumentNullException(Models.array);
    }

    // Sized to the array length, so the copy that follows needs no growth.
    _array = new MachineType[array.Length];

    AddRange(array);
}

#endregion

#region Properties

/// <summary>
/// The items in the collection
/// </summary>        
protected virtual MachineType[] InnerArray
{
    // Exposes the backing array, whose length is the capacity; only the first Count slots hold
    // items.
    get { return _array; }
}

#endregion

#region IList Properties

/// <summary>
/// Gets or sets the number of elements that the collection can contain.      
/// </summary>        
/// <value>The number of elements that the collection can contain.</value>
public virtual int Capacity
{
    get
    {
        return _array.Length;
    }
    set
    {
        // Value has not been changed
        if(value == _array.Length)
        {
            return;
        }

        // New value is smaller than count
        if(value < _count)
        {
            // Shrinking below Count would drop live items, so this rejects it; the version is left
            // unchanged.
            throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
        }

        // Empty value
        if(value == 0)
        {
            // A request for zero, which can only reach here when Count is 0, gives 16 slots rather
            // than an empty array. So TrimToSize on an empty list leaves capacity 16.
            _array = new MachineType[_defaultCapacity];

            return;
        }

        // New array
        MachineType[] temp = new MachineType[value];

        // Copy elements
        Array.Copy(_array, temp, _count);

        // Set array
        _array = temp;
    }
}

/// <summary>
/// Gets the number of elements actually contained in the collection.      
/// </summary>        
/// <value>The number of elements actually contained in the collection.</value>
public virtual int Count
{
    get
    {
        return _count;
    }
}

/// <summary>
/// Gets a value indicating whether the list has a fixed size.      
/// </summary>        
/// <value><c>True</c> if the list has a fixed size, <c>false</c> otherwise.</value>
public virtual bool IsFixedSize
{
    get
    {
        return false;
    }
}

/// <summary>
/// Gets a value indicating whether the list is read-only.      
/// </summary> 
/// <value><c>True</c> if the list is read-only, <c>false</c> otherwise.</value>       
public virtual bool IsReadOnly
{
    get
    {
        return false;
    }
}

/// <summary>
/// Gets a value indicating whether access to the list is synchronized.      
/// </summary>
/// <value><c>True</c> if access to the list is synchronized, <c>false</c> otherwise.</value>      
public virtual bool IsSynchronized
{
    get
    {
        return false;
    }
}

#endregion

#region IList Indexers

/// <summary>
/// Gets and sets the element at the specified index.      
/// </summary>
public virtual MachineType this[int index]
{
    get
    {
        // Validate the index
        ValidateIndex(index);

        return _array[index];
    }
    set
    {
        // Validate the index
        ValidateIndex(index);

        // Increment the version
        _version++;

        // Setting a slot bumps the version, so an open enumerator fails on its next step.
        _array[index] = value;
    }
}
        
object IList.this[int index]
{
    get
    {
        return this[index];
    }
    set
    {
        // A non-MachineType value becomes null through "as" and is stored without an error.
        this[index] = value as MachineType;
    }
}

/// <summary>
/// Gets an object that can be used to synchronize access to the list.      
/// </summary>
/// <value>An object that can be used to synchronize access to the list.</value>
public virtual object SyncRoot
{
    get
    {
        return this;
    }
}

#endregion

#region IList Methods

/// <summary>
/// Adds an object to the end of the collection.
/// </summary>
/// <param name="value">The object to be added to the end of the collection.</param>
/// <returns>The collection index at which the value has been added.</returns>
public virtual int Add(MachineType value)
{
    // Full array
    if(_count == _array.Length)
    {
        // Growth doubles the capacity, e.g. 16 to 32, so a run of single adds costs amortised
        // constant time.
        EnsureCapacity(_count + 1);
    }

    // Increment the version
    _version++;

    // Add the value to end of the list
    _array[_count] = value;

    // Increment the count
    return _count++;
}

    int IList.Add(object value)
    {
        // A non-MachineType argument is added as null rather than rejected.
        return Add(value as MachineType);
    }

/// <summary>
/// Adds the elements of a collection to the end of the collection.
/// </summary>
/// <param name="collection">The collection whose elements should be added to the end of the collection. The collection itself cannot be null.</param>
public virtual void AddRange(MachineTypeCollection collection)
{
    // Validate the collection
    if(collection == null)
    {
        throw new ArgumentNullException(Models.collection);
    }

    // Empty collection
    if(collection.Count == 0)
    {
        return;
    }

    // Ensure Capactiy
    if(_count + collection.Count > _array.Length)
    {
        // When doubling is too small, the target becomes the exact total. For example, 16 held
        // plus 40 added gives 56.
        EnsureCapacity(_count + collection.Count);
    }

    // Increment the version
    _version++;

    // Add the collection to the end of the list
    Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);

    _count += collection.Count;
}

/// <summary>
/// Adds the elements of an array to the end of the collection.
/// </summary>
/// <param name="array">The array whose elements should be added to the end of the collection. The array itself cannot be null.</param>
public virtual void AddRange(MachineType[] array)
{
    // Validate the collection
    if(array == null)
    {
        throw new ArgumentNullException(Models.array);
    }

    // Empty collection
    if(array.Length == 0)
    {
        return;
    }

    // Ensure Capactiy
    if(_count + array.Length > _array.Length)
    {
        // Takes the larger of double the capacity and the exact total needed.
        EnsureCapacity(_count + array.Length);
    }

    // Increment the version
    _version++;

    // Add the collection to the end of the list
    Array.Copy(array, 0, _array, _count, array.Length);

    _count += array.Length;
}

/// <summary>
/// Searches the entire sorted collection for an element using the default comparer and returns the zero-based index of the element.        
/// </summary>
/// <param name="value">The object to locate. The value can be null.</param>
/// <returns>The zero-based index of object in the collection, if object is found; otherwise, a negative number.</returns>
public virtual int BinarySearch(MachineType value)
{
    // Only meaningful when the first Count items are sorted by the default comparison. A miss
    // returns the bitwise complement of the insertion point.
    return Array.BinarySearch(_array, 0, _count, value);
}

/// <summary>
/// Removes all elements from the collection.        
/// </summary>
public virtual void Clear()
{
    // Empty array
    if(_count == 0)
    {
        return;
    }

    // Increment the version
    _version++;

    // Clear the array
    Array.Clear(_array, 0, _count);

    _count = 0;
}

/// <summary>
/// Creates a shallow copy of the collection.
/// </summary>
/// <returns>A shallow copy of the collection.</returns>
public virtual object Clone()
{
    // New collection
    MachineTypeCollection collection = new MachineTypeCollection(_count);

    // Copy values
    Array.Copy(_array, 0, collection._array, 0, _count);

    collection._count = _count;
    // The version is copied, but each list changes it independently afterwards.
    collection._version = _version;

    return collection;
}

/// <summary>
/// Determines whether an element is in the collection.       
/// </summary>
/// <param name="value">
/// The object to locate in the collection. The value can be null.
/// </param>
/// <returns>
/// <c>True</c> if item is found in the collection;
/// otherwise, <c>false</c>.
/// </returns>
public bool Contains(MachineType value)
{
    return IndexOf(value) >= 0;
}

    bool IList.Contains(object value)
    {
        // Any non-MachineType argument turns into null, so this reports true whenever the list
        // holds a null.
        return Contains(value as MachineType);
    }

    /// <summary>
    /// Copies the entire collection to a compatible one-dimensional Array, starting at the beginning of the target array.
    /// </summary>
    /// <param name="array">The one-dimensional Array that is the destination of the elements copied from collection. The Array must have zero-based indexing.</param>
    /// <exception cref="ArgumentException">The index is equal to or greater than the length of the collection.-or-The number of elements in the source collection is greater than the available space from arrayIndex to the end of the destination array.-or-The type of the source collection cannot be cast automatically to the type of the destination array.</exception>
    public virtual void CopyTo(MachineType[] array)
    {
        // A zero-length target is accepted only when the list is empty.
        CheckTargetArray(array, 0);

        Array.Copy(_array, array, _count);
    }

/// <summary>
/// Copies the entire collection to a compatible one-dimensional Array, starting at the specified index of the target array.
/// </summary>
/// <param name="array">The one-dimensional Array that is the destination of the elements copied from collection. The Array must have zero-based indexing.</param>
/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
/// <exception cref="ArgumentException">
/// The index is equal to or greater than the length of the collection.
/// -or-
/// The number of elements in the source collection is greater than the available space from arrayIndex to the end of the destination array.
/// -or-
/// The type of the source collection cannot be cast automatically to the type of the destination array.
/// </exception>
public virtual void CopyTo(MachineType[] array, int arrayIndex)
{
    CheckTargetArray(array, arrayIndex);

    Array.Copy(_array, 0, array, arrayIndex, _count);
}

    void ICollection.CopyTo(Array array, int arrayIndex)
    {
        CheckTargetArray(array, arrayIndex);
        Array.Copy(_array, 0, array, arrayIndex, _count);
    }

/// <summary>
/// Returns an enumerator that can iterate through a collection.
/// </summary>
/// <returns>An IEnumerator for the entire collection.</returns>
public virtual IEnumerator GetEnumerator()
{
    return new Enumerator(this);
}

/// <summary>
/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
/// </summary>
/// <param name="value">The object to locate in the collection. The value can be null.</param>
/// <returns>The zero-based index of the first occurrence of value within the entire collection, if found; otherwise, –1.</returns>
public virtual int IndexOf(MachineType value)
{
    // The search stops at Count, so spare slots are never matched.
    return Array.IndexOf(_array, value, 0, _count);
}

    int IList.IndexOf(object value)
    {
        return IndexOf(value as MachineType);
    }

    /// <summary>
    /// Inserts an element into the collection at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which value should be inserted.</param>
    /// <param name="value">The object to insert</param>
    /// <exception cref="ArgumentOutOfRangeException">index is not a valid index in the collection. </exception>
    public virtual void Insert(int index, MachineType value)
    {
        // Validate the index
        if(index < 0)
        {
            throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
        }

        // An index equal to Count is allowed and appends the item.
        if(index > _count)
        {
            throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
        }

        // Full array
        if(_count == _array.Length)
        {
            EnsureCapacity(_count + 1);
        }

        // Increment the version
        _version++;

        // Copy values
        if(index < _count)
        {
            // Shifts the tail one slot to the right. Array.Copy handles the overlap, and the
            // capacity check above guarantees there is room.
            Array.Copy(_array, index, _array, index + 1, _count - index);
        }

        _array[index] = value;

        // Increment count
        _count++;
    }

    void IList.Insert(int index, object value)
    {
        Insert(index, value as MachineType);
    }
        
/// <summary>
/// Removes the first occurrence of a specific object from the collection.      
/// </summary>
/// <param name="value">The object to remove from the collection.</param>
public virtual void Remove(MachineType value)
{
    // Locate index
    int index = IndexOf(value);

    // Value not found
    if(index < 0)
    {
        return;
    }

    // Remove index
    RemoveAt(index);
}

    void IList.Remove(object value)
    {
        // A direct cast is used, so a non-MachineType argument throws InvalidCastException.
        Remove((MachineType) value);
    }

    /// <summary>
    /// Removes the element at the specified index.    
    /// </summary>
    /// <param name="index">The zero-based index of the element to remove.</param>
    public virtual void RemoveAt(int index)
    {
        // Validate the index
        ValidateIndex(index);

        // Increment the version
        _version++;

        // Trim list
        if(index < --_count)
        {
            Array.Copy(_array, index + 1, _array, index, _count - index);
        }

        // Clear last element
        _array[_count] = null;
    }

    /// <summary>
    /// Removes a range of elements from the collection.    
    /// </summary>
    /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
    /// <param name="count">The number of elements to remove.</param>
    /// <exception cref="ArgumentException">index and count do not denote a valid range of elements in the collection.</exception>
    public virtual void RemoveRange(int index, int count)
    {
        // Validate the index
        if(index < 0)
        {
            throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
        }

        if(count < 0)
        {
            throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
        }

        // With Count 5, index 3 and count 2 are accepted, while count 3 is rejected. Very large
        // values can overflow the sum and pass this check.
        if(index + count > _count)
        {
            throw new ArgumentException(Models.argumentInvalidRange);
        }

        // Empty count
        if(count == 0)
        {
            return;
        }

        // Increment the version
        _version++;

        // Count is lowered first. For example, Count 10, index 2 and count 3 give Count 7 and move
        // 5 items.
        _count -= count;

        // Trim list
        if(index < _count)
        {
            Array.Copy(_array, index + count, _array, index, _count - index);
        }

        // Clear trimmed elements
        Array.Clear(_array, _count, count);
    }

    /// <summary>
    /// Reverses the order of the elements in the collection.
    /// </summary>
    public virtual void Reverse()
    {
        // Empty or one element collection
        if(_count <= 1)
        {
            return;
        }

        // Increment the version
        _version++;

        Array.Reverse(_array, 0, _count);
    }

    /// <summary>
    /// Reverses the order of the elements in the specified range.
    /// </summary>
    /// <param name="index">The index of where the range starts.</param>
    /// <param name="count">The count of items in the range</param>
    public virtual void Reverse(int index, int count)
    {
        // Validate the index and count
        if(index < 0)
        {
            throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
        }

        if(count < 0)
        {
            throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
        }

        if(index + count > _count)
        {
            throw new ArgumentException(Models.argumentInvalidRange);
        }

        // Empty or one element range
        if(count <= 1 || _count <= 1)
        {
            return;
        }

        // Increment the version
        _version++;

        // Reverse elements
        Array.Reverse(_array, index, count);
    }

    /// <summary>
    /// Sorts the elements in the entire collection.
    /// </summary>
    public virtual void Sort()
    {
        // Empty or one element collection
        if(_count <= 1)
        {
            return;
        }

        // Increment the version
        _version++;

        // Sort
        Array.Sort(_array, 0, _count);
    }

    /// <summary>
    /// Sorts the elements in the entire collection using the specified comparer.
    /// </summary>
    /// <param name="comparer">The comparer to be used.</param>
    public virtual void Sort(IComparer comparer)
    {
        // Empty or one element collection
        if(_count <= 1)
        {
            return;
        }

        // Increment the version
        _version++;

        // Sort
        Array.Sort(_array, 0, _count, comparer);
    }

    /// <summary>
    /// Sorts the elements in the specified range using the specified comparer.
    /// </summary>
    /// <param name="index">The starting index of the range to sort.</param>
    /// <param name="count"> The number of items to sort.</param>
    /// <param name="comparer">The comparer to be used.</param>
    /// <exception cref="ArgumentException">index and count do not denote a valid range of elements in the collection.</exception>
    public virtual void Sort(int index, int count, IComparer comparer)
    {
        // Validate the index and count
        if(index < 0)
        {
            throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
        }

        if(count < 0)
        {
            throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
        }

        if(index + count > _count)
        {
            throw new ArgumentException(Models.argumentInvalidRange);
        }

        // Empty or one element range
        if(count <= 1 || _count <= 1)
        {
            return;
        }

        // Increment the version
        _version++;

        // Sort
        Array.Sort(_array, index, count, comparer);
    }

/// <summary>
/// Copies the elements of the collection to a new array.
/// </summary>
/// <returns>An array containing copies of the elements of the collection.</returns>
public virtual MachineType[] ToArray()
{
    // New array
    MachineType[] items = new MachineType[_count];
            
    // Copy elements
    Array.Copy(_array, items, _count);

    return items;
}

/// <summary>
/// Sets the capacity to the actual number of elements in the collection.      
/// </summary>
public virtual void TrimToSize()
{
    // Goes through the Capacity setter, so an empty list ends with 16 slots.
    Capacity = _count;
}

#endregion

        #region Methods

        /// <summary>
        /// Checks the enum index.
        /// </summary>
        /// <param name="index">The index.</param>
        private void CheckEnumIndex(int index)
        {
            // Fails before the first MoveNext (index -1) and after the end (index equal to Count).
            if(index < 0 || index >= _count)
            {
                throw new InvalidOperationException(Models.enumeratorCollectionElement);
            }
        }

        /// <summary>
        /// Checks the enum version.
        /// </summary>
        /// <param name="version">The version.</param>
        private void CheckEnumVersion(int version)
        {
            if(version != _version)
            {
                throw new InvalidOperationException(Models.enumeratorInvalidated);
            }
        }

        /// <summary>
        /// Checks the target array.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Index of the array.</param>
        private void CheckTargetArray(Array array, int arrayIndex)
        {
            // Validate the array
            if(array == null)
            {
                throw new ArgumentNullException(Models.array);
            }

            // Multiple dimensions
            if(array.Rank > 1)
            {
                throw new ArgumentException(Models.argumentMultidimensional, Models.array);
            }

            // Validate array index
            if(arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
            }
            
            // An index equal to the length passes here; the space check below then allows it only when nothing is copied.
            if(arrayIndex > array.Length)
            {
                throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            }

            // Validate space
            if(_count > array.Length - arrayIndex)
            {
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
            }
        }

        /// <summary>
        /// Ensures the minimum capacity of the list.
        /// </summary>
        /// <param name="minimum">The minimum capacity of list.</param>
        private void EnsureCapacity(int minimum)
        {
            // New capacity
            int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;

            // Minimum capacity
            if(capacity < minimum)
            {
                capacity = minimum;
            }

            Capacity = capacity;
        }

        /// <summary>
        /// Validates the specified index.
        /// </summary>
        /// <param name="index">The index to validate.</param>
        private void ValidateIndex(int index)
        {
            // Check Index
            if(index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }

            if(index >= _count)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
        }

        #endregion

    #region MachineTypeCollection::Enumerator Class

    /// <summary>
    /// Represents an Enumerator.
    /// </summary>
    [Serializable] private sealed class Enumerator : IEnumerator
    {
        #region Class Members

        /// <summary>
        /// The collection
        /// </summary>
        private readonly MachineTypeCollection _collection;

        /// <summary>
        /// The version
        /// </summary>
        private readonly int _version;

        /// <summary>
        /// The index
        /// </summary>
        private          int _index;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Enumerator"/> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        internal Enumerator(MachineTypeCollection collection)
        {
            // Set defaults
            _collection = collection;
            // Any later change bumps the collection version away from this copy.
            _version = collection._version;

            _index = -1;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current.
        /// </summary>
        /// <value>The current.</value>
        public MachineType Current
        {
            get
            {
                // The index check runs first, so reading past the end reports a position error
                // even if the list has also changed.
                _collection.CheckEnumIndex(_index);
                _collection.CheckEnumVersion(_version);

                return _collection[_index];
            }
        }

        /// <summary>
        /// Gets the current element in the collection.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns><c>True</c> if the enumerator was successfully advanced to the next element, <c>false</c> if the enumerator has reached the end of the collection.</returns>
        public bool MoveNext()
        {
            _collection.CheckEnumVersion(_version);

            // Compares against the live Count. After the end, each call keeps increasing the index
            // and returns false.
            return ++_index < _collection.Count;
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            _collection.CheckEnumVersion(_version);

            _index = -1;
        }

        #endregion
    }

    #endregion
}
}
