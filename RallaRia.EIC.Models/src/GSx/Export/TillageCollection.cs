/*
 * Holds an ordered, growable list of Tillage references in a backing array, served through the
 * non-generic IList, ICollection, IEnumerable and ICloneable contracts. Live items occupy slots 0
 * to _count-1. Each change to contents or order raises _version, which the nested Enumerator
 * compares against its snapshot before moving or reading. Resizing always passes through
 * EnsureCapacity and the Capacity setter, and the shared private helpers perform the index, range
 * and target-array checks. Object-typed interface members convert their arguments and call the
 * typed members.
 */
using System;
using System.Collections;
using System.Resources;


namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// TillageCollection.
  /// </summary>
  [Serializable]
  public class TillageCollection : IList, ICollection, IEnumerable, ICloneable
  {
    /// <summary>
    /// Only the first _count slots are live; freed slots are set to null by Clear, RemoveAt and
    /// RemoveRange.
    /// </summary>
    private Tillage[] _array;
    /// <summary>
    /// Live item count, kept between 0 and the array length.
    /// </summary>
    private int _count;
    /// <summary>
    /// Change counter for enumerators; no-op calls return before raising it.
    /// </summary>
    private int _version;
    private const int _defaultCapacity = 16;
    
    #region Constructors

    /// <summary>
    /// TillageCollection Constructor.
    /// </summary>
    public TillageCollection()
    {
      // Default 16 slots before any resize is needed.
      _array = new Tillage[_defaultCapacity];
    }
    
    /// <summary>
    /// TillageCollection Constructor.
    /// </summary>
    public TillageCollection(int capacity)
    {
      if (capacity < 0)
        throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
      // Zero is accepted; the first Add grows straight to 16 slots.
      _array = new Tillage[capacity];
    }
    
    /// <summary>
    /// TillageCollection Constructor.
    /// </summary>
    public TillageCollection(TillageCollection collection)
    {
      if (collection == null)
        throw new ArgumentNullException(Models.collection);
      // Exact-size allocation so AddRange needs no growth; an empty source gives a zero-length
      // array.
      _array = new Tillage[collection.Count];
      // Shares the source's Tillage objects; only the references are copied.
      AddRange(collection);
    }

    /// <summary>
    /// TillageCollection Constructor.
    /// </summary>
    public TillageCollection(Tillage[] array)
    {
      if (array == null)
        throw new ArgumentNullException(Models.array);
      _array = new Tillage[array.Length];
      // Takes a copy of the array's elements, so later edits to the caller's array are not seen.
      AddRange(array);
    }
    #endregion
    
    #region Serializable

    /// <summary>
    /// InnerArray.
    /// </summary>
    protected virtual Tillage[] InnerArray
    {
      // Raw array, unused tail included; AddRange on another instance reads only its first Count
      // slots.
      get { return _array; }
    }
    #endregion
    
    #region Add

    /// <summary>
    /// Capacity.
    /// </summary>
    public virtual int Capacity
    {
      get { return _array.Length; }
      set
      {
        // No reallocation when the size is unchanged.
        if (value == _array.Length)
          return;
        // Values below Count would lose items and throw.
        if (value < _count)
          throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
        // Reached only for an empty collection; it gets 16 slots instead of a zero-length array.
        if (value == 0)
        {
          _array = new Tillage[_defaultCapacity];
          return;
        }
        Tillage[] array = new Tillage[value];
        // Example: growing 16 items to 32 slots copies slots 0 to 15 into the new array.
        Array.Copy(_array, array, _count);
        _array = array;
      }
    }
    
    /// <summary>
    /// Count.
    /// </summary>
    public virtual int Count
    {
      get { return _count; }
    }
    
    /// <summary>
    /// IsFixedSize.
    /// </summary>
    public virtual bool IsFixedSize
    {
      get { return false; }
    }
    
    /// <summary>
    /// IsReadOnly.
    /// </summary>
    public virtual bool IsReadOnly
    {
      get { return false; }
    }
    
    /// <summary>
    /// IsSynchronized.
    /// </summary>
    public virtual bool IsSynchronized
    {
      get { return false; }
    }
    
    /// <summary>
    /// Collection's indexer.
    /// </summary>
    public virtual Tillage this[int index]
    {
      get
      {
        // Valid range is 0 to Count-1 regardless of array length.
        ValidateIndex(index);
        return _array[index];
      }
      set
      {
        ValidateIndex(index);
        // A replacement invalidates open enumerators just like an add or removal.
        ++_version;
        _array[index] = value;
      }
    }
    
    object IList.this[int index]
    {
      get
      {
        return this[index];
      }
      set
      {
        this[index] = value as Tillage;
      }
    }
    
    /// <summary>
    /// SyncRoot.
    /// </summary>
    public virtual object SyncRoot
    {
      // Synchronization is left to callers locking on this object.
      get { return this; }
    }
    
    /// <summary>
    /// Add.
    /// </summary>
    public virtual int Add(Tillage value)
    {
      // Resize only when every slot is in use; 16 becomes 32.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;
      _array[_count] = value;
      // Result is the new item's slot; the count grows afterwards.
      return _count++;
    }
    
    int IList.Add(object value)
    {
      return Add(value as Tillage);
    }
    
    /// <summary>
    /// AddRange.
    /// </summary>
    public virtual void AddRange(TillageCollection collection)
    {
      if (collection == null)
        throw new ArgumentNullException(Models.collection);
      // Nothing to add, so the version stays and enumerators remain usable.
      if (collection.Count == 0)
        return;
      if (_count + collection.Count > _array.Length)
        EnsureCapacity(_count + collection.Count);
      ++_version;
      // Copies Count items from the source's backing array, skipping its unused tail.
      Array.Copy(collection.InnerArray, 0, _array,
        _count, collection.Count);
      _count += collection.Count;
    }
    
    /// <summary>
    /// AddRange.
    /// </summary>
    public virtual void AddRange(Tillage[] array)
    {
      if (array == null)
        throw new ArgumentNullException(Models.array);
      if (array.Length == 0)
        return;
      // Example: 2 items in 4 slots plus 30 gives minimum 32 against a doubled 8, so 32 is used.
      if (_count + array.Length > _array.Length)
        EnsureCapacity(_count + array.Length);
      ++_version;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }
    #endregion
    
    #region Search and Sort

    /// <summary>
    /// BinarySearch.
    /// </summary>
    public virtual int BinarySearch(Tillage value)
    {
      // Binary search over live items with the default comparer; requires sorted data, and a miss
      // returns a negative value encoding the insertion point.
      return Array.BinarySearch(_array, 0, _count, value);
    }
    #endregion
    
    #region Clear

    /// <summary>
    /// Clear.
    /// </summary>
    public virtual void Clear()
    {
      if (_count == 0)
        return;
      ++_version;
      // Drops references in the used slots and keeps capacity for reuse.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }
    
    /// <summary>
    /// Clone.
    /// </summary>
    public virtual object Clone()
    {
      // The clone's array is exactly Count long; an empty clone starts at zero slots.
      TillageCollection collection = new TillageCollection(_count);
      // References are copied, not Tillage objects.
      Array.Copy(_array, 0, collection._array, 0, _count);
      collection._count = _count;
      collection._version = _version;
      return collection;
    }
    #endregion
    
    #region Collection Support

    public bool Contains(Tillage value)
    {
      // Linear scan through IndexOf using Equals.
      return IndexOf(value) >= 0;
    }
    
    bool IList.Contains(object value)
    {
      return Contains(value as Tillage);
    }
    #endregion
    
    #region CopyTo

    /// <summary>
    /// CopyTo.
    /// </summary>
    public virtual void CopyTo(Tillage[] array)
    {
      CheckTargetArray(array, 0);
      // Target room for Count items was verified from index 0.
      Array.Copy(_array, array, _count);
    }
    
    /// <summary>
    /// CopyTo.
    /// </summary>
    public virtual void CopyTo(Tillage[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    
    void ICollection.CopyTo(Array array, int arrayIndex)
    {
      // Array.Copy throws if the target's element type cannot hold Tillage references.
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    #endregion
    
    #region Enumerator

    /// <summary>
    /// GetEnumerator.
    /// </summary>
    public virtual IEnumerator GetEnumerator()
    {
      // Fresh enumerator per call, tied to the version at this moment.
      return new Enumerator(this);
    }
    #endregion
    
    #region IndexOf

    /// <summary>
    /// IndexOf.
    /// </summary>
    public virtual int IndexOf(Tillage value)
    {
      // Restricting the scan to Count keeps null tail slots from matching a null search.
      return Array.IndexOf(_array, value, 0, _count);
    }
    
    int IList.IndexOf(object value)
    {
      return IndexOf(value as Tillage);
    }
    #endregion
    
    #region Insert

    /// <summary>
    /// Insert.
    /// </summary>
    public virtual void Insert(int index, Tillage value)
    {
      if (index < 0)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      // Index == Count appends at the end; beyond that throws.
      if (index > _count)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
      // Make room first so the shift below has a free slot.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;
      // Example: 4 items, insert at 2 moves slots 2 and 3 to 3 and 4 before writing slot 2.
      if (index < _count)
        Array.Copy(_array, index, _array, index + 1, _count - index);
      _array[index] = value;
      ++_count;
    }
    
    void IList.Insert(int index, object value)
    {
      Insert(index, value as Tillage);
    }
    #endregion
    
    #region Remove

    /// <summary>
    /// Remove.
    /// </summary>
    public virtual void Remove(Tillage value)
    {
      // Removes only the first match; no match means no change.
      int index = IndexOf(value);
      if (index >= 0)
        RemoveAt(index);
    }
    
    void IList.Remove(object value)
    {
      Remove((Tillage)value);
    }
    
    /// <summary>
    /// RemoveAt.
    /// </summary>
    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);
      ++_version;
      // Count drops first; with 4 items, removing index 0 leaves 3 and moves slots 1 to 3 down to
      // 0 to 2.
      if (--_count > index)
        Array.Copy(_array, index + 1, _array, index, _count - index);
      // Slot 3 in that example is nulled, keeping the tail empty.
      _array[_count] = null;
    }
    
    /// <summary>
    /// RemoveRange.
    /// </summary>
    public virtual void RemoveRange(int index, int count)
    {
      if (index < 0)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      if (count < 0)
        throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
      // Example: with 6 items, index 4 and count 3 reaches past the end and throws.
      if (index + count > _count)
        throw new ArgumentException(Models.argumentInvalidRange);
      if (count == 0)
        return;
      ++_version;
      // Example: 8 items, remove index 1 count 2 leaves count 6.
      _count -= count;
      // ...so slots 3 to 7 slide to 1 to 5.
      if (index < _count)
        Array.Copy(_array, index + count, _array, index,
          _count - index);
      // ...and slots 6 and 7 are cleared.
      Array.Clear(_array, _count, count);
    }
    #endregion
    
    #region Reverse

    /// <summary>
    /// Reverse.
    /// </summary>
    public virtual void Reverse()
    {
      // Nothing to reverse for zero or one item.
      if (_count <= 1)
        return;
      ++_version;
      Array.Reverse(_array, 0, _count);
    }
    
    /// <summary>
    /// Reverse.
    /// </summary>
    public virtual void Reverse(int index, int count)
    {
      if (index < 0)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      if (count < 0)
        throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
      if (index + count > _count)
        throw new ArgumentException(Models.argumentInvalidRange);
      // Ranges too short to change order return without touching the version.
      if (count <= 1 || _count <= 1)
        return;
      ++_version;
      Array.Reverse(_array, index, count);
    }
    #endregion
    
    #region Sort

    /// <summary>
    /// Sort.
    /// </summary>
    public virtual void Sort()
    {
      if (_count <= 1)
        return;
      ++_version;
      // Default comparer; elements must be comparable or Array.Sort throws, and equal items may
      // change order.
      Array.Sort<Tillage>(_array, 0, _count);
    }
    
    /// <summary>
    /// Sort.
    /// </summary>
    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
        return;
      ++_version;
      // Array.Sort uses the default comparer when comparer is null.
      Array.Sort(_array, 0, _count, comparer);
    }
    
    /// <summary>
    /// Sort.
    /// </summary>
    public virtual void Sort(int index, int count, IComparer comparer)
    {
      if (index < 0)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      if (count < 0)
        throw new ArgumentOutOfRangeException(Models.count, count, Models.argumentNegative);
      if (index + count > _count)
        throw new ArgumentException(Models.argumentInvalidRange);
      if (count <= 1 || _count <= 1)
        return;
      ++_version;
      Array.Sort(_array, index, count, comparer);
    }
    #endregion

    #region ToArray

    /// <summary>
    /// ToArray.
    /// </summary>
    public virtual Tillage[] ToArray()
    {
      // Separate array of exactly Count elements; the Tillage objects are shared.
      Tillage[] array = new Tillage[_count];
      Array.Copy(_array, array, _count);
      return array;
    }
    
    /// <summary>
    /// TrimToSize.
    /// </summary>
    public virtual void TrimToSize()
    {
      // Capacity setter does the trim; an empty list gets 16 slots.
      Capacity = _count;
    }
    #endregion
    
    #region Private

    private void CheckEnumIndex(int index)
    {
      // Before MoveNext or past the end there is no current element.
      if (index < 0 || index >= _count)
        throw new InvalidOperationException(Models.enumeratorCollectionElement);
    }

    private void CheckEnumVersion(int version)
    {
      // Differs once the collection has changed since enumeration began.
      if (version != _version)
        throw new InvalidOperationException(Models.enumeratorInvalidated);
    }

    private void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null)
        throw new ArgumentNullException(Models.array);
      // Multi-dimensional targets are refused.
      if (array.Rank > 1)
        throw new ArgumentException(Models.argumentMultidimensional, Models.array);
      if (arrayIndex < 0)
        throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length)
        throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
      // Example: 5 items into an 8-element array at index 4 has only 4 free slots and throws.
      if (_count > array.Length - arrayIndex)
        throw new ArgumentException(Models.argumentSectionCollection, Models.array);
    }

    private void EnsureCapacity(int minimum)
    {
      // Doubles the current size, or starts at 16 from an empty array.
      int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
      // Large bulk adds can exceed double; the exact minimum is then taken.
      if (capacity < minimum)
        capacity = minimum;
      Capacity = capacity;
    }

    private void ValidateIndex(int index)
    {
      if (index < 0)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      // Bounded by Count, so slots beyond it are treated as out of range.
      if (index >= _count)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
    }
    #endregion
    
    #region Enumerator

    /// <summary>
    /// Enumerator.
    /// </summary>
    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
      private readonly TillageCollection _collection;
      /// <summary>
      /// Fixed at creation; Reset cannot clear a mismatch because it checks it too.
      /// </summary>
      private readonly int _version;
      private int _index;
      
      internal Enumerator(TillageCollection collection)
      {
        _collection = collection;
        _version = collection._version;
        // Positioned before the first element.
        _index = -1;
      }

      public Tillage Current
      {
        get
        {
          // The element check runs first, so a read past the end reports that error before any
          // version mismatch.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);
          // The indexer validates the index once more.
          return _collection[_index];
        }
      }
      
      object IEnumerator.Current
      {
        get { return Current; }
      }

      public bool MoveNext()
      {
        _collection.CheckEnumVersion(_version);
        // Pre-increment means each call moves forward, even after the end is reached.
        return ++_index < _collection.Count;
      }
      
      public void Reset()
      {
        _collection.CheckEnumVersion(_version);
        // Rewinds only if the collection has not changed.
        _index = -1;
      }
    }
    #endregion
  }
}
