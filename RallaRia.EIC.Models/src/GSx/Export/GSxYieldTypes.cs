/*
 * Keeps two typed, growable lists, one of PesticideType and one of PestType, that share the same
 * code. Each list stores its items at the front of a backing array and keeps the live length in a
 * count separate from the array's length. Appends and inserts grow the array through
 * EnsureCapacity, which sets Capacity to a doubled or required size; removals shift later items
 * down and null the freed slots. Each call that changes contents bumps a version counter, and each
 * nested enumerator records that counter when it is created and throws once the counter differs,
 * so a list must not change while it is being walked. The non-generic IList members forward to the
 * typed ones.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
    using System;
    using System.Collections;

    // PesticideTypeCollection
    [Serializable]
    public class PesticideTypeCollection : IList, ICloneable
    {
        /// <summary>
        /// Size used by the parameterless constructor, by EnsureCapacity when the array has zero
        /// length, and by the Capacity setter when it is asked for zero.
        /// </summary>
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Items live in slots 0 to _count - 1. Every slot from _count on stays null, because new
        /// arrays start null and RemoveAt, RemoveRange and Clear wipe the slots they free.
        /// </summary>
        private PesticideType[] _array;
        private int _count;
        /// <summary>
        /// Raised by each change of contents; enumerators compare it with the value they captured
        /// at creation to detect that the list was modified under them.
        /// </summary>
        private int _version;

        public PesticideTypeCollection()
        {
            _array = new PesticideType[_defaultCapacity];
        }

        public PesticideTypeCollection(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException(
                    Models.capacity,
                    capacity,
                    Models.argumentNegative);
            // Zero is allowed here and gives a zero-length array; the first Add then grows it to
            // 16 through EnsureCapacity.
            _array = new PesticideType[capacity];
        }

        public PesticideTypeCollection(PesticideTypeCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            // Sized exactly to the source, so the AddRange below never has to grow it; an empty
            // source leaves a zero-length array.
            _array = new PesticideType[collection.Count];
            AddRange(collection);
        }

        public PesticideTypeCollection(PesticideType[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            _array = new PesticideType[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// Lets AddRange read another collection's backing array directly; only the first Count
        /// slots of it are copied.
        /// </summary>
        protected virtual PesticideType[] InnerArray => _array;

        public virtual int Capacity
        {
            get => _array.Length;
            set
            {
                // Resizing moves the items to a new array but leaves _version alone, so open
                // enumerators stay valid.
                if (value == _array.Length)
                    return;
                if (value < _count)
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                // The check above lets zero through only when the list is empty. It then yields a
                // new 16-slot array instead of a zero-length one, so TrimToSize on an empty list
                // ends at 16 slots unless the array already had zero length.
                if (value == 0)
                {
                    _array = new PesticideType[_defaultCapacity];
                    return;
                }

                PesticideType[] destinationArray = new PesticideType[value];
                // Only the live items are copied; the remaining slots of the new array start null.
                Array.Copy(_array, destinationArray, _count);
                _array = destinationArray;
            }
        }

        public virtual int Count => _count;

        public virtual bool IsFixedSize => false;

        public virtual bool IsReadOnly => false;

        public virtual bool IsSynchronized => false;

        /// <summary>
        /// Both accessors reject indexes outside 0 to Count - 1, even where the backing array has
        /// spare slots; the setter counts as a change and invalidates enumerators.
        /// </summary>
        public virtual PesticideType this[int index]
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

        /// <summary>
        /// A value of another type becomes null through the as cast instead of throwing, and the
        /// IList Add, Insert, Contains and IndexOf overloads below treat it the same way.
        /// </summary>
        object IList.this[int index] { get => this[index]; set => this[index] = value as PesticideType; }

        public virtual object SyncRoot => this;

        /// <summary>
        /// Returns the index the item was stored at, which is the old Count. For example, a full
        /// list of 16 items in 16 slots grows to 32 slots, and the new item lands at index 16.
        /// </summary>
        public virtual int Add(PesticideType value)
        {
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);
            ++_version;
            _array[_count] = value;
            return _count++;
        }

        int IList.Add(object value) => Add(value as PesticideType);

        /// <summary>
        /// Grows once to fit the whole batch, then block-copies. For example, with 10 items in 16
        /// slots, adding 40 more doubles to 32, which is below 50, so capacity becomes exactly 50.
        /// </summary>
        public virtual void AddRange(PesticideTypeCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            if (collection.Count == 0)
                return;
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);
            ++_version;
            // Adding a list to itself also works: collection.Count is read before _count is
            // raised, and InnerArray returns the array that was already grown.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(PesticideType[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            if (array.Length == 0)
                return;
            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);
            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Searches only the live range using the elements' IComparable order, so the list must
        /// already be sorted that way; a miss returns a negative number, the bitwise complement of
        /// the insertion point.
        /// </summary>
        public virtual int BinarySearch(PesticideType value) => Array.BinarySearch(_array, 0, _count, value);

        public virtual void Clear()
        {
            if (_count == 0)
                return;
            ++_version;
            // Nulls the used slots to keep the null-tail rule on _array; capacity is unchanged.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Makes a shallow copy: a new list sized exactly to Count that holds the same item
        /// references. Edits to an item show through both lists, but adding or removing items in
        /// one does not affect the other.
        /// </summary>
        public virtual object Clone()
        {
            PesticideTypeCollection typeCollection = new PesticideTypeCollection(_count);
            Array.Copy(_array, 0, typeCollection._array, 0, _count);
            typeCollection._count = _count;
            typeCollection._version = _version;
            return typeCollection;
        }

        public bool Contains(PesticideType value) => IndexOf(value) >= 0;

        bool IList.Contains(object value) => Contains(value as PesticideType);

        /// <summary>
        /// Writes from slot 0 of the target; the check throws before anything is written if the
        /// target is too small.
        /// </summary>
        public virtual void CopyTo(PesticideType[] array)
        {
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(PesticideType[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        /// <summary>
        /// Accepts any one-dimensional Array; Array.Copy throws if the target's element type cannot
        /// hold PesticideType references.
        /// </summary>
        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        /// <summary>
        /// Each call returns an independent enumerator positioned before the first item.
        /// </summary>
        public virtual IEnumerator GetEnumerator() => (IEnumerator)new Enumerator(this);

        /// <summary>
        /// Linear search of the live range using Equals. It returns the first match or -1, so when
        /// duplicates exist only the earliest is found.
        /// </summary>
        public virtual int IndexOf(PesticideType value) => Array.IndexOf(_array, value, 0, _count);

        int IList.IndexOf(object value) => IndexOf(value as PesticideType);

        /// <summary>
        /// An index equal to Count is allowed and appends. Otherwise items from index onward shift
        /// up one slot: with 4 items, inserting at 1 moves slots 1 to 3 into slots 2 to 4.
        /// </summary>
        public virtual void Insert(int index, PesticideType value)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (index > _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);
            ++_version;
            if (index < _count)
                Array.Copy(_array, index, _array, index + 1, _count - index);
            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value) => Insert(index, value as PesticideType);

        /// <summary>
        /// Removes only the first equal item; an absent item is ignored and the version is not
        /// changed.
        /// </summary>
        public virtual void Remove(PesticideType value)
        {
            int index = IndexOf(value);
            if (index < 0)
                return;
            RemoveAt(index);
        }

        /// <summary>
        /// Unlike the other IList overloads, this one casts directly, so a value of another type
        /// throws InvalidCastException instead of becoming null.
        /// </summary>
        void IList.Remove(object value) => Remove((PesticideType)value);

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;
            // The pre-decrement makes _count the new length, and the shift runs only when the
            // removed slot was not the last. With 5 items, removing index 2 sets _count to 4,
            // copies slots 3 and 4 down to 2 and 3, then nulls slot 4.
            if (index < --_count)
                Array.Copy(_array, index + 1, _array, index, _count - index);
            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            // The range is checked before the zero-count exit, so an empty range is still
            // validated: index 3 with count 0 on a 2-item list throws.
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);
            if (count == 0)
                return;
            ++_version;
            // Example: removing 2 items at index 1 from 6 leaves _count at 4, copies slots 3 to 5
            // into 1 to 3, and then clears slots 4 and 5.
            _count -= count;
            if (index < _count)
                Array.Copy(_array, index + count, _array, index, _count - index);
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            // Zero or one item returns without bumping the version, so open enumerators stay
            // valid.
            if (_count <= 1)
                return;
            ++_version;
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
            // A range of one item or less leaves the order as it is, so the version is kept.
            if (count <= 1 || _count <= 1)
                return;
            ++_version;
            Array.Reverse(_array, index, count);
        }

        /// <summary>
        /// Orders by each element's IComparable, and Array.Sort throws InvalidOperationException
        /// when two elements cannot be compared. The sort is not stable, so equal items may swap
        /// places.
        /// </summary>
        public virtual void Sort()
        {
            if (_count <= 1)
                return;
            ++_version;
            Array.Sort(_array, 0, _count);
        }

        /// <summary>
        /// The comparer decides the order of the live range only; the null tail is never sorted in.
        /// </summary>
        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
                return;
            ++_version;
            Array.Sort(_array, 0, _count, comparer);
        }

        /// <summary>
        /// Sorts just the slots index to index + count - 1 and leaves the rest in place.
        /// </summary>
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
            ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        /// <summary>
        /// Returns a new array of exactly Count items; changing it does not affect the list.
        /// </summary>
        public virtual PesticideType[] ToArray()
        {
            PesticideType[] destinationArray = new PesticideType[_count];
            Array.Copy(_array, destinationArray, _count);
            return destinationArray;
        }

        /// <summary>
        /// Shrinks the array to Count through the Capacity setter, with that setter's zero-count
        /// rule.
        /// </summary>
        public virtual void TrimToSize() => Capacity = _count;

        /// <summary>
        /// Throws when Current is read before the first MoveNext (index -1) or after MoveNext has
        /// returned false (index at or past Count).
        /// </summary>
        private void CheckEnumIndex(int index)
        {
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
            // The space from arrayIndex to the end must hold every item: a 10-slot target at index
            // 7 takes at most 3 items.
            if (_count > array.Length - arrayIndex)
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
        }

        /// <summary>
        /// Doubles the current length, or starts at 16 from a zero-length array, and uses minimum
        /// instead when doubling is not enough; the Capacity setter then does the copy.
        /// </summary>
        private void EnsureCapacity(int minimum)
        {
            int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
            if (capacity < minimum)
                capacity = minimum;
            Capacity = capacity;
        }

        /// <summary>
        /// Bounds are the live count, not the array length, so spare slots can't be read or written
        /// by index.
        /// </summary>
        private void ValidateIndex(int index)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (index >= _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
        }

        /// <summary>
        /// Walks the live range by index, reads through the list's indexer, and refuses to go on
        /// once the list's version differs from the one it captured.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly PesticideTypeCollection _collection;
            private readonly int _version;
            private int _index;

            internal Enumerator(PesticideTypeCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public PesticideType Current
            {
                get
                {
                    // The index is checked before the version, so reading Current out of range
                    // reports that error even if the list has also changed.
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    return _collection[_index];
                }
            }

            object IEnumerator.Current => Current;

            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // With 3 items, successive calls move the index to 0, 1 and 2 and return true,
                // then to 3 and return false. Count is read live, but any change made in between
                // has already failed the version check.
                return ++_index < _collection.Count;
            }

            public void Reset()
            {
                // Reset also fails on a changed list instead of starting over on the new contents.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }

    // PestTypeCollection
    [Serializable]
    public class PestTypeCollection : IList, ICloneable
    {
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Same layout as PesticideTypeCollection: live PestType items sit in the first _count
        /// slots and every slot after them is null.
        /// </summary>
        private PestType[] _array;
        private int _count;
        /// <summary>
        /// Compared by this class's own enumerator; it is raised on each change of contents.
        /// </summary>
        private int _version;

        public PestTypeCollection()
        {
            _array = new PestType[_defaultCapacity];
        }

        public PestTypeCollection(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentOutOfRangeException(
                    Models.capacity,
                    capacity,
                    Models.argumentNegative);
            _array = new PestType[capacity];
        }

        public PestTypeCollection(PestTypeCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            // Sized exactly to the source; an empty source gives a zero-length array that the
            // first Add grows to 16.
            _array = new PestType[collection.Count];
            AddRange(collection);
        }

        public PestTypeCollection(PestType[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            _array = new PestType[array.Length];
            AddRange(array);
        }

        protected virtual PestType[] InnerArray => _array;

        public virtual int Capacity
        {
            get => _array.Length;
            set
            {
                if (value == _array.Length)
                    return;
                if (value < _count)
                    throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                // Reachable only when the list is empty, and it allocates 16 slots instead of
                // zero.
                if (value == 0)
                {
                    _array = new PestType[_defaultCapacity];
                    return;
                }

                PestType[] destinationArray = new PestType[value];
                Array.Copy(_array, destinationArray, _count);
                _array = destinationArray;
            }
        }

        public virtual int Count => _count;

        public virtual bool IsFixedSize => false;

        public virtual bool IsReadOnly => false;

        public virtual bool IsSynchronized => false;

        public virtual PestType this[int index]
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

        /// <summary>
        /// As in the other class, a value that isn't a PestType turns into null here.
        /// </summary>
        object IList.this[int index] { get => this[index]; set => this[index] = value as PestType; }

        public virtual object SyncRoot => this;

        public virtual int Add(PestType value)
        {
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);
            ++_version;
            _array[_count] = value;
            // The post-increment returns the slot just filled, which is the old Count.
            return _count++;
        }

        int IList.Add(object value) => Add(value as PestType);

        public virtual void AddRange(PestTypeCollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException(Models.collection);
            if (collection.Count == 0)
                return;
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);
            ++_version;
            // Only collection.Count items are copied, even though InnerArray may be longer.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(PestType[] array)
        {
            if (array == null)
                throw new ArgumentNullException(Models.array);
            if (array.Length == 0)
                return;
            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);
            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Valid only on a range already sorted by the elements' IComparable order; a miss returns
        /// a negative number.
        /// </summary>
        public virtual int BinarySearch(PestType value) => Array.BinarySearch(_array, 0, _count, value);

        public virtual void Clear()
        {
            if (_count == 0)
                return;
            ++_version;
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Shallow copy holding the same PestType references, with capacity equal to Count.
        /// </summary>
        public virtual object Clone()
        {
            PestTypeCollection typeCollection = new PestTypeCollection(_count);
            Array.Copy(_array, 0, typeCollection._array, 0, _count);
            typeCollection._count = _count;
            typeCollection._version = _version;
            return typeCollection;
        }

        public bool Contains(PestType value) => IndexOf(value) >= 0;

        bool IList.Contains(object value) => Contains(value as PestType);

        public virtual void CopyTo(PestType[] array)
        {
            CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(PestType[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        public virtual IEnumerator GetEnumerator() => (IEnumerator)new Enumerator(this);

        /// <summary>
        /// Equals-based search of the live slots only, so null tail slots never match a null
        /// argument.
        /// </summary>
        public virtual int IndexOf(PestType value) => Array.IndexOf(_array, value, 0, _count);

        int IList.IndexOf(object value) => IndexOf(value as PestType);

        public virtual void Insert(int index, PestType value)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            // Count itself is a valid position and appends; anything beyond throws.
            if (index > _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);
            ++_version;
            if (index < _count)
                Array.Copy(_array, index, _array, index + 1, _count - index);
            _array[index] = value;
            ++_count;
        }

        void IList.Insert(int index, object value) => Insert(index, value as PestType);

        public virtual void Remove(PestType value)
        {
            int index = IndexOf(value);
            if (index < 0)
                return;
            RemoveAt(index);
        }

        /// <summary>
        /// Casts directly, so a non-PestType argument throws instead of being ignored.
        /// </summary>
        void IList.Remove(object value) => Remove((PestType)value);

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            ++_version;
            // After the decrement, the shift moves _count - index items down one slot, and the
            // vacated last slot is nulled.
            if (index < --_count)
                Array.Copy(_array, index + 1, _array, index, _count - index);
            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            // An empty range is still bounds-checked before the zero-count exit.
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);
            if (count == 0)
                return;
            ++_version;
            _count -= count;
            if (index < _count)
                Array.Copy(_array, index + count, _array, index, _count - index);
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            // Zero or one item returns early and keeps enumerators valid.
            if (_count <= 1)
                return;
            ++_version;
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
            ++_version;
            Array.Reverse(_array, index, count);
        }

        public virtual void Sort()
        {
            if (_count <= 1)
                return;
            ++_version;
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
                return;
            ++_version;
            Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (count < 0)
                throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            // Range bounds are checked against the live count, not against the array length.
            if (index + count > _count)
                throw new ArgumentException(Models.argumentInvalidRange);
            if (count <= 1 || _count <= 1)
                return;
            ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        public virtual PestType[] ToArray()
        {
            PestType[] destinationArray = new PestType[_count];
            Array.Copy(_array, destinationArray, _count);
            return destinationArray;
        }

        /// <summary>
        /// An empty list ends with 16 slots, not 0, unless the array already had zero length.
        /// </summary>
        public virtual void TrimToSize() => Capacity = _count;

        private void CheckEnumIndex(int index)
        {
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
            if (arrayIndex > array.Length)
                throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            // For example, 4 items need at least 4 free slots from arrayIndex on, or nothing is
            // copied.
            if (_count > array.Length - arrayIndex)
                throw new ArgumentException(Models.argumentSectionCollection, Models.array);
        }

        private void EnsureCapacity(int minimum)
        {
            // Example: a 16-slot array that needs 17 grows to 32, and a zero-length array that
            // needs 1 grows to 16.
            int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
            if (capacity < minimum)
                capacity = minimum;
            Capacity = capacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            if (index >= _count)
                throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
        }

        /// <summary>
        /// Same snapshot-and-check walk as the PesticideType enumerator, over PestType items.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : IEnumerator
        {
            private readonly PestTypeCollection _collection;
            private readonly int _version;
            private int _index;

            internal Enumerator(PestTypeCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public PestType Current
            {
                get
                {
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    return _collection[_index];
                }
            }

            object IEnumerator.Current => Current;

            /// <summary>
            /// Fails on any change since creation, then advances and reports whether the new index
            /// is below Count.
            /// </summary>
            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                return ++_index < _collection.Count;
            }

            public void Reset()
            {
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
