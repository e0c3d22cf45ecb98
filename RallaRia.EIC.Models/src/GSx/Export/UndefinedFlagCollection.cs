/*
 * Holds UndefinedFlag references in an array that grows on demand: slots 0.._count-1 carry items,
 * and the rest are reserve. It implements the non-generic IList and ICloneable contracts. Growth
 * happens only through EnsureCapacity and the Capacity setter. Each mutation of content or order
 * raises _version, and the nested Enumerator rechecks that counter on MoveNext, Reset and Current,
 * failing once it no longer matches its snapshot. Bad indexes, counts and ranges throw before any
 * state changes. Nothing here locks, and SyncRoot returns the object itself.
 */
namespace RallaRia.EIC.Models.GSx.Export {
  using System;
  using System.Collections;

  [Serializable]
  public class UndefinedFlagCollection : IList, ICloneable {
    /// <summary>
    /// Used when the array is first created by the parameterless constructor, when EnsureCapacity
    /// starts from a zero-length array, and when Capacity is set to zero.
    /// </summary>
    private const int _defaultCapacity = 16;
    /// <summary>
    /// Reserve slots beyond _count are null; every removal path writes null back into the slots it
    /// frees.
    /// </summary>
    private UndefinedFlag[] _array;
    /// <summary>
    /// Also serves as the insertion point for Add; it never exceeds _array.Length.
    /// </summary>
    private int _count;
    /// <summary>
    /// Snapshot source for Enumerator; it is raised by each content or order change.
    /// </summary>
    private int _version;

    public UndefinedFlagCollection() {
      _array = new UndefinedFlag[_defaultCapacity];
    }

    public UndefinedFlagCollection(int capacity) {
      if (capacity < 0) {
        throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
      }
      // Zero gives an empty array; the first Add grows it to 16 slots.
      _array = new UndefinedFlag[capacity];
    }

    public UndefinedFlagCollection(UndefinedFlagCollection collection) {
      if (collection == null) {
        throw new ArgumentNullException(Models.collection);
      }
      // The exact-length array leaves AddRange no reason to grow; a source with no items gives
      // zero slots.
      _array = new UndefinedFlag[collection.Count];
      AddRange(collection);
    }

    public UndefinedFlagCollection(UndefinedFlag[] array) {
      if (array == null) {
        throw new ArgumentNullException(Models.array);
      }
      _array = new UndefinedFlag[array.Length];
      AddRange(array);
    }

    /// <summary>
    /// Gives AddRange direct access to a peer's storage; items live only below that peer's Count.
    /// </summary>
    protected virtual UndefinedFlag[] InnerArray {
      get { return _array; }
    }

