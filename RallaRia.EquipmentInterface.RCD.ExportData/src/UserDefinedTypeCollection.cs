using System;
using System.Collections;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Represents a strongly typed collection of <see cref="UserDefinedType"/> objects.
    /// </summary>
    /// <remarks>
    /// The capacity of a collection is the number of elements that the collection can store.
    /// As elements are added to a collection, the capacity is automatically increased by
    /// reallocating the internal array.
    /// </remarks>
    [Serializable]
    public class UserDefinedTypeCollection : IList, ICloneable
    {
        #region Constants

        /// <summary>
        /// Used by the parameterless constructor, by a Capacity of 0, and as the first growth size
        /// from an empty array.
        /// </summary>
        private const int _defaultCapacity = 16;

        #endregion

        #region Fields

        private UserDefinedType[] _array;
        /// <summary>
        /// Slots from _count up to the end of _array are kept null, so removed items are not held.
        /// </summary>
        private int _count;
        /// <summary>
        /// Changed by every mutation, so an enumerator that is live can detect that the collection
        /// was changed.
        /// </summary>
        private int _version;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDefinedTypeCollection"/> class.
        /// </summary>
        public UserDefinedTypeCollection()
        {
            _array = new UserDefinedType[_defaultCapacity];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDefinedTypeCollection"/> class
        /// with a specified capacity.
        /// </summary>
        /// <param name="capacity">Capacity of the collection.</param>
        public UserDefinedTypeCollection(int capacity)
        {
            // Zero is allowed here and gives an empty array, which the first Add grows to 16.
            if (capacity < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity,
                                                                                            "Argument cannot be negative."));

            _array = new UserDefinedType[capacity];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDefinedTypeCollection"/> class
        /// containing all elements from the specified collection.
        /// </summary>
        /// <param name="collection">Collection from which elements are to be copied.</param>
        public UserDefinedTypeCollection(UserDefinedTypeCollection collection)
        {
            if (collection == null)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));

            // Sized to exactly fit the source, so AddRange does not grow the array.
            _array = new UserDefinedType[collection.Count];
            AddRange(collection);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDefinedTypeCollection"/> class
        /// containing copies of elements from the specified array.
        /// </summary>
        /// <param name="array">Array from which elements are to be copied.</param>
        public UserDefinedTypeCollection(UserDefinedType[] array)
        {
            if (array == null)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));

            _array = new UserDefinedType[array.Length];
            AddRange(array);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the inner array that represents the collection.
        /// </summary>
        protected virtual UserDefinedType[] InnerArray
        {
            get { return _array; }
        }

        /// <summary>
        /// Gets or sets the capacity of the collection.
        /// </summary>
        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                // Setting the current size does nothing, so no copy is made.
                if (value == _array.Length)
                    // do nothing
                    return;

                if (value < _count)
                    RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value,
                                                                                                "Value cannot be less than Count."));

                if (value == 0)
                {
                    _array = new UserDefinedType[_defaultCapacity];
                    return;
                }

                UserDefinedType[] newArray = new UserDefinedType[value];
                // Only the live slots are copied; the rest of the new array stays null.
                Array.Copy(_array, newArray, _count);
                _array = newArray;
            }
        }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        public virtual int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        public virtual UserDefinedType this[int index]
        {
            get
            {
                ValidateIndex(index); // throws
                return _array[index];
            }
            set
            {
                ValidateIndex(index); // throws
                // Replacing an item counts as a change, so enumerators fail after it.
                ++_version;
                _array[index] = value;
            }
        }

        #endregion

        #region IList

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value of the wrong type is stored as null, not rejected.
            set { this[index] = value as UserDefinedType; }
        }

        /// <summary>
        /// Adds a <see cref="UserDefinedType"/> to the end of the collection.
        /// </summary>
        /// <param name="value">The <see cref="UserDefinedType"/> to be added to the end of the collection.</param>
        /// <returns>The index at which the value has been added.</returns>
        public virtual int Add(UserDefinedType value)
        {
            // Grows only when full. Growth doubles the array, so a full array of 16 becomes 32.
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;
            _array[_count] = value;
            // Returns the slot that was filled, then increments the count.
            return _count++;
        }

        int IList.Add(object value)
        {
            return Add(value as UserDefinedType);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        public virtual void Clear()
        {
            if (_count == 0)
                return;

            _version++;
            // Only the used slots are nulled; the capacity stays the same.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Determines whether the collection contains the specific element.
        /// </summary>
        /// <param name="value">The <see cref="UserDefinedType"/> to locate in the collection.</param>
        /// <returns>
        /// <b>true</b> if the collection contains the specified value; otherwise, <b>false</b>.
        /// </returns>
        public bool Contains(UserDefinedType value)
        {
            return IndexOf(value) >= 0;
        }

        bool IList.Contains(object value)
        {
            return Contains(value as UserDefinedType);
        }

        /// <summary>
        /// Searches for the specified <see cref="UserDefinedType"/> and returns the zero-based index of
        /// the first occurrence within the collection.
        /// </summary>
        /// <param name="value">The <see cref="UserDefinedType"/> to locate in the collection.</param>
        /// <returns>
        /// The zero-based index of the first occurrence of value within the collection,
        /// if found; otherwise, -1.
        /// </returns>
        public virtual int IndexOf(UserDefinedType value)
        {
            // The search is limited to the live range, so null padding slots do not match a null
            // value.
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as UserDefinedType);
        }

        /// <summary>
        /// Inserts a <see cref="UserDefinedType"/> element into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <b>value</b> should be inserted.</param>
        /// <param name="value">The <see cref="UserDefinedType"/> to insert.</param>
        public virtual void Insert(int index, UserDefinedType value)
        {
            if (index < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index,
                                                                                            "Argument cannot be negative."));

            // An index equal to Count is allowed and appends the item.
            if (index > _count)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index,
                                                                                            "Argument cannot exceed Count."));
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;
            // Items from index on move up one slot. For example, inserting at 1 into [a,b,c] gives
            // [a,x,b,c].
            if (index < _count)
                Array.Copy(_array, index, _array, index + 1, _count - index);

            _array[index] = value;
            _count++;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as UserDefinedType);
        }

        /// <summary>
        /// Removes the first occurrence of a specific <see cref="UserDefinedType"/> from the
        /// collection.
        /// </summary>
        /// <param name="value">The <see cref="UserDefinedType"/> to remove from the collection.</param>
        public virtual void Remove(UserDefinedType value)
        {
            int index = IndexOf(value);
            if (index >= 0) RemoveAt(index);
        }

        void IList.Remove(object value)
        {
            Remove((UserDefinedType) value);
        }

        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index); // throws

            _version++;
            // Count is reduced first, so the shift length is the number of items after index. The
            // freed last slot is then nulled.
            if (index < --_count)
                Array.Copy(_array, index + 1, _array, index, _count - index);
            _array[_count] = null;
        }

        #endregion

        #region ICollection

        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        public virtual object SyncRoot
        {
            // Returns the collection itself; nothing in this class takes the lock.
            get { return this; }
        }

        /// <summary>
        /// Copies the entire collection to a one-dimensional array.
        /// </summary>
        /// <param name="array">The one-dimensional array to copy to.</param>
        public virtual void CopyTo(UserDefinedType[] array)
        {
            this.CheckTargetArray(array, 0); // throws
            // Copies only Count items, so the target must already have room for them.
            Array.Copy(_array, array, _count);
        }

        /// <summary>
        /// Copies the entire collection to a one-dimensional array, starting at the specified index
        /// of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional array to copy to.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public virtual void CopyTo(UserDefinedType[] array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex); // throws
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex); // throws
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        #endregion

        #region IEnumerable

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        /// <returns>A <see cref="IEnumerator"/> for the entire collection.</returns>
        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Creates a shallow copy of the collection.
        /// </summary>
        public virtual object Clone()
        {
            // The new collection has exactly Count capacity and shares the same item references.
            // It keeps the same version number.
            UserDefinedTypeCollection newCollection = new UserDefinedTypeCollection(_count);
            Array.Copy(_array, 0, newCollection._array, 0, _count);
            newCollection._count = _count;
            newCollection._version = _version;

            return newCollection;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the elements of another collection to the end of the collection.
        /// </summary>
        /// <param name="collection">
        /// The collection whose elements should be added to the end of the collection.
        /// </param>
        public virtual void AddRange(UserDefinedTypeCollection collection)
        {
            if (collection == null)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));

            if (collection.Count == 0)
                return;

            // One growth step covers the whole range. For example, 10 items plus 20 added, with
            // capacity 16, grows to 32.
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);

            _version++;
            // Only the source's Count items are copied, not its spare slots.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// Adds the elements of an array to the end of the collection.
        /// </summary>
        /// <param name="array">
        /// The array whose elements should be added to the end of the collection.
        /// </param>
        public virtual void AddRange(UserDefinedType[] array)
        {
            if (array == null)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));

            if (array.Length == 0)
                return;

            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);

            _version++;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Uses a binary search algorithm to locate a specific element in the sorted collection.
        /// </summary>
        /// <param name="value">The <see cref="UserDefinedType"/> to locate.</param>
        /// <returns>
        /// The zero-based index of value within the entire collection, if found; otherwise, -1.
        /// </returns>
        public virtual int BinarySearch(UserDefinedType value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Copies the elements of the collection to a new array.
        /// </summary>
        /// <returns>An array containing copies of the elements of the collection.</returns>
        public virtual UserDefinedType[] ToArray()
        {
            UserDefinedType[] newArray = new UserDefinedType[_count];
            Array.Copy(_array, newArray, _count);

            return newArray;
        }

        /// <summary>
        /// Removes a range of elements from the collection.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
        /// <param name="count">The number of elements to remove.</param>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index,
                                                                                            "Argument cannot be negative."));

            if (count < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count,
                                                                                            "Argument cannot be negative."));

            // For example, index 3 with count 2 needs Count of at least 5.
            if (index + count > _count)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            if (count == 0)
                // do nothing
                return;

            _version++;
            // The tail after the removed range moves down, and the vacated end slots are nulled.
            _count -= count;
            if (index < _count)
                Array.Copy(_array, index + count, _array, index, _count - index);

            Array.Clear(_array, _count, count);
        }


        /// <summary>
        /// Reverses the order of the elements in the collection.
        /// </summary>
        public virtual void Reverse()
        {
            if (_count <= 1)
                // do nothing
                return;

            _version++;
            Array.Reverse(_array, 0, _count);
        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        /// <param name="index">A zero-based starting index for the range of elements to reverse.</param>
        /// <param name="count">The number of elements to reverse.</param>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index,
                                                                                            "Argument cannot be negative."));

            if (count < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count,
                                                                                            "Argument cannot be negative."));

            if (index + count > _count)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            if (count <= 1 || _count <= 1)
                // do nothing if there is nothing to reverse
                return;

            _version++;
            Array.Reverse(_array, index, count);
        }

        /// <summary>
        /// Sorts the elements of the collection.
        /// </summary>
        public virtual void Sort()
        {
            if (_count <= 1)
                // do nothing
                return;

            _version++;
            // Uses the default comparer, so items need to be comparable or a comparer error
            // results.
            Array.Sort<UserDefinedType>(_array, 0, _count);
        }


        /// <summary>
        /// Sorts all of the elements of the collection with the specified comparer.
        /// </summary>
        /// <param name="comparer"><see cref="IComparer"/> instance used to sort the elements.</param>
        /// <remarks>
        /// This method invokes the <see cref="Array.Sort(Array, int, int, IComparer)"/> method.
        /// </remarks>
        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
                // do nothing
                return;
            _version++;
            Array.Sort(_array, 0, _count, comparer);
        }

        /// <summary>
        /// Sorts a range of elements with the specified comparer.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range to sort.</param>
        /// <param name="count">The number of elements in the range to sort.</param>
        /// <param name="comparer"><see cref="IComparer"/> instance used to sort the elements.</param>
        /// <remarks>
        /// This method invokes the <see cref="Array.Sort(Array, int, int, IComparer)"/> method.
        /// </remarks>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index,
                                                                                            "Argument cannot be negative."));

            if (count < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count,
                                                                                            "Argument cannot be negative."));

            if (index + count > _count)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            if (count <= 1 || _count <= 1)
                // do nothing if there is nothing to sort
                return;

            _version++;
            Array.Sort(_array, index, count, comparer);
        }

        /// <summary>
        /// Sets the capacity to the actual number of elements in the collection.
        /// </summary>
        /// <remarks>
        /// This method can be used to minimize a collection's memory overhead
        /// if no new elements will be added to the collection. The cost of reallocating and
        /// copying a large collection can be considerable, however, so the
        /// <b>TrimToSize</b> method should be used sparingly.
        /// </remarks>
        public virtual void TrimToSize()
        {
            Capacity = _count;
        }

        #endregion

        #region Private Helpers


        /// <summary>
        /// Validates that an enumerator is on an element of a collection.
        /// </summary>
        private void CheckEnumIndex(int index)
        {
            if (index < 0 || index >= _count)
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
        }

        /// <summary>
        /// Validates that the collection was not modified.
        /// </summary>
        private void CheckEnumVersion(int version)
        {
            if (version != _version)
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
        }

        /// <summary>
        /// Validates that an array is valid for use in CopyTo.
        /// </summary>
        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));

            if (array.Rank > 1)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));

            if (arrayIndex < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex,
                                                                                            "Argument cannot be negative."));

            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));

            // The room left after arrayIndex must hold all Count items.
            if (_count > array.Length - arrayIndex)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
        }

        /// <summary>
        /// Makes sure the collection has a minimum capacity.
        /// </summary>
        private void EnsureCapacity(int minimum)
        {
            // For example, a length of 0 gives 16, and a length of 16 gives 32. The requested
            // minimum wins if it is larger.
            int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length*2;
            if (newCapacity < minimum) newCapacity = minimum;
            this.Capacity = newCapacity;
        }

        /// <summary>
        /// Validates that an index is within the bounds of the collection.
        /// </summary>
        private void ValidateIndex(int index)
        {
            if (index < 0)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

            if (index >= _count)
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
        }

        #endregion

        #region Inner Types

        /// <summary>
        /// Supports a simple iteration over a <see cref="UserDefinedTypeCollection"/>.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly UserDefinedTypeCollection _collection;
            private readonly int _version;
            private int _index;

            /// <summary>
            /// The enumerator starts before the first item and records the version to check against
            /// later.
            /// </summary>
            internal Enumerator(UserDefinedTypeCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public UserDefinedType Current
            {
                get
                {
                    // Reading Current before MoveNext or after the end throws
                    // InvalidOperationException.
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
                // Moves forward even past the end; Current then throws.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                this._collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }

        #endregion
    }
}
