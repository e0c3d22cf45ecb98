/*
 * Holds an ordered, growable list of MachineType references in an array whose leading _count slots
 * are the live items. Typed members do the work, and the untyped IList, ICollection and
 * IEnumerable members forward to them. Adding past the end calls EnsureCapacity, which sets
 * Capacity to allocate a larger array and copy the items. Each change to the contents increments
 * _version. The nested Enumerator captures that value and checks it on each step to detect changes
 * made while it is in use. Argument problems are handed to ExceptionManager.Throw.
 */
namespace RallaRia.EquipmentInterface.GSxExportModel
{
    using System;
    using System.Collections;

    [Serializable()]
    public class MachineTypeCollection : IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Size used by the default constructor, by EnsureCapacity when the array is empty, and by
        /// the Capacity setter when asked for zero.
        /// </summary>
        private const int _defaultCapacity = 16;

        /// <summary>
        /// Backing store. Entries at _count and beyond are kept null: vacated slots are cleared,
        /// and reallocation copies only the live prefix.
        /// </summary>
        private MachineType[] _array;
        /// <summary>
        /// Live item count, and also the next free slot for Add.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// Bumped by each call that changes the items. The Enumerator compares it against its own
        /// copy. Reallocation alone leaves it as is.
        /// </summary>
        private int _version = 0;

        public MachineTypeCollection()
        {
            _array = new MachineType[_defaultCapacity];
        }

