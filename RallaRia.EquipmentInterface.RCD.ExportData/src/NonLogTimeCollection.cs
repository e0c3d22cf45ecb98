using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Strongly typed collection of NonLogTime objects.
    /// </summary>
    [Serializable()]
    public class NonLogTimeCollection : IList, ICloneable
    {
        private const int _defaultCapacity = 16;

        private NonLogTime[] _array;
        private int _count = 0;
        private int _version = 0;

        /// <summary>
        /// Initializes a new instance of the NonLogTimeCollection class.
        /// </summary>
        public NonLogTimeCollection()
        {
            _array = new NonLogTime[_defaultCapacity];
        }

        /// <summary>
        /// Initializes a new instance of the NonLogTimeCollection class with the specified capacity.
        /// </summary>
        public NonLogTimeCollection(int capacity)
        {
            if (capacity < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
            _array = new NonLogTime[capacity];
        }

        /// <summary>
        /// Initializes a new instance of the NonLogTimeCollection class with the specified collection's elements.
        /// </summary>
        public NonLogTimeCollection(NonLogTimeCollection collection)
        {
            if (collection == null)
                ExceptionManager.Throw(new ArgumentNullException("collection"));
            // Capacity equals the source count and may be zero; the first Add then grows a
            // zero-length array to 16.
            _array = new NonLogTime[collection.Count];
            AddRange(collection);
        }

        /// <summary>
        /// Initializes a new instance of the NonLogTimeCollection class with the specified array's elements.
        /// </summary>
        public NonLogTimeCollection(NonLogTime[] array)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException("array"));
            _array = new NonLogTime[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// Gets the internal data array.
        /// </summary>
        protected virtual NonLogTime[] InnerArray
        {
            get { return _array; }
        }

        /// <summary>
        /// Gets or sets the capacity.
        /// </summary>
        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                // Setting the current size makes no copy.
                if (value == _array.Length)
                    return;
                if (value < _count)
                    ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));

                // Reached only when the collection is empty, since a value below Count is rejected
                // first. Asking for zero capacity leaves 16 slots, so TrimToSize on an empty
                // collection does not shrink to zero.
                if (value == 0)
                    _array = new NonLogTime[_defaultCapacity];
                else
                {
                    NonLogTime[] newArray = new NonLogTime[value];
                    // Only the first Count slots are copied; the rest of the new array stays null.
                    Array.Copy(_array, newArray, _count);
                    _array = newArray;
                }
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        public virtual int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// Gets a value indicating if the collection has a fixed size.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating if the collection is read-only.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating if access to the collection is synchronized (thread-safe).
        /// </summary>
        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the NonLogTime at the specified index.
        /// </summary>
        public virtual NonLogTime this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index);
                // Replacing an element also invalidates open enumerators.
                _version++;
                _array[index] = value;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public virtual object SyncRoot
        {
            // No member locks on this object, so callers that share the collection across threads
            // must lock on it themselves.
            get { return this; }
        }

        /// <summary>
        /// Adds a NonLogTime to the end of the collection.
        /// </summary>
        public virtual int Add(NonLogTime value)
        {
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;
            _array[_count] = value;
            return _count++;
        }

        /// <summary>
        /// Adds the elements of a NonLogTimeCollection to the end of the collection.
        /// </summary>
        public virtual void AddRange(NonLogTimeCollection collection)
        {
            if (collection == null)
                ExceptionManager.Throw(new ArgumentNullException("collection"));

            if (collection.Count == 0)
                return;

            // Grows once for the whole range rather than once per element.
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);

            _version++;
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// Adds the elements of a NonLogTime array to the end of the collection.
        /// </summary>
        public virtual void AddRange(NonLogTime[] array)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException("array"));

            if (array.Length == 0)
                return;

            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);

            _version++;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Returns the index of a NonLogTime in the sorted collection, or -1 if it is not found.
        /// </summary>
        public virtual int BinarySearch(NonLogTime value)
        {
            // The first Count elements must already be in the order Sort() produces, or the result
            // does not locate the value.
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        public virtual void Clear()
        {
            if (_count == 0)
                return;

            _version++;
            // Only the used slots are cleared; the capacity is kept.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Creates a shallow copy of the collection.
        /// </summary>
        public virtual object Clone()
        {
            // Capacity is exactly Count. The copy shares the NonLogTime instances with this
            // collection, and the copied version does not tie enumerators of one collection to the
            // other.
            NonLogTimeCollection newCollection = new NonLogTimeCollection(_count);
            Array.Copy(_array, 0, newCollection._array, 0, _count);
            newCollection._count = _count;
            newCollection._version = _version;
            return newCollection;
        }

        /// <summary>
        /// Determines whether a NonLogTime is in the collection.
        /// </summary>
        public bool Contains(NonLogTime value)
        {
            return (IndexOf(value) >= 0);
        }

        /// <summary>
        /// Copies the entire collection to a one-dimensional array.
        /// </summary>
        public virtual void CopyTo(NonLogTime[] array)
        {
            this.CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        /// <summary>
        /// Copies the entire collection to a one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        public virtual void CopyTo(NonLogTime[] array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the collection.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Returns the index of a NonLogTime in the collection, or -1 if it is not found.
        /// </summary>
        public virtual int IndexOf(NonLogTime value)
        {
            return Array.IndexOf(_array, value, 0, _count);
        }

        /// <summary>
        /// Inserts a NonLogTime into the collection at the specified index.
        /// </summary>
        public virtual void Insert(int index, NonLogTime value)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            // An index equal to Count is allowed and inserts at the end.
            if (index > _count)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));

            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;
            if (index < _count)
            {
                // Shifts the tail one slot to the right; an index equal to Count appends without a
                // shift.
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            _count++;
        }

        /// <summary>
        /// Removes the first occurrence of a specific NonLogTime from the collection.
        /// </summary>
        public virtual void Remove(NonLogTime value)
        {
            int index = this.IndexOf(value);
            if (index >= 0)
                RemoveAt(index);
        }

        /// <summary>
        /// Removes the NonLogTime at the specified index from the collection.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);

            _version++;
            // Count drops before the comparison. The shift then moves only the elements after
            // index and is skipped when the last element is removed.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            // Clears the now unused last slot so the array keeps no reference to the removed item.
            _array[_count] = null;
        }

        /// <summary>
        /// Removes a range of elements from the collection.
        /// </summary>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            if (count == 0)
                return;

            _version++;
            // With Count 10, index 2 and count 3, Count becomes 7, the five elements in slots 5 to
            // 9 move down to 2, and slots 7 to 9 are cleared.
            _count -= count;
            if (index < _count)
            {
                Array.Copy(_array, index + count, _array, index, _count - index);
            }
            Array.Clear(_array, _count, count);
        }

        /// <summary>
        /// Reverses the order of the elements in the collection.
        /// </summary>
        public virtual void Reverse()
        {
            if (_count <= 1)
                return;

            _version++;
            Array.Reverse(_array, 0, _count);
        }

        /// <summary>
        /// Reverses the order of the elements in the specified range.
        /// </summary>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            // Ranges of zero or one element leave both the order and the version unchanged.
            if (count <= 1 || _count <= 1)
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
                return;

            _version++;
            Array.Sort(_array, 0, _count);
        }

        /// <summary>
        /// Sorts the elements of the collection using the specified comparer.
        /// </summary>
        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
                return;

            _version++;
            Array.Sort(_array, 0, _count, comparer);
        }

        /// <summary>
        /// Sorts the elements in the specified range using the specified comparer.
        /// </summary>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            // Ranges of zero or one element leave both the order and the version unchanged.
            if (count <= 1 || _count <= 1)
                return;

            _version++;
            Array.Sort(_array, index, count, comparer);
        }

        /// <summary>
        /// Copies the elements of the collection to a new NonLogTime array.
        /// </summary>
        public virtual NonLogTime[] ToArray()
        {
            NonLogTime[] array = new NonLogTime[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        /// <summary>
        /// Sets the capacity to the actual number of elements.
        /// </summary>
        public virtual void TrimToSize()
        {
            this.Capacity = _count;
        }

        #region NonLogTimeCollection.Enumerator
        /// <summary>
        /// Supports simple iteration over a NonLogTimeCollection.
        /// </summary>
        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            private readonly NonLogTimeCollection _collection;
            /// <summary>
            /// Snapshot of the collection's version. Every method that changes elements or Count
            /// increments it, so after such a change MoveNext, Reset and Current reject further
            /// use.
            /// </summary>
            private readonly int _version;
            private int _index;

            internal Enumerator(NonLogTimeCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            /// <summary>
            /// Gets the current element in the collection.
            /// </summary>
            public NonLogTime Current
            {
                get
                {
                    // The index is checked before the version. Reading Current before the first
                    // MoveNext or after the end is therefore reported as not being on an element.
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
                get { return this.Current; }
            }

            /// <summary>
            /// Advances the enumerator to the next element of the collection.
            /// </summary>
            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                return (++_index < _collection.Count);
            }

            /// <summary>
            /// Sets the enumerator to its initial position, which is before the first element in the collection.
            /// </summary>
            public void Reset()
            {
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
        #endregion

        #region Private Methods
        private void CheckEnumIndex(int index)
        {
            if (index < 0 || index >= _count)
                ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
                ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
        }

        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException("array"));
            if (array.Rank > 1)
                ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));
            if (arrayIndex < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
                ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
            // The space from arrayIndex to the end of the target must hold all Count elements.
            if (_count > array.Length - arrayIndex)
                ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubles the array, or starts at 16 from a zero-length one, and jumps straight to the
            // minimum when doubling is not enough. For example, 16 full slots grow to 32 on Add,
            // but AddRange of 40 items onto them grows to 56.
            int n = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2);
            if (n < minimum)
                n = minimum;
            this.Capacity = n;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            if (index >= _count)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
        }
        #endregion

        #region IList Members
        int IList.Add(object value)
        {
            // as turns a value of another type into null, which is then added as null. Contains,
            // IndexOf, Insert and the indexer setter behave the same way.
            return Add(value as NonLogTime);
        }

        bool IList.Contains(object value)
        {
            return Contains(value as NonLogTime);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as NonLogTime);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as NonLogTime);
        }

        void IList.Remove(object value)
        {
            // This cast throws InvalidCastException for a value of another type instead of
            // treating it as null.
            Remove((NonLogTime)value);
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = value as NonLogTime; }
        }
        #endregion

        #region ICollection Members
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }
        #endregion

        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
