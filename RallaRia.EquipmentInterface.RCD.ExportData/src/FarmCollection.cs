/*
 * Keeps an ordered, growable list of Farm references in a backing array whose first _count slots
 * hold the items. It exposes typed methods, and the non-generic IList, ICollection and ICloneable
 * members mostly forward to them. Growth goes through EnsureCapacity and the Capacity setter,
 * which reallocate the array and copy the live prefix. Each call that changes the contents or
 * their order increments _version, and the nested Enumerator snapshots that counter so it refuses
 * to go on after the list changes. Argument errors are passed to ExceptionManager.Throw rather
 * than thrown with a throw statement.
 */
using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    [Serializable()]
    public class FarmCollection : IList, ICloneable
    {

        /// <summary>
        /// Used when no capacity is given, when Capacity is set to 0, and as the first size
        /// EnsureCapacity picks for a zero-length array.
        /// </summary>
        const int _defaultCapacity = 16;

        /// <summary>
        /// Clear and the removal methods null the slots from _count upward, so dropped Farm objects
        /// are not kept reachable through the array.
        /// </summary>
        Farm[] _array;
        int _count = 0;
        /// <summary>
        /// Changed by every content or order change but not by capacity changes; enumerators
        /// compare their snapshot against it, and Clone copies it.
        /// </summary>
        int _version = 0;

        public FarmCollection()
        {
            _array = new Farm[_defaultCapacity];
        }

        public FarmCollection(int capacity)
        {
            if (capacity < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));

            _array = new Farm[capacity];
        }

        /// <summary>
        /// Sizes the array to exactly the source count, so copying an empty collection gives a
        /// zero-length array, which the first Add then grows to 16 through EnsureCapacity.
        /// </summary>
        public FarmCollection(FarmCollection collection)
        {
            if (collection == null)
                ExceptionManager.Throw(new ArgumentNullException("collection"));

            _array = new Farm[collection.Count];
            AddRange(collection);
        }

        /// <summary>
        /// Items are copied, null entries included; the caller's array is not kept, so later
        /// changes to it do not reach this collection.
        /// </summary>
        public FarmCollection(Farm[] array)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException("array"));

            _array = new Farm[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// AddRange(FarmCollection) reads its source through this property, so a subclass that
        /// overrides it changes what gets copied out of it.
        /// </summary>
        protected virtual Farm[] InnerArray
        {
            get { return _array; }
        }

        #region ICollection Members

        public virtual int Count
        {
            get { return _count; }
        }

        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// IsSynchronized is false and no locking is done; code that shares the collection across
        /// threads has to lock on this object itself.
        /// </summary>
        public virtual object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Copies into any one-dimensional array that can hold a Farm.
        /// </summary>
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            // CheckTargetArray enforces rank, start index and room; Array.Copy then rejects a
            // target whose element type cannot hold Farm references.
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IList Members

        public virtual int Capacity
        {
            get { return _array.Length; }
            // Reallocates and copies only the live prefix, and does not change _version, so open
            // enumerators stay valid across growth or trimming.
            set
            {
                if (value == _array.Length)
                    return;

                if (value < _count)
                    ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));

                // Only reachable with an empty list, since 0 < _count has been rejected; the
                // result is a fresh 16-slot array rather than a zero-length one.
                if (value == 0)
                {
                    _array = new Farm[_defaultCapacity];
                    return;
                }

                Farm[] newCollection = new Farm[value];
                Array.Copy(_array, newCollection, _count);
                _array = newCollection;
            }
        }

        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public virtual Farm this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index);
                // The version rises even when the same reference is written back.
                ++_version;
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value that is not a Farm becomes null through 'as' and is stored as null; IList
            // Add, Contains, IndexOf and Insert convert the same way.
            set { this[index] = value as Farm; }
        }

        public virtual int Add(Farm value)
        {
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            ++_version;
            _array[_count] = value;
            // Returns the old count as the new item's index and then increments it: adding to a
            // list of 3 returns 3 and leaves Count at 4.
            return _count++;
        }

        int IList.Add(object value)
        {
            return Add(value as Farm);
        }

        public virtual void AddRange(FarmCollection collection)
        {
            if (collection == null)
                ExceptionManager.Throw(new ArgumentNullException("collection"));

            if (collection.Count == 0)
                return;

            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);

            ++_version;
            // Copies only the source's first Count slots. Adding a collection to itself works:
            // with 3 items, slots 0..2 are copied to 3..5 and Count becomes 6.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(Farm[] array)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException("array"));

            if (array.Length == 0)
                return;

            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);

            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Meaningful only when the first Count items are already sorted with the default
        /// comparison, as Sort() leaves them; a missing value gives a negative result, the bitwise
        /// complement of its insertion point.
        /// </summary>
        public virtual int BinarySearch(Farm value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        public virtual void Clear()
        {
            if (_count == 0)
                return;

            ++_version;
            // Nulls the used slots but keeps the array, so Capacity does not change.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            // Shallow copy: the clone refers to the same Farm objects, gets a backing array of
            // exactly Count slots, and inherits the version number.
            FarmCollection newColl = new FarmCollection(_count);
            Array.Copy(_array, 0, newColl._array, 0, _count);
            newColl._count = _count;
            newColl._version = _version;

            return newColl;
        }

		public bool Contains(Farm value)
        {
            // Matching goes through Array.IndexOf, so Farm's Equals decides, and a null value
            // finds the first null item.
            return IndexOf(value) >= 0;
        }
        bool IList.Contains(object value)
        {
            return Contains(value as Farm);
        }

        public virtual void CopyTo(Farm[] array)
        {
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Farm[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual IEnumerator GetEnumerator()
        {
            // Returns the private Enumerator, which hands out items as object through the
            // non-generic IEnumerator.
            return new Enumerator(this);
        }

		public virtual int IndexOf(Farm value)
        {
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as Farm);
        }

        public virtual void Insert(int index, Farm value)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

            if (index > _count)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));

            // An index equal to Count appends. Otherwise the tail moves up one slot first: with
            // Count 4 and index 1, slots 1..3 move to 2..4 and the new item goes into slot 1.
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            ++_version;
            if (index < _count)
                Array.Copy(_array, index, _array, index + 1, _count - index);

            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as Farm);
        }

		public virtual void Remove(Farm value)
        {
            int index = IndexOf(value);

            if (index >= 0)
                RemoveAt(index);
        }

        void IList.Remove(object value)
        {
            // Casts instead of using 'as', so a non-Farm argument throws InvalidCastException
            // here, while the other IList members would treat it as null.
            Remove((Farm)value);
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);

            ++_version;
            // Count drops before the test. With Count 5 and index 2, Count becomes 4, slots 3..4
            // shift down to 2..3 and slot 4 is nulled; removing the last item skips the copy.
            if (index < --_count)
                Array.Copy(_array, index + 1, _array, index, _count - index);

            _array[_count] = null;
        }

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

            ++_version;
            // With Count 10, index 2 and count 3: Count becomes 7, slots 5..9 move down to 2..6,
            // and slots 7..9 are cleared.
            _count -= count;
            if (index < _count)
                Array.Copy(_array, index + count, _array, index, _count - index);

            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            if (_count <= 1)
                return;

            ++_version;
            Array.Reverse(_array, 0, _count);
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));

            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            // A single item or an empty range needs no work, and returning early keeps open
            // enumerators valid.
            if (count <= 1 || _count <= 1)
                return;

            ++_version;
            Array.Reverse(_array, index, count);
        }

        public virtual void Sort()
        {
            if (_count <= 1)
                return;

            ++_version;
            // Sorts only the used prefix, so null slots beyond Count are never compared;
            // Array.Sort is not stable, so equal items may change order.
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
                return;

            ++_version;
            // A null comparer falls back to the default comparison, as in Array.Sort.
            Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));

            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

            if (count <= 1 || _count <= 1)
                return;

            ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        public virtual Farm[] ToArray()
        {
            // Returns a new array of exactly Count items; changing it does not affect the
            // collection.
            Farm[] elements = new Farm[_count];
            Array.Copy(_array, elements, _count);
            return elements;
        }

        public virtual void TrimToSize()
        {
            // Shrinks the array to Count through the Capacity setter, or to 16 slots when the list
            // is empty.
            Capacity = _count;
        }

        #endregion

        #region Support Methods

        private void CheckEnumIndex(int index)
        {
            // Rejects Current before the first MoveNext (index -1) and after MoveNext has run past
            // the last item (index >= Count).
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

            if (_count > array.Length - arrayIndex)
                ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubles the array, or starts at 16 from zero length, and takes the requested minimum
            // if that is larger. Length 16 with one more item gives 32; length 16, Count 10 and a
            // 40-item AddRange give 50, since 32 < 50.
            int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

            if (newCapacity < minimum)
                newCapacity = minimum;

            Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            // Valid indexes run from 0 to Count - 1, so an empty collection rejects every index.
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

            if (index >= _count)
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
        }

        #endregion

        #region Enumerator Class

        /// <summary>
        /// Holds a live reference to the collection, not a copy; after any content change MoveNext,
        /// Reset and Current fail the version check.
        /// </summary>
        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            readonly FarmCollection _collection;
            readonly int _version;
            int _index;

            internal Enumerator(FarmCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public Farm Current
            {
                get
                {
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    // Reads through the public indexer, which validates the index once more.
                    return _collection[_index];
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // The index keeps rising past the end, so further calls keep returning false and
                // Current keeps rejecting.
                return ++_index < _collection.Count;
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
