/*
 * Stores UndefinedFlag references in a growable array whose first _count slots are live and whose
 * remaining slots are spare room, and offers them through the non-generic IList and ICloneable
 * contracts. Any call that may need more room goes through EnsureCapacity, which grows the array
 * by doubling via the Capacity setter. Each change to the items or their order bumps _version. The
 * nested Enumerator remembers that number and throws as soon as it differs. Argument and range
 * checks all run before anything is modified, and the class takes no locks of its own; SyncRoot
 * simply returns the instance.
 */
namespace RallaRia.EIC.Models.GSx.Export {
  using System;
  using System.Collections;

  [Serializable]
  public class TillagePracticeCollection : IList, ICloneable {
    /// <summary>
    /// Starting slot count, used by the parameterless constructor, by EnsureCapacity when the array
    /// has length zero, and by the Capacity setter when it is given zero.
    /// </summary>
    private const int _defaultCapacity = 16;
    /// <summary>
    /// Only indexes below _count hold items; slots vacated by Clear, RemoveAt or RemoveRange are
    /// reset to null so departed items stay unreferenced here.
    /// </summary>
    private TillagePractice[] _array;
    /// <summary>
    /// Live item count, kept between 0 and _array.Length; it is also the slot the next Add fills.
    /// </summary>
    private int _count;
    /// <summary>
    /// Compared by Enumerator against the value it captured, to notice edits made while
    /// enumerating.
    /// </summary>
    private int _version;

    public TillagePracticeCollection() {
      _array = new TillagePractice[_defaultCapacity];
    }

    public TillagePracticeCollection(int capacity) {
      if (capacity < 0) {
        throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
      }
      // Zero is accepted and gives an empty array; the first Add then grows it straight to
      // _defaultCapacity.
      _array = new TillagePractice[capacity];
    }

    public TillagePracticeCollection(TillagePracticeCollection collection) {
      if (collection == null) {
        throw new ArgumentNullException(Models.collection);
      }
      // The array is made exactly as long as the source's item count, so the AddRange below never
      // needs to grow; an empty source leaves a zero-length array.
      _array = new TillagePractice[collection.Count];
      AddRange(collection);
    }

    public TillagePracticeCollection(TillagePractice[] array) {
      if (array == null) {
        throw new ArgumentNullException(Models.array);
      }
      _array = new TillagePractice[array.Length];
      AddRange(array);
    }

    /// <summary>
    /// AddRange uses this to copy straight out of another instance; slots at or past that
    /// instance's Count carry no items.
    /// </summary>
    protected virtual TillagePractice[] InnerArray {
      get { return _array; }
    }

    public virtual int Capacity {
      get { return _array.Length; }
      set {
        if (value == _array.Length) {
          return;
        }
        // Refusing a value below _count ensures resizing can never discard live items.
        if (value < _count) {
          throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
        }
        // Reaching this branch with zero means no items exist; a fresh 16-slot array is made
        // instead of an empty one, so TrimToSize on an empty 16-slot collection still leaves 16
        // slots.
        if (value == 0) {
          _array = new TillagePractice[_defaultCapacity];
        } else {
          TillagePractice[] tmp = new TillagePractice[value];
          // Only the live prefix is copied; the new tail starts out null.
          Array.Copy(_array, tmp, _count);
          _array = tmp;
        }
      }
    }

    public virtual int Count {
      get { return _count; }
    }

    public virtual bool IsFixedSize {
      get { return false; }
    }

    public virtual bool IsReadOnly {
      get { return false; }
    }

    public virtual bool IsSynchronized {
      get { return false; }
    }

    public virtual TillagePractice this[int index] {
      get {
        // Indexes are limited to 0..Count-1, so spare slots past Count can't be read or written,
        // and every write counts as a change for open enumerators.
        ValidateIndex(index);
        return _array[index];
      }
      set {
        ValidateIndex(index);
        ++_version;
        _array[index] = value;
      }
    }

    object IList.this[int index] {
      get { return this[index]; }
      // Because of the as conversion, an object that isn't a TillagePractice is stored as null
      // rather than rejected.
      set { this[index] = value as TillagePractice; }
    }

    public virtual object SyncRoot {
      get { return this; }
    }

    public virtual int Add(TillagePractice value) {
      if (_count == _array.Length) {
        EnsureCapacity(_count + 1);
      }
      ++_version;
      _array[_count] = value;
      // The post-increment returns the old count as the new item's index: with 3 items the new one
      // goes to slot 3, 3 is returned and Count becomes 4.
      return _count++;
    }

    int IList.Add(object value) {
      return Add(value as TillagePractice);
    }

