/*
 * Holds Contract references in a growable array and exposes them through typed members and the
 * non-generic IList. Only the first _count slots of _array are live. Add, AddRange and Insert call
 * EnsureCapacity before writing when the store is too small, and it grows the store by doubling.
 * Calls that change contents or order increment _version; the nested Enumerator records that value
 * when it is created and throws once it differs. The untyped IList members forward to the typed
 * ones, so range checks and version bumps live in one place.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class ContractCollection : IList, ICloneable
    {
        /// <summary>
        /// Size used by the parameterless constructor, by EnsureCapacity when the store is
        /// zero-length, and by the Capacity setter when asked for zero.
        /// </summary>
        const int _defaultCapacity = 16;
        /// <summary>
        /// Backing store; the removal methods null the slots they vacate, so dropped items are not
        /// held past _count.
        /// </summary>
        Contract[] _array;
        /// <summary>
        /// Number of live items, kept between 0 and _array.Length.
        /// </summary>
        int _count = 0;
        /// <summary>
        /// Change counter read by Enumerator; each mutation increments it so enumerators made
        /// earlier fail on their next call.
        /// </summary>
        int _version = 0;

        #region Contructors

        public ContractCollection()
        {
            _array = new Contract[_defaultCapacity];
        }

        /// <summary>
        /// A capacity of 0 is allowed and gives an empty store; the first Add then grows it to
        /// _defaultCapacity through EnsureCapacity.
        /// </summary>
        public ContractCollection(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            }
            _array = new Contract[capacity];
        }

        /// <summary>
        /// Sizes the store exactly to the source count, so AddRange never has to grow; an empty
        /// source leaves a zero-length store.
        /// </summary>
        public ContractCollection(ContractCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            _array = new Contract[collection.Count];
            AddRange(collection);
        }

        /// <summary>
        /// Copies the array's references, not the Contract objects; later writes to the source
        /// array do not reach this collection.
        /// </summary>
        public ContractCollection(Contract[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            _array = new Contract[array.Length];
            AddRange(array);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the raw store, unused slots included, so AddRange can copy from another instance
        /// in one block; readers must stop at Count.
        /// </summary>
        protected virtual Contract[] InnerArray
        {
            get { return _array; }
        }

        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                if (value == _array.Length)
                {
                    return;
                }
                // Since _count is never negative, this also rejects every negative value.
                if (value < _count)
                {
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                }
                // Only reachable with _count at 0; the store is reset to _defaultCapacity, so
                // setting 0 reads back as 16.
                if (value == 0)
                {
                    _array = new Contract[_defaultCapacity];
                    return;
                }
                var array = new Contract[value];
                // Copies only the live prefix; the new tail starts as null.
                Array.Copy(_array, array, _count);
                _array = array;
            }
        }

        public virtual int Count
        {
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

        /// <summary>
        /// Reports false because no member takes a lock; callers sharing an instance across threads
        /// must lock SyncRoot themselves.
        /// </summary>
        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Indices must lie in 0..Count-1; slots between Count and Capacity are not reachable here.
        /// </summary>
        public virtual Contract this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index);
                // Replacing an item counts as a change, so even an in-place set invalidates open
                // enumerators.
                ++_version;
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = value as Contract; }
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the index used, which is the old Count: with Count 3 it writes slot 3, returns 3
        /// and leaves Count at 4. Null values are stored as given.
        /// </summary>
        public virtual int Add(Contract value)
        {
            if (_count == _array.Length)
            {
                // A full store is doubled, e.g. 16 to 32, so repeated adds stay amortized constant
                // time.
                EnsureCapacity(_count + 1);
            }
            ++_version;
            _array[_count] = value;
            return _count++;
        }

        int IList.Add(object value)
        {
            return Add(value as Contract);
        }

        /// <summary>
        /// Appends in one block copy after at most one reallocation; an empty source returns before
        /// _version changes, so enumerators stay valid.
        /// </summary>
        public virtual void AddRange(ContractCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            if (collection.Count == 0)
            {
                return;
            }
            if (_count + collection.Count > _array.Length)
            {
                // Example: 30 of 32 slots used and 10 incoming gives a minimum of 40; doubling to
                // 64 exceeds it, so 64 is used.
                EnsureCapacity(_count + collection.Count);
            }
            ++_version;
            // Reads through the source's InnerArray and takes only its first Count entries.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(Contract[] array)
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
                // Example: a full store of 4 with 20 incoming gives a minimum of 24; doubling
                // yields only 8, so exactly 24 is allocated.
                EnsureCapacity(_count + array.Length);
            }
            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Meaningful only when the live items are already sorted by the default ordering, as after
        /// Sort(); returns the index if found, otherwise the bitwise complement of the insertion
        /// point.
        /// </summary>
        public virtual int BinarySearch(Contract value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Nulls the live slots but keeps the current Capacity; clearing an empty collection leaves
        /// _version unchanged.
        /// </summary>
        public virtual void Clear()
        {
            if (_count == 0)
            {
                return;
            }
            ++_version;
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Shallow copy sized exactly to Count, sharing the same Contract references. _version is
        /// copied too, but enumerators stay tied to the instance that made them.
        /// </summary>
        public virtual object Clone()
        {
            var collection = new ContractCollection(_count);
            Array.Copy(_array, 0, collection._array, 0, _count);
            collection._count = _count;
            collection._version = _version;
            return collection;
        }

        /// <summary>
        /// Linear search through IndexOf, matching by each item's Equals.
        /// </summary>
        public bool Contains(Contract value)
        {
            return (IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return Contains(value as Contract);
        }

        /// <summary>
        /// Writes from index 0 of the target after CheckTargetArray confirms it has at least Count
        /// slots.
        /// </summary>
        public virtual void CopyTo(Contract[] array)
        {
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Contract[] array, int arrayIndex)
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
        /// Each enumerator snapshots _version; any mutation after this call makes its MoveNext,
        /// Current and Reset throw.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Searches only the live prefix, so null slots past Count never match a null argument.
        /// </summary>
        public virtual int IndexOf(Contract value)
        {
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as Contract);
        }

        /// <summary>
        /// index may equal Count, which appends; anything below 0 or above Count throws before the
        /// store changes.
        /// </summary>
        public virtual void Insert(int index, Contract value)
        {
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
            ++_version;
            if (index < _count)
            {
                // Shifts the tail up by one; Array.Copy handles the overlap. With Count 5 and
                // index 2, items 2..4 move to 3..5.
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as Contract);
        }

        /// <summary>
        /// Removes only the first match; an absent value does nothing and leaves _version
        /// unchanged.
        /// </summary>
        public virtual void Remove(Contract value)
        {
            var index = IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Uses a cast rather than as, so an object of another type throws InvalidCastException.
        /// </summary>
        void IList.Remove(object value)
        {
            Remove((Contract)value);
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;
            // Count is decremented inside the test. With Count 5 and index 1, Count becomes 4 and
            // items 2..4 move to 1..3; removing the last index skips the copy.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            // Nulls the slot vacated at the end so the store does not keep that reference.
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
            // The span must sit inside the live items: with Count 10, index 7 allows count 3 but
            // not 4.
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
            if (index < _count)
            {
                // With Count 10, index 2 and count 3, Count becomes 7, items 5..9 move to 2..6,
                // and slots 7..9 are cleared next.
                Array.Copy(_array, index + count, _array, index, _count - index);
            }
            Array.Clear(_array, _count, count);
        }

        /// <summary>
        /// Reverses only the live prefix; with fewer than two items nothing changes and _version
        /// stays put.
        /// </summary>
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
            // Spans of zero or one item are left alone without bumping _version.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            ++_version;
            Array.Reverse(_array, index, count);
        }

        /// <summary>
        /// Orders by each item's IComparable implementation; Array.Sort is not stable, so equal
        /// items may change places.
        /// </summary>
        public virtual void Sort()
        {
            if (_count <= 1)
            {
                return;
            }
            ++_version;
            Array.Sort(_array, 0, _count);
        }

        /// <summary>
        /// A null comparer falls back to the default ordering, as in Sort().
        /// </summary>
        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }
            ++_version;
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

        /// <summary>
        /// Returns a new array of exactly Count items; it shares the Contract references but not
        /// the store.
        /// </summary>
        public virtual Contract[] ToArray()
        {
            var array = new Contract[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        /// <summary>
        /// Drops spare slots; on an empty collection the Capacity setter turns 0 into
        /// _defaultCapacity, so 16 slots remain unless the store was already zero-length.
        /// </summary>
        public virtual void TrimToSize()
        {
            Capacity = _count;
        }

        #endregion 

        #region Private Methods

        /// <summary>
        /// Rejects Current before the first MoveNext (index -1) and after MoveNext has run past the
        /// end.
        /// </summary>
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

        /// <summary>
        /// Shared by the CopyTo overloads: the target must exist, be one-dimensional, and have room
        /// for Count items from arrayIndex onward.
        /// </summary>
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
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            }
            // Written as a subtraction: length 10 and arrayIndex 8 leave room for 2, so Count 3
            // throws.
            if (_count > array.Length - arrayIndex)
            {
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
            }
        }

        /// <summary>
        /// Picks the next store size: double the current length, or _defaultCapacity from zero,
        /// raised to minimum when doubling falls short; the Capacity setter then reallocates.
        /// </summary>
        private void EnsureCapacity(int minimum)
        {
            var capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
            if (capacity < minimum)
            {
                capacity = minimum;
            }
            Capacity = capacity;
        }
        /// <summary>
        /// Accepts only 0..Count-1; Insert checks on its own because it also allows Count.
        /// </summary>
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

        /// <summary>
        /// Forward-only cursor over the owning collection; it holds no copy of the items and relies
        /// on the version check to detect changes.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            readonly ContractCollection _collection;
            readonly int _version;
            int _index;

            internal Enumerator(ContractCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public Contract Current
            {
                get
                {
                    // Position is checked before version, so a cursor outside the items reports
                    // that first even if the collection has changed.
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    // Goes through the indexer, which validates the index again.
                    return _collection[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                // Version is checked before advancing, so a changed collection throws even when
                // the cursor is already at the end.
                _collection.CheckEnumVersion(_version);
                // Past the end, _index keeps growing with each call and the result stays false.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                // A stale enumerator cannot be reset; a fresh one must come from GetEnumerator.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
