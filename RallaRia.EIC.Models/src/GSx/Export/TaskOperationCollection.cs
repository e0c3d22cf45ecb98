/*
 * Holds TaskOperation references in an array that grows on demand, together with a count of the
 * leading slots in use, and exposes them as a typed list and through the non-generic IList,
 * ICollection and ICloneable members. Each operation that changes items or their order increments
 * a version counter. The private Enumerator records that counter when created and checks it on
 * each step, so it throws once the collection has been modified. Capacity changes go through the
 * Capacity setter, either directly or via EnsureCapacity when adding or inserting needs more room.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class TaskOperationCollection : IList, ICloneable
    {
        /// <summary>
        /// Size used by the parameterless constructor, and by EnsureCapacity when the current array
        /// has no slots.
        /// </summary>
        private const int _defaultCapacity = 16;
        private TaskOperation[] _array;
        /// <summary>
        /// Items sit in slots 0 to _count - 1; later slots are kept null by the removal methods.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// Compared by enumerators to detect changes made after they started.
        /// </summary>
        private int _version = 0;

        public TaskOperationCollection() { _array = new TaskOperation[_defaultCapacity]; }

        public TaskOperationCollection(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            _array = new TaskOperation[capacity];
        }

        public TaskOperationCollection(TaskOperationCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            // An exact-size array; copying an empty collection leaves zero slots until the first
            // growth, which makes 16.
            _array = new TaskOperation[collection.Count];
            AddRange(collection);
        }

        public TaskOperationCollection(TaskOperation[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            _array = new TaskOperation[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// AddRange reads another instance's array through this, copying only its first Count
        /// entries.
        /// </summary>
        protected virtual TaskOperation[] InnerArray { get { return _array; } }

        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                if (value == _array.Length) return;
                // A capacity smaller than the number of items held is rejected rather than
                // truncating the list.
                if (value < _count)
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                if (value == 0)
                { _array = new TaskOperation[_defaultCapacity]; return; }
                TaskOperation[] newArray = new TaskOperation[value];
                // Copies just the live items into the new array.
                Array.Copy(_array, newArray, _count);
                _array = newArray;
            }
        }

        public virtual int Count { get { return _count; } }

        public virtual bool IsFixedSize { get { return false; } }

        public virtual bool IsReadOnly { get { return false; } }

        public virtual bool IsSynchronized { get { return false; } }

        public virtual TaskOperation this[int index]
        {
            get { ValidateIndex(index); return _array[index]; }
            // Replacing an element bumps the version, so enumeration cannot continue across the
            // change.
            set { ValidateIndex(index); ++_version; _array[index] = value; }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // The `as` cast turns a non-TaskOperation value into null before it is stored.
            set { this[index] = value as TaskOperation; }
        }

        public virtual object SyncRoot { get { return this; } }

        public virtual int Add(TaskOperation value)
        {
            // Grows only when every slot is used; for example, the 17th item added to a default
            // instance grows the array to 32.
            if (_count == _array.Length) EnsureCapacity(_count + 1);
            ++_version;
            _array[_count] = value;
            // The pre-increment value of the count is the index of the new item.
            return _count++;
        }

        int IList.Add(object value) { return Add(value as TaskOperation); }

        public virtual void AddRange(TaskOperationCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            // Returning early for an empty source leaves the version unchanged.
            if (collection.Count == 0) return;
            // Asks for at least the sum; for example, 10 held in a 16-slot array plus 30 more
            // needs 40, which beats the doubled 32.
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);
            ++_version;
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(TaskOperation[] array)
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

        public virtual int BinarySearch(TaskOperation value)
        {
            // Array.BinarySearch returns the index on a match, or a negative number whose
            // complement is the insertion point; the live items must already be sorted by default
            // comparison.
            return (Array.BinarySearch(_array, 0, _count, value));
        }

        public virtual void Clear()
        {
            if (_count == 0) return;
            ++_version;
            // Clears only the used slots, keeping the array at its current capacity.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            // The clone's capacity equals the count, so cloning an empty collection gives a
            // zero-length array.
            TaskOperationCollection newColl = new TaskOperationCollection(_count);
            // The elements are the same TaskOperation references, not copies of them.
            Array.Copy(_array, 0, newColl._array, 0, _count);
            newColl._count = _count;
            newColl._version = _version;
            return newColl;
        }

        public bool Contains(TaskOperation value) { return (IndexOf(value) >= 0); }

        bool IList.Contains(object value) { return Contains(value as TaskOperation); }

        public virtual void CopyTo(TaskOperation[] array)
        {
            CheckTargetArray(array, 0);
            // The target was already checked to be one-dimensional and large enough for Count
            // items.
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(TaskOperation[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex) { CheckTargetArray(array, arrayIndex); Array.Copy(_array, 0, array, arrayIndex, _count); }

        public virtual IEnumerator GetEnumerator() { return new Enumerator(this); }

        /// <summary>
        /// Limits the search to the first _count slots; returns -1 when the value is not found.
        /// </summary>
        public virtual int IndexOf(TaskOperation value) { return (Array.IndexOf(_array, value, 0, _count)); }

        int IList.IndexOf(object value) { return IndexOf(value as TaskOperation); }

        public virtual void Insert(int index, TaskOperation value)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            // The index may equal the count, which places the item at the end.
            if (index > _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            if (_count == _array.Length) EnsureCapacity(_count + 1);
            ++_version;
            // Moves items at and after index up one slot to open a gap; nothing moves when
            // appending.
            if (index < _count) Array.Copy(_array, index, _array, index + 1, _count - index);
            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value) { Insert(index, value as TaskOperation); }

        public virtual void Remove(TaskOperation value)
        {
            int index = IndexOf(value);
            // Removes only the first match, and does nothing if the value is absent.
            if (index >= 0) RemoveAt(index);
        }

        void IList.Remove(object value) { Remove((TaskOperation)value); }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;
            // For example, with count 3, removing index 0 sets the count to 2, moves items 1..2 to
            // 0..1, and then nulls slot 2.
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
            // For example, with count 8, index 1 and count 2, the count drops to 6, the 5 items
            // from slot 3 shift to slot 1, and slots 6..7 are cleared.
            if ((_count -= count) > index) { Array.Copy(_array, index + count, _array, index, _count - index); }
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            // A list of zero or one item is unchanged, and the version stays the same.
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
            // The range is checked first; reversing fewer than two items is skipped without
            // invalidating enumerators.
            if (count <= 1 || _count <= 1) return; ++_version;
            Array.Reverse(_array, index, count);
        }

        public virtual void Sort()
        {
            // With no comparer, each element's own IComparable is used; Array.Sort throws
            // InvalidOperationException if an element lacks it.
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
            // The range must lie within the live items; ranges of fewer than two items are
            // skipped.
            if (count <= 1 || _count <= 1) return; ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        public virtual TaskOperation[] ToArray()
        {
            TaskOperation[] array = new TaskOperation[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        /// <summary>
        /// Sets the capacity to the current item count, releasing unused slots.
        /// </summary>
        public virtual void TrimToSize() { Capacity = _count; }

        private void CheckEnumIndex(int index)
        {
            // Guards against reading Current at index -1 or past the last item.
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
            // The items must fit between arrayIndex and the end of the target array.
            if (_count > array.Length - arrayIndex)
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
        }

        private void EnsureCapacity(int minimum)
        {
            // The new size is double the current length (16 when the length is 0), raised to the
            // minimum if doubling falls short.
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
        /// Steps through the collection with an index that starts at -1, before the first item.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly TaskOperationCollection _collection;
            /// <summary>
            /// Version captured at creation and checked on every call.
            /// </summary>
            private readonly int _version;
            private int _index;

            internal Enumerator(TaskOperationCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public TaskOperation Current
            {
                get
                { _collection.CheckEnumIndex(_index); _collection.CheckEnumVersion(_version); return _collection[_index]; }
            }

            object IEnumerator.Current { get { return Current; } }

            public bool MoveNext()
            {
                // The version is checked before advancing, so a modified collection throws here
                // rather than returning false.
                _collection.CheckEnumVersion(_version); return (++_index < _collection.Count);
            }

            public void Reset() { _collection.CheckEnumVersion(_version); _index = -1; }
        }
    }
}
