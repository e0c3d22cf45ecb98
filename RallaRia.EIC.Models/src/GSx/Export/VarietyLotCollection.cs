using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// An collection that stores 'VarietyLot' objects.
    /// </summary>
    /// <seealso cref="VarietyLot"></seealso>
    [Serializable()]
    public class VarietyLotCollection : IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Starting size for the parameterless constructor, for EnsureCapacity when the array has
        /// length zero, and for Capacity set to zero.
        /// </summary>
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Backing store. Only slots 0 to _count-1 hold elements; every slot from _count onward is
        /// kept null.
        /// </summary>
        private VarietyLot[] _array;
        /// <summary>
        /// Number of live elements. It is always between zero and _array.Length.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// Bumped by every change to the contents. Enumerators capture it and throw once it no
        /// longer matches.
        /// </summary>
        private int _version = 0;

        #region constructors

        /// <summary>
        /// Initializes a new instance of the VarietyLotCollection class that is empty 
        /// and has the default initial capacity.
        /// </summary>
        public VarietyLotCollection()
        {
            _array = new VarietyLot[_defaultCapacity];
        }

        /// <summary>
        /// Initializes a new instance of the VarietyLotCollection class that is empty
        /// and has the specified initial capacity.
        /// </summary>
        /// <param name="capacity">The number of elements that the new list can initially store. </param>
        public VarietyLotCollection(int capacity)
        {
            // Zero is accepted. The first Add then goes through EnsureCapacity, which starts over
            // at the default capacity.
            if (capacity < 0) { throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative); }
            _array = new VarietyLot[capacity];
        }

        /// <summary>
        /// Initializes a new instance of the VarietyLotCollection class that contains 
        /// elements copied from the specified VarietyLotCollection.
        /// </summary>
        /// <param name="collection">The VarietyLotCollection whose elements are copied to 
        /// the new list.</param>
        public VarietyLotCollection(VarietyLotCollection collection)
        {
            if (collection == null) { throw new ArgumentNullException(Models.collection); }
            // Sized to the source count so AddRange fits without growing. An empty source gives a
            // zero-length array.
            _array = new VarietyLot[collection.Count];
            AddRange(collection);
        }

        /// <summary>
        /// Initializes a new instance of the VarietyLotCollection class that contains 
        /// elements copied from the specified array.
        /// </summary>
        /// <param name="array">The array whose elements are copied to the new list.</param>
        public VarietyLotCollection(VarietyLot[] array)
        {
            if (array == null) { throw new ArgumentNullException(Models.array); }
            // Sized to the array length so AddRange copies without reallocating.
            _array = new VarietyLot[array.Length];
            AddRange(array);
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Gets an array of VarietyLots.
        /// </summary>
        protected virtual VarietyLot[] InnerArray { get { return _array; } }

        #endregion properties

        #region IList Members

        /// <summary>
        /// Gets or sets the number of elements that the VarietyLotCollection can contain.
        /// </summary>
        /// <remarks>
        /// Note that the Capacity property is an optimization method that does not affect Count. 
        /// Therefore, the Capacity property is not suitable for storing the number of entries 
        /// in the VarietyLotCollection. Using the Capacity property as a count structure 
        /// results in unproductive memory consumption that grows exponentially with the number, 
        /// not size, of entries. To remove all the extra capacity allocated for a 
        /// VarietyLotCollection, call the TrimToSize method. You can also set Capacity 
        /// explicitly to the value of the Count property, but this is not recommended 
        /// because performance might suffer from excessive reallocation.
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Capacity is set to a value that is less than Count.</exception>
        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                // Setting the current length is a no-op, so TrimToSize on an already trimmed list
                // allocates nothing.
                if (value == _array.Length) { return; }
                // Shrinking below Count would drop live elements, so it is refused.
                if (value < _count) { throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount); }

                // Capacity zero is only reachable with Count zero. It gets the default capacity
                // rather than an empty array, so TrimToSize on an empty list leaves 16 slots.
                if (value == 0) { _array = new VarietyLot[_defaultCapacity]; return; }

                VarietyLot[] newArray = new VarietyLot[value];
                // Only the live elements are copied. The larger tail of the new array starts out
                // null.
                Array.Copy(_array, newArray, _count);
                _array = newArray;
            }
        }

        /// <summary>
        /// Gets the number of VarietyLots actually contained in the VarietyLotCollection.
        /// </summary>
        public virtual int Count { get { return _count; } }

        /// <summary>
        /// Gets a value indicating whether the VarietyLotCollection has a fixed size.
        /// </summary>
        public virtual bool IsFixedSize { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether the VarietyLotCollection is read-only.
        /// </summary>
        public virtual bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether access to the VarietyLotCollection is synchronized.
        /// </summary>
        public virtual bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Gets or sets the VarietyLot at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <value>The element at the specified index.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// index is not a valid index in the VarietyLotCollection.</exception>
        public virtual VarietyLot this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index);
                // Replacing an element counts as a change, so open enumerators are invalidated
                // even though Count stays the same.
                _version++;
                _array[index] = value;
            }
        }

        /// <summary>
        /// Gets or sets the VarietyLot at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set.</param>
        /// <value>The element at the specified index.</value>
        /// <exception cref="ArgumentOutOfRangeException">
        /// index is not a valid index in the VarietyLotCollection.</exception>
        object IList.this[int index]
        {
            get { return this[index]; }
            // A non-VarietyLot value becomes null through "as" rather than throwing, so a
            // wrong-typed set stores null.
            set { this[index] = value as VarietyLot; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the VarietyLotCollection.
        /// </summary>
        public virtual object SyncRoot { get { return this; } }

        /// <summary>
        /// Adds a VarietyLot to the end of the VarietyLotCollection.
        /// </summary>
        /// <param name="value">The VarietyLot to be added to the end of the VarietyLotCollection.</param>
        /// <returns>The index at which the value has been added.</returns>
        public virtual int Add(VarietyLot value)
        {
            // Grows only when full. EnsureCapacity at least doubles, so a run of Adds costs
            // amortised constant time.
            if (_count == _array.Length) { EnsureCapacity(_count + 1); }

            _version++;
            _array[_count] = value;
            // Post-increment returns the slot just written, which is the index of the new element.
            return _count++;
        }

        /// <summary>
        /// Adds a VarietyLot to the end of the VarietyLotCollection.
        /// </summary>
        /// <param name="value">The VarietyLot to be added to the end of the VarietyLotCollection.</param>
        /// <returns>The index at which the value has been added.</returns>
        int IList.Add(object value) { return Add(value as VarietyLot); }

        /// <summary>
        /// Adds the elements of an VarietyLotCollection to the end of the VarietyLotCollection.
        /// </summary>
        /// <param name="collection">
        /// The VarietyLotCollection whose elements should be added to the end of 
        /// the VarietyLotCollection. The collection itself cannot be null, but it can contain 
        /// elements that are null.</param>
        public virtual void AddRange(VarietyLotCollection collection)
        {
            if (collection == null) { throw new ArgumentNullException(Models.collection); }
            // An empty source leaves the version unchanged, so enumerators stay valid.
            if (collection.Count == 0) { return; }
            // Passing the exact total lets EnsureCapacity jump past double when the source is
            // large. For example, length 16 with count 10 plus 40 incoming gives 50, not 32.
            if (_count + collection.Count > _array.Length) { EnsureCapacity(_count + collection.Count); }

            _version++;
            // Reads the source's backing array directly, so only its first Count slots are copied.
            // Adding the collection to itself copies its own first Count slots.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// Adds the elements of a VarietyLot array to the end of the VarietyLotCollection.
        /// </summary>
        /// <param name="array">
        /// The array whose elements should be added to the end of the VarietyLotCollection. 
        /// The array itself cannot be null, but it can contain elements that are null.</param>
        public virtual void AddRange(VarietyLot[] array)
        {
            if (array == null) { throw new ArgumentNullException(Models.array); }
            // An empty array is a no-op and does not bump the version.
            if (array.Length == 0) { return; }
            if (_count + array.Length > _array.Length) { EnsureCapacity(_count + array.Length); }

            _version++;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Search this VarietyLotCollection for a specified value.
        /// </summary>
        /// <param name="value">The value to locate in the VarietyLotCollection. 
        /// The value can be null.</param>
        /// <returns>
        /// Returns the zero-based index of value within the sorted 
        /// VarietyLotCollection, if found; otherwise, a negative number.
        /// </returns>
        public virtual int BinarySearch(VarietyLot value)
        {
            // Only meaningful if the live range is already sorted by the elements' IComparable
            // order. A miss returns the bitwise complement of the insertion point.
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Removes all entries from the VarietyLotCollection.
        /// </summary>
        public virtual void Clear()
        {
            // Clearing an empty list does not bump the version.
            if (_count == 0) { return; }

            _version++;
            // Nulls the live slots so the removed elements are no longer referenced. Capacity is
            // kept.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Creates a shallow copy of the VarietyLotCollection.
        /// </summary>
        public virtual object Clone()
        {
            // The new array is exactly Count long. A zero Count gives an empty array, which grows
            // to the default capacity on its first Add.
            VarietyLotCollection newColl = new VarietyLotCollection(_count);
            // Shallow copy: both collections hold the same element references.
            Array.Copy(_array, 0, newColl._array, 0, _count);
            newColl._count = _count;
            // The version is copied too. Enumerators on the clone still start from its own current
            // version.
            newColl._version = _version;
            return newColl;
        }

        /// <summary>
        /// Determines whether the VarietyLotCollection contains a specific element.
        /// </summary>
        /// <param name="value">The VarietyLot to locate in the VarietyLotCollection.</param>
        /// <returns><b>True</b> is the VarietyLot is found in the VarietyLotCollection; 
        /// otherwise, <b>False</b>.</returns>
        public bool Contains(VarietyLot value) { return (IndexOf(value) >= 0); }

        /// <summary>
        /// Determines whether the VarietyLotCollection contains a specific element.
        /// </summary>
        /// <param name="value">The VarietyLot to locate in the VarietyLotCollection.</param>
        /// <returns><b>True</b> is the VarietyLot is found in the VarietyLotCollection; 
        /// otherwise, <b>False</b>.</returns>
        bool IList.Contains(object value) { return Contains(value as VarietyLot); }

        /// <summary>
        /// Copies the entire VarietyLotCollection to a compatible one-dimensional array.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional array that is the destination of the elements copied from 
        /// VarietyLotCollection. The array must have zero-based indexing.</param>
        /// <exception cref="ArgumentNullException">array is null.</exception>
        /// <exception cref="ArgumentException">array is multidimensional.</exception>
        public virtual void CopyTo(VarietyLot[] array)
        {
            // Validation runs first, so a target that is too short throws before any element is
            // copied.
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        /// <summary>
        /// Copies the entire VarietyLotCollection to a compatible one-dimensional array, 
        /// starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional array that is the destination of the elements copied from 
        /// VarietyLotCollection. The array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        /// <exception cref="ArgumentNullException">array is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>arrayIndex is less than zero.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para>array is multidimensional.</para>
        /// <para>-or-</para>
        /// <para>arrayIndex is equal to or greater than the length of array.</para>
        /// <para>-or-</para>
        /// <para>The number of elements in the source VarietyLotCollection is greater than 
        /// the available space from arrayIndex to the end of the destination array.</para>
        /// <para>-or-</para>
        /// <para>Type VarietyLot cannot be cast automatically to the type of the destination array.</para>
        /// </exception>
        public virtual void CopyTo(VarietyLot[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }
        void ICollection.CopyTo(Array array, int arrayIndex) { CheckTargetArray(array, arrayIndex); Array.Copy(_array, 0, array, arrayIndex, _count); }

        /// <summary>
        /// Returns an IEnumerator for the entire VarietyLotCollection.
        /// </summary>
        /// <returns>An IEnumerator for the entire VarietyLotCollection.</returns>
        public virtual IEnumerator GetEnumerator() { return new Enumerator(this); }

        /// <summary>
        /// Searches the VarietyLotCollection for a specified VarietyLot and 
        /// returns the zero-based index of the first occurrence within the entire VarietyLotCollection.
        /// </summary>
        /// <param name="value">
        /// The VarietyLot to locate in the VarietyLotCollection. 
        /// The value can be null.</param>
        /// <returns>
        /// The zero-based index of the first occurrence of value within the entire VarietyLotCollection, 
        /// if found; otherwise, -1.
        /// </returns>
        public virtual int IndexOf(VarietyLot value)
        {
            // The search is limited to the live range, so null tail slots never match a null
            // value.
            return Array.IndexOf(_array, value, 0, _count);
        }

        /// <summary>
        /// Searches the VarietyLotCollection for a specified VarietyLot and 
        /// returns the zero-based index of the first occurrence within the entire VarietyLotCollection.
        /// </summary>
        /// <param name="value">
        /// The VarietyLot to locate in the VarietyLotCollection. 
        /// The value can be null.</param>
        /// <returns>
        /// The zero-based index of the first occurrence of value within the entire VarietyLotCollection, 
        /// if found; otherwise, -1.
        /// </returns>
        int IList.IndexOf(object value) { return IndexOf(value as VarietyLot); }

        /// <summary>
        /// Inserts an element into the VarietyLotCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value should be inserted.</param>
        /// <param name="value">The VarietyLot to insert. The value can be null.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// index is less than zero.-or- 
        /// index is greater than Count.</exception>
        public virtual void Insert(int index, VarietyLot value)
        {
            if (index < 0) { throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative); }
            // An index equal to Count is allowed and appends.
            if (index > _count) { throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount); }

            // Growth happens before the shift so the slot at Count exists for the moved tail.
            if (_count == _array.Length) { EnsureCapacity(_count + 1); }

            _version++;
            if (index < _count)
            {
                // Shifts the tail one slot right. Array.Copy handles the overlapping ranges.
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            _count++;
        }

        /// <summary>
        /// Inserts an element into the VarietyLotCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value should be inserted.</param>
        /// <param name="value">The VarietyLot to insert. The value can be null.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// index is less than zero.-or- 
        /// index is greater than Count.</exception>
        void IList.Insert(int index, object value) { Insert(index, value as VarietyLot); }

        /// <summary>
        /// Removes the first occurrence of a specific object from the VarietyLotCollection.
        /// </summary>
        /// <param name="value">The VarietyLot to remove from the VarietyLotCollection. 
        /// The value can be null.</param>
        public virtual void Remove(VarietyLot value)
        {
            int index = IndexOf(value);
            if (index >= 0) { RemoveAt(index); }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the VarietyLotCollection.
        /// </summary>
        /// <param name="value">The VarietyLot to remove from the VarietyLotCollection. 
        /// The value can be null.</param>
        void IList.Remove(object value) { Remove((VarietyLot)value); }

        /// <summary>
        /// Removes the element at the specified index of the VarietyLotCollection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// index is less than zero.-or- 
        /// index is equal to or greater than Count.
        /// </exception>
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            _version++;
            // Count is decremented first, so it now indexes the last old element. No shift is
            // needed when removing the last one.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            // Nulls the vacated last slot to keep the tail null and drop the reference.
            _array[_count] = null;
        }

        /// <summary>
        /// Removes a range of elements from the VarietyLotCollection.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>index is less than zero.</para>
        /// <para>-or-</para>
        /// <para>count is less than zero.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para>index and count do not denote a valid range 
        /// of elements in the VarietyLotCollection.</para>
        /// </exception>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0) { throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative); }
            if (count < 0) { throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative); }
            // Overflow of index + count is not checked. With valid non-negative values, for
            // example index 3 and count 2, the range is 3 and 4 and needs Count of at least 5.
            if (index + count > _count) { throw new ArgumentException(Models.argumentInvalidRange); }

            // Validation comes before this early return, so a bad index still throws even when
            // count is zero.
            if (count == 0) { return; }

            _version++;
            _count -= count;
            if (index < _count)
            {
                // Moves the elements after the removed range down. For example, Count 10 with
                // index 2 and count 3 gives new Count 7 and copies slots 5 to 9 into 2 to 6.
                Array.Copy(_array, index + count, _array, index, _count - index);
            }
            // Clears the count slots freed at the end of the new live range.
            Array.Clear(_array, _count, count);
        }

        /// <summary>
        /// Reverses the order of the elements in the entire VarietyLotCollection.
        /// </summary>
        public virtual void Reverse()
        {
            // Zero or one element needs no work and does not bump the version.
            if (_count <= 1) { return; }

            _version++;
            Array.Reverse(_array, 0, _count);
        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        /// <param name="index">The zero-based index at which to start reversing.</param>
        /// <param name="count">The number of elements to reverse.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>index is less than zero.</para>
        /// <para>-or-</para>
        /// <para>count is less than zero.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para>index and count do not denote a valid range of elements in
        /// the VarietyLotCollection.</para>
        /// </exception>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0) { throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative); }
            if (count < 0) { throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative); }
            if (index + count > _count) { throw new ArgumentException(Models.argumentInvalidRange); }

            // A range of zero or one element is a no-op and leaves enumerators valid.
            if ((count <= 1) || (_count <= 1)) { return; }

            _version++;
            Array.Reverse(_array, index, count);
        }

        /// <summary>
        /// Sorts the elements in the entire VarietyLotCollection.
        /// </summary>
        public virtual void Sort()
        {
            // Uses each element's IComparable. Elements that are not comparable make Array.Sort
            // throw.
            if (_count <= 1) { return; }

            _version++;
            Array.Sort(_array, 0, _count);
        }

        /// <summary>
        /// Sorts the elements in the entire VarietyLotCollection using the specified comparer.
        /// </summary>
        /// <param name="comparer">
        /// The IComparer implementation to use when comparing elements.
        /// <p>-or-</p>
        /// <p>A null reference (Nothing in Visual Basic) to use the IComparable implementation of each 
        /// element.</p>
        /// </param>
        /// <exception cref="ArgumentException">The implementation 
        /// of comparer caused an error during the sort. For example, comparer might not 
        /// return 0 when comparing an item with itself.</exception>
        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1) { return; }

            _version++;
            // A null comparer falls back to IComparable.
            Array.Sort(_array, 0, _count, comparer);
        }

        /// <summary>
        /// Sorts the elements in a range of elements in VarietyLotCollection using the specified 
        /// comparer.
        /// </summary>
        /// <param name="index">The zero-based starting index of the VarietyLotCollection range to sort.
        /// </param>
        /// <param name="count">The length of the VarietyLotCollection range to sort.</param>
        /// <param name="comparer">The IComparer implementation to use when comparing elements.
        /// <p>-or-</p>
        /// <p>A null reference (Nothing in Visual Basic) to use the IComparable implementation of each 
        /// element.</p></param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para>index is less than zero.</para>
        /// <p>-or-</p>
        /// <para>count is less than zero.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para>index and count do not specify a valid range in the
        /// VarietyLotCollection.</para>
        /// <para>-or-</para><para>The implementation of comparer caused an error during the sort. 
        /// For example, comparer might not return 0 when comparing an item with itself.</para>
        /// </exception>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0) { throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative); }
            if (count < 0) { throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative); }
            if (index + count > _count) { throw new ArgumentException(Models.argumentInvalidRange); }

            if ((count <= 1) || (_count <= 1)) { return; }

            _version++;
            Array.Sort(_array, index, count, comparer);
        }

        /// <summary>
        /// Copies the elements of the VarietyLotCollection to a new VarietyLot array.
        /// </summary>
        /// <returns>A VarietyLot array containing copies of the elements of the VarietyLotCollection.</returns>
        public virtual VarietyLot[] ToArray()
        {
            // Exactly Count long. An empty list yields an empty array.
            VarietyLot[] array = new VarietyLot[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        /// <summary>
        /// Sets the capacity to the actual number of elements in the VarietyLotCollection.
        /// </summary>
        public virtual void TrimToSize() { Capacity = _count; }

        #endregion IList Members

        #region utility

        private void CheckEnumIndex(int index)
        {
            // Before the first MoveNext the index is -1, and after the last it equals Count, so
            // Current throws in both states.
            if ((index < 0) || (index >= _count)) { throw new InvalidOperationException(Models.enumeratorCollectionElement); }
        }

        private void CheckEnumVersion(int version)
        {
            // Any change since the enumerator was created fails here.
            if (version != _version) { throw new InvalidOperationException(Models.enumeratorInvalidated); }
        }
        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null) { throw new ArgumentNullException(Models.array); }
            if (array.Rank > 1) { throw new ArgumentException(Models.argumentMultidimensional, Models.array); }
            if (arrayIndex < 0) { throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative); }
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length) { throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex); }
            // Ensures the whole live range fits after arrayIndex.
            if (_count > (array.Length - arrayIndex)) { throw new ArgumentException(Models.argumentSectionCollection, Models.array); }
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubles, or uses the default when the array length is zero. For example, length 16
            // gives 32.
            int newCapacity = ((_array.Length == 0) ? _defaultCapacity : _array.Length * 2);
            // Raises the result to the requested minimum when doubling is not enough, as in
            // AddRange.
            if (newCapacity < minimum) { newCapacity = minimum; }
            Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0) { throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative); }
            if (index >= _count) { throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount); }
        }

        #endregion utility

        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            private readonly VarietyLotCollection _collection;
            private readonly int _version;
            private int _index;

            internal Enumerator(VarietyLotCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public VarietyLot Current
            {
                get
                {
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    // Goes through the indexer, which checks the index again against the current
                    // Count.
                    return _collection[_index];
                }
            }

            object IEnumerator.Current { get { return Current; } }

            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // The index grows past Count and stays there. Current then throws until Reset.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                // Reset also fails after a change; a new enumerator must be taken.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
