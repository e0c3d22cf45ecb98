/*
 * Keeps an ordered, growable list of Field references in a backing array, where only the first
 * _count slots are live and the slots after them are null. Each mutating public member checks its
 * arguments and grows the array through EnsureCapacity and the Capacity setter when needed. It
 * then increments _version, and the nested Enumerator compares that value with the one it captured
 * at creation. The IList and ICollection members that take object cast their arguments to Field
 * and forward to the typed members, so both views share one array, count and version.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// No member takes a lock and IsSynchronized reports false, so callers who share an instance
    /// across threads must lock on SyncRoot themselves.
    /// </summary>
    [Serializable]
    public class FieldCollection : IList, ICloneable
    {
        #region Constructors

        /// <summary>
        ///  Initial capacity.
        /// </summary>
        public FieldCollection() : base()
        {
            // The array starts with 16 slots (_defaultCapacity), so the first 16 Adds need no
            // reallocation.
            _array = new Field[_defaultCapacity];
        }

        /// <summary>
        /// A capacity of 0 is accepted: the array is then empty, and the first Add grows it to 16
        /// because EnsureCapacity treats a zero-length array as a special case.
        /// </summary>
        public FieldCollection(int capacity) : base()
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            }
            _array = new Field[capacity];
        }

        public FieldCollection(FieldCollection collection) : base()
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            // Sizing the array exactly to the source count lets AddRange copy without growing; an
            // empty source gives a zero-length array, which grows to 16 on the first Add.
            _array = new Field[collection.Count];
            AddRange(collection);
        }

        public FieldCollection(Field[] array) : base()
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            // Exact sizing again; AddRange then copies every entry in order, null entries
            // included.
            _array = new Field[array.Length];
            AddRange(array);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Underlying array.
        /// </summary>
        protected virtual Field[] InnerArray
        {
            // Returns the whole backing array, spare slots included; AddRange reads it from
            // another instance and copies only that instance's first Count entries.
            get
            {
                return _array;
            }
        }

        #endregion

        #region Public properties


        public virtual int Capacity
        {
            get
            {
                return _array.Length;
            }
            // Resizing copies the first _count references into a new array of the requested
            // length. Setting the current length returns early without copying, and a value below
            // Count throws.
            set
            {
                if (value == _array.Length)
                {
                    return;
                }
                if (value < _count)
                {
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                }
                // Only reachable when _count is 0, because any smaller value already threw; a
                // fresh 16-slot array replaces the old one, so a capacity of 0 is never kept.
                if (value == 0)
                {
                    _array = new Field[_defaultCapacity];
                    return;
                }
                Field[] temp = new Field[value];
                Array.Copy(_array, temp, _count);
                // A resize does not touch _version, so an open enumerator stays usable across
                // TrimToSize or a direct Capacity set.
                _array = temp;
            }
        }

        public virtual int Count
        {
            get
            {
                return _count;
            }
        }

        public virtual bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsSynchronized
        {
            get
            {
                return false;
            }
        }


        public virtual Field this[int index]
        {
            get
            {
                ValidateIndex(index); // throws
                return _array[index];
            }
            set
            {
                ValidateIndex(index); // throws
                // Replacing an item counts as a change: the version increment makes any open
                // enumerator throw on its next step.
                ++_version;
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
                // A value that is not a Field becomes null through the as cast and is stored as
                // null instead of being rejected.
                this[index] = value as Field;
            }
        }

        public virtual object SyncRoot
        {
            get
            {
                // Returns the collection itself, so locking on SyncRoot and locking on the
                // instance take the same lock.
                return this;
            }
        }

        #endregion

        #region Public methods

        public virtual int Add(Field value)
        {
            // The array grows only when it is full. Example: 16 items in 16 slots call
            // EnsureCapacity(17), which doubles the length to 32.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            _array[_count] = value;
            // Returns the slot the item went into and then increments the count; a null value is
            // stored like any other.
            return _count++;
        }

        int IList.Add(object value)
        {
            // An argument that is not a Field is added as null.
            return this.Add(value as Field);
        }

        public virtual void AddRange(FieldCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            if (collection.Count == 0)
            {
                return;
            }
            // Example: 10 items in 16 slots plus 20 more need 30 slots; doubling gives 32, which
            // is enough, so the array becomes 32 long.
            if ((_count + collection.Count) > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }
            ++_version;
            // Only the source's live range is copied. When the same instance is passed in, the
            // copy lands after the current items, so the source and destination ranges do not
            // overlap.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(Field[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            if (array.Length == 0)
            {
                return;
            }
            if ((_count + array.Length) > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }
            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        public virtual int BinarySearch(Field value)
        {
            // Searches only the live range with the elements' default comparison, so the result
            // means something only if that range is sorted, for example after Sort(). A miss
            // returns the bitwise complement of the insertion point.
            return Array.BinarySearch(_array, 0, _count, value);
        }

        public virtual void Clear()
        {
            if (_count == 0)
            {
                return;
            }
            ++_version;
            // Nulls the live slots so the array drops its references to the removed items; the
            // capacity stays as it was.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            // The copy is sized to exactly Count and shares the same Field references, so it is a
            // shallow copy. Its _version is carried over too.
            FieldCollection collection = new FieldCollection(_count);
            Array.Copy(_array, 0, collection._array, 0, _count);
            collection._count = _count;
            collection._version = _version;
            return collection;
        }

        public bool Contains(Field value)
        {
            return (IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            // The as cast turns a non-Field into null, so such a call reports whether the list
            // holds a null.
            return this.Contains(value as Field);
        }

        public virtual void CopyTo(Field[] array)
        {
            // Both overloads require Count items to fit from arrayIndex on.
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Field[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            // Any one-dimensional array is accepted here; Array.Copy itself throws if the target's
            // element type cannot hold Field references.
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        public virtual int IndexOf(Field value)
        {
            // Matches with Equals over the live range only, so the spare null slots past Count
            // never match a search for null.
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as Field);
        }

        public virtual void Insert(int index, Field value)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            // An index equal to Count is allowed and appends to the end.
            if (index > _count)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            // Example: with 3 items and index 1, the items in slots 1 and 2 move to slots 2 and 3,
            // and the new item then fills slot 1. The capacity check above guarantees that slot 3
            // exists.
            if (index < _count)
            {
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, value as Field);
        }

        public virtual void Remove(Field value)
        {
            int index = IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            // This overload casts directly, unlike the other object overloads, so a non-Field
            // argument throws InvalidCastException here instead of being treated as null.
            this.Remove((Field)value);
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index); // throws
            ++_version;
            // Example: with 5 items and index 2, _count drops to 4, the items in slots 3 and 4
            // shift down to 2 and 3, and the old last slot 4 is nulled. Removing index 4 skips the
            // copy.
            if (--_count > index)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            _array[_count] = null;
        }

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
            // The end of the range may equal Count, so a range that runs to the last item is
            // valid.
            if ((index + count) > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            if (count == 0)
            {
                return;
            }
            ++_version;
            _count -= count;
            // Example: with 10 items, removing 3 from index 2 drops _count to 7, moves the 5 items
            // in slots 5 to 9 down to slots 2 to 6, and clears slots 7 to 9.
            if (index < _count)
            {
                Array.Copy(_array, index + count, _array, index, _count - index);
            }
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            if (_count <= 1)
            {
                return;
            }
            ++_version;
            Array.Reverse(_array, 0, _count);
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
            if ((index + count) > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            // A range of zero or one item has no order to change, so the method returns without
            // incrementing the version.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            ++_version;
            Array.Reverse(_array, index, count);
        }

        public virtual void Sort()
        {
            if (_count <= 1)
            {
                return;
            }
            ++_version;
            // Orders by each element's IComparable implementation; Array.Sort is not stable, so
            // items that compare equal may change places.
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }
            ++_version;
            // A null comparer makes Array.Sort fall back to the elements' default comparison.
            Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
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
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        public virtual Field[] ToArray()
        {
            Field[] array = new Field[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        public virtual void TrimToSize()
        {
            // Goes through the Capacity setter, so an empty collection ends with 16 slots, not 0.
            this.Capacity = _count;
        }

        #endregion

        #region Private methods

        private void CheckEnumIndex(int index)
        {
            // Both the start position -1 (before the first MoveNext) and Count (after the last
            // item) fail here.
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
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            if (array.Rank > 1)
            {
                throw new ArgumentException(Models.argumentMultidimensional, Models.array);
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
            }
            // Example: with Count 5, an array length of 8 and arrayIndex 4, only 4 slots remain,
            // so the check below throws. arrayIndex 8 passes this check but succeeds overall only
            // when Count is 0.
            if (arrayIndex > array.Length)
            {
                throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            }
            if (_count > (array.Length - arrayIndex))
            {
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
            }
        }

        private void EnsureCapacity(int minimum)
        {
            // The length doubles, or starts at 16 from an empty array, and becomes minimum when
            // doubling falls short. Example: 16 slots and a minimum of 40 give 40, not 32.
            int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
            if (capacity < minimum)
            {
                capacity = minimum;
            }
            this.Capacity = capacity;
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

        #region FieldCollection.Enumerator class

        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            #region Private members

            private readonly FieldCollection _collection;
            private readonly int _version;
            private int _index;

            #endregion

            #region Constructors

            internal Enumerator(FieldCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            #endregion

            #region Public properties

            public Field Current
            {
                get
                {
                    // The index is checked before the version, so reading Current before MoveNext
                    // or past the end throws even on an unchanged collection.
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    // Reads through the public indexer, which checks the index again against the
                    // current count.
                    return _collection[_index];
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            #endregion

            #region Public methods

            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // Each call past the end still increments the index and returns false; Current
                // then throws.
                return ++_index < _collection.Count;
            }

            public void Reset()
            {
                _collection.CheckEnumVersion(_version);
                // Reset is refused after a modification, just as MoveNext is.
                _index = -1;
            }

            #endregion
        }

        #endregion

        #region Private members

        /// <summary>
        /// This size is also used when growing from an empty array and when the capacity is set to
        /// 0.
        /// </summary>
        private const int _defaultCapacity = 16;
        private Field[] _array;
        private int _count;
        /// <summary>
        /// Incremented by each member that changes the contents; enumerators compare their captured
        /// value against it.
        /// </summary>
        private int _version;

        #endregion
    }
}
