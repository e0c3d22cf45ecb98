/*
 * Stores OtherOperationType references in a resizable array and exposes them through the
 * non-generic IList and ICloneable contracts, pairing typed members with explicit object overloads
 * that delegate to them. Live items occupy _array slots 0 to _count-1. Every call that adds,
 * removes or reorders items bumps _version, which the nested Enumerator copies at creation and
 * compares on each step, throwing when they no longer match. EnsureCapacity chooses a new size and
 * the Capacity setter performs the reallocation. Range arguments are validated against _count
 * rather than the array length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class OtherOperationTypeCollection : System.Collections.IList, System.ICloneable
    {
        /// <summary>
        /// Used by the parameterless constructor, by a Capacity request of zero, and by
        /// EnsureCapacity when the array has no slots.
        /// </summary>
        private const int _defaultCapacity = 16;
        
        /// <summary>
        /// Backing array; only indexes below _count are meaningful, and removals reset freed slots
        /// to null.
        /// </summary>
        private OtherOperationType[] _array;
        /// <summary>
        /// Live item count, always from 0 up to _array.Length.
        /// </summary>
        private int _count;
        /// <summary>
        /// Incremented on item changes so that enumerators created earlier detect them by
        /// comparison.
        /// </summary>
        private int _version;

        // Constructor
        public OtherOperationTypeCollection()
        {
            // Starts with 16 slots, so sixteen additions fit before any reallocation.
            _array = new OtherOperationType[_defaultCapacity];
        }

        // Constructor
        public OtherOperationTypeCollection(int capacity)
        {
            // A capacity of zero is valid; the first Add then calls EnsureCapacity(1), which
            // allocates the default 16.
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            }
            _array = new OtherOperationType[capacity];
        }

        // Copy constructor
        public OtherOperationTypeCollection(OtherOperationTypeCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            // Sized to the source count so AddRange fills it without growing; an empty source
            // leaves a zero-length array since AddRange returns early.
            _array = new OtherOperationType[collection.Count];
            AddRange(collection);
        }

        // Constructor
        public OtherOperationTypeCollection(OtherOperationType[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            // Sized exactly to the input array, so the following AddRange never grows it.
            _array = new OtherOperationType[array.Length];
            AddRange(array);
        }

        // Underlying array.
        protected virtual OtherOperationType[] InnerArray
        {
            get
            {
                // The full array, spare slots included; AddRange uses it on another collection but
                // copies only that collection's Count items.
                return _array;
            }
        }

        // Gets or sets the number of elements the IList can contain.
        public virtual int Capacity
        {
            get
            {
                return _array.Length;
            }
            set
            {
                // Setting the current size does nothing, which keeps TrimToSize cheap when already
                // trimmed.
                if (value == _array.Length)
                {
                    return;
                }
                // A capacity below the item count would lose items, so it throws.
                if (value < _count)
                {
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                }
                // Zero only gets this far when the list is empty; the result is a 16-slot array,
                // not an empty one.
                if (value == 0)
                {
                    _array = new OtherOperationType[_defaultCapacity];
                    return;
                }

                OtherOperationType[] newArray = new OtherOperationType[value];
                // Copies just the live items; the rest of the new array stays null.
                System.Array.Copy(_array, newArray, _count);
                _array = newArray;
            }
        }

        // IList.Count
        public virtual int Count
        {
            get
            {
                return _count;
            }
        }

        // IList.IsFixedSize
        public virtual bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        // IList.IsReadOnly
        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        // IList.IsSynchronized
        public virtual bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        // Gets or sets the element at the given index.
        public virtual OtherOperationType this[int index]
        {
            get
            {
                // Refuses indexes at or past _count even if the array has a slot there.
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index) ;
                // If we know what version the collection is, and we have changed the state of the collection
                // since the creation of the enumerator, we should update the version number.
                _version++;
                _array[index] = value;
            }
        }

        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // Through 'as', a value that is not an OtherOperationType is stored as null.
                this[index] = value as OtherOperationType;
            }
        }

        // IList.SyncRoot
        public virtual object SyncRoot
        {
            get
            {
                // Returns the collection itself as the lock object; no member here locks, so
                // callers must coordinate on it.
                return this;
            }
        }

        // Adds the given object to the end of this list. The size of the list is
        // increased by one. If required, the capacity of the list is doubled
        // before adding the new element.
        public virtual int Add(OtherOperationType value)
        {
            // Grows only when every slot is used; e.g. 16 of 16 leads to EnsureCapacity(17) and an
            // array of 32.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            _version++;
            _array[_count] = value;
            // The post-increment yields the index the new item was written to.
            return _count++;
        }

        int System.Collections.IList.Add(object value)
        {
            return Add(value as OtherOperationType);
        }

        public virtual void AddRange(OtherOperationTypeCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            if (collection.Count == 0)
            {
                return;
            }

            // One growth for the whole batch; e.g. 10 items in 16 slots plus 20 more needs 30, and
            // doubling to 32 is enough.
            if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }

            _version++;
            // Takes only the source's live items from its inner array.
            System.Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(OtherOperationType[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            if (array.Length == 0)
            {
                return;
            }

            if (_count + array.Length > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }

            _version++;
            // References are copied, so the input array and this list point at the same
            // OtherOperationType objects.
            System.Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        public virtual int BinarySearch(OtherOperationType value)
        {
            // Limited to live items; valid only when they are sorted by their IComparable order,
            // and a negative result is the complement of the insertion point.
            return System.Array.BinarySearch(_array, 0, _count, value);
        }

        // Clears the contents of the list.
        public virtual void Clear()
        {
            if (_count == 0)
            {
                return;
            }
            _version++;
            // Clears the used slots so removed items are no longer referenced; the array size is
            // unchanged.
            System.Array.Clear(_array, 0, _count);
            _count = 0;
        }

        // Clones the collection
        public virtual object Clone()
        {
            // The clone's capacity equals _count, leaving it no spare slots; cloning an empty list
            // gives a zero-length array.
            OtherOperationTypeCollection newCollection = new OtherOperationTypeCollection(_count);
            // Shallow copy: both lists refer to the same element objects.
            System.Array.Copy(_array, 0, newCollection._array, 0, _count);
            newCollection._count = _count;
            newCollection._version = _version;
            return newCollection;
        }

        public bool Contains(OtherOperationType value)
        {
            // Relies on IndexOf's linear scan.
            return IndexOf(value) >= 0;
        }

        bool System.Collections.IList.Contains(object value)
        {
            return Contains(value as OtherOperationType);
        }

        public virtual void CopyTo(OtherOperationType[] array)
        {
            // With arrayIndex 0, CheckTargetArray demands array.Length of at least Count.
            this.CheckTargetArray(array, 0);
            System.Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(OtherOperationType[] array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            System.Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void System.Collections.ICollection.CopyTo(System.Array array, int arrayIndex)
        {
            // Checks rank and space only; element type compatibility is up to Array.Copy.
            this.CheckTargetArray(array, arrayIndex);
            System.Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            // The new enumerator copies the current _version.
            return new Enumerator(this);
        }

        public virtual int IndexOf(OtherOperationType value)
        {
            // Bounded by _count, so a search for null ignores the null spare slots.
            return System.Array.IndexOf(_array, value, 0, _count);
        }

        int System.Collections.IList.IndexOf(object value)
        {
            // 'as' maps a value of another type to null, so the lookup then searches for a null
            // item.
            return IndexOf(value as OtherOperationType);
        }

        // Inserts an element into this list at a given index. The size of the list
        // is increased by one. If required, the capacity of the list is doubled
        // before inserting the new element.
        public virtual void Insert(int index, OtherOperationType value)
        {
            // index may equal _count, which appends at the end.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (index > _count)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            _version++;
            if (index < _count)
            {
                // Moves the tail right by one; e.g. inserting at 1 among 4 items moves slots 1-3
                // to 2-4, with Array.Copy handling the overlap.
                System.Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            _count++;
        }

        void System.Collections.IList.Insert(int index, object value)
        {
            Insert(index, value as OtherOperationType);
        }

        // Removes the first occurrence of the given value from the list. The list is unchanged if the value is not in the list.
        public virtual void Remove(OtherOperationType value)
        {
            // Removes only the first item found equal by Array.IndexOf's Equals comparison.
            int index = IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        void System.Collections.IList.Remove(object value)
        {
            // Uses a cast rather than 'as', so a non-OtherOperationType value throws
            // InvalidCastException instead of acting as null.
            Remove((OtherOperationType)value);
        }

        // Removes the element at the given index. The size of the list is decreased by one.
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            _version++;
            // Decrementing _count first makes _count - index the number of trailing items; e.g.
            // removing index 1 of 5 shifts 3.
            if (index < --_count)
            {
                System.Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            // Nulls the now-unused last slot, which is the removed slot itself when it was the
            // last item.
            _array[_count] = null;
        }

        // Removes a range of elements from the list.
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            // The range must fit inside the live items; e.g. with 5 items, index 3 plus count 3
            // fails.
            if (index + count > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            if (count == 0)
            {
                return;
            }

            _version++;
            // The new _count marks where survivors end; e.g. 8 items, removing 2 at index 3 leaves
            // _count 6 and moves slots 5-7 to 3-5.
            _count -= count;
            if (index < _count)
            {
                System.Array.Copy(_array, index + count, _array, index, _count - index);
            }
            // Clears the count slots beyond the new end, 6-7 in that example.
            System.Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            // With zero or one item nothing moves, so the version and any open enumerators are
            // left alone.
            if (_count <= 1)
            {
                return;
            }
            _version++;
            System.Array.Reverse(_array, 0, _count);
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            if (index + count > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            // A window of zero or one item cannot change order, so no version bump occurs.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            _version++;
            System.Array.Reverse(_array, index, count);
        }

        // Sorts the elements in this list.  Uses the IComparable
        // interface to evaluate relative comparision of elements.
        public virtual void Sort()
        {
            if (_count <= 1)
            {
                return;
            }
            _version++;
            // Needs elements implementing IComparable; Array.Sort throws InvalidOperationException
            // otherwise.
            System.Array.Sort(_array, 0, _count);
        }

        // Sorts the elements in this list.  Uses IComparer to
        // evaluate relative comparision of elements.
        public virtual void Sort(System.Collections.IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }
            _version++;
            // With a null comparer, Array.Sort uses the elements' IComparable instead.
            System.Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, System.Collections.IComparer comparer)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            if (index + count > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            if (count <= 1 || _count <= 1)
            {
                return;
            }

            _version++;
            // Only the window is reordered; other items stay in place.
            System.Array.Sort(_array, index, count, comparer);
        }

        // Returns an array of all the elements.
        public virtual OtherOperationType[] ToArray()
        {
            // A separate array of exactly Count items; editing it leaves the list unchanged, but
            // the objects are shared.
            OtherOperationType[] newArray = new OtherOperationType[_count];
            System.Array.Copy(_array, newArray, _count);
            return newArray;
        }

        // Sets the capacity to the current count.
        public virtual void TrimToSize()
        {
            // Uses the Capacity setter, which skips work when the size already matches.
            this.Capacity = _count;
        }

        // Checks the enumeration index.
        private void CheckEnumIndex(int index)
        {
            // Fails for -1 before MoveNext and for positions at or past the end.
            if (index < 0 || index >= _count)
            {
                throw new InvalidOperationException(Models.enumeratorCollectionElement);
            }
        }

        // Checks the enumeration version.
        private void CheckEnumVersion(int version)
        {
            // If the version isn't what we expect, raise an Exception for
            // a dirty enumerator.
            if (version != _version)
            {
                throw new InvalidOperationException(Models.enumeratorInvalidated);
            }
        }

        // Checks for valid parameters to an array.
        private void CheckTargetArray(
            System.Array array,
            int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            // Multidimensional targets are refused.
            if (array.Rank > 1)
            {
                throw new ArgumentException(Models.argumentMultidimensional, Models.array);
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
            }
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            }
            // Needs space for all live items from arrayIndex onward; e.g. 5 items into length 10
            // allow arrayIndex at most 5.
            if (this._count > (array.Length - arrayIndex))
            {
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
            }
        }

        // Ensures the capacity is at least the given minimum.
        private void EnsureCapacity(int minimum)
        {
            // Twice the current size, or 16 when empty, raised to minimum if still too small; e.g.
            // length 16 and minimum 40 give 40.
            int newCapacity = (_array.Length == 0) ? _defaultCapacity : (_array.Length * 2);
            if (newCapacity < minimum)
            {
                newCapacity = minimum;
            }
            // The setter performs the allocation and the copy of live items.
            this.Capacity = newCapacity;
        }

        // Validates the given index.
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

        // Our implementation of IEnumerator
        [Serializable]
        private sealed class Enumerator : System.Collections.IEnumerator
        {
            /// <summary>
            /// Reads items from the collection itself, not from a copy.
            /// </summary>
            private readonly OtherOperationTypeCollection _collection;
            /// <summary>
            /// Snapshot of the collection's version; any mismatch makes MoveNext, Reset and Current
            /// throw.
            /// </summary>
            private readonly int _version;
            /// <summary>
            /// Starts at -1, before the first item; MoveNext increments before comparing.
            /// </summary>
            private int _index;

            internal Enumerator(OtherOperationTypeCollection collection)
            {
                _collection = collection;
                _version = collection._version;

                _index = -1;
            }

            // Gets the current element.
            public OtherOperationType Current
            {
                get
                {
                    // Checking the index first means Current before MoveNext or past the end
                    // reports the element error even if the list also changed.
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    // The indexer validates the index a second time.
                    return _collection[_index];
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            // Advances the enumerator to the next element of the collection.
            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // The first call goes from -1 to 0; after the end, further calls return false as
                // long as the version matches.
                return ++_index < _collection.Count;
            }

            // Resets the enumerator to the beginning of the collection.
            public void Reset()
            {
                // A stale enumerator cannot be reset back into use, because _version is readonly.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
