/*
 * Keeps Task references in a growable array with a separate live count, giving a typed list that
 * also works through the non-generic IList, ICollection and ICloneable members. Slots from the
 * count up to the array length are unused, and the removal methods set them back to null. Every
 * method that changes contents or order increments a version number. The nested Enumerator copies
 * that number when it is created and throws on its next step once the two differ. Growth runs
 * through EnsureCapacity into the Capacity setter, so all reallocation happens in one place.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class TaskCollection : IList, ICloneable
    {
        /// <summary>
        /// Starting size for the parameterless constructor, and the size a zero-length array grows
        /// to on its first growth.
        /// </summary>
        private const int _defaultCapacity = 16;
        private Task[] _array;
        /// <summary>
        /// Number of live items; slots at and beyond this index are not part of the list.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// Incremented by each change so that open enumerators can detect modification.
        /// </summary>
        private int _version = 0;

        public TaskCollection() { _array = new Task[_defaultCapacity]; }

        public TaskCollection(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            _array = new Task[capacity];
        }

        public TaskCollection(TaskCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            // The array is sized exactly to the source count; a source with no items gives a
            // zero-length array, which the first Add grows to 16.
            _array = new Task[collection.Count];
            AddRange(collection);
        }

        public TaskCollection(Task[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            _array = new Task[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// Lets AddRange copy straight from another instance's backing array; only the first Count
        /// slots of it hold items.
        /// </summary>
        protected virtual Task[] InnerArray { get { return _array; } }

        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                if (value == _array.Length) return;
                // Shrinking below the live count would drop items, so it is refused.
                if (value < _count)
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                if (value == 0)
                { _array = new Task[_defaultCapacity]; return; }
                Task[] newArray = new Task[value];
                // Only live items are copied; the rest of the new array stays null.
                Array.Copy(_array, newArray, _count);
                _array = newArray;
            }
        }

        public virtual int Count { get { return _count; } }

        public virtual bool IsFixedSize { get { return false; } }

        public virtual bool IsReadOnly { get { return false; } }

        public virtual bool IsSynchronized { get { return false; } }

        public virtual Task this[int index]
        {
            get { ValidateIndex(index); return _array[index]; }
            // Overwriting an item counts as a change, so any enumerator already running throws on
            // its next step.
            set { ValidateIndex(index); ++_version; _array[index] = value; }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value that is not a Task is stored as null rather than rejected.
            set { this[index] = value as Task; }
        }

        public virtual object SyncRoot { get { return this; } }

        public virtual int Add(Task value)
        {
            // Grows only when full; for example, 16 items in a 16-slot array double the array to
            // 32 before the new item is stored.
            if (_count == _array.Length) EnsureCapacity(_count + 1);
            ++_version;
            _array[_count] = value;
            // Returns the index just written, then advances the count.
            return _count++;
        }

        int IList.Add(object value) { return Add(value as Task); }

        public virtual void AddRange(TaskCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            // An empty source returns before the version is bumped, so enumerators stay valid.
            if (collection.Count == 0) return;
            // Grows to at least the combined size; for example, 16 items held in 16 slots plus 40
            // more would double to 32, which is too small, so 56 is used.
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);
            ++_version;
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(Task[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            if (array.Length == 0) return;
            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);
            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        public virtual int BinarySearch(Task value)
        {
            // Follows Array.BinarySearch: it returns the index if the value is found, otherwise
            // the bitwise complement of the insertion point; the live items must already be sorted
            // by their default comparison.
            return (Array.BinarySearch(_array, 0, _count, value));
        }

        public virtual void Clear()
        {
            if (_count == 0) return;
            ++_version;
            // Nulls the used slots so the array no longer references the removed tasks; the
            // capacity is kept.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            TaskCollection newColl = new TaskCollection(_count);
            // This is a shallow copy: the clone holds the same Task references in a new array
            // sized to the count.
            Array.Copy(_array, 0, newColl._array, 0, _count);
            newColl._count = _count;
            newColl._version = _version;
            return newColl;
        }

        public bool Contains(Task value) { return (IndexOf(value) >= 0); }

        bool IList.Contains(object value) { return Contains(value as Task); }

        public virtual void CopyTo(Task[] array)
        {
            CheckTargetArray(array, 0);
            // CheckTargetArray has already confirmed that the target has room for Count items.
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Task[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex) { CheckTargetArray(array, arrayIndex); Array.Copy(_array, 0, array, arrayIndex, _count); }

        public virtual IEnumerator GetEnumerator() { return new Enumerator(this); }

        /// <summary>
        /// The search covers only the live range, so stale slots past the count never match; it
        /// returns -1 when the value is absent.
        /// </summary>
        public virtual int IndexOf(Task value) { return (Array.IndexOf(_array, value, 0, _count)); }

        int IList.IndexOf(object value) { return IndexOf(value as Task); }

        public virtual void Insert(int index, Task value)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            // An index equal to the count is allowed and appends the item.
            if (index > _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            if (_count == _array.Length) EnsureCapacity(_count + 1);
            ++_version;
            // Shifts the tail right by one; for example, with count 5, inserting at 2 moves items
            // 2..4 to 3..5.
            if (index < _count) Array.Copy(_array, index, _array, index + 1, _count - index);
            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value) { Insert(index, value as Task); }

        public virtual void Remove(Task value)
        {
            int index = IndexOf(value);
            // Only the first matching occurrence is removed; a value that is not present is
            // ignored.
            if (index >= 0) RemoveAt(index);
        }

        void IList.Remove(object value) { Remove((Task)value); }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;
            // The count is decremented first, then later items shift left; for example, with count
            // 5, removing index 2 sets the count to 4, moves items 3..4 to 2..3, and the next line
            // nulls slot 4.
            if (--_count > index) { Array.Copy(_array, index + 1, _array, index, _count - index); }
            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);
            if (count == 0) return; ++_version;
            // For example, with count 10, index 2 and count 3, the live count becomes 7, the 5
            // items from slot 5 move to slot 2, and slots 7..9 are cleared.
            if ((_count -= count) > index) { Array.Copy(_array, index + count, _array, index, _count - index); }
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            // Zero or one item is left as it is, and enumerators are not invalidated.
            if (_count <= 1) return; ++_version; Array.Reverse(_array, 0, _count);
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);
            if (count <= 1 || _count <= 1) return; ++_version;
            Array.Reverse(_array, index, count);
        }

        public virtual void Sort()
        {
            // Without a comparer, each Task must implement IComparable, or Array.Sort throws
            // InvalidOperationException.
            if (_count <= 1) return; ++_version; Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1) return; ++_version; Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);
            if (count <= 1 || _count <= 1) return; ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        public virtual Task[] ToArray()
        {
            Task[] array = new Task[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        /// <summary>
        /// Shrinks the backing array to exactly the live count.
        /// </summary>
        public virtual void TrimToSize() { Capacity = _count; }

        private void CheckEnumIndex(int index)
        {
            // Fires when Current is read before the first MoveNext or after MoveNext has returned
            // false.
            if (index < 0 || index >= _count)
                throw new InvalidOperationException(Models.enumeratorCollectionElement);
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
                throw new InvalidOperationException(Models.enumeratorInvalidated);
        }

        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            if (array.Rank > 1)
                throw new ArgumentException(Models.argumentMultidimensional, Models.array);
            if (arrayIndex < 0)
                throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
                throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            // Rejects a target whose space from arrayIndex onward is smaller than the live count.
            if (_count > array.Length - arrayIndex)
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubles the current length, or starts at 16 when the array is empty, but never goes
            // below the requested minimum.
            int newCapacity = ((_array.Length == 0) ? _defaultCapacity : _array.Length * 2);
            if (newCapacity < minimum) newCapacity = minimum; Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (index >= _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
        }

        /// <summary>
        /// Walks the collection through its indexer, with index -1 meaning "before the first item".
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly TaskCollection _collection;
            /// <summary>
            /// Snapshot of the collection's version taken at creation; every later call compares
            /// against it.
            /// </summary>
            private readonly int _version;
            private int _index;

            internal Enumerator(TaskCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public Task Current
            {
                get
                { _collection.CheckEnumIndex(_index); _collection.CheckEnumVersion(_version); return _collection[_index]; }
            }

            object IEnumerator.Current { get { return Current; } }

            public bool MoveNext()
            {
                // Once past the end it keeps returning false, as long as the collection is
                // unchanged.
                _collection.CheckEnumVersion(_version); return (++_index < _collection.Count);
            }

            public void Reset() { _collection.CheckEnumVersion(_version); _index = -1; }
        }
    }
}
