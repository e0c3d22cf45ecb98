/*
 * Keeps a growable, strongly typed list of Destination references in an array whose first _count
 * slots are live, with the non-generic IList, ICollection and ICloneable members forwarding to the
 * typed ones. Growth runs through EnsureCapacity into the Capacity setter, which moves the live
 * items into a new array. Each change to the contents raises _version, and the nested Enumerator
 * compares that number with the one it captured, so it throws after the list changes. Removal
 * moves later items down and nulls the slots it frees.
 */
using System;

namespace RallaRia.EIC.Models.GSx.Export
{
    [Serializable]
    public class DestinationCollection : System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable, System.ICloneable
    {
        /// <summary>
        /// Size used by the parameterless constructor, by EnsureCapacity when the array has no
        /// slots, and by the Capacity setter when asked for zero.
        /// </summary>
        private const int _defaultCapacity = 16;

        /// <summary>
        /// Slots 0 to _count - 1 are live and the rest stay null, so spare capacity holds no
        /// references.
        /// </summary>
        private Destination[] _array;
        private int _count;
        /// <summary>
        /// Raised by every operation that changes the contents; open enumerators compare it with
        /// their captured copy.
        /// </summary>
        private int _version;

        public DestinationCollection() {
            _array = new Destination[_defaultCapacity];
        }

        /// <summary>
        /// Allocates exactly capacity slots; zero is allowed, and the first Add then grows the
        /// array to 16.
        /// </summary>
        public DestinationCollection(int capacity) {
            if (capacity < 0) {
                throw new System.ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
            }
            _array = new Destination[capacity];
        }

        /// <summary>
        /// The array is sized to the source's count so AddRange fits without growing; both lists
        /// then share the same item references.
        /// </summary>
        public DestinationCollection(DestinationCollection collection) {
            if (collection == null) {
                throw new System.ArgumentNullException(Models.collection);
            }
            _array = new Destination[collection.Count];
            AddRange(collection);
        }

        public DestinationCollection(Destination[] array) {
            if (array == null) {
                throw new System.ArgumentNullException(Models.array);
            }
            _array = new Destination[array.Length];
            AddRange(array);
        }

        /// <summary>
        /// AddRange reads another instance's array through this; it includes spare slots past
        /// Count, so copying must stop at Count.
        /// </summary>
        protected virtual Destination[] InnerArray {
            get {
                return _array;
            }
        }

        /// <summary>
        /// Setting it copies the live items into a new array of the given size. The current size
        /// does nothing, a size below Count throws, and zero gives a fresh 16-slot array unless the
        /// array already has no slots.
        /// </summary>
        public virtual int Capacity {
            get {
                return _array.Length;
            }
            set {
                if (value == _array.Length) {
                    return;
                }
                if (value < _count) {
                    throw new System.ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
                }
                if (value == 0) {
                    _array = new Destination[_defaultCapacity];
                    return;
                }
                Destination[] newArray = new Destination[value];
                System.Array.Copy(_array, newArray, _count);
                _array = newArray;
            }
        }

        public virtual int Count {
            get {
                return _count;
            }
        }

        public virtual bool IsFixedSize {
            get {
                return false;
            }
        }

        public virtual bool IsReadOnly {
            get {
                return false;
            }
        }

        public virtual bool IsSynchronized {
            get {
                return false;
            }
        }

        /// <summary>
        /// Valid indexes run from 0 to Count - 1 whatever the array length; a set counts as a
        /// change and invalidates enumerators.
        /// </summary>
        public virtual Destination this[int index] {
            get {
                ValidateIndex(index);
                return _array[index];
            }
            set {
                ValidateIndex(index);
                ++_version;
                _array[index] = value;
            }
        }

        /// <summary>
        /// The as-cast in the setter stores null for an object that is not a Destination.
        /// </summary>
        object System.Collections.IList.this[int index] {
            get {
                return this[index];
            }
            set {
                this[index] = value as Destination;
            }
        }