    public virtual int Capacity {
      get { return _array.Length; }
      set {
        if (value == _array.Length) {
          return;
        }
        // A target below the live count is rejected so no items are lost in the copy.
        if (value < _count) {
          throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
        }
        // Zero can only pass the check above when the collection is empty, and it then allocates
        // 16 fresh slots, not zero.
        if (value == 0) {
          _array = new UndefinedFlag[_defaultCapacity];
        } else {
          UndefinedFlag[] tmp = new UndefinedFlag[value];
          // Copies just the live items; the extra slots of the new array are null.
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

    public virtual UndefinedFlag this[int index] {
      get {
        // Bounds come from Count, not the array length, so reserve slots stay hidden; a successful
        // set invalidates running enumerators.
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
      // The as conversion turns an object of another type into null, which is then stored.
      set { this[index] = value as UndefinedFlag; }
    }

    public virtual object SyncRoot {
      get { return this; }
    }

    public virtual int Add(UndefinedFlag value) {
      if (_count == _array.Length) {
        EnsureCapacity(_count + 1);
      }
      ++_version;
      _array[_count] = value;
      // Returns the slot that was filled, for example 0 for the first item, then leaves _count one
      // higher.
      return _count++;
    }

    int IList.Add(object value) {
      return Add(value as UndefinedFlag);
    }

    public virtual void AddRange(UndefinedFlagCollection collection) {
      if (collection == null) {
        throw new ArgumentNullException(Models.collection);
      }
      if (collection.Count == 0) {
        return;
      }
      if (_count + collection.Count > _array.Length) {
        // One growth step covers the whole batch; with 12 items in 16 slots, adding 8 needs 20,
        // and doubling gives 32.
        EnsureCapacity(_count + collection.Count);
      }
      ++_version;
      // Copies only the peer's live items, not its reserve slots.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }

    public virtual void AddRange(UndefinedFlag[] array) {
      if (array == null) {
        throw new ArgumentNullException(Models.array);
      }
      if (array.Length == 0) {
        return;
      }
      if (_count + array.Length > _array.Length) {
        // Same single growth step as the collection overload; an empty array argument returns
        // earlier without touching _version.
        EnsureCapacity(_count + array.Length);
      }
      ++_version;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }

    public virtual int BinarySearch(UndefinedFlag value) {
      // The live range must already be in default sorted order for a meaningful result; when the
      // value is absent, the negative return is the complement of where it would go.
      return Array.BinarySearch(_array, 0, _count, value);
    }

    public virtual void Clear() {
      if (_count == 0) {
        return;
      }
      ++_version;
      // Nulls the old references but keeps the current array length.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }

    public virtual object Clone() {
      // The new array holds exactly _count slots, and the elements are shared references, not
      // copied objects.
      UndefinedFlagCollection clone = new UndefinedFlagCollection(_count);
      Array.Copy(_array, 0, clone._array, 0, _count);
      clone._count = _count;
      clone._version = _version;
      return clone;
    }

    public bool Contains(UndefinedFlag value) {
      return IndexOf(value) >= 0;
    }

    bool IList.Contains(object value) {
      return Contains(value as UndefinedFlag);
    }

    public virtual void CopyTo(UndefinedFlag[] array) {
      CheckTargetArray(array, 0);
      // Fills the target from its index 0, the same offset that was validated.
      Array.Copy(_array, array, _count);
    }

    public virtual void CopyTo(UndefinedFlag[] array, int arrayIndex) {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    void ICollection.CopyTo(Array array, int arrayIndex) {
      // Takes any one-dimensional Array; whether elements can be stored in it is decided by
      // Array.Copy.
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    public virtual IEnumerator GetEnumerator() {
      return new Enumerator(this);
    }

    public virtual int IndexOf(UndefinedFlag value) {
      // Searching only live slots stops a search for null from hitting the reserve area.
      return Array.IndexOf(_array, value, 0, _count);
    }

    int IList.IndexOf(object value) {
      return IndexOf(value as UndefinedFlag);
    }

    public virtual void Insert(int index, UndefinedFlag value) {
      if (index < 0) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      }
      // index equal to Count is allowed and appends at the end.
      if (index > _count) {
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
      }
      if (_count == _array.Length) {
        EnsureCapacity(_count + 1);
      }
      ++_version;
      if (index < _count) {
        // Moves items at index and above up one place; inserting x at 0 into [p,q] gives [x,p,q].
        Array.Copy(_array, index, _array, index + 1, _count - index);
      }
      _array[index] = value;
      _count++;
    }

    void IList.Insert(int index, object value) {
      Insert(index, value as UndefinedFlag);
    }

    public virtual void Remove(UndefinedFlag value) {
      int index = IndexOf(value);
      if (index >= 0) {
        RemoveAt(index);
      }
    }

    void IList.Remove(object value) {
      // A direct cast, so a non-UndefinedFlag object throws InvalidCastException here, while the
      // other object overloads convert it to null.
      Remove((UndefinedFlag) value);
    }

    public virtual void RemoveAt(int index) {
      ValidateIndex(index);
      ++_version;
      // The count drops first. Removing index 0 of 3 makes _count 2 and shifts the items at 1..2
      // down to 0..1, while removing the last item shifts nothing.
      if (index < --_count) {
        Array.Copy(_array, index + 1, _array, index, _count - index);
      }
      // Clears the freed last slot.
      _array[_count] = default(UndefinedFlag);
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
      // For 6 items, removing 2 at index 1 leaves _count 4, moves the items at 3..5 down to 1..3,
      // and clears slots 4..5.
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
      // Nothing to reverse when the span or the collection has at most one item; _version is left
      // alone so enumerators survive.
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
      // Uses the items' default comparison; equal items may swap places because the sort is
      // unstable.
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

    public virtual UndefinedFlag[] ToArray() {
      UndefinedFlag[] tmp = new UndefinedFlag[_count];
      Array.Copy(_array, tmp, _count);
      return tmp;
    }

    public virtual void TrimToSize() {
      // Routes through the Capacity setter to cut the reserve down to Count slots.
      Capacity = _count;
    }

    /// <summary>
    /// Rejects Current before the first MoveNext (index -1) and once the enumerator has run past
    /// the last item.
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
      // Checks the remaining space: a 5-slot target at arrayIndex 2 fits only 3 items, so a
      // collection of 4 throws.
      if (_count > array.Length - arrayIndex) {
        throw new ArgumentException(Models.argumentSectionCollection, Models.array);
      }
    }

    private void EnsureCapacity(int minimum) {
      // Growth doubles the length, so 32 becomes 64; a zero-length array starts at 16, since
      // doubling would stay at zero.
      int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
      if (capacity < minimum) {
        // When the request exceeds double, it wins: a 16-slot array needing 40 gets exactly 40.
        capacity = minimum;
      }
      Capacity = capacity;
    }

    /// <summary>
    /// The indexer and RemoveAt both rely on this; valid positions run from 0 up to Count-1.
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
      private readonly UndefinedFlagCollection _collection;
      private readonly int _version;
      private int _index;

      internal Enumerator(UndefinedFlagCollection collection) {
        _collection = collection;
        _version = collection._version;
        // The start position is one before the first item, so MoveNext comes first.
        _index = -1;
      }

      public UndefinedFlag Current {
        get {
          // Position is checked before the version, so reading past the end reports that error
          // even after an edit.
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
        // Each call after the end still advances _index and returns false.
        return ++_index < _collection.Count;
      }

      public void Reset() {
        // A version mismatch also blocks Reset, so after an edit GetEnumerator must be called
        // again.
        _collection.CheckEnumVersion(_version);
        _index = -1;
      }
    }
  }
}
