/*
 * Keeps an ordered, growable list of Farm references in an array buffer where only the first
 * _count slots hold items, and exposes it through typed members and the non-generic IList,
 * ICollection and ICloneable interfaces. Mutating members bump _version unless they return early
 * on an empty or trivial range. The nested Enumerator records that number, so a change made during
 * enumeration makes its next MoveNext, Reset or Current throw. Growth goes through EnsureCapacity,
 * which doubles the buffer and hands the new size to the Capacity setter; after construction, that
 * setter is the only place the buffer is replaced. Most object-typed interface members convert
 * with as Farm and forward to the typed ones, so validation lives in one place.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class FarmCollection : IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Initial buffer length for the parameterless constructor, for Capacity set to zero, and
        /// for the first growth of a zero-length buffer.
        /// </summary>
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Slots from _count to the end are kept null by the clear and remove paths, so removed
        /// Farm objects are not held by the buffer.
        /// </summary>
        private Farm[] _array;
        private int _count;
        /// <summary>
        /// Incremented by content changes but not by Capacity changes, since reallocation keeps the
        /// same items in the same order.
        /// </summary>
        private int _version;

        public FarmCollection()
        {
            _array = new Farm[_defaultCapacity];
        }

        /// <summary>
        /// Zero is allowed and gives an empty buffer; the first Add then grows it to 16 through
        /// EnsureCapacity.
        /// </summary>
        public FarmCollection(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);

            _array = new Farm[capacity];
        }

        public FarmCollection(FarmCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);

            // Sized to exactly the source count, so the AddRange below never reallocates; an empty
            // source gives a zero-length buffer.
            _array = new Farm[collection.Count];
            AddRange(collection);
        }

        public FarmCollection(Farm[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);

            _array = new Farm[array.Length];
            AddRange(array);
        }

        #region IList

        /// <summary>
        /// Lets AddRange copy straight from another collection's buffer instead of going through
        /// its indexer; only the first Count slots hold items.
        /// </summary>
        protected virtual Farm[] InnerArray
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

                // Shrinking below the item count would drop items, so it is refused.
                if (value < _count)
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);

                // This branch is reached only when _count is also 0, so nothing is lost by
                // allocating a fresh 16-slot buffer instead of a zero-length one.
                if (value == 0)
                {
                    _array = new Farm[_defaultCapacity];
                    return;
                }

                Farm[] newArray = new Farm[value];
                // Only the live prefix is copied into the new buffer.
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

        public virtual Farm this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                // The index must already hold an item, so this setter replaces and cannot append;
                // Add or Insert are needed for that.
                ValidateIndex(index);
                _version++;
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value that is not a Farm is stored as null rather than rejected.
            set { this[index] = value as Farm; }
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }
        
        public virtual int Add(Farm value)
        {
            // Grows only when full; e.g. with 16 slots and 16 items the buffer doubles to 32
            // before the write.
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;
            _array[_count] = value;

            // Returns the slot just written, then advances the count.
            return _count++;
        }

        int IList.Add(object value)
        {
            return this.Add(value as Farm);
        }

        public virtual void AddRange(FarmCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);

            if (collection.Count == 0)
                return;

            // Adding this collection to itself also works: InnerArray is read after any
            // reallocation, and _count only grows after the copy.
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);

            _version++;

            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(Farm[] array)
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
        /// The live range must already be sorted by Farm's default comparison; when no match
        /// exists, Array.BinarySearch returns the bitwise complement of the insertion point, e.g.
        /// -3 means index 2.
        /// </summary>
        public virtual int BinarySearch(Farm value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        public virtual void Clear()
        {
            if (_count == 0)
                return;

            _version++;

            // Clears only the used slots, so capacity is kept while references are released.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            // A shallow copy: the clone gets its own buffer sized to the count, but it shares the
            // same Farm objects.
            FarmCollection newColl = new FarmCollection(_count);
            Array.Copy(_array, 0, newColl._array, 0, _count);
            newColl._count = _count;
            newColl._version = _version;

            return newColl;
        }

        public bool Contains(Farm value)
        {
            return (this.IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as Farm);
        }

        public virtual void CopyTo(Farm[] array)
        {
            // Throws before copying if the target cannot take every item starting at index 0.
            this.CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Farm[] array, int arrayIndex)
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
            private readonly FarmCollection _collection;
            /// <summary>
            /// Version recorded at creation; any later mutation of the collection makes MoveNext,
            /// Reset and Current throw.
            /// </summary>
            private readonly int _version;
            /// <summary>
            /// Starts before the first item, so Current throws until MoveNext has been called.
            /// </summary>
            private int _index;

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

                    // Goes through the indexer, which checks the index again against the live
                    // count.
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

                // Increments even when returning false, so after the end _index is at least Count
                // and Current throws.
                return (++_index < _collection.Count);
            }
            
            public void Reset()
            {
                _collection.CheckEnumVersion(_version);

                _index = -1;
            }
        }

        public virtual int IndexOf(Farm value)
        {
            // Searches only the live prefix using Farm's Equals, and returns -1 when there is no
            // match.
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as Farm);
        }

        public virtual void Insert(int index, Farm value)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);

            // index equal to _count is allowed and appends at the end.
            if (index > _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);

            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            _version++;

            // Example: with count 5, inserting at 2 moves items 2..4 to 3..5 before slot 2 is
            // written; room was already ensured above.
            if (index < _count)
                Array.Copy(_array, index, _array, index + 1, _count - index);

            _array[index] = value;
            _count++;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, value as Farm);
        }

        public virtual void Remove(Farm value)
        {
            // Only the first matching item is removed; no match is a silent no-op.
            int index = this.IndexOf(value);
            if (index >= 0)
                this.RemoveAt(index);
        }

        void IList.Remove(object value)
        {
            this.Remove((Farm)value);
        }
        
        public virtual void RemoveAt(int index)
        {
            this.ValidateIndex(index);

            _version++;

            // The pre-decrement makes _count the last live index; e.g. count 5, removing index 2
            // sets _count to 4 and moves items 3..4 to 2..3, while removing index 4 skips the
            // copy.
            if (index < --_count)
                Array.Copy(_array, index + 1, _array, index, _count - index);

            // After the shift, the old last slot holds a duplicate reference, so it is cleared.
            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);

            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);

            // Example: with count 10, index 7 and count 3 pass, but count 4 throws.
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);

            if (count == 0)
                return;

            _version++;

            _count -= count;

            // Example: count 10, index 3, count 4 gives _count 6, and items 7..9 move to 3..5.
            if (index < _count)
                Array.Copy(_array, index + count, _array, index, _count - index);

            // Clears the vacated tail, which is slots 6 to 9 in that example.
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

            // The default comparison needs Farm to implement IComparable, otherwise Array.Sort
            // throws InvalidOperationException.
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
                return;

            _version++;

            // A null comparer makes Array.Sort fall back to the default comparison.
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
        
        public virtual Farm[] ToArray()
        {
            Farm[] copy = new Farm[_count];
            // The result is a separate array of exactly Count items; later changes to the
            // collection do not affect it.
            Array.Copy(_array, copy, _count);

            return copy;
        }

        public virtual void TrimToSize()
        {
            // Goes through the Capacity setter, so an empty collection ends with 16 slots rather
            // than zero.
            this.Capacity = _count;
        }

        #endregion
        
        private void CheckEnumIndex(int index)
        {
            // Rejects both the position before the first MoveNext and any position past the last
            // item.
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

            // Example: a 10-slot array at index 7 has room for 3 items, so 4 items throw.
            if (_count > array.Length - arrayIndex)
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
        }

        private void EnsureCapacity(int minimum)
        {
            // Example: 10 items in 16 slots plus a 40-item AddRange doubles to 32, which is too
            // small, so the minimum of 50 is used.
            int newCapacity = ((_array.Length == 0) ? _defaultCapacity : (_array.Length * 2));

            if (newCapacity < minimum)
                newCapacity = minimum;

            // The setter allocates and copies the live items; no version bump is needed.
            this.Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            // Used by the indexer and RemoveAt; valid indices run from 0 to Count - 1, so an empty
            // collection rejects every index.
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            
            if (index >= _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
        }
    }
}
