using System;
using System.Collections;

using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    // Summary:
    //     Represents a strongly typed collection of RallaRia.GSxExportModel.OtherOperationType objects.
    [Serializable]
    public class OtherOperationTypeCollection : System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable, System.ICloneable
    {
        // Fields
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Backing store. Only slots 0 to _count-1 hold elements, and slots past _count are kept
        /// null so no removed element stays referenced.
        /// </summary>
        private OtherOperationType[] _array;
        /// <summary>
        /// This is the number of live elements and never exceeds _array.Length.
        /// </summary>
        private int _count;
        /// <summary>
        /// Every change to the contents bumps this counter, so an enumerator that captured an older
        /// value fails on its next step.
        /// </summary>
        private int _version;

        // Constructors
        
        // Summary:
        //     Initializes a new instance of the RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     class.
        public OtherOperationTypeCollection()
        {
            // The default constructor starts with 16 slots, so the first 16 adds do not
            // reallocate.
            this._array = new OtherOperationType[_defaultCapacity];
        }
        
        // Summary:
        //     Initializes a new, empty instance of the RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     class that has the specified initial capacity.
        public OtherOperationTypeCollection(int capacity)
        {
            // Zero is allowed here and gives an empty backing array. The first add then grows it
            // to the default of 16.
            if (capacity < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
            }
            this._array = new OtherOperationType[capacity];
        }

        // Summary:
        //     Initializes a new instance of the RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     class, which contains elements copied from the specified collection and has
        //     sufficient capacity to accommodate the number of elements copied.
        public OtherOperationTypeCollection(OtherOperationTypeCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
            }
            // Sizing to the source count makes AddRange below fit without growing. An empty source
            // gives a zero-length array.
            this._array = new OtherOperationType[collection.Count];
            this.AddRange(collection);
        }
        
        // Summary:
        //     Initializes a new instance of the RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     class, which contains elements copied from the specified array and has sufficient
        //     capacity to accommodate the number of elements copied.
        public OtherOperationTypeCollection(OtherOperationType[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }
            // The array is sized exactly to the source, so AddRange copies without a second
            // allocation.
            this._array = new OtherOperationType[array.Length];
            this.AddRange(array);
        }

        // Properties
        protected virtual OtherOperationType[] InnerArray
        {
            get
            {
                // Exposes the raw backing array, including unused slots past Count. Callers must
                // read only the first Count entries.
                return this._array;
            }
        }
        
        // Summary:
        //     Gets or sets the maximum number of RallaRia.GSxExportModel.OtherOperationType
        //     elements that can be stored in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //
        // Returns:
        //     The maximum number of RallaRia.GSxExportModel.OtherOperationType elements that
        //     can be stored in the RallaRia.GSxExportModel.OtherOperationTypeCollection.

        public virtual int Capacity
        {
            get
            {
                return this._array.Length;
            }
            set
            {
                // Setting the current length is a no-op, so TrimToSize on an already exact array
                // allocates nothing.
                if (value == this._array.Length)
                {
                    return;
                }

                // Shrinking below the live count would drop elements, so it is rejected.
                if (value < this._count)
                {
                    ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));
                }

                // A request for zero capacity falls back to a fresh 16-slot array rather than a
                // zero-length one. This is reached when _count is 0, so nothing is lost.
                if (value == 0)
                {
                    this._array = new OtherOperationType[_defaultCapacity];
                    return;
                }

                OtherOperationType[] destinationArray = new OtherOperationType[value];
                // Only the live prefix is copied. The new slots past _count stay null.
                System.Array.Copy(this._array, destinationArray, this._count);
                this._array = destinationArray;
            }
        }
        
        // Summary:
        //     Gets the number of RallaRia.GSxExportModel.OtherOperationType elements actually
        //     contained in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //
        // Returns:
        //     The number of RallaRia.GSxExportModel.OtherOperationType elements actually contained
        //     in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        public virtual int Count
        {
            get
            {
                return this._count;
            }
        }

        // Summary:
        //     Gets a value indicating whether the RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     has a fixed size.
        //
        // Returns:
        //     Always false.
        public virtual bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        // Summary:
        //     Gets a value indicating whether the RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     is read-only.
        //
        // Returns:
        //     true if the RallaRia.GSxExportModel.OtherOperationTypeCollection is read-only;
        //     otherwise, false. The default is false.
        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        // Summary:
        //     Gets a value indicating whether access to the collection is synchronized (thread-safe).
        //
        // Returns:
        //     true if access to the collection is synchronized (thread-safe); otherwise,
        //     false. The default is false.
        public virtual bool IsSynchronized
        {
            get
            {
                return false;
            }
        }
        
        // Gets a RallaRia.GSxExportModel.OtherOperationType object from the specified index
        public virtual OtherOperationType this[int index]
        {
            get
            {
                // Checks against Count, not Capacity, so slots past the end cannot be read even
                // though the array has them.
                this.ValidateIndex(index);
                return this._array[index];
            }
            set
            {
                this.ValidateIndex(index);
                // Replacing an element counts as a change, so open enumerators are invalidated.
                _version++;
                this._array[index] = value;
            }
        }

        // Summary:
        //     Gets a RallaRia.GSxExportModel.OtherOperationType whose value is supplied an index
        //     when it is obtained
        //
        // Returns:
        //     gets RallaRia.GSxExportModel.OtherOperationType object from the specified index
        object System.Collections.IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // A value of another type becomes null through "as", so a null is stored instead
                // of an exception being thrown.
                this[index] = value as OtherOperationType;
            }
        }

        // Summary:
        //     Gets an object that can be used to synchronize access to the collection.
        //
        // Returns:
        //     gets an object that can be used to synchronize access to the collection.
        public virtual object SyncRoot
        {
            get
            {
                return this;
            }
        }

        // Methods

        // Summary:
        //     Adds an object to the end of the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //     https://msdn.microsoft.com/en-us/library/system.collections.ilist.add(v=vs.110).aspx
        public virtual int Add(OtherOperationType value)
        {
            // Grows only when full. From a full 16-slot array, EnsureCapacity doubles it to 32.
            if (this._count == this._array.Length)
            {
                this.EnsureCapacity(this._count + 1);
            }

            _version++;
            this._array[this._count] = value;
            // Returns the index just written, then increments the count. The first add returns 0.
            return this._count++;
        }
        
        // Summary:
        //     Adds an object to the end of the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //
        // Returns:
        //     The index at which the value has been added.
        //    
        // https://msdn.microsoft.com/en-us/library/system.collections.ilist.add(v=vs.110).aspx
        int System.Collections.IList.Add(object value)
        {
            // A non-OtherOperationType argument is stored as null, and its index is still
            // returned.
            return this.Add(value as OtherOperationType);
        }

        // Summary:
        //     Copies the elements of an RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     to the end of the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        public virtual void AddRange(OtherOperationTypeCollection collection)
        {
            if (collection == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
            }

            // An empty source returns before the version bump, so open enumerators stay valid.
            if (collection.Count == 0)
            {
                return;
            }

            // If 16 items are held in 16 slots and 40 more are added, doubling gives 32, which is
            // under 56, so the capacity becomes 56.
            if (_count + collection.Count > _array.Length)
            {
                EnsureCapacity(_count + collection.Count);
            }
            
            _version++;
            // Reads the source's backing array directly and copies only its first Count entries.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        // Summary:
        //     Copies the elements of input OtherOperationType Array to the end
        public virtual void AddRange(OtherOperationType[] array)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            // An empty array leaves the collection and its version untouched.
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

        // Summary:
        //     Searches the entire sorted RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     for an element using the default comparer and returns the zero-based index
        //     of the element.
        //     https://msdn.microsoft.com/en-us/library/system.array.binarysearch(v=vs.110).aspx
        public virtual int BinarySearch(OtherOperationType value)
        {
            // The result is meaningful only if the live range is sorted by the same default
            // comparison. A miss returns a negative number, as Array.BinarySearch does.
            return Array.BinarySearch(_array, 0, _count, value);
        }

        // Summary:
        //     Removes all elements from the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //     https://msdn.microsoft.com/en-us/library/system.array.clear(v=vs.110).aspx
        public virtual void Clear()
        {
            // Clearing an empty collection changes nothing and does not invalidate enumerators.
            if (_count == 0)
            {
                return;
            }

            _version++;
            // Nulls out the used slots so no references remain. Capacity is kept.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        // Summary:
        //     Creates a shallow copy of the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        public virtual object Clone()
        {
            // The copy's capacity equals the current count. With 0 elements the array is
            // zero-length and grows to 16 on the first add.
            OtherOperationTypeCollection result = new OtherOperationTypeCollection(_count);
            Array.Copy(_array, 0, result._array, 0, _count);
            result._count = _count;
            // The version is copied too, but enumerators of the original are bound to the original
            // instance, so this has no effect on them.
            result._version = _version;
            return result;
        }

        // Summary:
        //     Determines whether an element is in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //
        // Returns:
        //     true if value is found in the RallaRia.GSxExportModel.OtherOperationTypeCollection;
        //     otherwise, false.
        public bool Contains(OtherOperationType value)
        {
            // Compares with Equals through Array.IndexOf. A null value matches a stored null.
            return (this.IndexOf(value) >= 0);
        }

        // Summary:
        //     Determines whether an element is in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //
        // Returns:
        //     true if value is found in the RallaRia.GSxExportModel.OtherOperationTypeCollection; otherwise,
        //     false.
        bool System.Collections.IList.Contains(object value)
        {
            // An object of another type becomes null, so this reports whether a null is stored.
            return this.Contains(value as OtherOperationType);
        }

        // Summary:
        //     Copies the entire RallaRia.GSxExportModel.OtherOperationTypeCollection to a compatible
        //     one-dimensional System.Array, starting at the beginning of the target array.
        public virtual void CopyTo(OtherOperationType[] array)
        {
            CheckTargetArray(array, 0);
            Array.Copy(this._array, array, this._count);
        }

        // Summary:
        //     Copies the entire RallaRia.GSxExportModel.OtherOperationTypeCollection to a compatible
        //     one-dimensional System.Array, starting at the specified index of the target
        //     array.
        //     https://msdn.microsoft.com/en-us/library/system.array.copyto(v=vs.110).aspx
        public virtual void CopyTo(OtherOperationType[] array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(this._array, 0, array, arrayIndex, this._count);
        }

        // Summary:
        //     Copies the entire RallaRia.GSxExportModel.OtherOperationTypeCollection to a compatible
        //     one-dimensional System.Array object, starting at the specified index of the
        //     target array.
        //     https://msdn.microsoft.com/en-us/library/system.array.copyto(v=vs.110).aspx
        void System.Collections.ICollection.CopyTo(System.Array array, int arrayIndex)
        {
            CheckTargetArray(array, arrayIndex);
            Array.Copy(this._array, 0, array, arrayIndex, this._count);
        }
        
        // Summary:
        //     Returns an enumerator that can iterate through the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //     https://msdn.microsoft.com/en-us/library/system.collections.ienumerable(v=vs.110).aspx
        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            // The enumerator captures the current version. Any later change makes MoveNext, Reset
            // and Current throw.
            return new Enumerator(this);
        }

        // Summary:
        //     Searches for the specified value and returns the zero-based index of the first
        //     occurrence within the entire RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //     https://msdn.microsoft.com/en-us/library/system.array.indexof(v=vs.110).aspx
        public virtual int IndexOf(OtherOperationType value)
        {
            // The search is limited to the live range so the null slots past Count are never
            // matched.
            return Array.IndexOf(_array, value, 0, _count);
        }

        // Summary:
        //     Searches for the specified value and returns the zero-based index of the first
        //     occurrence within the entire RallaRia.GSxExportModel.OtherOperationTypeCollection.
        int System.Collections.IList.IndexOf(object value)
        {
            return this.IndexOf(value as OtherOperationType);
        }
        
        // Summary:
        //     Inserts an element into the System.Collections.IList at the specified index.
        //     https://msdn.microsoft.com/en-us/library/system.array.copy(v=vs.110).aspx
        public virtual void Insert(int index, OtherOperationType value)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            // An index equal to Count is allowed and appends at the end.
            if (index > _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
            }

            // Grows before shifting so the slot at _count exists for the moved tail.
            if (_count == _array.Length)
            {
                EnsureCapacity(_count + 1);
            }

            _version++;

            if (index < _count)
            {
                // Shifts the tail right by one to open a gap at index. Array.Copy handles the
                // overlapping source and destination.
                Array.Copy(_array, index, _array, index + 1, _count - index);
            }

            _array[index] = value;
            _count++;
        }
        
        // Summary:
        //     Inserts an element into the System.Collections.IList at the specified index.
        void System.Collections.IList.Insert(int index, object value)
        {
            // A value of another type is inserted as null.
            this.Insert(index, value as OtherOperationType);
        }
        
        // Summary:
        //     Removes the first occurrence of value in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        public virtual void Remove(OtherOperationType value)
        {
            int index = this.IndexOf(value);
            // A missing value is ignored silently and leaves the version unchanged.
            if (index >= 0)
            {
                this.RemoveAt(index);
            }
        }

        // Summary:
        //     Removes the first occurrence of a specific object from the System.Collections.IList.
        //     https://msdn.microsoft.com/en-us/library/system.collections.ilist.remove(v=vs.110).aspx
        void System.Collections.IList.Remove(object value)
        {
            // A hard cast is used here, so a non-null object of another type throws
            // InvalidCastException instead of being ignored.
            this.Remove((OtherOperationType)value);
        }

        // Summary:
        //     Removes the element at the specified index of the RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     array.
        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);
            _version++;

            // The count is decremented first, so _count - index is the number of elements after
            // the removed one. Removing the last element needs no shift.
            if (index < --_count)
            {
                Array.Copy(_array, index + 1, _array, index, _count - index);
            }

            // Clears the now-unused last slot so the moved or removed element is not referenced
            // twice.
            _array[_count] = null;
        }

        // Summary:
        //     Removes a range of elements from the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
            }

            // The range must lie inside the live elements. With 5 elements, index 3 and count 2 is
            // accepted, but count 3 is rejected.
            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            // An empty range is validated first, then returns without bumping the version.
            if (count == 0)
            {
                return;
            }

            _version++;
            // After this line, _count - index is the number of elements that followed the removed
            // range.
            _count -= count;

            if (index < _count)
            {
                Array.Copy(_array, index + count, _array, index, _count - index);
            }

            // Nulls the count slots freed at the end. With 5 elements and range (1,2), slots 3 and
            // 4 are cleared.
            Array.Clear(_array, _count, count);
        }

        // Summary:
        //     Reverses the order of the elements in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        //     https://msdn.microsoft.com/en-us/library/system.array.reverse(v=vs.110).aspx
        public virtual void Reverse()
        {
            // Zero or one element cannot change order, so the version stays put.
            if (_count <= 1)
            {
                return;
            }

            _version++;
            Array.Reverse(_array, 0, _count);
        }

        // Summary:
        //     Reverses the order of the elements in the specified range.
        //     https://msdn.microsoft.com/en-us/library/system.array.reverse(v=vs.110).aspx
        // Parameters:
        //   index:
        //     The zero-based starting index of the range to reverse.
        //
        //   count:
        //     The number of elements in the range to reverse.
        //
        // Exceptions:
        //   System.ArgumentOutOfRangeException:
        //     index is less than zero.-or-count is less than zero.
        //
        //   System.ArgumentException:
        //     index and count do not denote a valid range in the collection.
        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
            }

            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            // Ranges of zero or one element return after validation without bumping the version.
            if (count <= 1 || _count <= 1)
            {
                return;
            }

            _version++;
            Array.Reverse(_array, index, count);
        }

        // Summary:
        //     Sorts the elements in the entire RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     using the default comparer of RallaRia.GSxExportModel.OtherOperationType.
        //     https://msdn.microsoft.com/en-us/library/system.array.sort(v=vs.110).aspx
        public virtual void Sort()
        {
            if (_count <= 1)
            {
                return;
            }

            _version++;
            // The sort is confined to the live range so trailing nulls do not take part.
            Array.Sort(_array, 0, _count);
        }

        // Summary:
        //     Sorts the elements in the entire RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     using the specified comparer.
        //       https://msdn.microsoft.com/en-us/library/Array.Sort(v=vs.110).aspx
        public virtual void Sort(System.Collections.IComparer comparer)
        {
            if (_count <= 1)
            {
                return;
            }

            _version++;
            // A null comparer makes Array.Sort use the default comparison.
            Array.Sort(_array, 0, _count, comparer);
        }

        // Summary:
        //     Sorts the elements in a range of elements in RallaRia.GSxExportModel.OtherOperationTypeCollection
        //     using the specified comparer.
        //     https://msdn.microsoft.com/en-us/library/Array.Sort(v=vs.110).aspx
        public virtual void Sort(int index, int count, System.Collections.IComparer comparer)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
            }

            if (index + count > _count)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            // Trivial ranges are validated but leave the version unchanged.
            if (count <= 1 || _count <= 1)
            {
                return;
            }

            _version++;
            Array.Sort(_array, index, count, comparer);
        }

        // Summary:
        //     Returns a new array which represents the collection itself
        public virtual OtherOperationType[] ToArray()
        {
            // Always a new array of exactly Count length. Changes to it do not affect the
            // collection.
            OtherOperationType[] array = new OtherOperationType[_count];
            Array.Copy(_array, array, _count);
            return array;
        }

        // Summary:
        //     Sets the capacity to the actual number of elements in the RallaRia.GSxExportModel.OtherOperationTypeCollection.
        public virtual void TrimToSize()
        {
            // With zero elements this goes through the Capacity setter's zero case and yields 16
            // slots, not an empty array.
            this.Capacity = this._count;
        }

        private void CheckEnumIndex(int index)
        {
            // Rejects reading Current before the first MoveNext, where the index is -1, and after
            // MoveNext has returned false.
            if (index < 0 || index >= _count)
            {
                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
            }
        }

        private void CheckEnumVersion(int version)
        {
            // Any add, remove, set, sort, reverse or clear since the enumerator was created fails
            // here.
            if (version != _version)
            {
                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
            }
        }

        private void CheckTargetArray(System.Array array, int arrayIndex)
        {
            if (array == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            if (array.Rank > 1)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
            }

            if (arrayIndex < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
            }

            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
            }

            // The target must have room for all Count elements from arrayIndex onward.
            if (_count > array.Length - arrayIndex)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
            }
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubles the current length, or starts at 16 when the array is empty. A 0-slot array
            // needing 1 gets 16.
            int capacity = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2);

            // Doubling may not reach a large bulk request, so the exact minimum wins in that case.
            if (capacity < minimum)
            {
                capacity = minimum;
            }

            Capacity = capacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            // Valid indexes are 0 to Count-1. Capacity beyond that is not addressable.
            if (index >= _count)
            {
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
            }
        }

        [Serializable]
        private sealed class Enumerator : System.Collections.IEnumerator
        {
            // Fields
            private readonly OtherOperationTypeCollection _collection;
            /// <summary>
            /// This snapshot is compared with the collection's version on every step.
            /// </summary>
            private readonly int _version;
            /// <summary>
            /// Starts at -1, so the first MoveNext moves to element 0.
            /// </summary>
            private int _index;

            // Constructors
            internal Enumerator(OtherOperationTypeCollection collection)
            {
                this._collection = collection;
                this._version = collection._version;
                this._index = -1;
            }


            // Properties
            public OtherOperationType Current
            {
                get
                {
                    this._collection.CheckEnumIndex(this._index);
                    // The index is checked before the version, so a stale enumerator positioned
                    // out of range reports the position error first.
                    this._collection.CheckEnumVersion(this._version);
                    return this._collection[this._index];
                }
            }
            
            // Summary:
            //     Gets the current element in the collection.
            //
            // Returns:
            //     The current element in the collection.
            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }


            // Methods
            public bool MoveNext()
            {
                this._collection.CheckEnumVersion(this._version);
                // Advances even past the end. Later calls keep returning false, and Current then
                // throws.
                return (++this._index < this._collection.Count);
            }

            public void Reset()
            {
                // Reset also fails after a change, and it does not refresh the snapshot version.
                this._collection.CheckEnumVersion(this._version);
                this._index = -1;
            }
        }
    }
}
