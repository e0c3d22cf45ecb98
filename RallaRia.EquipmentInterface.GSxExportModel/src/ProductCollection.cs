/*
 * Stores Product references in an array that is larger than the number of items it holds, and
 * offers list operations on it through IList, ICollection, IEnumerable and ICloneable. Writes that
 * need more room call EnsureCapacity, which doubles the array or uses the needed size and applies
 * it through the Capacity setter. Removals close the gap by moving later items down and clearing
 * the slots that end up unused. Methods that change the items or their order increment _version.
 * The nested Enumerator saves that value at creation and compares it on MoveNext, Reset and
 * Current, so changes made while enumerating cause an InvalidOperationException on the next step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    /// <summary>
    /// Represents a strongly typed collection of <see cref="RallaRia.EquipmentInterface.GSxExportModel.Product"/> objects.
    /// </summary>
    [Serializable()]
    public class ProductCollection : IList, ICollection, IEnumerable, ICloneable
    {
        /// <summary>
        /// Number of slots given by the parameterless constructor, by EnsureCapacity when the array
        /// is empty, and by a Capacity request of 0.
        /// </summary>
        private const int _defaultCapacity = 16;
        /// <summary>
        /// The array's length is the capacity; the item count is tracked separately in _count.
        /// </summary>
        private Product[] _array;
        private int _count = 0;
        /// <summary>
        /// Incremented by each method that adds, removes, replaces, sorts or reverses items;
        /// Capacity changes leave it alone because the items themselves stay the same.
        /// </summary>
        private int _version = 0;

        // Constructors
        public ProductCollection()
        {
            _array = new Product[_defaultCapacity];
        }

        public ProductCollection(int capacity)
        {
            // Zero passes this check and gives an empty array, which the first Add replaces with
            // 16 slots.
            if (capacity < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));

            _array = new Product[capacity];
        }

        public ProductCollection(ProductCollection collection)
        {
            if (collection == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

            // The new array matches the source's Count exactly, so copying the items in AddRange
            // needs no growth.
            _array = new Product[collection.Count];
            AddRange(collection);
        }

        public ProductCollection(Product[] array)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

            _array = new Product[array.Length];
            AddRange(array);
        }


        // Properties
        protected virtual Product[] InnerArray
        {
            get { return _array; }
        }

        public virtual int Capacity
        {
            get
            {
                return _array.Length;
            }

            set
            {
                // Returning early avoids copying into a new array of the same size, for example
                // when TrimToSize runs on a full array.
                if (value == _array.Length)
                    return;

                // Shrinking below the item count would drop items, so such values are refused.
                if (value < _count)
                    ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));

                // Only an empty collection can reach this branch, and it gets 16 new slots, so its
                // capacity ends at 16 rather than 0.
                if (value == 0)
                {
                    _array = new Product[_defaultCapacity];
                    return;
                }

                Product[] temp = new Product[value];
                // Copies just the used slots into the new array and then replaces the old one.
                Array.Copy(_array, temp, _count);
                _array = temp;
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

        public virtual Product this[int index]
        {
            get
            {
                // Only indexes from 0 to Count - 1 are valid; slots past Count exist in the array
                // but are not reachable here.
                ValidateIndex(index);
                return _array[index];
            }
            set
            {
                ValidateIndex(index);
                // An assignment counts as a change, so enumerators that were open before it fail
                // on their next step.
                ++_version;
                _array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // Any value that is not a Product is converted to null by "as", and that null is
            // stored.
            set { this[index] = value as Product; }
        }


        public virtual object SyncRoot
        {
            get { return this; }
        }

        // Methods
        public virtual int Add(Product value)
        {
            // Grows only when the array is full; otherwise the item goes straight into the first
            // free slot.
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            ++_version;
            _array[_count] = value;
            // Returns the index the item was written to and then increments the count.
            return _count++;
        }

        int IList.Add(object value)
        {
            return this.Add(value as Product);
        }

        public virtual void AddRange(ProductCollection collection)
        {
            if (collection == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

            if (collection.Count == 0)
                return;

            // Checks room for the whole range at once, so one reallocation covers the entire
            // addition.
            if (_count + collection.Count > _array.Length)
                EnsureCapacity(_count + collection.Count);

            ++_version;
            // Reads from the other collection's backing array, copying only its first Count
            // entries, not its free slots.
            Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        public virtual void AddRange(Product[] array)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

            if (array.Length == 0)
                return;

            if (_count + array.Length > _array.Length)
                EnsureCapacity(_count + array.Length);

            ++_version;
            Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        public virtual int BinarySearch(Product value)
        {
            // Only gives a meaningful result when the items are sorted; a negative result is the
            // bitwise complement of the index where the value would be inserted.
            return Array.BinarySearch(_array, 0, _count, value);
        }

        public virtual void Clear()
        {
            if (_count == 0)
                return;

            ++_version;
            // Nulls only the used slots, releasing their references; capacity stays as it was.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
        {
            // The clone's capacity is set to the item count, and both collections refer to the
            // same Product objects.
            ProductCollection nc = new ProductCollection(_count);
            Array.Copy(_array, 0, nc._array, 0, _count);

            nc._count = _count;
            // Copying the version makes no difference to enumerators, which hold on to the
            // collection they were created from.
            nc._version = _version;

            return nc;
        }
        public bool Contains(Product value)
        {
            return (IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return Contains(value as Product);
        }


        public virtual void CopyTo(Product[] array)
        {
            this.CheckTargetArray(array, 0);
            Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Product[] array, int arrayIndex)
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

        public virtual int IndexOf(Product value)
        {
            // Searches only the used range with Equals, so a null argument matches only a null
            // that was stored as an item.
            return Array.IndexOf(_array, value, 0, _count);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as Product);
        }


        public virtual void Insert(int index, Product value)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (index > _count)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));

            // With 4 items in 4 slots, inserting grows the array to 8 before any items are moved.
            if (_count == _array.Length)
                EnsureCapacity(_count + 1);

            ++_version;
            // Inserting at index 1 into 3 items shifts the items at 1 and 2 up by one; inserting
            // at Count just appends.
            if (index < _count)
                Array.Copy(_array, index, _array, index + 1, _count - index);

            _array[index] = value;
            _count++;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, value as Product);
        }

        public virtual void Remove(Product value)
        {
            int i = IndexOf(value);
            if (i >= 0)
                RemoveAt(i);
        }

        void IList.Remove(object value)
        {
            // A direct cast: a non-Product argument raises InvalidCastException, unlike the "as"
            // conversions in the other IList members.
            Remove((Product)value);
        }


        public virtual void RemoveAt(int index)
        {
            ValidateIndex(index);

            ++_version;

            // The count drops first: removing index 2 of 5 sets it to 4 and moves the two items
            // after index 2 down by one slot.
            if (index < --_count)
                Array.Copy(_array, index + 1, _array, index, _count - index);

            // Clears what was the last used slot so the array no longer holds that reference.
            _array[_count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

            // With 6 items, index 4 and count 2 are accepted, while index 4 and count 3 are
            // refused because the range would pass the end.
            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

            if (count == 0)
                return;

            ++_version;
            // Removing 3 items at index 2 from 10 leaves 7; the items at 5 to 9 move to 2 to 6,
            // and then slots 7 to 9 are cleared.
            _count -= count;
            if (index < _count)
                Array.Copy(_array, index + count, _array, index, _count - index);
            Array.Clear(_array, _count, count);
        }

        public virtual void Reverse()
        {
            if (_count <= 1)
                return;

            ++_version;
            Array.Reverse(_array, 0, _count);
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

            // A range of 0 or 1 items is already in order, so there is no work and the version
            // stays the same.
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
            // Uses each Product's IComparable implementation, because no comparer is passed.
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
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (count < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

            if (index + count > _count)
                ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

            if (count <= 1 || _count <= 1)
                return;

            ++_version;
            // A null comparer makes Array.Sort fall back to the default comparison for the items.
            Array.Sort(_array, index, count, comparer);
        }

        public virtual Product[] ToArray()
        {
            Product[] temp = new Product[_count];
            // The result has exactly Count slots and is a separate array, so changing it does not
            // change this collection.
            Array.Copy(_array, temp, _count);
            return temp;
        }

        public virtual void TrimToSize()
        {
            // With 5 items in 16 slots this reallocates to 5; with no items it ends at 16 because
            // of the zero case in the Capacity setter.
            this.Capacity = _count;
        }

        private void CheckEnumIndex(int index)
        {
            // Fails before the first MoveNext, when the position is -1, and after the end, when
            // the position has reached Count.
            if (index < 0 || index >= _count)
                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
        }

        private void CheckEnumVersion(int version)
        {
            if (version != _version)
                ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
        }

        private void CheckTargetArray(Array array, int arrayIndex)
        {
            if (array == null)
                ExceptionManager.Throw(new ArgumentNullException(Strings.array));

            if (array.Rank > 1)
                ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));

            if (arrayIndex < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));

            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
                ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));

            if (_count > array.Length - arrayIndex)
                ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubling keeps the number of reallocations low, and the minimum covers a large
            // AddRange: 10 slots that must hold 25 items grow to 25, not 20.
            int newCapacity = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2);
            if (newCapacity < minimum)
                newCapacity = minimum;

            this.Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (index >= _count)
                ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
        }


        // Iterators
        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            private readonly ProductCollection _collection;
            private readonly int _version;
            /// <summary>
            /// Position of the current item; -1 means MoveNext has not been called yet or Reset has
            /// just been called.
            /// </summary>
            private int _index;

            internal Enumerator(ProductCollection collection)
            {
                _collection = collection;
                // Saves the version at creation; MoveNext, Reset and Current compare against this
                // value.
                _version = collection._version;
                _index = -1;
            }

            public Product Current
            {
                get
                {
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    // Goes through the indexer, which checks the index again against the
                    // collection's current Count.
                    return (Product)_collection[_index];
                }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                _collection.CheckEnumVersion(_version);
                // Checks the version before moving, so a change made between steps is reported on
                // the next step, not skipped.
                return (++_index < _collection.Count);
            }

            public void Reset()
            {
                // Reset also fails after a change, so an enumerator cannot be reused once the
                // collection has been modified.
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }
    }
}
