/*
 * A growable, strongly typed list of ConnectionDistance items, kept in an array that is usually
 * longer than the item count. Only the first _count slots hold items. Every change to contents or
 * order bumps _version, and the nested Enumerator records that version when created, so it fails
 * on its next MoveNext, Reset or Current after such a change. Growth goes through EnsureCapacity,
 * which picks a size and assigns Capacity, and the Capacity setter reallocates and copies.
 * Argument errors are passed to RallaRia.Exceptions.ExceptionManager.Throw, and the object-typed
 * IList members convert with "as", so a value of another type becomes null.
 */
using System;
using System.Collections;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    [Serializable]
    public class ConnectionDistanceCollection : IList, ICloneable
    {
        /// <summary>
        /// Used by the parameterless constructor, by Capacity when set to 0, and by EnsureCapacity
        /// when the array is empty.
        /// </summary>
        private const int _defaultCapacity = 16;

        /// <summary>
        /// Slots at or past _count are kept null: Clear, RemoveAt and RemoveRange null out the
        /// slots they free.
        /// </summary>
        private ConnectionDistance[] _array;
        private int _count;
        /// <summary>
        /// Compared by Enumerator against its stored copy; operations that return early without
        /// changing anything leave it untouched, so live enumerators stay valid.
        /// </summary>
        private int _version;

        public ConnectionDistanceCollection()
        {
            _array = new ConnectionDistance[_defaultCapacity];
        }

        public ConnectionDistanceCollection(int capacity)
        {
            if (capacity < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("capacity", capacity,
                                                    "Argument cannot be negative."));
            }

            _array = new ConnectionDistance[capacity];
        }

        /// <summary>
        /// The new array is exactly collection.Count long, so AddRange never has to grow it;
        /// copying an empty collection gives a zero-length array, and the first Add then grows it
        /// to 16.
        /// </summary>
        public ConnectionDistanceCollection(ConnectionDistanceCollection collection)
        {
            if (collection == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
            }

            _array = new ConnectionDistance[collection.Count];
            AddRange(collection);
        }

        public ConnectionDistanceCollection(ConnectionDistance[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
            }

            _array = new ConnectionDistance[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// Exposes the whole backing array, unused slots included;
        /// AddRange(ConnectionDistanceCollection) reads it directly but copies only Count items.
        /// </summary>
        protected virtual ConnectionDistance[] InnerArray
        {
            get { return _array; }
        }

        /// <summary>
        /// Gets or sets the number of elements that the ConnectionDistance
        /// can contain.
        /// </summary>
        public virtual int Capacity
        {
            get
            {
                return _array.Length;
            }

            set
            {
                // An unchanged value returns at once, so no array is reallocated or copied.
                if (value == _array.Length)
                {
                    return;
                }

                if (value < _count)
                {
                    RallaRia.Exceptions.ExceptionManager.Throw(
                        new ArgumentOutOfRangeException("Capacity", value,
                                                        "Value cannot be less than Count."));
                }

                // Zero is only reachable here when Count is 0, and it gives a fresh array of 16
                // rather than an empty one.
                if (value == 0)
                {
                    _array = new ConnectionDistance[_defaultCapacity];
                    return;
                }

                // Example: Count 5, length 16, value 8 gives a new 8-slot array holding the 5
                // items.
                ConnectionDistance[] newArray = new ConnectionDistance[value];
                Array.Copy(_array, newArray, _count);
                _array = newArray;
            }
        }

        /// <summary>
        /// Gets the number of elements actually contained in the
        /// ConnectionDistance.
        /// </summary>
        public virtual int Count
        {
            get
            {
                return _count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the ConnectionDistance has a fixed size.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the ConnectionDistance is read-only.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether access to the ConnectionDistance is synchronized
        /// (thread-safe).
        /// </summary>
        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the ConnectionDistance element at the specified index.
        /// </summary>
        public virtual ConnectionDistance this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }

            // Only existing slots can be replaced: ValidateIndex rejects index == Count, so
            // appending needs Add or Insert.
            set
            {
                ValidateIndex(index);
                ++_version;
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value that is not a ConnectionDistance is stored as null.
            set { this[index] = value as ConnectionDistance; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the
        /// ConnectionDistance.
        /// </summary>
        public virtual object SyncRoot
        {
            get
            {
                // The collection does no locking itself, so callers that share it across threads
                // must lock on this object.
                return this;
            }
        }

        /// <summary>
        /// Adds a ConnectionDistance element to the collection.
        /// </summary>
        public virtual int Add(ConnectionDistance value)
        {
            // Grows only when every slot is used.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            ++_version;
            _array[_count] = value;

            // Returns the index the item was stored at: with Count 3 the item goes to slot 3, 3 is
            // returned and Count becomes 4.
            return _count++;
        }

        int IList.Add(object value)
        {
            return Add(value as ConnectionDistance);
        }

        /// <summary>
        /// Adds the elements of a ConnectionDistance collection to the collection.
        /// </summary>
        public virtual void AddRange(ConnectionDistanceCollection collection)
        {
            if (collection == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
            }

            if (collection.Count == 0)
            {
                return;
            }

            // Example: Count 10, length 16, adding 10 items needs 20 slots, so EnsureCapacity(20)
            // doubles the array to 32.
            if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }

            ++_version;
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// Adds the elements of a ConnectionDistance array to the collection.
        /// </summary>
        public virtual void AddRange(ConnectionDistance[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
            }

            if (array.Length == 0)
            {
                return;
            }

            if (_count + array.Length > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }

            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Uses the default comparer over the used slots only, so the items must already be sorted
        /// in that order; a miss returns the bitwise complement of the insertion point.
        /// </summary>
        public virtual int BinarySearch(ConnectionDistance value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        public virtual void Clear()
        {
            if (_count == 0)
            {
                return;
            }

            ++_version;
            // Nulls only the used slots; the array and its capacity are kept.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            // Shallow copy: both collections refer to the same ConnectionDistance instances, and
            // the new array is exactly _count long.
            ConnectionDistanceCollection newCollection = new ConnectionDistanceCollection(_count);
            Array.Copy(_array, 0, newCollection._array, 0, _count);

            newCollection._count = _count;
            // Copying the version has no effect on the original's enumerators, which stay bound to
            // the original.
            newCollection._version = _version;

            return newCollection;
        }

        public bool Contains(ConnectionDistance value)
        {
            // Relies on IndexOf, so equality is whatever Equals the items use.
            return IndexOf(value) >= 0;
        }

        bool IList.Contains(object value)
        {
            return Contains(value as ConnectionDistance);
        }

        public virtual void CopyTo(ConnectionDistance[] array)
        {
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(ConnectionDistance[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public virtual int IndexOf(ConnectionDistance value)
        {
            // Searching only the first _count slots means the null padding never matches, so
            // IndexOf(null) finds only a null that was actually stored.
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as ConnectionDistance);
        }

        public virtual void Insert(int index, ConnectionDistance value)
        {
            // An index equal to Count is allowed and appends at the end.
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
            if (index > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
            }

            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            ++_version;

            if (index < _count)
            {
                // Shifts the tail right by one: with Count 4 and index 1, items 1 to 3 move to
                // slots 2 to 4.
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }

            _array[index] = value;

            ++_count;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as ConnectionDistance);
        }

        public virtual void Remove(ConnectionDistance value)
        {
            // Only the first equal item is removed; nothing changes, not even the version, if none
            // matches.
            int index = IndexOf(value);

            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            // Unlike the other object-typed members, this casts directly, so a value of another
            // type raises InvalidCastException instead of becoming null.
            Remove((ConnectionDistance)value);
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;

            // Count is decremented before the test: with Count 5 and index 2, _count becomes 4 and
            // items 3 and 4 move down to slots 2 and 3; removing index 4 skips the copy and only
            // nulls slot 4.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }

            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }
            if (index + count > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentException("Arguments denote invalid range of elements."));
            }

            if (count == 0)
            {
                return;
            }

            ++_version;
            // Example: Count 10, index 2, count 3 makes _count 7, moves the 5 items from slot 5
            // down to slot 2, then clears slots 7 to 9.
            _count -= count;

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
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }
            if (index + count > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentException("Arguments denote invalid range of elements."));
            }

            // Ranges of zero or one item return without bumping the version.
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
            // Uses the default comparer over the used slots; Array.Sort is not stable, so equal
            // items may change order.
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }

            ++_version;
            // A null comparer makes Array.Sort fall back to the default comparer.
            Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }
            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }
            if (index + count > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentException("Arguments denote invalid range of elements."));
            }

            if (count <= 1 || _count <= 1)
            {
                return;
            }

            ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        public virtual ConnectionDistance[] ToArray()
        {
            ConnectionDistance[] newArray = new ConnectionDistance[_count];
            Array.Copy(_array, newArray, _count);
            return newArray;
        }

        public virtual void TrimToSize()
        {
            // On an empty collection with a nonzero array this sets Capacity to 0, which the
            // setter turns into a 16-slot array.
            Capacity = _count;
        }

        private void CheckEnumIndex(int index)
        {
            // Fails before the first MoveNext (index -1) and after MoveNext has passed the end.
            if (index < 0 || index >= _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new InvalidOperationException("Enumerator is not on a collection element."));
            }
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new InvalidOperationException("Enumerator invalidated by modification to collection."));
            }
        }

        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
            }
            if (array.Rank > 1)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentException("Argument cannot be multidimensional.", "array"));
            }
            if (arrayIndex < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(
                                                                "arrayIndex", arrayIndex, "Argument cannot be negative."));
            }
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentException("Argument must be less than array length.", "arrayIndex"));
            }
            // Example: Count 5, array length 8, arrayIndex 4 leaves 4 slots for 5 items, so it
            // fails.
            if (_count > array.Length - arrayIndex)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentException("Argument section must be large enough for collection.", "array"));
            }
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubles the current length, or starts at 16 from an empty array, then takes the
            // larger of that and the minimum: length 16 with minimum 17 gives 32, with minimum 40
            // gives 40.
            int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

            if (capacity < minimum)
            {
                capacity = minimum;
            }

            Capacity = capacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }

            if (index >= _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(
                    new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
            }
        }

        // <summary>
        // Implements the IEnumerator interface for ConnectionDistance.
        // </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            /// <summary>
            /// Holds the collection and the version it had when enumeration began; _index starts at
            /// -1, before the first item.
            /// </summary>
            private readonly ConnectionDistanceCollection _collection;
            private readonly int _version;

            private int _index;

            internal Enumerator(ConnectionDistanceCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            /// <summary>
            /// Gets the current element in the collection.
            /// </summary>
            public ConnectionDistance Current
            {
                get
                {
                    // The position is checked before the version, then the item is read through
                    // the indexer, which validates the index again.
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    return _collection[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Advances the enumerator to the next element in the collection.
            /// </summary>
            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // The index advances even past the end: with Count 2, calls return true, true,
                // false and leave _index at 2, where Current fails.
                return ++_index < _collection.Count;
            }

            /// <summary>
            /// Sets the enumerator to its initial position,
            /// which is before the first element in the collection.
            /// </summary>
            public void Reset()
            {
                // Also checks the version, so an enumerator cannot be reset and reused after the
                // collection has changed.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
