using System;
using System.Collections;

using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
        /// <summary> 
		/// Represents a strongly typed collection of <see cref="CurvedTrackLine"/> 
		/// objects with better performance than generic object collections.
        /// </summary>
		/// <preliminary/>
        [Serializable()]
        public class CurvedTrackLineCollection : IList, ICollection, IEnumerable, ICloneable
        {
                #region Fields

                /// <summary>
                /// Growth starts from this size, and asking Capacity for zero also falls back to
                /// it, so an instance never ends up with a zero-length array through Capacity.
                /// </summary>
                private const int _defaultCapacity = 16;
                /// <summary>
                /// Only slots 0 to _count-1 hold elements. Slots past _count are kept null by
                /// Clear, RemoveAt and RemoveRange.
                /// </summary>
                private CurvedTrackLine [] _array;
                private int _count;
                /// <summary>
                /// Bumped by every change to contents or order. Enumerators compare against it to
                /// detect changes made while they are in use.
                /// </summary>
                private int _version;

                #endregion

                #region Constructors

                /// <summary> 
				/// Default constructor.
				/// </summary>
				/// <seealso cref="CurvedTrackLineCollection(int)"/> 
				/// <seealso cref="CurvedTrackLineCollection(CurvedTrackLineCollection)"/> 
				/// <seealso cref="CurvedTrackLineCollection(CurvedTrackLine[])"/> 
                public
                CurvedTrackLineCollection()
                {
                        _array = new CurvedTrackLine[_defaultCapacity];
                }

                /// <summary> 
				/// Initializes instance with the specified capacity.
				/// </summary>
				/// <param name="capacity">The number of elements the collection can hold.</param>
				/// <seealso cref="CurvedTrackLineCollection()"/> 
				/// <seealso cref="CurvedTrackLineCollection(CurvedTrackLineCollection)"/> 
				/// <seealso cref="CurvedTrackLineCollection(CurvedTrackLine[])"/> 
                public
                CurvedTrackLineCollection(int capacity)
                {
                        // A capacity of zero is allowed here and gives a zero-length array. The
                        // first Add then grows it to the default size.
                        if (capacity < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));

                        _array = new CurvedTrackLine[capacity];
                }

                /// <summary> 
				/// Initializes instance with the same contents as the specified one.
				/// </summary>
				/// <param name="collection">The collection to copy the contents from.</param>
				/// <seealso cref="CurvedTrackLineCollection()"/> 
				/// <seealso cref="CurvedTrackLineCollection(int)"/> 
				/// <seealso cref="CurvedTrackLineCollection(CurvedTrackLine[])"/> 
                public
                CurvedTrackLineCollection(CurvedTrackLineCollection collection)
                {
                        if (collection == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

                        // Sized exactly to the source so AddRange copies without growing. An empty
                        // source leaves a zero-length array.
                        _array = new CurvedTrackLine[collection.Count];
                        // Copies references only, so both collections share the same
                        // CurvedTrackLine objects.
                        AddRange(collection);
                }

                /// <summary> 
				/// Initializes instance with the same contents as the specified one.
				/// </summary>
				/// <param name="array">The array to copy the contents from.</param>
				/// <seealso cref="CurvedTrackLineCollection()"/> 
				/// <seealso cref="CurvedTrackLineCollection(int)"/> 
				/// <seealso cref="CurvedTrackLineCollection(CurvedTrackLineCollection)"/> 
                public
                CurvedTrackLineCollection(CurvedTrackLine [] array)
                {
                        if (array == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

                        // Sized to the source length so AddRange needs no growth. The elements are
                        // referenced, not duplicated.
                        _array = new CurvedTrackLine[array.Length];
                        AddRange(array);
                }

                #endregion

                #region Protected properties

                /// <summary> 
				/// An array the instance encapsulates.
				/// </summary>
                protected virtual
                CurvedTrackLine [] InnerArray
                {
                        // Exposes the whole backing array, including the unused slots past Count.
                        // Readers must limit themselves to Count.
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
                                // Setting the current length again is a no-op and keeps the
                                // existing array.
                                if (value == _array.Length)
                                        return;

                                // Shrinking below Count would drop elements, so it is rejected.
                                if (value < _count)
                                        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));

                                // Reached only when Count is also zero. A fresh default-size array
                                // is used, so TrimToSize on an empty collection leaves 16 slots.
                                if (value == 0)
                                {
                                        _array = new CurvedTrackLine[_defaultCapacity];
                                        return;
                                }

                                // Reallocation copies the live elements only. The old array is
                                // then released.
                                CurvedTrackLine [] temp = new CurvedTrackLine[value];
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
                CurvedTrackLine this[int index]
                {
                        get
                        {
                                // Bounds are checked against Count, not Capacity, so spare slots
                                // can never be read through the indexer.
                                ValidateIndex(index);
                                return _array[index];
                        }
                        set
                        {
                                ValidateIndex(index);
                                // Even replacing an element with itself counts as a change and
                                // invalidates open enumerators.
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
                        // The as cast turns any object that is not a CurvedTrackLine into null,
                        // and that null is what gets stored.
                        set { this[index] = value as CurvedTrackLine; }
                }

                /// <summary>
                /// Gets an object that can be used to synchonize access to the collection.
                /// </summary>
                public virtual
                object
                SyncRoot
                {
                        // Locking is left to callers. This instance is the lock object, and
                        // nothing in the class takes the lock itself.
                        get { return this; }
                }

                #endregion

                #region Public methods

                /// <summary> 
				/// Adds an object to the end of the collection. 
				/// </summary>
                public virtual
                int
                Add(CurvedTrackLine value)
                {
                        // Growth only happens when the array is full. For example, the 17th Add on
                        // a default instance grows it from 16 to 32 slots.
                        if (_count == _array.Length)
                                EnsureCapacity(_count + 1);

                        ++_version;
                        _array[_count] = value;
                        // Returns the index the element landed at, then advances Count.
                        return _count++;
                }

                /// <summary>
                /// Adds an object to the end of the collection.
                /// </summary>
                int
                IList.Add(object value)
                {
                        // A value of another type is added as a null element rather than rejected.
                        return Add(value as CurvedTrackLine);
                }

                /// <summary> 
				/// Adds the elements of the given collection to the end of the instance. 
				/// </summary>
                public virtual
                void
                AddRange(CurvedTrackLineCollection collection)
                {
                        if (collection == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

                        // An empty source returns before the version bump, so open enumerators
                        // stay valid.
                        if (collection.Count == 0)
                                return;

                        // EnsureCapacity takes the larger of doubling and the exact need. With 10
                        // of 16 slots used and 40 added, doubling gives 32, so 50 slots are used.
                        if (_count + collection.Count > _array.Length)
                                EnsureCapacity(_count + collection.Count);

                        ++_version;
                        // Reads the source's backing array directly and bounds the copy by its
                        // Count, so its spare slots are never copied.
                        Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
                        _count += collection.Count;
                }

                /// <summary> 
				/// Adds the elements of the given array to the end of the instance. 
				/// </summary>
                public virtual
                void
                AddRange(CurvedTrackLine [] array)
                {
                        if (array == null)
                                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

                        // Returns before the version bump, so an empty array does not disturb
                        // enumerators.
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
                BinarySearch(CurvedTrackLine value)
                {
                        // Only correct when the first Count elements are sorted in the default
                        // comparer's order. The search is limited to Count so trailing null slots
                        // are ignored. A negative result is the bitwise complement of the
                        // insertion point.
                        return Array.BinarySearch(_array, 0, _count, value);
                }

                /// <summary> 
				/// Removes all elements from the collection. 
				/// </summary>
                public virtual
                void
                Clear()
                {
                        // Returns early, so clearing an empty collection does not invalidate
                        // enumerators.
                        if (_count == 0)
                                return;

                        ++_version;
                        // Nulls the used slots so the removed objects are no longer referenced.
                        // Capacity is kept.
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
                        // The clone's capacity is exactly Count. With a Count of zero, the
                        // zero-length array grows to 16 on the first Add.
                        CurvedTrackLineCollection temp = new CurvedTrackLineCollection(_count);
                        Array.Copy(_array, 0, temp._array, 0, _count);
                        temp._count = _count;
                        // The clone starts with the same version number. Its enumerators are still
                        // bound to the clone alone.
                        temp._version = _version;
                        return temp;
                }

                /// <summary> 
				/// Determines whether this collection contains the given object. 
				/// </summary>
                public
                bool
                Contains(CurvedTrackLine value)
                {
                        // Uses Equals through Array.IndexOf, so a match is by equality, not
                        // necessarily the same reference.
                        return IndexOf(value) >= 0;
                }

                /// <summary>
                /// Determines whether the collection contains a specific element.
                /// </summary>
                bool
                IList.Contains(object value)
                {
                        return Contains(value as CurvedTrackLine);
                }

                /// <summary> 
				/// Copies the entire collection to a compatible one-dimensional array, starting at the beginning of the target array.
				/// </summary>
                public virtual
                void
                CopyTo(CurvedTrackLine [] array)
                {
                        CheckTargetArray(array, 0);
                        Array.Copy(_array, array, _count);
                }

                /// <summary> 
				/// Copies the entire collection to a compatible one-dimensional array, starting at the specified index of the target array. 
				/// </summary>
                public virtual
                void
                CopyTo(CurvedTrackLine [] array, int arrayIndex)
                {
                        CheckTargetArray(array, arrayIndex);
                        // Copies into the target starting at arrayIndex. CheckTargetArray has
                        // already ensured all Count elements fit.
                        Array.Copy(_array, 0, array, arrayIndex, _count);
                }

                /// <summary>
                /// Copies the elements of the collection to a new array.
                /// </summary>
                void
                ICollection.CopyTo(Array array, int arrayIndex)
                {
                        // An array of any other element type makes this cast throw
                        // InvalidCastException.
                        CopyTo((CurvedTrackLine [])array, arrayIndex);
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
                        // Each enumerator records the version at creation. Any later change makes
                        // its MoveNext, Reset and Current throw.
                        return new Enumerator(this);
                }

                /// <summary> 
				/// Determines the index of a specific item in the collection.
				/// </summary>
                public virtual
                int
                IndexOf(CurvedTrackLine value)
                {
                        // The search is limited to Count so null spare slots never match a null
                        // argument.
                        return Array.IndexOf(_array, value, 0, _count);
                }

                /// <summary>
                /// Determines the index of a specific item in the collection.
                /// </summary>
                int
                IList.IndexOf(object value)
                {
                        // A value of another type becomes null, which finds the first null element
                        // if one exists.
                        return IndexOf(value as CurvedTrackLine);
                }

                /// <summary> 
				/// Inserts an element into the collection at the specified index.
				/// </summary>
                public virtual
                void
                Insert(int index, CurvedTrackLine value)
                {
                        if (index < 0)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

                        // An index equal to Count is allowed and appends.
                        if (index > _count)
                                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));

                        // Growth happens before the shift so the shifted tail always has room.
                        if (_count == _array.Length)
                                EnsureCapacity(_count + 1);

                        ++_version;

                        // Shifts the tail one slot to the right. For example, with Count 5,
                        // inserting at index 2 moves elements 2 to 4 into slots 3 to 5.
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
                        Insert(index, value as CurvedTrackLine);
                }

                /// <summary> 
				/// Removes the first occurrence of a specific object from the collection.
				/// </summary>
                public virtual
                void
                Remove(CurvedTrackLine value)
                {
                        // Only the first equal element is removed. A value that is absent is
                        // ignored without error.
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
                        // This uses a hard cast, unlike the other IList members, so a value of
                        // another type throws InvalidCastException instead of being treated as
                        // null.
                        Remove((CurvedTrackLine)value);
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

                        // Count is decremented inside the condition. With Count 5 and index 2,
                        // Count becomes 4 and elements 3 and 4 move down to slots 2 and 3.
                        if (index < (_count = _count - 1))
                                Array.Copy(_array, index + 1, _array, index, _count - index);

                        // Clears the old last slot, which now holds either a duplicate of the
                        // shifted tail or the removed element.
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

                        // Any range reaching past Count is rejected. With Count 5, index 3 and
                        // count 3 fails.
                        if (index + count > _count)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

                        if (count == 0)
                                return;

                        // modify the underlying collection
                        ++_version;
                        // Count is reduced first, so _count - index below is the length of the
                        // tail that remains after the gap.
                        _count -= count;

                        // For example, with Count 6, index 1 and count 2, Count becomes 4 and
                        // elements 3 to 5 move to slots 1 to 3.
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
                        // Limited to Count so spare null slots do not move to the front.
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

                        // The range must lie inside the live elements. Index plus count may equal
                        // Count.
                        if (index + count > _count)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

                        // In case of 0 or 1 element there is no need to reverse anything.
                        if (count <= 1 || _count <= 1)
                                return;

                        // A range of fewer than two elements returns earlier without changing the
                        // version.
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
                        // Uses the default comparer. Elements must be comparable, or Array.Sort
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
                        // A null comparer makes Array.Sort fall back to the default comparer.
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

                        // Same bounds rule as RemoveRange and Reverse: the range must end at or
                        // before Count.
                        if (index + count > _count)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

                        // In case of 0 or 1 element there is no need to sort.
                        if (count <= 1 || _count <= 1)
                                return;

                        ++_version;
                        // Only the given range is reordered. Elements outside it keep their
                        // positions.
                        Array.Sort(_array, index, count, comparer);
                }

                /// <summary> 
				/// Copies the elements of the collection to a new array. 
				/// </summary>
                public virtual
                CurvedTrackLine []
                ToArray()
                {
                        // The result is sized to Count, so it never contains the spare slots.
                        CurvedTrackLine [] temp = new CurvedTrackLine[_count];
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
                        // On an empty collection this yields the default 16 slots, not zero.
                        Capacity = _count;
                }

                #endregion

                #region Private methods

                /// <summary>
                /// Used by the enumerator's Current. Index -1 before the first MoveNext, or Count
                /// after the last, throws.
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
                /// Any mutation since the enumerator was created throws here.
                /// </summary>
                private
                void
                CheckEnumVersion(int version)
                {
                        if (version != _version)
                                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
                }

                /// <summary>
                /// Validates a CopyTo target: it must be non-null and one-dimensional, arrayIndex
                /// must not lie past its end, and there must be room for all Count elements from that
                /// index.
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

                        // For example, a target of length 10 at index 7 holds at most 3 elements,
                        // so copying 4 throws.
                        if (_count > array.Length - arrayIndex)
                                ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
                }

                /// <summary>
                /// Growth is doubling, with at least the requested minimum: 16 becomes 32, and 0
                /// becomes 16.
                /// </summary>
                private
                void
                EnsureCapacity(int minimum)
                {
                        int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;

                        if (capacity < minimum)
                                capacity = minimum;

                        // Goes through the Capacity setter so the live elements are copied into
                        // the new array.
                        Capacity = capacity;
                }

                /// <summary>
                /// Accepts only 0 to Count-1. Capacity beyond Count does not count.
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
                /// A snapshot enumerator. It stays valid only while the collection's version is
                /// unchanged.
                /// </summary>
                [Serializable()]
                private
                sealed
                class Enumerator : IEnumerator
                {
                        #region Fields

                        private readonly CurvedTrackLineCollection _collection;
                        private readonly int _version;
                        /// <summary>
                        /// Starts at -1, so MoveNext must be called before Current.
                        /// </summary>
                        private int _index;

                        #endregion

                        #region Constructors

                        internal
                        Enumerator(CurvedTrackLineCollection collection)
                        {
                                _collection = collection;
                                _version = collection._version;
                                _index = -1;
                        }

                        #endregion

                        #region IEnumerator Implementation

                        public
                        CurvedTrackLine
                        Current
                        {
                                get
                                {
                                        // Checks the position first, so Current throws the
                                        // out-of-range message before the version message.
                                        _collection.CheckEnumIndex(_index);
                                        _collection.CheckEnumVersion(_version);
                                        // Reads through the indexer, which checks the index
                                        // against Count again.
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
                                // The index keeps growing past Count on repeated calls, and
                                // Current keeps throwing after the end.
                                return ++_index < _collection.Count;
                        }

                        public
                        void
                        Reset()
                        {
                                // Reset after a mutation throws rather than restarting.
                                _collection.CheckEnumVersion(_version);
                                _index = -1;
                        }

                        #endregion
                }

		#endregion
	}
}
