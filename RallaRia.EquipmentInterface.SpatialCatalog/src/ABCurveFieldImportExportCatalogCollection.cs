namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    using System;
    using System.Collections;
    using RallaRia.Exceptions;
    

    /// <summary>
    /// Strongly typed collection class for ABCurveFieldImportExportCatalog
    /// </summary>
    [Serializable()]
    public class ABCurveFieldImportExportCatalogCollection : IList, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Default constructor for ABCurveFieldImportExportCatalogCollection.
        /// </summary>
        public ABCurveFieldImportExportCatalogCollection()
        {
            // A new collection starts with room for 16 entries, so the first 16 adds never
            // reallocate.
            _array = new ABCurveFieldImportExportCatalog[_defaultCapacity];
        }

        /// <summary>
        /// Creates a new ABCurveFieldImportExportCatalogCollection with the specified initial capacity.
        /// </summary>
        /// <param name="capacity">
        /// The initial capacity for this collection.
        /// </param>
        public ABCurveFieldImportExportCatalogCollection(int capacity)
        {
            if (capacity < 0)
            {
                // The check runs before the array is allocated, so a negative capacity never
                // reaches the array constructor.
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
            }
            _array = new ABCurveFieldImportExportCatalog[capacity];
        }

        /// <summary>
        /// Copies the elements of another ABCurveFieldImportExportCatalogCollection to the end of this collection.
        /// </summary>
        /// <param name="collection">
        /// ABCurveFieldImportExportCatalogCollection to copy to the end.
        /// </param>
        public ABCurveFieldImportExportCatalogCollection(ABCurveFieldImportExportCatalogCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
            }
            // The array is sized exactly to the source, so the AddRange call that follows copies
            // without growing it. An empty source gives a zero-length array, which the next Add
            // grows to 16.
            _array = new ABCurveFieldImportExportCatalog[collection.Count];
            AddRange(collection);
        }

        /// <summary>
        /// Copies the elements of an array to the end of this collection. 
        /// Only ABCurveFieldImportExportCatalog are permitted.
        /// </summary>
        /// <param name="array">
        /// Array containing ABCurveFieldImportExportCatalog object to copy to the end.
        /// </param>
        public ABCurveFieldImportExportCatalogCollection(FieldImportExportCatalog[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }
            // The array is sized to the source length, so AddRange fills it without a
            // reallocation.
            _array = new ABCurveFieldImportExportCatalog[array.Length];
            AddRange(array);
        }

        #endregion

        #region Operations (type-specific)
        
        /// <summary>
        /// The capacity used when no capacity is specified.
        /// </summary>
        private const int _defaultCapacity = 16;

        /// <summary>
        /// The collection elements are stored in an underlying Array. 
        /// For performance, we return a reference to the Array instead of a copy.
        /// It is paramount that the independent implementors of this collection 
        /// do not modify the actual collection. 
        /// This implies that the Array returned by InnerArray should never be changed.
        /// </summary>
        protected virtual ABCurveFieldImportExportCatalog[] InnerArray
        {
            // This returns the live backing array, not a copy. Slots at Count and beyond are
            // unused and may hold null, so readers must stop at Count.
            get { return _array; }
        }
        
        /// <summary>
        /// Gets or sets the number of elements
        /// this collection can contain.
        /// </summary>
        public virtual int Capacity 
        { 
            get
            {
                return _array.Length;
            }
            set
            {
                // Setting the current capacity is a no-op and keeps the existing array.
                if (value == _array.Length)
                {
                    return;
                }
                // Shrinking below Count would drop stored elements, so it is rejected.
                if (value < _count)
                {
                    ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value , Strings.valueLessThanCount));
                }
                // A requested capacity of zero is replaced by a fresh array of 16 slots. This is
                // safe only because the check above has already proved that Count is zero.
                if (value == 0)
                {
                    _array = new ABCurveFieldImportExportCatalog[_defaultCapacity];
                    return;
                }
                ABCurveFieldImportExportCatalog[] temp = new ABCurveFieldImportExportCatalog[value];
                // Only the first Count slots are copied; the rest of the new array starts null.
                Array.Copy(_array, temp, _count);
                _array = temp;
            }
        }
                
        /// <summary>
        /// Gets the ABCurveFieldImportExportCatalog at the
        /// specified index.
        /// </summary>                
        /// <value>
        /// <para>The <see cref="ABCurveFieldImportExportCatalog"/> at each valid index.</para>
        /// </value>        
        public virtual ABCurveFieldImportExportCatalog this[int index]
        {
            // ValidateIndex checks the index against Count, not against Capacity, so spare slots
            // beyond Count cannot be read through the indexer.
            get { return _array[ValidateIndex(index)]; }
            set 
            {
                ValidateIndex(index);
                // The version changes before the write, so any open enumerator throws on its next
                // step even if the same element is stored again.
                ++_version;
                _array[index] = value; 
            }
        }

        /// <summary>
        /// Adds an ABCurveFieldImportExportCatalog to the end of this collection.
        /// </summary>
        /// <param name="value">The <see cref="ABCurveFieldImportExportCatalog"/> to add.</param>
        /// <returns>The index at which the value has been added.</returns>
        public virtual int Add(ABCurveFieldImportExportCatalog value)
        {
            // Growth happens only when every slot is full. EnsureCapacity doubles the array, so a
            // run of adds costs amortised constant time per add.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            _array[_count] = value;
            // The index is returned before Count is incremented, so it is the slot just written.
            // For example, adding to a collection of 3 returns 3 and leaves Count at 4.
            return _count++;
        }
        
        /// <summary>
        /// Copies the elements of another collection to the end of this collection.
        /// Only ABCurveFieldImportExportCatalogs are permitted.
        /// </summary>
        public virtual void AddRange(ABCurveFieldImportExportCatalogCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
            }
            // An empty source returns before the version changes, so enumerators stay valid.
            if (collection.Count == 0)
            {
                return;
            }
            // Capacity grows at most once per call, to at least Count plus the source count.
            if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }
            ++_version;
            // The source's backing array is read up to the source's Count only. This is a shallow
            // copy, so both collections then share the same element objects.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// Copies the elements of an array to the end of this collection.
        /// Only ABCurveFieldImportExportCatalogs are permitted.
        /// </summary>
        public virtual void AddRange(FieldImportExportCatalog[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }
            // An empty array returns before the version changes, so enumerators stay valid.
            if (array.Length == 0)
            {
                return;
            }
            // Capacity grows at most once, to at least Count plus the array length.
            if (_count + array.Length > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }
            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Searches the sorted filled elements of this collection
        /// for a specific object using a binary search.
        /// </summary>
        /// <returns>
        /// The index of the object if found; otherwise a negative number.
        /// </returns>
        public virtual int BinarySearch(FieldImportExportCatalog value)
        {
            // The search covers only the first Count slots, so null spare slots never take part.
            // The result is meaningful only if those elements are already sorted in the order
            // their default comparison uses. A negative result is the bitwise complement of the
            // insertion point.
            return Array.BinarySearch(_array, 0, _count, value);
        }

        #endregion

        #region Operations (type-independent)

        private ABCurveFieldImportExportCatalog[] 
            _array;
        private int 
            _count,
            _version;

        /// <summary>
        /// The number of actual elements in this collection.
        /// </summary>
        public virtual int Count
        {
            get { return _count; }
        }
      
        /// <summary>
        /// Removes all elements from this collection.
        /// </summary>
        public virtual void Clear()
        {
            // Clearing an empty collection leaves the version unchanged, so enumerators stay
            // valid.
            if (_count == 0)
            {
                return;
            }
            ++_version;
            // Nulling the used slots drops references to the removed elements; the capacity stays
            // as it was.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Creates a shallow copy of this collection.
        /// </summary>
        public virtual object Clone()
        {
            // The clone's capacity is exactly Count. With Count 0 the constructor allocates a
            // zero-length array, and the clone's next Add grows it to 16.
            ABCurveFieldImportExportCatalogCollection collection = new ABCurveFieldImportExportCatalogCollection(_count);
            Array.Copy(_array, 0, collection._array, 0, _count);
            collection._count = _count;
            // The clone copies the version number, but its enumerators only ever check the clone's
            // own version.
            collection._version = _version;
            return collection;
        }

        /// <summary>
        /// Determines whether a given <see cref="ABCurveFieldImportExportCatalog"/> is in this collection.
        /// </summary>
        /// <param name="value">The <see cref="ABCurveFieldImportExportCatalog"/> to check for.</param>
        /// <returns><c>true</c> if value is found in this collection; <c>false</c> otherwise.
        /// <seealso cref="IndexOf(ABCurveFieldImportExportCatalog)"/></returns>
        public bool Contains(ABCurveFieldImportExportCatalog value)
        {
            // Linear search
            return IndexOf(value) >= 0;
        }
        
        /// <summary>
        /// Copies the entire collection to a one-dimensional
        /// array.
        /// </summary>
        /// <param name="array">The one-dimensional array to copy to.</param>        
        public virtual void CopyTo(ABCurveFieldImportExportCatalog[] array)
        {
            this.CheckTargetArray(array, 0);
            // CheckTargetArray has already confirmed that Count elements fit at index 0.
            Array.Copy(_array, array, _count);
        }

        /// <summary>
        /// Copies the entire collection to a one-dimensional
        /// array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional array to copy to.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
        public virtual void CopyTo(ABCurveFieldImportExportCatalog[] array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            // CheckTargetArray has already confirmed that Count elements fit starting at
            // arrayIndex.
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through
        /// a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/>
        /// that can be used to iterate through a collection.</returns>
        public virtual IEnumerator GetEnumerator()
        {
            // The enumerator captures the current version, so any change made through the
            // collection's mutating methods invalidates it.
            return new Enumerator(this);
        }

        /// <summary>
        /// Retrieves the index of a given <see cref="ABCurveFieldImportExportCatalog"/> object in the collection.
        /// </summary>
        /// <param name="value">The <see cref="ABCurveFieldImportExportCatalog"/> object whose index is to be retrieved.</param>
        /// <returns>The zero-based index of the value object if found in the collection; otherwise, -1.</returns>
        public virtual int IndexOf(ABCurveFieldImportExportCatalog value)
        {
            // The search is limited to Count, so searching for null does not match an unused spare
            // slot. It returns -1 when the value is not found.
            return Array.IndexOf(_array, value, 0, _count);
        }

        /// <summary>
        /// Inserts a value into this collection at a
        /// specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which value is inserted.</param>
        /// <param name="value"><see cref="ABCurveFieldImportExportCatalog"/> to insert.</param>
        /// 
        public virtual void Insert(int index, ABCurveFieldImportExportCatalog value)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }
            // An index equal to Count is allowed and appends to the end.
            if (index > _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
            }
            // Capacity grows before the shift, so moving elements one slot right always has room.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            if (index < _count)
            {
                // Array.Copy handles overlapping ranges within the same array, so shifting right
                // by one does not overwrite elements still to be moved.
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            ++_count;
        }

        /// <summary>
        /// Removes the first occurrence of a specific <see cref="ABCurveFieldImportExportCatalog"/>
        /// from this collection.
        /// </summary>
        /// <param name="value">The <see cref="ABCurveFieldImportExportCatalog"/> value to remove from this collection.</param>
        public virtual void Remove(ABCurveFieldImportExportCatalog value)
        {
            // Only the first match is removed. A value that is not present leaves the collection
            // and its version unchanged.
            int index = IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Removes the element at the specified index from
        /// this collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;
            // Count is decremented inside the condition. Elements shift left only when the removed
            // slot was not the last one.
            if (index < (_count -= 1))
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            // The slot freed at the old end is nulled, so the collection holds no stale reference
            // to the moved element.
            _array[_count] = null;
        }

        /// <summary>
        /// Removes a range of elements from this collection.
        /// </summary>
        /// <param name="index">The zero-based index at which the range starts.</param>
        /// <param name="count">The number of elements to remove.</param>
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
            // Together with the two checks above, this guarantees that the range lies inside the
            // used slots. For example, with Count 5, index 3 and count 2 is accepted, but index 3
            // and count 3 throws.
            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }
            // A zero-length range is validated first and then returns without changing the
            // version.
            if (count == 0)
            {
                return;
            }
            ++_version;
            // Count is reduced by the range length inside the condition. The tail moves left only
            // when elements follow the removed range.
            if (index < (_count -= count))
            {
                Array.Copy(_array, index + count, _array, index, _count - index);
            }
            // The count slots just past the new Count now hold stale duplicates or removed
            // elements, and they are nulled.
            Array.Clear(_array, _count, count);
        }

        /// <summary>
        /// Reverses the order of the elements in this collection.
        /// </summary>
        public virtual void Reverse()
        {
            // Zero or one element is already in reversed order, so the version stays unchanged.
            if (_count <= 1)
            {
                return;
            }
            ++_version;
            Array.Reverse(_array, 0, _count);
        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to reverse.</param>
        /// <param name="count">The number of elements in the range to reverse.</param>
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
            // A range of zero or one element is unchanged by reversing, so the method returns
            // before the version changes.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            ++_version;
            Array.Reverse(_array, index, count);
        }
        
        /// <summary>
        /// Sorts the elements in this collection.
        /// </summary>
        public virtual void Sort()
        {
            // Zero or one element is already sorted, so the version stays unchanged.
            if (_count <= 1)
            {
                return;
            }
            ++_version;
            // This uses each element's IComparable implementation. If there are at least two
            // elements and an element does not implement it, Array.Sort throws
            // InvalidOperationException.
            Array.Sort(_array, 0, _count);
        }
                 
        /// <summary>
        /// Sorts the elements in this collection.
        /// </summary>
        /// <param name="comparer">
        /// <para>The <see cref="IComparer"/> to use when comparing elements.</para>
        /// <para>-or-</para>
        /// <para>Null to use <see cref="Comparer.Default"/>.</para>
        /// </param>
        /// <exception cref="ArgumentException">
        /// The implementation of <paramref name="comparer"/> caused an error during the sort. 
        /// For example, it might not return 0 when comparing an object with itself.
        /// </exception>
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
        /// Sorts the elements in a range of elements in this collection.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to sort.</param>
        /// <param name="count">The number of elements in the range to sort.</param>
        /// <param name="comparer">
        /// <para>The <see cref="IComparer"/> to use when comparing elements.</para>
        /// <para>-or-</para>
        /// <para>Null to use <see cref="Comparer.Default"/>.</para>
        /// </param>
        /// <exception cref="ArgumentException">
        /// The implementation of <paramref name="comparer"/> caused an error during the sort. 
        /// For example, it might not return 0 when comparing an object with itself.
        /// </exception>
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
            // Ranges of zero or one element need no sorting, so the version stays unchanged.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            ++_version;
            Array.Sort(_array, index, count, comparer);
        }
            
        /// <summary>
        /// Copies the elements of this collection to a new array.
        /// </summary>
        /// <returns>An array containing copies of the elements of this collection.</returns>
        public virtual ABCurveFieldImportExportCatalog[] ToArray()
        {
            // The new array has exactly Count elements and no spare slots. It is independent of
            // the backing array, but the elements themselves are shared.
            ABCurveFieldImportExportCatalog[] array = new ABCurveFieldImportExportCatalog[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        /// <summary>
        /// Sets the capacity to the actual number of elements in the collection.
        /// </summary>
        public virtual void TrimToSize()
        {
            // With Count 0, this sets the capacity to 16 rather than 0, because of the zero case
            // in the Capacity setter.
            this.Capacity = _count;
        }

        private void CheckEnumIndex(int index)
        {
            // Current is invalid before the first MoveNext and after MoveNext has returned false.
            if (index < 0 || index >= _count)
            {
                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
            }
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
            {
                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
            }
        }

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
            // The space from arrayIndex to the end of the target must hold all Count elements.
            if (_count > array.Length - arrayIndex)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
            }
        }

        private void EnsureCapacity(int minimum)
        {
            // Growth doubles the array; a zero-length array grows to 16 instead, because doubling
            // zero would give zero. For example, 16 grows to 32.
            int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

            // A bulk add can need more than double. For example, adding 50 elements to a full
            // array of 16 grows it to 66, not 32.
            if (newCapacity < minimum)
            {
                newCapacity = minimum;
            }

            this.Capacity = newCapacity;
        }

        private int ValidateIndex(int index)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }
            // The index is checked against Count, not Capacity, so spare slots cannot be reached
            // through the indexer.
            if (index >= _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
            }
            return index;
        }

        // Based on Array Enumerator
        [Serializable()] 
        private sealed class Enumerator : IEnumerator
        {
            internal Enumerator(ABCurveFieldImportExportCatalogCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }
            
            public ABCurveFieldImportExportCatalog Current
            {
                get
                {
                    // The index check runs before the version check, so reading Current before
                    // MoveNext reports a position error.
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    return _collection[_index];
                }
            }
            
            object IEnumerator.Current
            {
                get { return this.Current; }
            }
            
            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // The index keeps advancing past the end, so Current keeps throwing until Reset is
                // called.
                return ++_index < _collection.Count;
            }
            
            public void Reset()
            {
                // Reset also throws if the collection has changed since the enumerator was
                // created.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }

            private readonly ABCurveFieldImportExportCatalogCollection _collection;
            private readonly int _version;
            private int _index;
        }

        #endregion

        #region IList Members

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // A value of another type is converted to null by the as cast and stored as null,
                // without an exception.
                this[index] = value as ABCurveFieldImportExportCatalog;
            }
        }

        int System.Collections.IList.Add(object value)
        {
            // A value of another type is added as null, because the as cast yields null.
            return this.Add(value as ABCurveFieldImportExportCatalog);
        }

        bool System.Collections.IList.Contains(object value)
        {
            return this.Contains(value as ABCurveFieldImportExportCatalog);
        }

        int System.Collections.IList.IndexOf(object value)
        {
            return this.IndexOf(value as ABCurveFieldImportExportCatalog);
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            this.Insert(index, value as ABCurveFieldImportExportCatalog);
        }

        void System.Collections.IList.Remove(object value)
        {
            // This uses a direct cast rather than as, so a value of another type throws
            // InvalidCastException instead of being ignored.
            this.Remove((ABCurveFieldImportExportCatalog)value);
        }

		#endregion

		#region ICollection Members
		public virtual bool IsSynchronized
        {
            get { return false; }
        }

        public virtual object SyncRoot
        {
            // The collection itself serves as the lock object. Nothing in the collection takes
            // this lock, so callers must lock on it themselves.
            get { return this; }
        }

        void System.Collections.ICollection.CopyTo(Array array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
