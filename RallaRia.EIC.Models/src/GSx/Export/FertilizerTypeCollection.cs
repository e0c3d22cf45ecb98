/*
 * Holds an ordered, growable list of FertilizerType references in an array buffer whose first
 * _count slots are the items, reachable through typed members and the non-generic IList,
 * ICollection and ICloneable interfaces. Members that change contents increment _version except
 * when they return early on empty or one-item ranges. The private Enumerator records that counter
 * at creation and throws once it differs. Growth flows from Add, AddRange and Insert into
 * EnsureCapacity and then the Capacity setter, which after construction is the only place the
 * buffer is swapped. Object-typed interface members mostly convert with as FertilizerType and
 * forward to their typed versions.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class FertilizerTypeCollection : IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Buffer length used by the parameterless constructor, by Capacity set to zero, and when a
        /// zero-length buffer first grows.
        /// </summary>
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Removal and clearing null out the slots past _count, so the buffer keeps no references
        /// to removed items.
        /// </summary>
        private FertilizerType[] _array;
        private int _count;
        /// <summary>
        /// Content changes increment it; Capacity changes do not, because reallocation keeps order
        /// and items.
        /// </summary>
        private int _version;

        public FertilizerTypeCollection()
        {
            _array = new FertilizerType[_defaultCapacity];
        }

        /// <summary>
        /// A capacity of 0 yields an empty buffer, which the first Add grows to 16.
        /// </summary>
        public FertilizerTypeCollection(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);

            _array = new FertilizerType[capacity];
        }

        public FertilizerTypeCollection(FertilizerTypeCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);

            // Exact sizing means the AddRange below copies without growing; an empty source leaves
            // a zero-length buffer.
            _array = new FertilizerType[collection.Count];
            AddRange(collection);
        }

        public FertilizerTypeCollection(FertilizerType[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);

            _array = new FertilizerType[array.Length];
            AddRange(array);
        }

        #region IList

        /// <summary>
        /// Exposes the raw buffer so AddRange can copy another collection in one Array.Copy; slots
        /// past Count are unused.
        /// </summary>
        protected virtual FertilizerType[] InnerArray
        {
            get { return _array; }
        }

        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                if (value == _array.Length)
                    return;

                // Going below the item count would lose items, so it throws.
                if (value < _count)
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);

                // Only reachable with _count already 0, so a new 16-slot buffer replaces a
                // zero-length one without losing anything.
                if (value == 0)
                {
                    _array = new FertilizerType[_defaultCapacity];
                    return;
                }

                FertilizerType[] newArray = new FertilizerType[value];
                // Copies just the used prefix; the rest of the new buffer stays null.
                Array.Copy(_array, newArray, _count);
                _array = newArray;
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

        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        public virtual FertilizerType this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                // Writes only to an existing slot; appending needs Add or Insert.
                ValidateIndex(index);
                _version++;
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value of another type becomes null in the slot instead of causing an error.
            set { this[index] = value as FertilizerType; }
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }
        
        public virtual int Add(FertilizerType value)
        {
            // Expands only when every slot is used; e.g. 16 of 16 used doubles the buffer to 32
            // first.
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;
            _array[_count] = value;

            // Returns the index written, then increments the count.
            return _count++;
        }

        int IList.Add(object value)
        {
            return this.Add(value as FertilizerType);
        }

        public virtual void AddRange(FertilizerTypeCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);

            if (collection.Count == 0)
                return;

            // Adding the collection to itself is handled: the buffer is read through InnerArray
            // after any resize, and _count changes only after copying.
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);

            _version++;

            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(FertilizerType[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);

            if (array.Length == 0)
                return;

            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);

            _version++;

            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }
        
        /// <summary>
        /// Expects the live range to be sorted by FertilizerType's default comparison; a negative
        /// result is the complement of the insertion point, e.g. -1 means it belongs at index 0.
        /// </summary>
        public virtual int BinarySearch(FertilizerType value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        public virtual void Clear()
        {
            if (_count == 0)
                return;

            _version++;

            // Releases the references in used slots but keeps the buffer's length.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            // Shallow copy: a new buffer sized to the count holding the same FertilizerType
            // objects.
            FertilizerTypeCollection newColl = new FertilizerTypeCollection(_count);
            Array.Copy(_array, 0, newColl._array, 0, _count);
            newColl._count = _count;
            newColl._version = _version;

            return newColl;
        }

        public bool Contains(FertilizerType value)
        {
            return (this.IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as FertilizerType);
        }

        public virtual void CopyTo(FertilizerType[] array)
        {
            // Validates that the target fits every item from index 0 before any copy.
            this.CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(FertilizerType[] array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }
        
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }
        
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly FertilizerTypeCollection _collection;
            /// <summary>
            /// Version taken when the enumerator is created; a later mutation invalidates it.
            /// </summary>
            private readonly int _version;
            /// <summary>
            /// Begins at -1, one before the first item, so Current throws until MoveNext succeeds.
            /// </summary>
            private int _index;

            internal Enumerator(FertilizerTypeCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public FertilizerType Current
            {
                get
                {
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);

                    // Reads through the indexer, which validates the index once more against the
                    // current count.
                    return _collection[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }
            
            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);

                // Keeps incrementing past the end, so once it returns false Current throws.
                return (++_index < _collection.Count);
            }
            
            public void Reset()
            {
                _collection.CheckEnumVersion(_version);

                _index = -1;
            }
        }

        public virtual int IndexOf(FertilizerType value)
        {
            // Looks only at the first _count slots using FertilizerType's Equals; -1 means not
            // found.
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as FertilizerType);
        }

        public virtual void Insert(int index, FertilizerType value)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);

            // Allowing index equal to _count lets Insert append at the end.
            if (index > _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);

            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;

            // Example: with count 4, inserting at 1 shifts items 1..3 to 2..4; room was ensured
            // above.
            if (index < _count)
                Array.Copy(_array, index, _array, index + 1, _count - index);

            _array[index] = value;
            _count++;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, value as FertilizerType);
        }

        public virtual void Remove(FertilizerType value)
        {
            // Removes the first equal item only; nothing happens when none matches.
            int index = this.IndexOf(value);
            if (index >= 0)
                this.RemoveAt(index);
        }

        void IList.Remove(object value)
        {
            this.Remove((FertilizerType)value);
        }
        
        public virtual void RemoveAt(int index)
        {
            this.ValidateIndex(index);

            _version++;

            // The pre-decrement turns _count into the last live index; e.g. count 4, removing
            // index 1 sets _count to 3 and shifts items 2..3 to 1..2, while removing index 3 needs
            // no shift.
            if (index < --_count)
                Array.Copy(_array, index + 1, _array, index, _count - index);

            // The former last slot still holds a duplicate reference after the shift, so it is
            // nulled.
            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);

            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);

            // Example: count 6 accepts index 2 with count 4, but not count 5.
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);

            if (count == 0)
                return;

            _version++;

            _count -= count;

            // Example: count 8, index 2, count 3 gives _count 5, and items 5..7 move to 2..4.
            if (index < _count)
                Array.Copy(_array, index + count, _array, index, _count - index);

            // Nulls the vacated tail, slots 5 to 7 in that example.
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            if (_count <= 1)
                return;

            _version++;

            Array.Reverse(_array, 0, _count);
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);

            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);

            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);


            if (count <= 1 || _count <= 1)
                return;

            _version++;

            Array.Reverse(_array, index, count);
        }
        
        public virtual void Sort()
        {
            if (_count <= 1)
                return;

            _version++;

            // Relies on FertilizerType implementing IComparable; otherwise Array.Sort throws
            // InvalidOperationException.
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
                return;

            _version++;

            // Passing null uses the default comparison, as Array.Sort does.
            Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);

            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);

            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);

            if (count <= 1 || _count <= 1)
                return;

            _version++;

            Array.Sort(_array, index, count, comparer);
        }
        
        public virtual FertilizerType[] ToArray()
        {
            FertilizerType[] copy = new FertilizerType[_count];
            // Returns an independent array of Count items; later edits to the collection are not
            // reflected.
            Array.Copy(_array, copy, _count);

            return copy;
        }

        public virtual void TrimToSize()
        {
            // Uses the Capacity setter, so trimming an empty collection leaves 16 slots, not zero.
            this.Capacity = _count;
        }

        #endregion
        
        private void CheckEnumIndex(int index)
        {
            // Covers reads before the first MoveNext and after the enumeration has ended.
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

            // Example: an 8-slot array at index 5 holds only 3 items, so a collection of 4 throws.
            if (_count > array.Length - arrayIndex)
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
        }

        private void EnsureCapacity(int minimum)
        {
            // Example: 12 items in 16 slots plus a 30-item AddRange doubles to 32, below the
            // minimum 42, so 42 is used.
            int newCapacity = ((_array.Length == 0) ? _defaultCapacity : (_array.Length * 2));

            if (newCapacity < minimum)
                newCapacity = minimum;

            // Reallocation and copying happen in the setter; the version is not changed.
            this.Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            // Shared by the indexer and RemoveAt; accepts 0 through Count - 1, so any index fails
            // on an empty collection.
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            
            if (index >= _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
        }
    }
}