        /// <summary>
        /// Allocates exactly capacity slots. Zero gives an empty array, which the first Add grows
        /// to _defaultCapacity.
        /// </summary>
        public MachineTypeCollection(int capacity)
        {
            if (capacity < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, 
                                    capacity, Strings.argumentNegative));
            }

            _array = new MachineType[capacity];
        }

        /// <summary>
        /// Makes the array exactly as long as the source's Count, so AddRange fills it without a
        /// resize. The items are the same MachineType references.
        /// </summary>
        public MachineTypeCollection(MachineTypeCollection collection)
        {
            if (collection == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));                
            }

            _array = new MachineType[collection.Count];
            AddRange(collection);
        }

        public MachineTypeCollection(MachineType[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            _array = new MachineType[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// AddRange reads the source collection's backing array through this and copies only its
        /// first Count entries.
        /// </summary>
        protected virtual MachineType[] InnerArray
        {
            get { return _array; }
        }

        public virtual int Capacity
        {
            get { return _array.Length; }
            // Moves the live items into a new array of exactly value slots, keeping their indexes.
            // The same length returns with no work, and zero produces a default-sized array rather
            // than an empty one.
            set
            {
                if (value == _array.Length)
                {
                    return;
                }

                if (value < _count)
                {
                    RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity,
                                        value, Strings.valueCount));
                }

                if (value == 0)
                {
                    _array = new MachineType[_defaultCapacity];

                    return;
                }

                MachineType[] array = new MachineType[value];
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

        public virtual bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Index checks use Count, not Capacity, so the unused null tail cannot be read or written.
        /// The setter bumps _version.
        /// </summary>
        public virtual MachineType this[int index]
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
            set { this[index] = value as MachineType; }
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Resizes only when every slot is full, then writes at _count and returns the
        /// pre-increment index. Example: 16 slots holding 16 items grow to 32, and the call returns
        /// 16.
        /// </summary>
        public virtual int Add(MachineType value)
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
            return this.Add(value as MachineType);
        }

        /// <summary>
        /// Makes room for the whole batch with at most one resize, then block-copies it. An empty
        /// source leaves _version untouched.
        /// </summary>
        public virtual void AddRange(MachineTypeCollection collection)
        {
            if (collection == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));                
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

        public virtual void AddRange(MachineType[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            if (array.Length == 0)
            {
                return;
            }

            // Example: 12 items in 16 slots plus 30 new ones. Doubling gives 32, which is below
            // the needed 42, so EnsureCapacity uses 42.
            if (_count + array.Length > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }

            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Searches only the live range. The items need to be sorted by the default comparer first,
        /// and a miss yields the bitwise complement of where the value would go.
        /// </summary>
        public virtual int BinarySearch(MachineType value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Clears the used slots and resets the count, but the array and its Capacity stay as they
        /// are.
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
        /// Builds a copy whose array is exactly Count long and holds the same MachineType
        /// references. The copied _version is read only by the copy's own enumerators.
        /// </summary>
        public virtual object Clone()
        {
            MachineTypeCollection clone = new MachineTypeCollection(_count);

            Array.Copy(_array, 0, clone._array, 0, _count);
            clone._count = _count;
            clone._version = _version;

            return clone;
        }

        public bool Contains(MachineType value)
        {
            return (IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as MachineType);
        }

        public virtual void CopyTo(MachineType[] array)
        {
            CheckTargetArray(array, 0);

            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(MachineType[] array, int arrayIndex)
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

        /// <summary>
        /// Checks only the first _count slots, comparing with Equals, and gives -1 when nothing
        /// matches.
        /// </summary>
        public virtual int IndexOf(MachineType value)
        {
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as MachineType);
        }

        /// <summary>
        /// An index equal to Count appends. Example: Count 4 and index 2 shift the items at 2 and 3
        /// up to 3 and 4, then write slot 2. The resize happens before the shift so slot Count
        /// exists.
        /// </summary>
        public virtual void Insert(int index, MachineType value)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
                                    index, Strings.argumentNegative));
            }

            if (index > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
                                    index, Strings.argumentCount));
            }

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
            _count++;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, value as MachineType);
        }

        /// <summary>
        /// Only the first equal item is removed. If IndexOf returns -1, nothing changes and
        /// _version stays the same.
        /// </summary>
        public virtual void Remove(MachineType value)
        {
            int index = IndexOf(value);

            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            this.Remove((MachineType)value);
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);

            ++_version;
            // The count drops before the test. Example: Count 4 and index 0 give _count 3, move
            // items 1 to 3 down to 0 to 2, then clear slot 3. For the last item no copy is needed.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }

            // Blanking this slot releases the reference and keeps the tail past Count null.
            _array[_count] = null;
        }

        /// <summary>
        /// Example: Count 8, index 1, count 4 set _count to 4, move the three items from slot 5
        /// down to slot 1, and clear slots 4 to 7. A count of zero returns after validation without
        /// bumping _version.
        /// </summary>
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
                                    index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count,
                                    count, Strings.argumentNegative));
            }

            if (index + count > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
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

        /// <summary>
        /// Uses the same range checks as RemoveRange. Reversing zero or one item is skipped and
        /// leaves _version unchanged.
        /// </summary>
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
                                    index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count,
                                    count, Strings.argumentNegative));
            }

            if (index + count > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            if ((count <= 1) || (_count <= 1))
            {
                return;
            }

            ++_version;
            Array.Reverse(_array, index, count);
        }

        /// <summary>
        /// Orders only the live items with the default comparer, so the elements must be
        /// comparable. With fewer than two items it returns before _version changes.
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

        public virtual void Sort(IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }

            ++_version;
            Array.Sort(_array, 0, _count, comparer);
        }

        /// <summary>
        /// Sorts a sub-range after the same index, count and range checks as RemoveRange, using the
        /// given comparer.
        /// </summary>
        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
                                    index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count,
                                    count, Strings.argumentNegative));
            }

            if (index + count > _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            if ((count <= 1) || (_count <= 1))
            {
                return;
            }

            ++_version;
            Array.Sort(_array, index, count, comparer);
        }

        /// <summary>
        /// Creates a separate exact-length array of the live items. The MachineType objects
        /// themselves are shared, not duplicated.
        /// </summary>
        public virtual MachineType[] ToArray()
        {
            MachineType[] array = new MachineType[_count];
            Array.Copy(_array, array, _count);

            return array;
        }

        /// <summary>
        /// Assigns Count to Capacity, so the array is replaced by an exact-fit one whenever they
        /// differ.
        /// </summary>
        public virtual void TrimToSize()
        {
            this.Capacity = _count;
        }

        /// <summary>
        /// Used by Enumerator.Current. A cursor of -1, before the first MoveNext, or Count, after
        /// the last item, fails this check.
        /// </summary>
        private void CheckEnumIndex(int index)
        {
            if ((index < 0) || (index >= _count))
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
            }
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));                
            }
        }
       
        /// <summary>
        /// Common guard for the three CopyTo overloads: a one-dimensional target, a non-negative
        /// start, and space for Count items from arrayIndex. Example: length 5, arrayIndex 3 and
        /// Count 4 fail because 4 &gt; 5 - 3.
        /// </summary>
        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            if (array.Rank > 1)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
            }

            if (arrayIndex < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex,
                                    arrayIndex, Strings.argumentNegative));
            }

            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength,
                                    Strings.arrayIndex));
            }

            if (_count > array.Length - arrayIndex)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection,
                                    Strings.array));                
            }
        }

        /// <summary>
        /// Picks double the current length, or _defaultCapacity when the array is empty, raised to
        /// minimum if that is bigger. The Capacity setter then copies the items over.
        /// </summary>
        private void EnsureCapacity(int minimum)
        {
            int capacity = ((_array.Length == 0) ? _defaultCapacity : (_array.Length * 2));

            if (capacity < minimum)
            {
                capacity = minimum;
            }

            Capacity = capacity;
        }

        /// <summary>
        /// Accepts indexes from 0 through Count - 1 only.
        /// </summary>
        private void ValidateIndex(int index)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
                                    index, Strings.argumentNegative));
            }

            if (index >= _count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, 
                                    index, Strings.argumentCount));
            }
        }

        /// <summary>
        /// Steps through the owner by index. It captures the owner's _version at creation, and
        /// every member fails once the owner has been modified after that.
        /// </summary>
        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            private readonly MachineTypeCollection _collection = null;
            private readonly int _version = 0;
            private int _index = 0;

            internal Enumerator(MachineTypeCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                // Starting at -1 means the first MoveNext moves the cursor onto item 0.
                _index = -1;
            }

            public MachineType Current
            {
                get 
                {
                    // Bounds come before the version test, so reading Current outside the items
                    // reports the element error first.
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    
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

                // Increments and then compares, giving false once the cursor reaches Count. Extra
                // calls go on returning false.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                // A modified collection makes Reset fail too, so a fresh enumerator is needed
                // after any change.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
