using System;
using System.Collections;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable()]
    public class ImplementTypeCollection : IList, ICloneable
    {
        #region Constants
        // Defaults to 16
        private const int _defaultCapacity = 16;
        #endregion

        #region Variables
        /// <summary>
        /// Slots from _count to the end are unused capacity. Only the first _count entries are
        /// items.
        /// </summary>
        private ImplementType[] _array;
        private int _count;
        /// <summary>
        /// Every mutation that can change contents or order increments this version, so an
        /// enumerator created earlier sees the change and throws on its next step. Calls that
        /// return early without changing anything leave it unchanged.
        /// </summary>
        private int _version = 0;
        #endregion

        #region Constructors
        public ImplementTypeCollection()
        {
            _array = new ImplementType[_defaultCapacity];
        }

        public ImplementTypeCollection(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            }
            _array = new ImplementType[capacity];
        }

        public ImplementTypeCollection(ImplementTypeCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            // The new array is sized exactly to the source count, so AddRange does not need to
            // grow it.
            _array = new ImplementType[collection.Count];
            AddRange(collection);
        }

        public ImplementTypeCollection(ImplementType[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            _array = new ImplementType[array.Length];
            // Add the contents of the items to the underlying array.
            AddRange(array);
        }
        #endregion

        #region Properties
        protected virtual ImplementType[] InnerArray
        {
            get { return _array; }
        }

        public virtual int Capacity
        {
            get
            {
                // Return the capacity
                return _array.Length;
            }
            set
            {
                if (value == _array.Length)
                {
                    return;
                }
                // Shrinking below the item count would drop items, so it throws instead.
                if (value < _count)
                {
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                }
                if (value == 0)
                {
                    _array = new ImplementType[_defaultCapacity];
                    return;
                }
                // Set the capacity
                ImplementType[] temporaryArray = new ImplementType[value];
                // Only the live items are copied. Slots from _count up to the old length hold no
                // items.
                Array.Copy(_array, temporaryArray, _count);
                _array = temporaryArray;
            }
        }

        public virtual int Count
        {
            // Return the number of items in the array
            get { return _count; }
        }

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        public virtual ImplementType this[int index]
        {
            get
            {
                // Validate parameter
                ValidateIndex(index);
                // Return the item at the specified index
                return _array[index];
            }
            set
            {
                // Validate parameter
                ValidateIndex(index);
                _version++;
                // Set the item at the specified index
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = value as ImplementType; }
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }
        #endregion

        #region Methods
        public virtual int Add(ImplementType value)
        {
            // Check if a new capacity needs to be set
            if (_count == _array.Length)
            {
                // Growth happens before the version bump and the write, so a failed allocation
                // leaves the collection unchanged.
                EnsureCapacity(_count + 1);
            }
            _version++;
            // Add the new item at the end of the array
            _array[_count] = value;
            // Return the index of the item that was added
            return _count++;
        }

        int IList.Add(object value)
        {
            return Add(value as ImplementType);
        }

        public virtual void AddRange(ImplementTypeCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            if (collection.Count == 0)
            {
                return;
            }
            // Check if a new capacity needs to be set
            if ((_count + collection.Count) > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }
            _version++;
            // Add collection to the underlying array.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(ImplementType[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            if (array.Length == 0)
            {
                return;
            }
            // Check if a new capacity needs to be set
            if ((_count + array.Length) > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }
            _version++;
            // Add array to the underlying array.
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// The result is only meaningful if the live items are already sorted in the default
        /// comparer's order. A negative result is the bitwise complement of the insertion point.
        /// </summary>
        public virtual int BinarySearch(ImplementType value)
        {
            // Search the underlying array for the item
            return Array.BinarySearch(_array, 0, _count, value);
        }

        public virtual void Clear()
        {
            if (_count == 0)
            {
                return;
            }
            _version++;
            // Clear out the array
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            ImplementTypeCollection clone = new ImplementTypeCollection(_count);
            // Clone the underlying array
            Array.Copy(_array, 0, clone._array, 0, _count);
            clone._count = _count;
            clone._version = _version;
            return clone;
        }

        public bool Contains(ImplementType value)
        {
            // If the index is >=0, the item was found in the array
            return (IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return Contains(value as ImplementType);
        }

        public virtual void CopyTo(ImplementType[] array)
        {
            // Validate parameter
            CheckTargetArray(array, 0);
            // Copy the underlying array to the target array
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(ImplementType[] array, int arrayIndex)
        {
            // Validate parameter
            CheckTargetArray(array, arrayIndex);
            // Copy the underlying array to the target array
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual IEnumerator GetEnumerator()
        {
            // Create enumerator
            return new Enumerator(this);
        }

        /// <summary>
        /// The search covers only the live range, so unused slots past _count are never matched.
        /// </summary>
        public virtual int IndexOf(ImplementType value)
        {
            // Return the index of item in the underlying array.
            // If the item is not found, -1 is returned
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as ImplementType);
        }

        public virtual void Insert(int index, ImplementType value)
        {
            // Validate parameter
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (index > _count)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
            // Check if a new capacity needs to be set
            if (_count == _array.Length)
            {
                // A single insert only needs room when the array is full. Growth happens before
                // the shift so that position _count exists.
                EnsureCapacity(_count + 1);
            }
            _version++;
            // Make room for the item to be inserted
            if (index < _count)
            {
                // Array.Copy handles overlapping source and destination within one array, so
                // shifting right by one keeps every item. With count 4 and index 1, items 1 to 3
                // move to 2 to 4.
                Array.Copy(_array, index, _array, (index + 1), (_count - index));
            }
            // Insert the item
            _array[index] = value;
            _count++;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as ImplementType);
        }

        public virtual void Remove(ImplementType value)
        {
            int index = IndexOf(value);
            // If the index is >=0, then the item was found
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            Remove((ImplementType)value);
        }

        public virtual void RemoveAt(int index)
        {
            // Validate parameter
            ValidateIndex(index);
            _version++;
            // The count is decremented before the comparison, so it already equals the index of
            // the last live slot. Only items after the removed one are shifted, and removing the
            // last item needs no copy. For example, with count 5 and index 2, count becomes 4 and
            // the items at 3 and 4 move down to 2 and 3.
            if (index < --_count)
            {
                Array.Copy(_array, (index + 1), _array, index, (_count - index));
            }
            // Slot _count is now outside the live range. Clearing it drops the collection's
            // reference to the item that was shifted out or removed.
            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            // Validate parameters
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            // The range must lie entirely within the live items. Index 8 with count 3 on a list of
            // 10 throws.
            if ((index + count) > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            if (count == 0)
            {
                return;
            }
            _version++;
            // Count is lowered first, so (_count - index) is the number of items after the removed
            // range. With count 10, index 2 and count 3, the new count is 7 and the items at 5 to
            // 9 move to 2 to 6.
            _count -= count;
            if (index < _count)
            {
                // Remove range from underlying array
                Array.Copy(_array, (index + count), _array, index, (_count - index));
            }
            // The slots at the old tail are cleared so the collection no longer holds references
            // to removed or shifted items.
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            if (_count <= 1)
            {
                return;
            }
            _version++;
            // Reverse the array
            Array.Reverse((Array)_array, 0, _count);
        }

        public virtual void Reverse(int index, int count)
        {
            // Validate parameters
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            if ((index + count) > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            // A range of zero or one items is already in its final order. Returning here leaves
            // the version untouched, so enumerators continue.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            _version++;
            // Reverse the items in underlying array form index for given count
            Array.Reverse((Array)_array, index, count);
        }

        public virtual void Sort()
        {
            if (_count <= 1)
            {
                return;
            }
            _version++;
            // Sort the underlying array
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }
            _version++;
            // Sort the underlying array
            Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            // Validate parameters
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            if ((index + count) > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            // A range of zero or one item needs no sorting, so the version is not bumped.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            _version++;
            // Sort the items in underlying array form index for given count
            Array.Sort(_array, index, count, comparer);
        }

        public virtual ImplementType[] ToArray()
        {
            ImplementType[] array = new ImplementType[_count];
            // Copy the contents of the array to a new array.
            Array.Copy(_array, array, _count);
            // Return new array
            return array;
        }

        public virtual void TrimToSize()
        {
            // Set the capacity of the underlying array to the number of items
            Capacity = _count;
        }

        private void CheckEnumIndex(int index)
        {
            if (index < 0 || index >= _count)
            {
                throw new InvalidOperationException(Models.enumeratorCollectionElement);
            }
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
            {
                throw new InvalidOperationException(Models.enumeratorInvalidated);
            }
        }

        private void CheckTargetArray(Array array, int arrayIndex)
        {
            // Validate parameter: Check if the target array is null
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            // Validate parameter: Check if target array has more than 1 dimension
            if (array.Rank > 1)
            {
                throw new ArgumentException(Models.argumentMultidimensional, Models.array);
            }
            // Validate parameters: Check if arrayIndex less than 0
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
            }
            // Validate parameter: Check if arrayIndex greater than target array length
            if (arrayIndex > array.Length)
            {
                throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            }
            // Validate parameter: if the count of the underlying array is greater than the length of the target array 
            //                                 minus the index where we begin coping, throw an exception
            if (_count > array.Length - arrayIndex)
            {
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
            }
        }

        private void EnsureCapacity(int minimum)
        {
            // Set capacity to default capacity or double the size
            int newCapacity = ((_array.Length == 0) ? _defaultCapacity : (_array.Length * 2));
            // If capacity is small, set to the minimum needed
            if (newCapacity < minimum)
            {
                newCapacity = minimum;
            }
            Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (index >= _count)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
        }
        #endregion

        #region Nested Classes
        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            readonly private ImplementTypeCollection _collection;
            readonly private int _version;
            private int _index;

            internal Enumerator(ImplementTypeCollection collection)
            {
                _collection = collection;
                // This captures the collection's version at creation so later mutations can be
                // detected.
                _version = collection._version;
                // -1 is used as the current index because it is the next method
                // that moves the index within the collection.
                _index = -1;
            }

            public ImplementType Current
            {
                get
                {
                    // The index is checked before the version, so reading Current before MoveNext
                    // or after the end reports a position error.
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
                // The index keeps increasing after the end. Current then fails the index check
                // until Reset.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
        #endregion
    }
}
