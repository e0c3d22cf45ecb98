/*
 * Keeps Prescription references in a growable list backed by one array, of which only the first
 * _count slots hold items and the spare slots past them are left null by the remove and clear
 * methods. Each change to contents or order bumps _version. The nested Enumerator records that
 * number when it is created and throws once the two differ, so editing the list during a loop ends
 * the loop. Growth goes through EnsureCapacity, which picks a new size and hands it to the
 * Capacity setter, and that setter copies the live items into a fresh array. The object-typed
 * IList members cast the value and forward to the typed members.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class PrescriptionCollection : IList, ICloneable
    {
        /// <summary>
        /// Used by the parameterless constructor, and as the first growth step when the array has
        /// length zero.
        /// </summary>
        private const int _defaultCapacity = 16;

        private Prescription[] _array;
        /// <summary>
        /// Number of live items, kept at most _array.Length; valid indexes run from 0 to _count -
        /// 1.
        /// </summary>
        private int _count;
        /// <summary>
        /// Changes on every edit of contents or order so that enumerators can notice it; resizing
        /// alone leaves it unchanged.
        /// </summary>
        private int _version;

        public PrescriptionCollection()
        {
            _array = new Prescription[_defaultCapacity];
        }

        /// <summary>
        /// A capacity of zero is allowed and gives an empty array, which the first Add grows to
        /// _defaultCapacity.
        /// </summary>
        public PrescriptionCollection(int capacity)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            }
            _array = new Prescription[capacity];
        }

        public PrescriptionCollection(PrescriptionCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(Models.collection);
            }
            // Sized to exactly the source count, so the copy below never has to grow; an empty
            // source gives a zero-length array.
            _array = new Prescription[collection.Count];
            AddRange(collection);
        }

        public PrescriptionCollection(Prescription[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException(Models.array);
            }
            // The items are copied into a new array, so later changes to the caller's array do not
            // show in this list.
            _array = new Prescription[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// Lets AddRange read another instance's backing array directly; only its first Count
        /// entries are meaningful.
        /// </summary>
        protected virtual Prescription[] InnerArray
        {
            get { return _array; }
        }

        public virtual int Capacity
        {
            get { return _array.Length; }
            // Resizes by allocating a new array and copying the live items, and refuses any size
            // below Count so no item is lost; with Count at zero, a value of zero gives a new
            // array of _defaultCapacity slots.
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
                if (value == 0)
                {
                    _array = new Prescription[_defaultCapacity];
                    return;
                }
                Prescription[] destinationArray = new Prescription[value];
                Array.Copy(_array, destinationArray, _count);
                _array = destinationArray;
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

        /// <summary>
        /// Get and set both accept only 0 to Count - 1, so the spare slots can't be reached here; a
        /// set counts as a change for enumerators.
        /// </summary>
        public virtual Prescription this[int index]
        {
            get
            {
                ValidateIndex(index);
                return _array[index];
            }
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
            // A value that is not a Prescription becomes null through the as cast and is stored as
            // null.
            set { this[index] = (value as Prescription); }
        }

        /// <summary>
        /// The class does no locking of its own; code that shares the list across threads locks on
        /// this object.
        /// </summary>
        public virtual object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Grows only when the array is full, then writes the slot after the last item and returns
        /// its index; with 16 items in 16 slots the array grows to 32 and the call returns 16.
        /// </summary>
        public virtual int Add(Prescription value)
        {
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            _array[_count] = value;
            return _count++;
        }

        int IList.Add(object value)
        {
            return Add(value as Prescription);
        }

        /// <summary>
        /// Appends the other list's live items in one block copy. Example: 10 items in 16 slots
        /// plus 40 more asks EnsureCapacity for 50; doubling gives 32, which is short, so the array
        /// becomes 50.
        /// </summary>
        public virtual void AddRange(PrescriptionCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            if (collection.Count == 0)
            {
                return;
            }
            if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }
            ++_version;
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// The same block append, from a plain array; an empty array returns without touching
        /// _version.
        /// </summary>
        public virtual void AddRange(Prescription[] array)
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
            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Searches only the live items, so the list must already be sorted by the elements'
        /// default comparison; a miss returns the bitwise complement of the insertion point, as
        /// Array.BinarySearch does.
        /// </summary>
        public virtual int BinarySearch(Prescription value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Nulls the live slots but keeps the current capacity; an empty list returns early, so its
        /// enumerators stay valid.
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
        /// Shallow copy sized to Count that shares the same Prescription objects and takes over
        /// _version; with Count zero the copy starts with a zero-length array.
        /// </summary>
        public virtual object Clone()
        {
            PrescriptionCollection prescriptionCollection = new PrescriptionCollection(_count);
            Array.Copy(_array, 0, prescriptionCollection._array, 0, _count);
            prescriptionCollection._count = _count;
            prescriptionCollection._version = _version;
            return prescriptionCollection;
        }

        public bool Contains(Prescription value)
        {
            return IndexOf(value) >= 0;
        }

        bool IList.Contains(object value)
        {
            return Contains(value as Prescription);
        }

        public virtual void CopyTo(Prescription[] array)
        {
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Prescription[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        /// <summary>
        /// Array.Copy checks the target's element type and throws if that type can't hold
        /// Prescription values.
        /// </summary>
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Limits the search to the first Count slots, so the null spares past the end are never
        /// matched.
        /// </summary>
        public virtual int IndexOf(Prescription value)
        {
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as Prescription);
        }

        /// <summary>
        /// An index equal to Count appends. Example: with 4 items, inserting at 1 moves items 1 to
        /// 3 up one slot, writes slot 1 and makes Count 5.
        /// </summary>
        public virtual void Insert(int index, Prescription value)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (index > _count)
            {
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
            // Growing must come first because the shift below writes into slot Count.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            if (index < _count)
            {
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as Prescription);
        }

        public virtual void Remove(Prescription value)
        {
            int index = IndexOf(value);
            if (index < 0)
            {
                return;
            }
            RemoveAt(index);
        }

        void IList.Remove(object value)
        {
            // Uses a direct cast, so a value of another type throws InvalidCastException instead
            // of turning into null.
            Remove((Prescription)value);
        }

        /// <summary>
        /// Example: removing index 1 of 5 items lowers Count to 4, moves items 2 to 4 down one slot
        /// and nulls slot 4, which held the old last item.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            _array[_count] = null;
        }

        /// <summary>
        /// All checks run before anything changes. Example: Count 10, index 2, count 3 gives Count
        /// 7, moves items 5 to 9 down to slots 2 to 6, then clears slots 7 to 9.
        /// </summary>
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
            if (index + count > _count)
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
            if (index + count > _count)
            {
                throw new ArgumentException(Models.argumentInvalidRange);
            }
            // A range of one item, or a list of at most one, has nothing to swap, so this returns
            // before _version changes.
            if (count <= 1 || _count <= 1)
            {
                return;
            }
            ++_version;
            Array.Reverse(_array, index, count);
        }

        /// <summary>
        /// Uses each element's own comparison; Array.Sort throws if the elements don't provide one.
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
        /// A null comparer falls back to the elements' default comparison, as Array.Sort defines.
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
            if (index + count > _count)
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
        /// Returns a new array exactly Count long, so changes to it don't reach the list.
        /// </summary>
        public virtual Prescription[] ToArray()
        {
            Prescription[] array = new Prescription[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        /// <summary>
        /// Goes through the Capacity setter, so a list that holds items ends up with no spare
        /// slots.
        /// </summary>
        public virtual void TrimToSize()
        {
            Capacity = _count;
        }

        /// <summary>
        /// Lets the enumerator reject Current before the first MoveNext or after the last item.
        /// </summary>
        void CheckEnumIndex(int index)
        {
            if (index < 0 || index >= _count)
            {
                throw new InvalidOperationException(Models.enumeratorCollectionElement);
            }
        }

        void CheckEnumVersion(int version)
        {
            if (version != _version)
            {
                throw new InvalidOperationException(Models.enumeratorInvalidated);
            }
        }

        /// <summary>
        /// Checks a CopyTo target. Example: a 10-slot array with arrayIndex 8 has room for 2, so a
        /// list of 3 items throws.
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
            if (_count > array.Length - arrayIndex)
            {
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
            }
        }

        /// <summary>
        /// Doubles the length, starting from _defaultCapacity when it is zero, and takes the
        /// requested minimum if doubling still falls short; length 16 with minimum 17 becomes 32.
        /// </summary>
        void EnsureCapacity(int minimum)
        {
            int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
            if (capacity < minimum)
            {
                capacity = minimum;
            }
            Capacity = capacity;
        }

        /// <summary>
        /// Shared bounds check for the indexer and RemoveAt.
        /// </summary>
        void ValidateIndex(int index)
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

        /// <summary>
        /// Walks the live list through its indexer rather than a snapshot, and throws
        /// InvalidOperationException once the list's version moves past the recorded one.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            readonly PrescriptionCollection _collection;
            readonly int _version;
            int _index;

            internal Enumerator(PrescriptionCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                // Starts before the first item, so Current is invalid until MoveNext has run.
                _index = -1;
            }

            /// <summary>
            /// Position is checked before version, so reading past the end reports the position
            /// error even if the list has also changed.
            /// </summary>
            public Prescription Current
            {
                get
                {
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
            /// Checks the version before advancing; returns false once the index reaches Count, and
            /// Current then throws.
            /// </summary>
            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                return ++_index < _collection.Count;
            }

            /// <summary>
            /// Also refuses to rewind after a change, so a modified list needs a fresh enumerator.
            /// </summary>
            public void Reset()
            {
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
