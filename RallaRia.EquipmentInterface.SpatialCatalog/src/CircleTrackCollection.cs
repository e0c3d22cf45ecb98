using System;
using System.Collections;

using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
        /// <summary> 
		/// Represents a strongly typed collection of <see cref="CircleTrack"/> 
		/// objects with better performance than generic object collections.
        /// </summary>
		/// <preliminary/>
        public class CircleTrackCollection : IList, ICollection, IEnumerable, ICloneable
        {
                #region Fields

                /// <summary>
                /// Growth starts from this size, and asking Capacity for zero also falls back to
                /// it, so Capacity never leaves a zero-length array.
                /// </summary>
                private const int _defaultCapacity = 16;
                /// <summary>
                /// Only slots 0 to _count-1 hold elements. The removal and clear operations null
                /// the slots they vacate.
                /// </summary>
                private CircleTrack [] _array;
                private int _count;
                /// <summary>
                /// Bumped on every change to contents or order so enumerators can detect changes
                /// made while they run.
                /// </summary>
                private int _version;

                #endregion

                #region Constructors

                /// <summary> 
				/// Default constructor.
				/// </summary>
				/// <seealso cref="CircleTrackCollection(int)"/> 
				/// <seealso cref="CircleTrackCollection(CircleTrackCollection)"/> 
				/// <seealso cref="CircleTrackCollection(CircleTrack[])"/> 
                public
                CircleTrackCollection()
                {
                        _array = new CircleTrack[_defaultCapacity];
                }

                /// <summary> 
				/// Initializes instance with the specified capacity.
				/// </summary>
				/// <param name="capacity">The number of elements the collection can hold.</param>
				/// <seealso cref="CircleTrackCollection()"/> 
				/// <seealso cref="CircleTrackCollection(CircleTrackCollection)"/> 
				/// <seealso cref="CircleTrackCollection(CircleTrack[])"/> 
                public
                CircleTrackCollection(int capacity)
                {
                        // Zero is permitted and gives an empty array that grows to 16 on the first
                        // Add.
                        if (capacity < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));

                        _array = new CircleTrack[capacity];
                }

                /// <summary> 
				/// Initializes instance with the same contents as the specified one.
				/// </summary>
				/// <param name="collection">The collection to copy the contents from.</param>
				/// <seealso cref="CircleTrackCollection()"/> 
				/// <seealso cref="CircleTrackCollection(int)"/> 
				/// <seealso cref="CircleTrackCollection(CircleTrack[])"/> 
                public
                CircleTrackCollection(CircleTrackCollection collection)
                {
                        if (collection == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

                        // Sized exactly to the source's Count, so AddRange copies without growing.
                        _array = new CircleTrack[collection.Count];
                        // Only references are copied. Both collections share the CircleTrack
                        // objects.
                        AddRange(collection);
                }

                /// <summary> 
				/// Initializes instance with the same contents as the specified one.
				/// </summary>
				/// <param name="array">The array to copy the contents from.</param>
				/// <seealso cref="CircleTrackCollection()"/> 
				/// <seealso cref="CircleTrackCollection(int)"/> 
				/// <seealso cref="CircleTrackCollection(CircleTrackCollection)"/> 
                public
                CircleTrackCollection(CircleTrack [] array)
                {
                        if (array == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

                        // Sized to the source length so AddRange needs no growth.
                        _array = new CircleTrack[array.Length];
                        AddRange(array);
                }

                #endregion

                #region Protected properties

                /// <summary> 
				/// An array the instance encapsulates.
				/// </summary>
                protected virtual
                CircleTrack [] InnerArray
                {
                        // Returns the whole backing array, including the spare slots past Count.
                        get { return _array; }
                }

                #endregion

                #region Public properties

                /// <summary> 
				/// Gets or sets the total number of elements the internal array can hold without resizing. 
				/// </summary>
                public virtual
                int Capacity
                {
                        get { return _array.Length; }
                        set
                        {
                                // Setting the current length again is a no-op.
                                if (value == _array.Length)
                                        return;

                                // Shrinking below Count would lose elements, so it throws.
                                if (value < _count)
                                        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));

                                // Reachable only with Count zero. The result is the default 16
                                // slots, not an empty array.
                                if (value == 0)
                                {
                                        _array = new CircleTrack[_defaultCapacity];
                                        return;
                                }

                                // Only the live elements are copied into the new array.
                                CircleTrack [] temp = new CircleTrack[value];
                                Array.Copy(_array, temp, _count);
                                _array = temp;
                        }
                }

                /// <summary> 
				/// Gets the number of elements actually contained in the collection.
				/// </summary>
                public virtual
                int Count
                {
                        get { return _count; }
                }

                /// <summary>
                /// Gets a value indicating whether the collection has a fixed size.
                /// </summary>
                public virtual
                bool
                IsFixedSize
                {
                        get { return false; } // the collection is always dynamic
                }

                /// <summary>
                /// Gets a value indicating whether the collection is read-only.
                /// </summary>
                public virtual
                bool
                IsReadOnly
                {
                        get { return false; } // the collection is always mutable
                }

                /// <summary>
                /// Gets a value indicating whether access to the collection is synchronized (thread-safe).
                /// </summary>
                public virtual
                bool
                IsSynchronized
                {
                        get { return false; }
                }

                /// <summary> 
				/// Gets or sets the value of the element at the specified index. 
				/// </summary>
                public virtual
                CircleTrack this[int index]
                {
                        get
                        {
                                // Bounds are checked against Count, so spare slots are never
                                // reachable here.
                                ValidateIndex(index);
                                return _array[index];
                        }
                        set
                        {
                                ValidateIndex(index);
                                // Any assignment, even of the same value, invalidates open
                                // enumerators.
                                ++_version;
                                _array[index] = value;
                        }
                }

                /// <summary>
                /// Gets or sets the element at the specified index.
                /// </summary>
                object
                IList.this[int index]
                {
                        get { return this[index]; }
                        // A value that is not a CircleTrack is stored as null through the as cast.
                        set { this[index] = value as CircleTrack; }
                }

                /// <summary>
                /// Gets an object that can be used to synchonize access to the collection.
                /// </summary>
                public virtual
                object
                SyncRoot
                {
                        // This instance is the lock object for callers. The class itself never
                        // locks.
                        get { return this; }
                }

                #endregion

                #region Public methods

                /// <summary> 
				/// Adds an object to the end of the collection. 
				/// </summary>
                public virtual
                int
                Add(CircleTrack value)
                {
                        // Grows only when full. On a default instance, the 17th Add moves from 16
                        // to 32 slots.
                        if (_count == _array.Length)
                                EnsureCapacity(_count + 1);

                        ++_version;
                        _array[_count] = value;
                        // Returns the new element's index and then increments Count.
                        return _count++;
                }

                /// <summary>
                /// Adds an object to the end of the collection.
                /// </summary>
                int
                IList.Add(object value)
                {
                        // A value of another type is added as null.
                        return Add(value as CircleTrack);
                }

                /// <summary> 
				/// Adds the elements of the given collection to the end of the instance. 
				/// </summary>
                public virtual
                void
                AddRange(CircleTrackCollection collection)
                {
                        if (collection == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

                        // Returns before the version bump so enumerators are not invalidated.
                        if (collection.Count == 0)
                                return;

                        // With 10 of 16 slots used and 40 added, doubling to 32 is too small, so
                        // exactly 50 slots are allocated.
                        if (_count + collection.Count > _array.Length)
                                EnsureCapacity(_count + collection.Count);

                        ++_version;
                        // Copies from the source's backing array, bounded by its Count.
                        Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
                        _count += collection.Count;
                }

                /// <summary> 
				/// Adds the elements of the given array to the end of the instance. 
				/// </summary>
                public virtual
                void
                AddRange(CircleTrack [] array)
                {
                        if (array == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

                        // An empty array changes nothing and leaves enumerators valid.
                        if (array.Length == 0)
                                return;

                        if (_count + array.Length > _array.Length)
                                EnsureCapacity(_count + array.Length);

                        ++_version;
                        Array.Copy(array, 0, _array, _count, array.Length);
                        _count += array.Length;
                }

                /// <summary> 
				/// Searches the whole sorted list for the specified object and returns 
				/// the zero-based index of the element, if found. Otherwise returns 
				/// a negative number. 
				/// </summary>
                public virtual
                int
                BinarySearch(CircleTrack value)
                {
                        // Requires the first Count elements to be sorted by the default comparer.
                        // A negative result is the complement of the insertion point.
                        return Array.BinarySearch(_array, 0, _count, value);
                }

                /// <summary> 
				/// Removes all elements from the collection. 
				/// </summary>
                public virtual
                void
                Clear()
                {
                        // Clearing an empty collection keeps the version unchanged.
                        if (_count == 0)
                                return;

                        ++_version;
                        // Drops references in the used slots but keeps the capacity.
                        Array.Clear(_array, 0, _count);
                        _count = 0;
                }

                /// <summary> 
				/// Creates a "shallow copy" of the collection. 
				/// </summary>
                public virtual
                object
                Clone()
                {
                        // The clone's capacity equals Count, or zero slots when empty.
                        CircleTrackCollection temp = new CircleTrackCollection(_count);
                        Array.Copy(_array, 0, temp._array, 0, _count);
                        temp._count = _count;
                        // The clone inherits the version number. Its enumerators still track only
                        // the clone.
                        temp._version = _version;
                        return temp;
                }

                /// <summary> 
				/// Determines whether this collection contains the given object. 
				/// </summary>
                public
                bool
                Contains(CircleTrack value)
                {
                        // Matching is by Equals through Array.IndexOf.
                        return IndexOf(value) >= 0;
                }

                /// <summary>
                /// Determines whether the collection contains a specific element.
                /// </summary>
                bool
                IList.Contains(object value)
                {
                        return Contains(value as CircleTrack);
                }

                /// <summary> 
				/// Copies the entire collection to a compatible one-dimensional array, starting at the beginning of the target array.
				/// </summary>
                public virtual
                void
                CopyTo(CircleTrack [] array)
                {
                        CheckTargetArray(array, 0);
                        Array.Copy(_array, array, _count);
                }

                /// <summary> 
				/// Copies the entire collection to a compatible one-dimensional array, starting at the specified index of the target array. 
				/// </summary>
                public virtual
                void
                CopyTo(CircleTrack [] array, int arrayIndex)
                {
                        CheckTargetArray(array, arrayIndex);
                        // CheckTargetArray has already guaranteed Count slots from arrayIndex
                        // onward.
                        Array.Copy(_array, 0, array, arrayIndex, _count);
                }

                /// <summary>
                /// Copies the elements of the collection to a new array.
                /// </summary>
                void
                ICollection.CopyTo(Array array, int arrayIndex)
                {
                        // An array of a different element type throws InvalidCastException at this
                        // cast.
                        CopyTo((CircleTrack [])array, arrayIndex);
                }

                /// <summary>
                /// Gets the interator that allows for enumeration of the collection.
                /// </summary>
                IEnumerator
                IEnumerable.GetEnumerator()
                {
                        return GetEnumerator();
                }

                /// <summary> 
				/// Gets the interator that allows for enumeration of the collection. 
				/// </summary>
                public virtual
                IEnumerator
                GetEnumerator()
                {
                        // The enumerator snapshots the version. Later changes make it throw.
                        return new Enumerator(this);
                }

                /// <summary> 
				/// Determines the index of a specific item in the collection.
				/// </summary>
                public virtual
                int
                IndexOf(CircleTrack value)
                {
                        // Restricted to Count so null spare slots never match.
                        return Array.IndexOf(_array, value, 0, _count);
                }

                /// <summary>
                /// Determines the index of a specific item in the collection.
                /// </summary>
                int
                IList.IndexOf(object value)
                {
                        // A non-CircleTrack value becomes null and finds the first null element,
                        // if any.
                        return IndexOf(value as CircleTrack);
                }

                /// <summary> 
				/// Inserts an element into the collection at the specified index.
				/// </summary>
                public virtual
                void
                Insert(int index, CircleTrack value)
                {
                        if (index < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

                        // Index equal to Count appends at the end.
                        if (index > _count)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));

                        // Grows before shifting so the tail has room to move.
                        if (_count == _array.Length)
                                EnsureCapacity(_count + 1);

                        ++_version;

                        // With Count 5, inserting at 2 shifts elements 2 to 4 into slots 3 to 5.
                        if (index < _count)
                                Array.Copy(_array, index, _array, index + 1, _count - index);

                        _array[index] = value;
                        ++_count;
                }

                /// <summary>
                /// Inserts an element into the collection at the specified index.
                /// </summary>
                void
                IList.Insert(int index, object value)
                {
                        // A value of another type is inserted as null.
                        Insert(index, value as CircleTrack);
                }

                /// <summary> 
				/// Removes the first occurrence of a specific object from the collection.
				/// </summary>
                public virtual
                void
                Remove(CircleTrack value)
                {
                        // Only the first equal element goes. A missing value is ignored.
                        int index = IndexOf(value);

                        if (index >= 0)
                                RemoveAt(index);
                }

                /// <summary>
                /// Removes the first occurrence of a specific object from the collection.
                /// </summary>
                void
                IList.Remove(object value)
                {
                        // This hard cast throws InvalidCastException for other types, unlike the
                        // as casts in the other IList members.
                        Remove((CircleTrack)value);
                }

                /// <summary> 
				/// Removes the element at the specified index of the collection. 
				/// </summary>
                public virtual
                void
                RemoveAt(int index)
                {
                        ValidateIndex(index);

                        ++_version;

                        // Count is decremented inside the test. With Count 5 and index 2, elements
                        // 3 and 4 shift down.
                        if (index < (_count = _count - 1))
                                Array.Copy(_array, index + 1, _array, index, _count - index);

                        // Nulls the slot just past the new Count.
                        _array[_count] = null;
                }

                /// <summary> 
				/// Removes a range of elements from the collection. 
				/// </summary>
                public virtual
                void
                RemoveRange(int index, int count)
                {
                        if (index < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

                        if (count < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

                        // With Count 5, index 3 and count 3 overruns and throws.
                        if (index + count > _count)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

                        if (count == 0)
                                return;

                        // modify the underlying collection
                        ++_version;
                        // Count is reduced first, so _count - index is the tail length after the
                        // gap.
                        _count -= count;

                        // With Count 6, index 1 and count 2, elements 3 to 5 move to slots 1 to 3.
                        if (index < _count)
                                Array.Copy(_array, index + count, _array, index, _count - index);

                        // let CLR know that we hold no reference
                        // to those element objects anymore
                        Array.Clear(_array, _count, count);
                }

                /// <summary> 
				/// Reverses the order of the elements in the entire collection. 
				/// </summary>
                public virtual
                void
                Reverse()
                {
                        // In case of 0 or 1 element there is no need to reverse anything.
                        if (_count <= 1)
                                return;

                        ++_version;
                        // Limited to Count so spare nulls stay at the end.
                        Array.Reverse(_array, 0, _count);
                }

                /// <summary> 
				/// Reverses the order of a range of elements in the entire collection. 
				/// </summary>
                public virtual
                void
                Reverse(int index, int count)
                {
                        if (index < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

                        if (count < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

                        // Index plus count may equal Count, but not exceed it.
                        if (index + count > _count)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

                        // In case of 0 or 1 element there is no need to reverse anything.
                        if (count <= 1 || _count <= 1)
                                return;

                        // Ranges of fewer than two elements return earlier without a version
                        // change.
                        ++_version;
                        Array.Reverse(_array, index, count);
                }

                /// <summary> 
				/// Sorts the entire collection.
				/// </summary>
                public virtual
                void
                Sort()
                {
                        // In case of 0 or 1 element there is no need to sort.
                        if (_count <= 1)
                                return;

                        ++_version;
                        // Elements must be comparable by the default comparer, or Array.Sort
                        // throws InvalidOperationException.
                        Array.Sort(_array, 0, _count);
                }

                /// <summary> 
				/// Sorts the entire collection using the specified comparer. 
				/// </summary>
                public virtual
                void
                Sort(IComparer comparer)
                {
                        // In case of 0 or 1 element there is no need to sort.
                        if (_count <= 1)
                                return;

                        ++_version;
                        // A null comparer falls back to the default comparer.
                        Array.Sort(_array, 0, _count, comparer);
                }

                /// <summary> 
				/// Sorts the range of elements in the collection using the specified comparer. 
				/// </summary>
                public virtual
                void
                Sort(int index, int count, IComparer comparer)
                {
                        if (index < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

                        if (count < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

                        // The range must end at or before Count.
                        if (index + count > _count)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

                        // In case of 0 or 1 element there is no need to sort.
                        if (count <= 1 || _count <= 1)
                                return;

                        ++_version;
                        // Only the given range is reordered.
                        Array.Sort(_array, index, count, comparer);
                }

                /// <summary> 
				/// Copies the elements of the collection to a new array. 
				/// </summary>
                public virtual
                CircleTrack []
                ToArray()
                {
                        // Sized to Count, never including spare slots.
                        CircleTrack [] temp = new CircleTrack[_count];
                        Array.Copy(_array, temp, _count);
                        return temp;
                }

                /// <summary> 
				/// Sets the capacity to the actual number of elements in the collection. 
				/// </summary>
                public virtual
                void
                TrimToSize()
                {
                        // An empty collection trims to the default 16 slots.
                        Capacity = _count;
                }

                #endregion

                #region Private methods

                /// <summary>
                /// Called from Current. Positions -1 and Count throw.
                /// </summary>
                private
                void
                CheckEnumIndex(int index)
                {
                        // Note: This exception is thrown whenever the Reset method
                        //       is called or the enumerator is positioned before 
                        //       the first collection element or after the last one.

                        if (index < 0 || index >= _count)
                                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
                }

                /// <summary>
                /// Any mutation since enumeration began throws here.
                /// </summary>
                private
                void
                CheckEnumVersion(int version)
                {
                        if (version != _version)
                                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
                }

                /// <summary>
                /// The target must be non-null and one-dimensional, and must have Count free slots
                /// from arrayIndex. For example, length 10 at index 7 fits 3 elements.
                /// </summary>
                private
                void
                CheckTargetArray(Array array, int arrayIndex)
                {
                        if (array == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

                        if (array.Rank > 1)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));

                        if (arrayIndex < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));

                        if (arrayIndex > array.Length)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));

                        if (_count > array.Length - arrayIndex)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
                }

                private
                void
                EnsureCapacity(int minimum)
                {
                        // Doubles the length, or starts at 16 from zero, with at least the
                        // requested minimum.
                        int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;

                        if (capacity < minimum)
                                capacity = minimum;

                        // Uses the Capacity setter so the live elements are carried over.
                        Capacity = capacity;
                }

                /// <summary>
                /// Valid indexes are 0 to Count-1.
                /// </summary>
                private
                void
                ValidateIndex(int index)
                {
                        if (index < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

                        if (index >= _count)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
                }

                #endregion

                #region Private types

                /// <summary>
                /// Snapshot enumerator, valid only while the version is unchanged.
                /// </summary>
                [Serializable()]
                private
                sealed
                class Enumerator : IEnumerator
                {
                        #region Fields

                        private readonly CircleTrackCollection _collection;
                        private readonly int _version;
                        /// <summary>
                        /// Starts at -1, so MoveNext must come before Current.
                        /// </summary>
                        private int _index;

                        #endregion

                        #region Constructors

                        internal
                        Enumerator(CircleTrackCollection collection)
                        {
                                _collection = collection;
                                _version = collection._version;
                                _index = -1;
                        }

                        #endregion

                        #region IEnumerator Implementation

                        public
                        CircleTrack
                        Current
                        {
                                get
                                {
                                        // The position is checked before the version.
                                        _collection.CheckEnumIndex(_index);
                                        _collection.CheckEnumVersion(_version);
                                        return _collection[_index];
                                }
                        }

                        object
                        IEnumerator.Current
                        {
                                get { return Current; }
                        }

                        public
                        bool
                        MoveNext()
                        {
                                _collection.CheckEnumVersion(_version);
                                // Past the end the index keeps rising, and Current keeps throwing.
                                return ++_index < _collection.Count;
                        }

                        public
                        void
                        Reset()
                        {
                                // Reset after a change throws instead of restarting.
                                _collection.CheckEnumVersion(_version);
                                _index = -1;
                        }

                        #endregion
                }

		#endregion
	}
}