    public virtual void AddRange(TillagePracticeCollection collection) {
      if (collection == null) {
        throw new ArgumentNullException(Models.collection);
      }
      if (collection.Count == 0) {
        return;
      }
      if (_count + collection.Count > _array.Length) {
        // Grows once for the whole batch; for example, with 10 items in 16 slots, adding 20 asks
        // for at least 30, and EnsureCapacity doubles to 32.
        EnsureCapacity(_count + collection.Count);
      }
      ++_version;
      // Passing the source's Count leaves its spare slots behind.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }

    public virtual void AddRange(TillagePractice[] array) {
      if (array == null) {
        throw new ArgumentNullException(Models.array);
      }
      if (array.Length == 0) {
        return;
      }
      if (_count + array.Length > _array.Length) {
        EnsureCapacity(_count + array.Length);
      }
      ++_version;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }

    public virtual int BinarySearch(TillagePractice value) {
      // Searches only the live range, and the answer is meaningful only if that range is already
      // sorted by the same default ordering; a miss returns a negative number, the bitwise
      // complement of the insertion point.
      return Array.BinarySearch(_array, 0, _count, value);
    }

    public virtual void Clear() {
      if (_count == 0) {
        return;
      }
      ++_version;
      // Capacity is kept; only the references in the live range are nulled out.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }

    public virtual object Clone() {
      // The clone is sized to exactly _count, so cloning an empty collection yields zero slots.
      // Items are copied as references, so both collections share the same objects.
      TillagePracticeCollection clone = new TillagePracticeCollection(_count);
      Array.Copy(_array, 0, clone._array, 0, _count);
      clone._count = _count;
      clone._version = _version;
      return clone;
    }

    public bool Contains(TillagePractice value) {
      return IndexOf(value) >= 0;
    }

    bool IList.Contains(object value) {
      return Contains(value as TillagePractice);
    }

    public virtual void CopyTo(TillagePractice[] array) {
      CheckTargetArray(array, 0);
      // The two-argument Array.Copy writes from index 0 of the target, which matches the index
      // CheckTargetArray was given.
      Array.Copy(_array, array, _count);
    }

    public virtual void CopyTo(TillagePractice[] array, int arrayIndex) {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    void ICollection.CopyTo(Array array, int arrayIndex) {
      // Any single-dimension Array passes the checks here; whether the element types fit is
      // settled by Array.Copy.
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    public virtual IEnumerator GetEnumerator() {
      return new Enumerator(this);
    }

    public virtual int IndexOf(TillagePractice value) {
      // Limiting the search to 0..Count-1 keeps spare null slots from matching a search for null.
      return Array.IndexOf(_array, value, 0, _count);
    }

    int IList.IndexOf(object value) {
      return IndexOf(value as TillagePractice);
    }

    public virtual void Insert(int index, TillagePractice value) {
      if (index < 0) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      }
      // Count itself is a valid position, which appends.
      if (index > _count) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
      }
      if (_count == _array.Length) {
        EnsureCapacity(_count + 1);
      }
      ++_version;
      if (index < _count) {
        // Shifts the tail up one slot to open a gap; inserting x at 1 into [a,b,c] moves b and c
        // to slots 2 and 3, giving [a,x,b,c].
        Array.Copy(_array, index, _array, index + 1, _count - index);
      }
      _array[index] = value;
      _count++;
    }

    void IList.Insert(int index, object value) {
      Insert(index, value as TillagePractice);
    }

    public virtual void Remove(TillagePractice value) {
      int index = IndexOf(value);
      if (index >= 0) {
        RemoveAt(index);
      }
    }

    void IList.Remove(object value) {
      // Unlike the other object overloads, this one casts directly, so a non-null object of
      // another type throws InvalidCastException instead of being treated as null.
      Remove((TillagePractice) value);
    }

    public virtual void RemoveAt(int index) {
      ValidateIndex(index);
      ++_version;
      // _count is decremented before the comparison. With 5 items, removing index 1 makes _count 4
      // and copies the three items at 2..4 down to 1..3. Removing index 4 skips the copy.
      if (index < --_count) {
        Array.Copy(_array, index + 1, _array, index, _count - index);
      }
      // Nulls the now-unused last slot so it doesn't keep the old reference.
      _array[_count] = default(TillagePractice);
    }

    public virtual void RemoveRange(int index, int count) {
      if (index < 0) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      }
      if (count < 0) {
        throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
      }
      if (index + count > _count) {
        throw new ArgumentException(Models.argumentInvalidRange);
      }
      if (count == 0) {
        return;
      }
      ++_version;
      // With 10 items, removing 3 from index 2 sets _count to 7, copies the 5 items at 5..9 down
      // to 2..6, and then clears slots 7..9.
      _count -= count;
      if (index < _count) {
        Array.Copy(_array, index + count, _array, index, _count - index);
      }
      Array.Clear(_array, _count, count);
    }

    public virtual void Reverse() {
      if (_count <= 1) {
        return;
      }
      ++_version;
      Array.Reverse(_array, 0, _count);
    }

    public virtual void Reverse(int index, int count) {
      if (index < 0) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      }
      if (count < 0) {
        throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
      }
      if (index + count > _count) {
        throw new ArgumentException(Models.argumentInvalidRange);
      }
      // Spans of zero or one item have nothing to reorder. _version stays the same, so existing
      // enumerators remain usable.
      if (count <= 1 || _count <= 1) {
        return;
      }
      ++_version;
      Array.Reverse(_array, index, count);
    }

