using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Holds a collection of Sequence objects
    /// </summary>
    [Serializable]
    public class SequenceCollection : IList, ICloneable
    {
        /// <summary>
        /// Capacity used when the collection starts empty, when Capacity is set to zero, and when
        /// growing from a zero-length array.
        /// </summary>
        private const int _defaultCapacity = 16;
        private Sequence[] _array;
        private int _count;
        /// <summary>
        /// Bumped by every change to the contents; enumerators compare against it to detect
        /// modification during iteration.
        /// </summary>
        private int _version;

        #region Constructors

        /// <overloads>SequenceCollection　constructor</overloads>
        /// <summary>
        /// initialize array
        /// </summary>
        public SequenceCollection()
        {
            // The default constructor preallocates room so the first sixteen Adds need no
            // reallocation.
            _array = new Sequence[_defaultCapacity];
        }

        /// <summary>
        /// initialize array
        /// </summary>
        /// <param name="capacity"></param>
        public SequenceCollection(int capacity)
        {
            if (capacity < 0)
            {
                // ExceptionManager.Throw is expected to raise the exception; if it returned
                // instead, a negative capacity would fail at the array allocation below.
                ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
            }
            _array = new Sequence[capacity];
        }

        /// <summary>
        /// initialize collection to the contents of the collection
        /// </summary>
        public SequenceCollection(SequenceCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("collection"));
            }

            // Sized to the source count exactly, so AddRange copies without growing; an empty
            // source gives a zero-length array that grows to the default capacity on first Add.
            _array = new Sequence[collection.Count];
            AddRange(collection);
        }

        /// <summary>
        /// Copy the contents of the Sequence[] array into an array
        /// </summary>
        public SequenceCollection(Sequence[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }

            // Sized to the source length exactly, so AddRange does a single copy without growing.
            _array = new Sequence[array.Length];
            AddRange(array);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Access for the underlying array.  The array is sized to have room for growth.  Use Count from outside this class, to get the actual amount of array data.
        /// </summary>
        protected virtual Sequence[] InnerArray
        {
            get { return _array; }
        }

        /// <summary>
        /// Gets or sets the current capacity of the collection.
        /// </summary>
        public virtual int Capacity
        {
            get { return _array.Length; }
            set
            {
                // No change is needed when the size is already right, so no array is reallocated
                // and no elements are copied.
                if (value == _array.Length)
                {
                    return;
                }

                // Shrinking below Count would drop live elements, so it is rejected.
                if (value < _count)
                {
                    ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
                }

                // Zero only gets here when Count is also zero; it resets to the default capacity
                // rather than a zero-length array, so TrimToSize on an empty collection leaves
                // sixteen slots.
                if (value == 0)
                {
                    _array = new Sequence[_defaultCapacity];
                    return;
                }

                // Only the first Count slots are copied; the unused tail of the old array is left
                // behind.
                Sequence[] newArray = new Sequence[value];
                Array.Copy(_array, 0, newArray, 0, _count);
                _array = newArray;
            }
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        public virtual int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// Returns false to set the IList.IsFixedSize property.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Returns false to set the IList.IsReadOnly property.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns false to set the IList.IsSynchronized property.
        /// </summary>
        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        public virtual Sequence this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index);
                // Replacing an element counts as a modification, so open enumerators become
                // invalid even though Count is unchanged.
                _version++;
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value that is not a Sequence is stored as null rather than rejected.
            set { this[index] = value as Sequence; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public virtual object SyncRoot
        {
            get { return this; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Add a sequence to the collection
        /// </summary>
        /// <returns>Returns the index at which the sequence was added.</returns>
        public virtual int Add(Sequence value)
        {
            // Grows only when full; EnsureCapacity at least doubles, so a run of Adds costs
            // amortised constant time.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            _version++;
            _array[_count] = value;
            // Returns the old count, which is the index just written, and then increments it.
            return _count++;
        }

        int IList.Add(object value)
        {
            // A non-Sequence argument is added as a null entry.
            return Add(value as Sequence);
        }

        /// <summary>
        /// Add sequence to the collection
        /// </summary>
        public virtual void AddRange(SequenceCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("collection"));
            }

            if (collection.Count == 0)
            {
                return;
            }

            // Asks for exactly the combined size; EnsureCapacity still doubles if that is larger,
            // e.g. 16 full plus 3 grows to 32, not 19.
            if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }

            _version++;
            // Reads through InnerArray and copies only the source's Count, so the source's spare
            // capacity is never copied.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// Add sequence to the collection
        /// </summary>
        public virtual void AddRange(Sequence[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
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
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Search a sequence in the collection
        /// </summary>
        /// <returns>Returns index of value if found in the list, otherwise returns negative number.</returns>
        public virtual int BinarySearch(Sequence value)
        {
            // Only meaningful when the live range is already sorted with the same comparison, such
            // as after Sort(); otherwise the result is undefined.
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Removes all elements from the Collection
        /// </summary>
        public virtual void Clear()
        {
            if (_count == 0)
            {
                return;
            }

            _version++;
            // Nulls the live slots so removed sequences are no longer referenced by the backing
            // array.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// This is a shallow copy: It does NOT clone contained member objects.
        /// </summary>
        public virtual object Clone()
        {
            // The clone's capacity equals Count, with no spare room; a count of zero gives a
            // zero-length array that grows on first Add.
            SequenceCollection clonedCollection = new SequenceCollection(_count);

            Array.Copy(_array, 0, clonedCollection._array, 0, _count);
            clonedCollection._count = _count;
            // The version is copied, but each collection's enumerators only check their own
            // collection.
            clonedCollection._version = _version;

            return clonedCollection;
        }

        /// <summary>
        /// Determines if a Sequence is in the collection
        /// </summary>
        public bool Contains(Sequence value)
        {
            return IndexOf(value) >= 0;
        }

        bool IList.Contains(object value)
        {
            return Contains(value as Sequence);
        }
        
        /// <summary>
        /// Copy the contents of the sequence into an array
        /// </summary>
        public virtual void CopyTo(Sequence[] array)
        {
            CheckTargetArray(array, 0);
            // CheckTargetArray has already confirmed the target holds at least Count elements from
            // index zero.
            Array.Copy(_array, array, _count);
        }

        /// <summary>
        /// Copy the contents of the sequence into an array
        /// </summary>
        public virtual void CopyTo(Sequence[] array, int arrayIndex)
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
        /// Enumerator generic interface.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <overloads>IndexOf</overloads>
        /// <summary>
        /// IndexOf in SequenceCollection
        /// </summary>
        public virtual int IndexOf(Sequence value)
        {
            // The search is limited to the live range, so null slots past Count never match a null
            // value.
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as Sequence);
        }

        /// <overloads>Insert</overloads>
        /// <summary>
        /// Insert sequence at index
        /// </summary>
        public virtual void Insert(int index, Sequence value)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }

            // Index equal to Count is allowed and appends at the end.
            if (index > _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
            }

            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            _version++;
            if (index < _count)
            {
                // Shifts the tail right by one; Array.Copy handles the overlapping source and
                // destination correctly.
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }

            _array[index] = value;
            _count++;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as Sequence);
        }

        /// <overloads>Remove</overloads>
        /// <summary>
        /// Remove a sequence
        /// </summary>
        public virtual void Remove(Sequence value)
        {
            int index = IndexOf(value);
            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            // Unlike the other IList members, this uses a hard cast, so a non-Sequence argument
            // throws instead of being treated as null.
            Remove((Sequence)value);
        }

        /// <summary>
        /// Remove a sequence at index
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            _version++;
            // The pre-decrement makes _count the new size; the tail is shifted only when the
            // removed item was not last.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            // Clears the now-unused last slot so it no longer holds a reference.
            _array[_count] = null;
        }

        /// <summary>
        /// Remove sequence in range from the collection
        /// </summary>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }

            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }

            // Together with the non-negative checks, this confirms the range lies inside the live
            // elements.
            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
            }

            if (count == 0)
            {
                return;
            }

            _version++;
            // Count is reduced first, so _count - index below is the number of elements that
            // follow the removed range.
            _count -= count;
            if (index < _count)
            {
                Array.Copy(_array, index + count, _array, index, _count - index);
            }
            // Nulls the vacated slots at the end of the array, e.g. count 10, remove 3 at 2: slots
            // 7 to 9 are cleared.
            Array.Clear(_array, _count, count);
        }

        /// <overloads>Reverse</overloads>
        /// <summary>
        /// Reverse the collection
        /// </summary>
        public virtual void Reverse()
        {
            if (_count <= 1)
            {
                return;
            }
            _version++;
            Array.Reverse(_array, 0, _count);
        }

        /// <summary>
        /// Reverse the collection in range
        /// </summary>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }

            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }

            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
            }

            // Reversing zero or one element changes nothing, so the version is left alone and
            // enumerators stay valid.
            if (count <= 1 || _count <= 1)
            {
                return;
            }

            _version++;
            Array.Reverse(_array, index, count);
        }

        /// <overloads>Sort</overloads>
        /// <summary>
        /// Sort the collection
        /// </summary>
        public virtual void Sort()
        {
            if (_count <= 1)
            {
                return;
            }

            _version++;
            // Uses each element's IComparable; this throws if Sequence does not implement it.
            Array.Sort(_array, 0, _count);
        }

        /// <summary>
        /// Sort the collection
        /// </summary>
        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }

            _version++;
            Array.Sort(_array, 0, _count, comparer);
        }

        /// <summary>
        /// Sort the collection
        /// </summary>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }

            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
            }

            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
            }

            // A range of zero or one element is already sorted, so the version is not bumped.
            if (count <= 1 || _count <= 1)
            {
                return;
            }

            _version++;
            Array.Sort(_array, index, count, comparer);
        }

        /// <summary>
        /// Copy the contents of the collection into a new Sequence[] array
        /// </summary>
        public virtual Sequence[] ToArray()
        {
            // Exactly Count long, unlike InnerArray, which includes spare capacity.
            Sequence[] trimmedArray = new Sequence[_count];
            Array.Copy(_array, trimmedArray, _count);
            return trimmedArray;
        }

        /// <summary>
        /// Set the size of the underlying array to equal the count of items in the collection.
        /// </summary>
        public virtual void TrimToSize()
        {
            // Setting Capacity to zero resets it to the default capacity, so an empty collection
            // keeps sixteen slots.
            Capacity = _count;
        }

        #endregion

        #region Private Methods

        private void CheckEnumIndex(int index)
        {
            // Rejects use before the first MoveNext and after MoveNext has returned false.
            if (index < 0 || index >= _count)
            {
                ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
            }
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
            {
                ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
            }
        }

        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("array"));
            }

            if (array.Rank > 1)
            {
                ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));
            }

            if (arrayIndex < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));
            }

            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
            }

            if (_count > array.Length - arrayIndex)
            {
                ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
            }
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubling keeps growth amortised; a zero-length array jumps straight to the default,
            // because doubling zero would stay zero.
            int newCapacity = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2);
            // Covers bulk adds larger than double the current size.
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
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
            }

            if (index >= _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
            }
        }
        #endregion

        #region Enumerator class

        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly SequenceCollection _collection;
            private readonly int _version;
            private int _index;

            internal Enumerator(SequenceCollection collection)
            {
                _collection = collection;
                // Snapshots the version so any later change to the collection makes this
                // enumerator throw.
                _version = collection._version;
                _index = -1;
            }

            public Sequence Current
            {
                get
                {
                    // The index is checked before the version, so reading past the end throws the
                    // position error even if the collection also changed.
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
                // The index is incremented even when this returns false, so Current throws after
                // the end is reached.
                return ++_index < _collection.Count;
            }

            public void Reset()
            {
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }

        #endregion Enumerator class
    }
}