        /// <summary>
        /// The collection itself is the lock object; no member locks on it, in line with
        /// IsSynchronized returning false.
        /// </summary>
        public virtual object SyncRoot {
            get {
                return this;
            }
        }

        /// <summary>
        /// Returns the old Count, which is the new item's index. Example: with 16 of 16 slots used,
        /// the array doubles to 32 and the item goes into slot 16.
        /// </summary>
        public virtual int Add(Destination value) {
            if (_count == _array.Length) {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            _array[_count] = value;
            return _count++;
        }

        int System.Collections.IList.Add(object value) {
            return Add(value as Destination);
        }

        /// <summary>
        /// Grows at most once, then block-copies the source's first Count slots after the existing
        /// items. Example: 10 items in 16 slots plus 40 needs 50; doubling gives only 32, so 50 is
        /// used.
        /// </summary>
        public virtual void AddRange(DestinationCollection collection) {
            if (collection == null) {
                throw new System.ArgumentNullException(Models.collection);
            }
            if (collection.Count == 0) {
                return;
            }
            if (_count + collection.Count > _array.Length) {
                EnsureCapacity(_count + collection.Count);
            }
            ++_version;
            System.Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
            _count += collection.Count;
        }

        /// <summary>
        /// An empty array returns early and leaves _version alone, so enumerators survive.
        /// </summary>
        public virtual void AddRange(Destination[] array) {
            if (array == null) {
                throw new System.ArgumentNullException(Models.array);
            }
            if (array.Length == 0) {
                return;
            }
            if (_count + array.Length > _array.Length) {
                EnsureCapacity(_count + array.Length);
            }
            ++_version;
            System.Array.Copy(array, 0, _array, _count, array.Length);
            _count += array.Length;
        }

        /// <summary>
        /// Works only if the live items are sorted by the elements' default comparison; a miss
        /// returns a negative number whose bitwise complement is where the value would go.
        /// </summary>
        public virtual int BinarySearch(Destination value) {
            return System.Array.BinarySearch(_array, 0, _count, value);
        }

        /// <summary>
        /// Nulls the used slots but keeps the array size; an empty list returns without raising
        /// _version.
        /// </summary>
        public virtual void Clear() {
            if (_count == 0) {
                return;
            }
            ++_version;
            System.Array.Clear(_array, 0, _count);
            _count = 0;
        }

        /// <summary>
        /// Shallow copy that shares the item references and has exactly Count slots, so cloning an
        /// empty list gives one with zero slots that grows to 16 on its first Add.
        /// </summary>
        public virtual object Clone() {
            DestinationCollection coll = new DestinationCollection(_count);
            System.Array.Copy(_array, 0, coll._array, 0, _count);
            coll._count = _count;
            coll._version = _version;
            return coll;
        }

        /// <summary>
        /// Linear scan through IndexOf that compares items with Equals.
        /// </summary>
        public bool Contains(Destination value) {
            return (IndexOf(value) >= 0);
        }

        bool System.Collections.IList.Contains(object value) {
            return Contains(value as Destination);
        }

        /// <summary>
        /// CheckTargetArray throws before any copy for a null, multidimensional or too-small
        /// target.
        /// </summary>
        public virtual void CopyTo(Destination[] array) {
            CheckTargetArray(array, 0);
            System.Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Destination[] array, int arrayIndex) {
            CheckTargetArray(array, arrayIndex);
            System.Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        /// <summary>
        /// With an untyped target, Array.Copy itself rejects an array that cannot hold Destination
        /// items.
        /// </summary>
        void System.Collections.ICollection.CopyTo(System.Array array, int arrayIndex) {
            CheckTargetArray(array, arrayIndex);
            System.Array.Copy(_array, 0, array, arrayIndex, _count);
        }

        /// <summary>
        /// A new enumerator each time, placed before the first item and bound to the current
        /// _version.
        /// </summary>
        public virtual System.Collections.IEnumerator GetEnumerator() {
            return new Enumerator(this);
        }

        public virtual int IndexOf(Destination value) {
            return System.Array.IndexOf(_array, value, 0, _count);
        }

        int System.Collections.IList.IndexOf(object value) {
            return IndexOf(value as Destination);
        }

        /// <summary>
        /// An index equal to Count appends. Example: with 4 items, Insert(1, x) moves items 1 to 3
        /// into slots 2 to 4, writes x at 1 and sets Count to 5.
        /// </summary>
        public virtual void Insert(int index, Destination value) {
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (index > _count) {
                throw new System.ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
            if (_count == _array.Length) {
                EnsureCapacity(_count + 1);
            }
            ++_version;
            if (index < _count) {
                System.Array.Copy(_array, index, _array, index + 1, _count - index);
            }
            _array[index] = value;
            _count++;
        }

        void System.Collections.IList.Insert(int index, object value) {
            Insert(index, value as Destination);
        }

        /// <summary>
        /// Removes just the first match and does nothing when IndexOf finds none.
        /// </summary>
        public virtual void Remove(Destination value) {
            int index = IndexOf(value);
            if (index >= 0) {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for an object of another type, where the
        /// other non-generic members turn it into null.
        /// </summary>
        void System.Collections.IList.Remove(object value) {
            Remove((Destination)value);
        }

        /// <summary>
        /// Count drops first, so the copy length equals the items after index. Example: with 3
        /// items, RemoveAt(0) sets Count to 2, moves items 1 and 2 into slots 0 and 1, then nulls
        /// slot 2.
        /// </summary>
        public virtual void RemoveAt(int index) {
            ValidateIndex(index);
            ++_version;
            if (--_count > index) {
                System.Array.Copy(_array, index + 1, _array, index, _count - index);
            }
            _array[_count] = null;
        }

        /// <summary>
        /// Example: with 6 items, RemoveRange(2, 3) sets Count to 3, moves item 5 into slot 2, then
        /// clears slots 3 to 5. The range check runs before the zero-count exit, so an index past
        /// Count throws even for count 0.
        /// </summary>
        public virtual void RemoveRange(int index, int count) {
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0) {
                throw new System.ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            if (index + count > _count) {
                throw new System.ArgumentException(Models.argumentInvalidRange);
            }
            if (count == 0) {
                return;
            }
            ++_version;
            _count -= count;
            if (index < _count) {
                System.Array.Copy(_array, index + count, _array, index, _count - index);
            }
            System.Array.Clear(_array, _count, count);
        }

        public virtual void Reverse() {
            if (_count <= 1) {
                return;
            }
            ++_version;
            System.Array.Reverse(_array, 0, _count);
        }

        /// <summary>
        /// Reverses only the slice; a slice of one item or none returns after validation without
        /// raising _version.
        /// </summary>
        public virtual void Reverse(int index, int count) {
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0) {
                throw new System.ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            if (index + count > _count) {
                throw new System.ArgumentException(Models.argumentInvalidRange);
            }
            if (count <= 1 || _count <= 1) {
                return;
            }
            ++_version;
            System.Array.Reverse(_array, index, count);
        }

        /// <summary>
        /// Orders the live items by their default comparison; a list of one item or none is
        /// untouched and keeps its enumerators valid.
        /// </summary>
        public virtual void Sort() {
            if (_count <= 1) {
                return;
            }
            ++_version;
            System.Array.Sort(_array, 0, _count);
        }

        /// <summary>
        /// A null comparer lets Array.Sort fall back to the default comparison.
        /// </summary>
        public virtual void Sort(System.Collections.IComparer comparer) {
            if (_count <= 1) {
                return;
            }
            ++_version;
            System.Array.Sort(_array, 0, _count, comparer);
        }

        public virtual void Sort(int index, int count, System.Collections.IComparer comparer) {
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (count < 0) {
                throw new System.ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
            }
            if (index + count > _count) {
                throw new System.ArgumentException(Models.argumentInvalidRange);
            }
            if (count <= 1 || _count <= 1) {
                return;
            }
            ++_version;
            System.Array.Sort(_array, index, count, comparer);
        }

        /// <summary>
        /// The returned array has exactly Count slots; its items are shared, not copied.
        /// </summary>
        public virtual Destination[] ToArray() {
            Destination[] destinationArray = new Destination[_count];
            System.Array.Copy(_array, destinationArray, _count);
            return destinationArray;
        }

        /// <summary>
        /// Uses the Capacity setter, so an empty list ends up with 16 slots, or keeps none if it
        /// had none.
        /// </summary>
        public virtual void TrimToSize() {
            Capacity = _count;
        }

        /// <summary>
        /// For Enumerator.Current: -1 means MoveNext has not run yet, and Count or more means
        /// iteration is past the end.
        /// </summary>
        private void CheckEnumIndex(int index) {
            if (index < 0 || index >= _count) {
                throw new System.InvalidOperationException(Models.enumeratorCollectionElement);
            }
        }

        private void CheckEnumVersion(int version) {
            if (version != _version) {
                throw new System.InvalidOperationException(Models.enumeratorInvalidated);
            }
        }

        /// <summary>
        /// Serves the three CopyTo overloads. Example: 4 items into a 6-slot array at index 3 fail
        /// the last check because only 3 slots remain.
        /// </summary>
        private void CheckTargetArray(System.Array array, int arrayIndex) {
            if (array == null) {
                throw new System.ArgumentNullException(Models.array);
            }
            if (array.Rank > 1) {
                throw new System.ArgumentException(Models.argumentMultidimensional, Models.array);
            }
            if (arrayIndex < 0) {
                throw new System.ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
            }
            // An index equal to the length passes; the space check below covers any items.
            if (arrayIndex > array.Length) {
                throw new System.ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
            }
            if (_count > (array.Length - arrayIndex)) {
                throw new System.ArgumentException(Models.argumentSectionCollection, Models.array);
            }
        }

        /// <summary>
        /// Doubles the array, or starts at 16 from zero slots, and takes minimum when doubling
        /// falls short; callers call it only once the current array is too small.
        /// </summary>
        private void EnsureCapacity(int minimum) {
            int capacity = ((_array.Length == 0) ? _defaultCapacity : _array.Length * 2);
            if (capacity < minimum) { capacity = minimum; }
            Capacity = capacity;
        }

        /// <summary>
        /// Holds the version, not a copy of the items, and reads live through the indexer, so any
        /// change makes its next MoveNext, Reset or Current throw.
        /// </summary>
        [Serializable]
        private sealed class Enumerator : System.Collections.IEnumerator
        {
            private readonly DestinationCollection _collection;
            /// <summary>
            /// Set once at creation; Reset does not refresh it, so a changed list needs a new
            /// enumerator.
            /// </summary>
            private readonly int _version;
            private int _index;

            internal Enumerator(DestinationCollection collection) {
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            /// <summary>
            /// Checks the position, then the version, then reads through the indexer, which checks
            /// the index again.
            /// </summary>
            public Destination Current {
                get {
                    _collection.CheckEnumIndex(_index);
                    _collection.CheckEnumVersion(_version);
                    return _collection[_index];
                }
            }

            object System.Collections.IEnumerator.Current {
                get {
                    return this.Current;
                }
            }

            /// <summary>
            /// Increments even past the end, so after it returns false, Current throws until Reset.
            /// </summary>
            public bool MoveNext() {
                _collection.CheckEnumVersion(_version);
                return (++_index < _collection.Count);
            }

            public void Reset() {
                _collection.CheckEnumVersion(_version);
                _index = -1;
            }
        }

        /// <summary>
        /// Checks bounds against Count rather than the array length, so the spare slots are never
        /// reachable through the indexer.
        /// </summary>
        private void ValidateIndex(int index) {
            if (index < 0) {
                throw new System.ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
            }
            if (index >= _count) {
                throw new System.ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
            }
        }
    }
}
