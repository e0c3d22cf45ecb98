/*
 * Keeps an ordered, growable list of Machine references in a backing array, where only the first
 * _count slots hold items. It offers typed members, and the untyped IList, ICollection and
 * IEnumerable members forward to them. Growth goes through EnsureCapacity into the Capacity
 * setter, which allocates a new array and copies the live items across. Each call that changes the
 * contents bumps _version. The nested Enumerator records that number when it is created and
 * compares it on each step, so it notices changes made during enumeration. Argument errors are
 * passed to ExceptionManager.Throw rather than thrown directly.
 */
namespace RallaRia.EquipmentInterface.GSxExportModel
{
    using System;
    using System.Collections;

    [Serializable()]
    public class MachineCollection : IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Starting size for the default constructor, also used when growing from an empty array
        /// and when Capacity is set to zero.
        /// </summary>
        private const int _defaultCapacity = 16;

        /// <summary>
        /// Backing store. Slots from _count to the end stay null, because Clear, RemoveAt and
        /// RemoveRange blank the slots they vacate and reallocation copies only live items.
        /// </summary>
        private Machine[] _array;
        /// <summary>
        /// Number of live items, which is also the slot where Add writes next.
        /// </summary>
        private int _count = 0;
        /// <summary>
        /// Change counter that Enumerator compares against. Capacity changes alone do not bump it,
        /// so growing the array leaves open enumerators usable.
        /// </summary>
        private int _version = 0;

        public MachineCollection()
        {
            _array = new Machine[_defaultCapacity];
        }