    public virtual void Sort() {
      if (_count <= 1) {
        return;
      }
      ++_version;
      // With no comparer, Array.Sort uses the items' own default comparison. The sort is not
      // stable, so equal items may change relative order.
      Array.Sort(_array, 0, _count);
    }

    public virtual void Sort(IComparer comparer) {
      if (_count <= 1) {
        return;
      }
      ++_version;
      Array.Sort(_array, 0, _count, comparer);
    }

    public virtual void Sort(int index, int count, IComparer comparer) {
      if (index < 0) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      }
      if (count < 0) {
        throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
      }
      if (index + count > _count) {
        throw new ArgumentException(Models.argumentInvalidRange);
      }
      if (count <= 1 || _count <= 1) {
        return;
      }
      ++_version;
      Array.Sort(_array, index, count, comparer);
    }

    public virtual TillagePractice[] ToArray() {
      TillagePractice[] tmp = new TillagePractice[_count];
      Array.Copy(_array, tmp, _count);
      return tmp;
    }

    public virtual void TrimToSize() {
      // Goes through the Capacity setter, so the array is reallocated to exactly Count slots
      // unless it already has that length.
      Capacity = _count;
    }

    /// <summary>
    /// Current calls this to reject reads before the first MoveNext (index -1) and after the last
    /// one (index equal to Count).
    /// </summary>
    private void CheckEnumIndex(int index) {
      if (index < 0 || index >= _count) {
        throw new InvalidOperationException(Models.enumeratorCollectionElement);
      }
    }

    private void CheckEnumVersion(int version) {
      if (version != _version) {
        throw new InvalidOperationException(Models.enumeratorInvalidated);
      }
    }

    private void CheckTargetArray(Array array, int arrayIndex) {
      if (array == null) {
        throw new ArgumentNullException(Models.array);
      }
      if (array.Rank > 1) {
        throw new ArgumentException(Models.argumentMultidimensional, Models.array);
      }
      if (arrayIndex < 0) {
        throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
      }
      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length) {
        throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
      }
      // The target needs room for every live item after arrayIndex: a 10-slot array with
      // arrayIndex 7 takes at most 3, so 4 items throw.
      if (_count > array.Length - arrayIndex) {
        throw new ArgumentException(Models.argumentSectionCollection, Models.array);
      }
    }

    private void EnsureCapacity(int minimum) {
      // Doubling keeps repeated Adds cheap: 16 slots become 32, then 64. An empty array jumps to
      // 16 instead, since doubling zero would give zero.
      int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
      if (capacity < minimum) {
        // A large batch can need more than double; adding 50 items to a 16-slot array yields
        // exactly 50 slots.
        capacity = minimum;
      }
      Capacity = capacity;
    }

    /// <summary>
    /// Shared by the indexer and RemoveAt; on an empty collection every index fails.
    /// </summary>
    private void ValidateIndex(int index) {
      if (index < 0) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      }
      if (index >= _count) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
      }
    }

    [Serializable]
    private sealed class Enumerator : IEnumerator {
      private readonly TillagePracticeCollection _collection;
      private readonly int _version;
      private int _index;

      internal Enumerator(TillagePracticeCollection collection) {
        _collection = collection;
        _version = collection._version;
        // Starting at -1 means MoveNext must be called before the first Current.
        _index = -1;
      }

      public TillagePractice Current {
        get {
          // The position check runs first, so an out-of-range read is reported as that even if the
          // collection has also changed.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);
          return _collection[_index];
        }
      }

      object IEnumerator.Current {
        get { return Current; }
      }

      public bool MoveNext() {
        _collection.CheckEnumVersion(_version);
        // The index keeps rising on calls after the end, and each such call still returns false.
        return ++_index < _collection.Count;
      }

      public void Reset() {
        // Reset also checks the version, so once the collection changes a new enumerator is
        // needed.
        _collection.CheckEnumVersion(_version);
        _index = -1;
      }
    }
  }
}
