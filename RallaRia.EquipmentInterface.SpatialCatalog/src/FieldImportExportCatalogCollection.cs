/*
 * Keeps FieldImportExportCatalog references in a growable array, where only the first _count slots
 * hold items. The strongly typed members do the work, and the non-generic IList, ICollection and
 * IEnumerable members convert their arguments with as or a cast and forward to them. Growth goes
 * through EnsureCapacity, which picks a new length and assigns Capacity, whose setter copies the
 * live items into a new array. Each change to the items bumps _version. The nested Enumerator
 * records that number when it is created and compares it on MoveNext, Reset and Current, so a
 * change during enumeration is reported through ExceptionManager.Throw, as are all argument
 * errors.
 */
using System;
using System.Collections;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    [Serializable()]
    public class FieldImportExportCatalogCollection : IList, ICloneable
    {
        /// <summary>
        /// Starting length used by the parameterless constructor, by EnsureCapacity when the array
        /// is empty, and by the Capacity setter when it is asked for 0.
        /// </summary>
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Slots at and after _count stay null, because Clear, RemoveAt and RemoveRange null the
        /// slots they free, so removed items are not held.
        /// </summary>
        private FieldImportExportCatalog[] _array;
        private int _count;
        /// <summary>
        /// Raised on each change of items or order but not on a Capacity change, and compared by
        /// Enumerator to detect changes made while it runs.
        /// </summary>
        private int _version;

        public FieldImportExportCatalogCollection()
        {
            this._array = new FieldImportExportCatalog[_defaultCapacity];
        }

        /// <summary>
        /// A capacity of 0 gives a zero-length array; the first Add then grows it to 16 through
        /// EnsureCapacity.
        /// </summary>
        public FieldImportExportCatalogCollection(int capacity)
        {
            if (capacity < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
            }
            
            this._array = new FieldImportExportCatalog[capacity];
        }

        /// <summary>
        /// The new array is sized exactly to the source's Count, so AddRange does not need to grow
        /// it; items are copied as references, not cloned.
        /// </summary>
        public FieldImportExportCatalogCollection(FieldImportExportCatalogCollection collection)
        {
            if (collection == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
            }

            this._array = new FieldImportExportCatalog[collection.Count];
            this.AddRange(collection);
        }

        public FieldImportExportCatalogCollection(FieldImportExportCatalog[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            this._array = new FieldImportExportCatalog[array.Length];
            this.AddRange(array);
        }

        /// <summary>
        /// AddRange reads this on the source collection, so a subclass that overrides it changes
        /// which array the items are copied from.
        /// </summary>
        protected virtual FieldImportExportCatalog[] InnerArray
        {
            get { return this._array; }
        }

        public virtual int Capacity
        {
            get { return this._array.Length; }
            set
            {
                if (value == this._array.Length)
                {
                    return;
                }

                // Shrinking below the item count would drop items, so it is rejected.
                if (value < this._count)
                {
                    RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));
                }

                // Reachable only with an empty collection, since 0 has passed the count check; it
                // allocates 16 slots rather than none, so TrimToSize on an empty collection leaves
                // Capacity at 16.
                if (value == 0)
                {
                    this._array = new FieldImportExportCatalog[_defaultCapacity];
                    return;
                }

                FieldImportExportCatalog[] newArray = new FieldImportExportCatalog[value];
                // Only the first _count slots are copied; the rest of the new array stays null.
                Array.Copy(this._array, newArray, this._count);
                this._array = newArray;
            }
        }

        public virtual int Count
        {
            get { return this._count; }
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
        /// Both accessors accept only 0 to Count - 1, so the spare slots past Count cannot be read
        /// or written; setting bumps _version even when the same item is stored again.
        /// </summary>
        public virtual FieldImportExportCatalog this[int index]
        {
            get
            {
                this.ValidateIndex(index);
                return this._array[index];
            }
            set
            {
                this.ValidateIndex(index);
                ++this._version;
                this._array[index] = value;
            }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            // A value that is not a FieldImportExportCatalog becomes null through as and is stored
            // as null rather than rejected.
            set { this[index] = value as FieldImportExportCatalog; }
        }

        public virtual object SyncRoot
        {
            // The collection itself is the lock object; no member locks, so callers that share it
            // across threads lock on SyncRoot themselves.
            get { return this; }
        }

        /// <summary>
        /// Returns the index of the new item: _count++ yields the old count, so adding to a
        /// collection of 3 items returns 3 and leaves Count at 4.
        /// </summary>
        public virtual int Add(FieldImportExportCatalog value)
        {
            if (this._count == this._array.Length)
            {
                this.EnsureCapacity(this._count + 1);
            }

            ++this._version;
            this._array[this._count] = value;
            return this._count++;
        }

        int IList.Add(object value)
        {
            return this.Add(value as FieldImportExportCatalog);
        }

        public virtual void AddRange(FieldImportExportCatalogCollection collection)
        {
            if (collection == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
            }

            // An empty source returns before _version is bumped, so adding nothing leaves running
            // enumerators valid.
            if (collection.Count == 0)
            {
                return;
            }

            // Grows once to at least the combined count: with 16 items in a 16-slot array, adding
            // 40 asks for 56, which exceeds the doubled 32 and so is used.
            if (this._count + collection.Count > this._array.Length)
            {
                this.EnsureCapacity(this._count + collection.Count);
            }

            ++this._version;
            Array.Copy(collection.InnerArray, 0, this._array, this._count, collection.Count);
            this._count += collection.Count;
        }

        public virtual void AddRange(FieldImportExportCatalog[] array)
        {
            if (array == null)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
            }

            if (array.Length == 0)
            {
                return;
            }

            if (this._count + array.Length > this._array.Length)
            {
                this.EnsureCapacity(this._count + array.Length);
            }

            ++this._version;
            Array.Copy(array, 0, this._array, this._count, array.Length);
            this._count += array.Length;
        }

        /// <summary>
        /// Searches only the live slots with each item's default comparison; the items must already
        /// be in the order Sort gives, and a miss returns the bitwise complement of the insertion
        /// point.
        /// </summary>
        public virtual int BinarySearch(FieldImportExportCatalog value)
        {
            return Array.BinarySearch(this._array, 0, this._count, value);
        }

        public virtual void Clear()
        {
            // An empty collection returns without bumping _version.
            if (this._count == 0)
            {
                return;
            }

            ++this._version;
            // Nulls the used slots so the removed items are no longer referenced; the array length
            // is kept.
            Array.Clear(this._array, 0, this._count);
            this._count = 0;
        }

        public virtual object Clone()
        {
            // The copy gets exactly _count slots, so an empty source gives a zero-length array; it
            // holds the same item references and also carries over _version.
            FieldImportExportCatalogCollection collection = new FieldImportExportCatalogCollection(this._count);

            Array.Copy(this._array, 0, collection._array, 0, this._count);
            collection._count = this._count;
            collection._version = this._version;

            return collection;
        }

        public bool Contains(FieldImportExportCatalog value)
        {
            return (this.IndexOf(value) >= 0);
        }

        bool IList.Contains(object value)
        {
            return this.Contains(value as FieldImportExportCatalog);
        }

        public virtual void CopyTo(FieldImportExportCatalog[] array)
        {
            // Checking against index 0 rejects a target shorter than Count before anything is
            // copied.
            this.CheckTargetArray(array, 0);
            Array.Copy(this._array, array, this._count);
        }

        public virtual void CopyTo(FieldImportExportCatalog[] array, int arrayIndex)
        {
            this.CheckTargetArray(array, arrayIndex);
            Array.Copy(this._array, 0, array, arrayIndex, this._count);
        }

        void ICollection.CopyTo(Array array, int arrayIndex)
        {
            // Accepts any one-dimensional Array; whether the element type fits is left to
            // Array.Copy.
            this.CheckTargetArray(array, arrayIndex);
            Array.Copy(this._array, 0, array, arrayIndex, this._count);
        }

        public virtual IEnumerator GetEnumerator()
        {
            // Each call gives a new Enumerator that starts before the first item and is tied to
            // the current _version.
            return new Enumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public virtual int IndexOf(FieldImportExportCatalog value)
        {
            // Only the first _count slots are searched, so the null slots past Count are never
            // matched, even when value is null.
            return Array.IndexOf(this._array, value, 0, this._count);
        }

        int IList.IndexOf(object value)
        {
            return this.IndexOf(value as FieldImportExportCatalog);
        }

        public virtual void Insert(int index, FieldImportExportCatalog value)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            // An index equal to Count is allowed and appends the item.
            if (index > this._count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
            }

            if (this._count == this._array.Length)
            {
                this.EnsureCapacity(this._count + 1);
            }

            ++this._version;

            // Items from index onward move right by one slot: with 3 items and index 1, the items
            // in slots 1-2 move to 2-3. Inserting at Count skips the move.
            if (index < this._count)
            {
                Array.Copy(this._array, index, this._array, index + 1, this._count - index);
            }

            this._array[index] = value;
            this._count++;
        }

        void IList.Insert(int index, object value)
        {
            this.Insert(index, value as FieldImportExportCatalog);
        }

        public virtual void Remove(FieldImportExportCatalog value)
        {
            int index = this.IndexOf(value);
            if (index >= 0)
            {
                this.RemoveAt(index);
            }
        }

        void IList.Remove(object value)
        {
            // Uses a cast rather than as: a non-null value of another type raises
            // InvalidCastException, while null is searched for like any other item.
            this.Remove((FieldImportExportCatalog)value);
        }

        public virtual void RemoveAt(int index)
        {
            this.ValidateIndex(index);
            ++this._version;

            // Count is decremented before the comparison, so removing the last item skips the
            // move. With 5 items and index 2, Count becomes 4 and the items in slots 3-4 shift to
            // 2-3.
            if (index < --this._count)
            {
                Array.Copy(this._array, index + 1, this._array, index, this._count - index);
            }

            // Slot _count now holds either the removed item or a leftover duplicate of the last
            // item, so it is cleared.
            this._array[this._count] = null;
        }

        public virtual void RemoveRange(int index, int count)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
            }

            // The range must end at or before Count; an end equal to Count removes the tail.
            if (index + count > this._count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            if (count == 0)
            {
                return;
            }

            ++this._version;
            this._count -= count;

            // With 10 items, index 3 and count 4, Count becomes 6, the items in slots 7-9 move to
            // 3-5, and slots 6-9 are cleared.
            if (index < this._count)
            {
                Array.Copy(this._array, index + count, this._array, index, this._count - index);
            }

            Array.Clear(this._array, this._count, count);
        }

        public virtual void Reverse()
        {
            if (this._count <= 1)
            {
                return;
            }

            ++this._version;
            Array.Reverse(this._array, 0, this._count);
        }

        public virtual void Reverse(int index, int count)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
            }

            if (index + count > this._count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            // Ranges of one item or fewer are left as they are, without bumping _version.
            if (count <= 1 || this._count <= 1)
            {
                return;
            }

            ++this._version;
            Array.Reverse(this._array, index, count);
        }

        public virtual void Sort()
        {
            if (this._count <= 1)
            {
                return;
            }

            ++this._version;
            // Orders the live slots by each item's IComparable implementation.
            Array.Sort(this._array, 0, this._count);
        }

        public virtual void Sort(IComparer comparer)
        {
            if (this._count <= 1)
            {
                return;
            }

            ++this._version;
            Array.Sort(this._array, 0, this._count, comparer);
        }

        public virtual void Sort(int index, int count, IComparer comparer)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            if (count < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
            }

            if (index + count > this._count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
            }

            if (count <= 1 || this._count <= 1)
            {
                return;
            }

            ++this._version;
            Array.Sort(this._array, index, count, comparer);
        }

        public virtual FieldImportExportCatalog[] ToArray()
        {
            // The new array is exactly Count long, so changing it does not affect the collection.
            FieldImportExportCatalog[] array = new FieldImportExportCatalog[this._count];

            Array.Copy(this._array, array, this._count);
            return array;
        }

        public virtual void TrimToSize()
        {
            // Runs through the Capacity setter, so its zero case applies to an empty collection.
            this.Capacity = this._count;
        }

        private void CheckEnumIndex(int index)
        {
            // Rejects Current before the first MoveNext (index -1) and after MoveNext has returned
            // false (index at or past Count).
            if (index < 0 || index >= this._count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
            }
        }

        private void CheckEnumVersion(int version)
        {
            if (version != this._version)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
            }
        }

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
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
            }

            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
            }

            // Checks that the items fit: 5 items copied into a 10-slot array at index 6 would find
            // only 4 slots, so this is rejected.
            if (this._count > array.Length - arrayIndex)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
            }
        }

        private void EnsureCapacity(int minimum)
        {
            // Doubles the length, or starts at 16 from an empty array, but never goes below
            // minimum; the copy itself happens in the Capacity setter.
            int newCapacity = this._array.Length == 0 ? _defaultCapacity : this._array.Length * 2;
            if (newCapacity < minimum)
            {
                newCapacity = minimum;
            }

            this.Capacity = newCapacity;
        }

        private void ValidateIndex(int index)
        {
            if (index < 0)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
            }

            if (index >= this._count)
            {
                RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
            }
        }

        /// <summary>
        /// Holds the collection, the _version seen at creation and a position that starts at -1; it
        /// reads through the collection's indexer, so Current also passes ValidateIndex.
        /// </summary>
        [Serializable()]
        private sealed class Enumerator : IEnumerator
        {
            private readonly FieldImportExportCatalogCollection _collection;
            private readonly int _version;
            private int _index;

            internal Enumerator(FieldImportExportCatalogCollection collection)
            {
                this._collection = collection;
                this._version = collection._version;
                this._index = -1;
            }

            public FieldImportExportCatalog Current
            {
                get
                {
                    this._collection.CheckEnumIndex(this._index);
                    // The index check runs first, so reading Current past the end is reported as a
                    // position error even if the collection has also changed.
                    this._collection.CheckEnumVersion(this._version);
                    return this._collection[this._index];
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            public bool MoveNext()
            {
                this._collection.CheckEnumVersion(this._version);
                // The index keeps rising on each call, so once it passes Count every further call
                // returns false until Reset.
                return (++this._index < this._collection.Count);
            }

            public void Reset()
            {
                // Reset is checked against _version too, so an enumerator cannot be rewound over a
                // changed collection.
                this._collection.CheckEnumVersion(this._version);
                this._index = -1;
            }
        }
    }
}