        /// <summary>
        /// Allocates exactly capacity slots. With 0 the array starts empty, and the first Add grows
        /// it to _defaultCapacity through EnsureCapacity.
        /// </summary>
        public MachineCollection(int capacity)
        {
            if (capacity < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, 
                                    capacity, Strings.argumentNegative));
            }

            _array = new Machine[capacity];
        }

        /// <summary>
        /// Sizes the array to the source's Count so the AddRange below copies without growing. The
        /// copy holds the same Machine references, not new objects.
        /// </summary>
        public MachineCollection(MachineCollection collection)
        {
            if (collection == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));                
            }

            _array = new Machine[collection.Count];
            AddRange(collection);
        }

        public MachineCollection(Machine[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            _array = new Machine[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// Lets AddRange read another collection's backing array directly; only that collection's
        /// first Count slots are copied.
        /// </summary>
        protected virtual Machine[] InnerArray
        {
            get { return _array; }
        }

        public virtual int Capacity
        {
            get { return _array.Length; }
            // Allocates exactly value slots and copies the first _count items, so every index
            // keeps its item. A request equal to the current length returns at once with no
            // allocation, and a request of zero yields a fresh default-sized array instead of an
            // empty one.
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
                    _array = new Machine[_defaultCapacity];

                    return;
                }

                Machine[] array = new Machine[value];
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
        /// Both accessors check the index against Count rather than Capacity, so the null slots
        /// past the end cannot be reached. Only a write bumps _version.
        /// </summary>
        public virtual Machine this[int index]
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
            set { this[index] = value as Machine; }
        }

        public virtual object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Grows only when full, stores at _count, then returns that index before increasing
        /// _count. For example, with 16 slots and 16 items the array becomes 32 slots and Add
        /// returns 16.
        /// </summary>
        public virtual int Add(Machine value)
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
            return this.Add(value as Machine);
        }

        /// <summary>
        /// Grows once to fit the whole batch, then copies it in one block. An empty source returns
        /// before _version changes.
        /// </summary>
        public virtual void AddRange(MachineCollection collection)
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

        public virtual void AddRange(Machine[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            if (array.Length == 0)
            {
                return;
            }

            // Example: 10 items in 16 slots plus 40 new ones. Doubling gives 32, which is below
            // the needed 50, so EnsureCapacity picks 50.
            if (_count + array.Length > _array.Length)
            {
                EnsureCapacity(_count + array.Length);
            }

            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Array.BinarySearch over the live range only. The items must already be sorted by the
        /// default comparer, and a miss returns the bitwise complement of the insertion point.
        /// </summary>
        public virtual int BinarySearch(Machine value)
        {
            return Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Nulls the used slots but keeps the array, so Capacity is unchanged.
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
        /// The clone's array is exactly Count long and shares the same Machine references. It also
        /// takes this _version, which only the clone's own enumerators read.
        /// </summary>
        public virtual object Clone()
        {
            MachineCollection clone = new MachineCollection(_count);

            Array.Copy(_array, 0, clone._array, 0, _count);
            clone._count = _count;
            clone._version = _version;

            return clone;
        }

        public bool Contains(Machine value)
        {
            return (IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as Machine);
        }

        public virtual void CopyTo(Machine[] array)
        {
            CheckTargetArray(array, 0);

            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Machine[] array, int arrayIndex)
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
        /// Searches only the first _count slots using the elements' Equals, and returns -1 when the
        /// value is absent.
        /// </summary>
        public virtual int IndexOf(Machine value)
        {
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as Machine);
        }

        /// <summary>
        /// index may equal Count, which appends. Example: Count 3 and index 1 moves the items at 1
        /// and 2 up to 2 and 3, then stores the new item in slot 1. Growth runs before the shift so
        /// that slot Count exists.
        /// </summary>
        public virtual void Insert(int index, Machine value)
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
            this.Insert(index, value as Machine);
        }

        /// <summary>
        /// Removes only the first match that IndexOf finds. A missing value leaves both the items
        /// and _version unchanged.
        /// </summary>
        public virtual void Remove(Machine value)
        {
            int index = IndexOf(value);

            if (index >= 0)
            {
                RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            this.Remove((Machine)value);
        }

        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);

            ++_version;
            // _count is decremented before the comparison. Example: Count 5 and index 1 sets
            // _count to 4, moves items 2 to 4 down to 1 to 3, and nulls slot 4. Removing the last
            // item skips the copy.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }

            // Blanking the vacated slot drops its reference and keeps every slot past Count null.
            _array[_count] = null;
        }

        /// <summary>
        /// Example: Count 10, index 2, count 3 sets _count to 7, moves the five items from slot 5
        /// down to slot 2, and clears slots 7 to 9. A zero count passes validation and returns
        /// without bumping _version.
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
        /// Validates the range against Count the same way RemoveRange does. A range of zero or one
        /// item returns without bumping _version.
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
        /// Sorts only the live range with the default comparer, so the elements must be comparable
        /// with each other. Zero or one item returns before _version changes.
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
        /// Returns a new array of exactly Count items, separate from the backing store, though it
        /// holds the same Machine objects.
        /// </summary>
        public virtual Machine[] ToArray()
        {
            Machine[] array = new Machine[_count];
            Array.Copy(_array, array, _count);

            return array;
        }

        /// <summary>
        /// Sets Capacity to Count, which allocates an exact-fit array whenever the two differ.
        /// </summary>
        public virtual void TrimToSize()
        {
            this.Capacity = _count;
        }

        /// <summary>
        /// Called by the Enumerator's Current. The cursor values -1, before the first MoveNext, and
        /// Count, after the last item, both fail here.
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
        /// Shared by all three CopyTo overloads. The target must be one-dimensional, the start must
        /// be non-negative, and there must be room for Count items from arrayIndex. Example: length
        /// 10, arrayIndex 8 and Count 3 fail because 3 &gt; 10 - 8.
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
        /// Doubles the current length, or starts at _defaultCapacity from an empty array, and takes
        /// minimum when that is larger. Setting Capacity does the actual reallocation.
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
        /// Valid indexes run from 0 to Count - 1, which keeps callers away from the unused tail of
        /// the array.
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
        /// Walks the owning collection by index. It keeps the owner's _version from the moment it
        /// was created, and MoveNext, Reset and Current fail once the owner has changed since then.
        /// </summary>
        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            private readonly MachineCollection _collection = null;
            private readonly int _version = 0;
            private int _index = 0;

            internal Enumerator(MachineCollection collection)
            {
                _collection = collection;
                _version = collection._version;
                // -1 puts the cursor before the first item, so the first MoveNext lands on 0.
                _index = -1;
            }

            public Machine Current
            {
                get 
                {
                    // The index is checked first, so reading Current before MoveNext or after the
                    // end reports the element error even if the collection has also changed.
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

                // Advances before comparing, so it returns false once the cursor reaches Count.
                // Later calls keep advancing and keep returning false.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                // Reset also checks the version, so a collection that has changed needs a new
                // enumerator.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
