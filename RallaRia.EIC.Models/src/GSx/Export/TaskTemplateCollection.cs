/*
 * Keeps a growable, ordered list of TaskTemplate references in a backing array and exposes it
 * through the non-generic IList, ICollection, IEnumerable and ICloneable contracts. Items live in
 * slots 0 to _count-1. Each method that changes contents or order raises _version, and the nested
 * Enumerator records that number so its later MoveNext, Reset or Current calls can tell the list
 * changed and throw. Growth runs through EnsureCapacity, which resizes via the Capacity setter.
 * Index, range and target-array checks live in private helpers shared by the public methods, and
 * the object-typed interface members forward to the typed ones.
 */
using System;
using System.Collections;
using System.Resources;


namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// TaskTemplateCollection.
  /// </summary>
  [Serializable]
  public class TaskTemplateCollection : IList, ICollection, IEnumerable, ICloneable
  {
    /// <summary>
    /// Backing store; only the first _count slots hold items, and the removal paths null out freed
    /// slots so everything past _count stays null.
    /// </summary>
    private TaskTemplate[] _array;
    /// <summary>
    /// Number of live items; stays between 0 and _array.Length.
    /// </summary>
    private int _count;
    /// <summary>
    /// Raised by each change to contents or order; calls that would change nothing (empty ranges,
    /// one-item sorts) return before raising it, so open enumerators survive them.
    /// </summary>
    private int _version;
    private const int _defaultCapacity = 16;
    
    #region Constructors

    /// <summary>
    /// TaskTemplateCollection Constructor.
    /// </summary>
    public TaskTemplateCollection()
    {
      // Starts with 16 empty slots, so the first 16 Adds need no resize.
      _array = new TaskTemplate[_defaultCapacity];
    }
    
    /// <summary>
    /// TaskTemplateCollection Constructor.
    /// </summary>
    public TaskTemplateCollection(int capacity)
    {
      if (capacity < 0)
        throw new ArgumentOutOfRangeException(Models.capacity, capacity, Models.argumentNegative);
      // A capacity of 0 is allowed; the first Add then grows the array to 16 through
      // EnsureCapacity.
      _array = new TaskTemplate[capacity];
    }
    
    /// <summary>
    /// TaskTemplateCollection Constructor.
    /// </summary>
    public TaskTemplateCollection(TaskTemplateCollection collection)
    {
      if (collection == null)
        throw new ArgumentNullException(Models.collection);
      // Sized exactly to the source's count, so AddRange fills it without growing; an empty source
      // leaves a zero-length array that grows to 16 on first Add.
      _array = new TaskTemplate[collection.Count];
      // Copies references, so both collections point at the same TaskTemplate objects.
      AddRange(collection);
    }

    /// <summary>
    /// TaskTemplateCollection Constructor.
    /// </summary>
    public TaskTemplateCollection(TaskTemplate[] array)
    {
      if (array == null)
        throw new ArgumentNullException(Models.array);
      _array = new TaskTemplate[array.Length];
      // Elements are copied into a new array, so later slot changes in the caller's array don't
      // show up here, though the objects are shared.
      AddRange(array);
    }
    #endregion
    
    #region Serializable

    /// <summary>
    /// InnerArray.
    /// </summary>
    protected virtual TaskTemplate[] InnerArray
    {
      // Returns the raw array including unused slots past Count; AddRange uses it to bulk-copy
      // from another collection and limits itself to Count items.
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
        // Setting the current length keeps the existing array.
        if (value == _array.Length)
          return;
        // Shrinking below the item count would drop items, so it is rejected.
        if (value < _count)
          throw new ArgumentOutOfRangeException(Models.capacity, value, Models.valueCount);
        // Zero can only pass the check above when the collection is empty (as in TrimToSize on an
        // empty list), and it yields a fresh 16-slot array, not a zero-length one.
        if (value == 0)
        {
          _array = new TaskTemplate[_defaultCapacity];
          return;
        }
        TaskTemplate[] array = new TaskTemplate[value];
        // Only live items are copied; Capacity = 40 with 16 items allocates 40 slots and copies
        // slots 0 to 15.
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
    public virtual TaskTemplate this[int index]
    {
      get
      {
        // Reads past Count throw even where the backing array has a slot.
        ValidateIndex(index);
        return _array[index];
      }
      set
      {
        ValidateIndex(index);
        // Replacing an item counts as a change, so an enumerator open over the collection fails on
        // its next step.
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
        this[index] = value as TaskTemplate;
      }
    }
    
    /// <summary>
    /// SyncRoot.
    /// </summary>
    public virtual object SyncRoot
    {
      // Callers must lock on the collection themselves; no member here takes a lock.
      get { return this; }
    }
    
    /// <summary>
    /// Add.
    /// </summary>
    public virtual int Add(TaskTemplate value)
    {
      // Grows only when full; 16 full slots become 32.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;
      _array[_count] = value;
      // Returns the slot the item was stored in, then increments the count.
      return _count++;
    }
    
    int IList.Add(object value)
    {
      return Add(value as TaskTemplate);
    }
    
    /// <summary>
    /// AddRange.
    /// </summary>
    public virtual void AddRange(TaskTemplateCollection collection)
    {
      if (collection == null)
        throw new ArgumentNullException(Models.collection);
      // An empty source returns before _version is raised, so open enumerators stay valid.
      if (collection.Count == 0)
        return;
      if (_count + collection.Count > _array.Length)
        EnsureCapacity(_count + collection.Count);
      ++_version;
      // Reads the source's backing array but copies only its Count items, not its empty tail.
      Array.Copy(collection.InnerArray, 0, _array,
        _count, collection.Count);
      _count += collection.Count;
    }
    
    /// <summary>
    /// AddRange.
    /// </summary>
    public virtual void AddRange(TaskTemplate[] array)
    {
      if (array == null)
        throw new ArgumentNullException(Models.array);
      if (array.Length == 0)
        return;
      // When doubling is not enough the exact need wins: 3 items in 4 slots plus 20 gives a
      // minimum of 23, doubling gives 8, so capacity becomes 23.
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
    public virtual int BinarySearch(TaskTemplate value)
    {
      // Searches only the live range with the default comparer; the answer is meaningful only if
      // items are sorted that way, and a miss returns the negative bitwise complement of the
      // insertion point.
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
      // Nulls the used slots so the array drops its references; capacity is kept.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }
    
    /// <summary>
    /// Clone.
    /// </summary>
    public virtual object Clone()
    {
      // Allocates exactly _count slots; cloning an empty list gives a zero-length array that grows
      // to 16 on first Add.
      TaskTemplateCollection collection = new TaskTemplateCollection(_count);
      // Shallow copy: the clone holds the same TaskTemplate references.
      Array.Copy(_array, 0, collection._array, 0, _count);
      collection._count = _count;
      collection._version = _version;
      return collection;
    }
    #endregion
    
    #region Collection Support

    public bool Contains(TaskTemplate value)
    {
      // Linear search through IndexOf, comparing with Equals, so cost grows with Count.
      return IndexOf(value) >= 0;
    }
    
    bool IList.Contains(object value)
    {
      return Contains(value as TaskTemplate);
    }
    #endregion
    
    #region CopyTo

    /// <summary>
    /// CopyTo.
    /// </summary>
    public virtual void CopyTo(TaskTemplate[] array)
    {
      CheckTargetArray(array, 0);
      // CheckTargetArray has already ensured the target holds Count items from slot 0.
      Array.Copy(_array, array, _count);
    }
    
    /// <summary>
    /// CopyTo.
    /// </summary>
    public virtual void CopyTo(TaskTemplate[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    
    void ICollection.CopyTo(Array array, int arrayIndex)
    {
      // The untyped target may have any element type; Array.Copy throws if TaskTemplate references
      // cannot be stored in it.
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
      // Each call returns a new enumerator bound to the current version.
      return new Enumerator(this);
    }
    #endregion
    
    #region IndexOf

    /// <summary>
    /// IndexOf.
    /// </summary>
    public virtual int IndexOf(TaskTemplate value)
    {
      // Limited to slots 0 to Count-1, so a null search value can't match the empty tail.
      return Array.IndexOf(_array, value, 0, _count);
    }
    
    int IList.IndexOf(object value)
    {
      return IndexOf(value as TaskTemplate);
    }
    #endregion
    
    #region Insert

    /// <summary>
    /// Insert.
    /// </summary>
    public virtual void Insert(int index, TaskTemplate value)
    {
      if (index < 0)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      // An index equal to Count appends; anything larger would leave a gap.
      if (index > _count)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentCount);
      // Grows before shifting so the moved tail has a free slot.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;
      // Example: 5 items, insert at 1 moves slots 1 to 4 into 2 to 5, then slot 1 takes the new
      // item.
      if (index < _count)
        Array.Copy(_array, index, _array, index + 1, _count - index);
      _array[index] = value;
      ++_count;
    }
    
    void IList.Insert(int index, object value)
    {
      Insert(index, value as TaskTemplate);
    }
    #endregion
    
    #region Remove

    /// <summary>
    /// Remove.
    /// </summary>
    public virtual void Remove(TaskTemplate value)
    {
      // Only the first equal item is removed; a missing item is ignored.
      int index = IndexOf(value);
      if (index >= 0)
        RemoveAt(index);
    }
    
    void IList.Remove(object value)
    {
      Remove((TaskTemplate)value);
    }
    
    /// <summary>
    /// RemoveAt.
    /// </summary>
    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);
      ++_version;
      // Decrements first, then shifts only if items followed the removed one; 5 items, remove
      // index 1 gives count 4 and moves slots 2 to 4 down into 1 to 3.
      if (--_count > index)
        Array.Copy(_array, index + 1, _array, index, _count - index);
      // Clears the old last slot (slot 4 in that example) so the tail stays null.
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
      // The range must lie inside the live items; with 10 items, index 8 with count 2 passes but
      // count 3 throws.
      if (index + count > _count)
        throw new ArgumentException(Models.argumentInvalidRange);
      if (count == 0)
        return;
      ++_version;
      // Example: 10 items, remove index 2 count 3 leaves count 7.
      _count -= count;
      // ...then the 5 items in slots 5 to 9 move to 2 to 6.
      if (index < _count)
        Array.Copy(_array, index + count, _array, index,
          _count - index);
      // ...and slots 7 to 9, now stale duplicates, are cleared.
      Array.Clear(_array, _count, count);
    }
    #endregion
    
    #region Reverse

    /// <summary>
    /// Reverse.
    /// </summary>
    public virtual void Reverse()
    {
      // Zero or one item is already its own reverse, so the version is untouched.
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
      // A range of 0 or 1 items needs no work and leaves enumerators valid.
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
      // Uses the default comparer, so items must be comparable or Array.Sort throws; the sort is
      // not stable.
      Array.Sort<TaskTemplate>(_array, 0, _count);
    }
    
    /// <summary>
    /// Sort.
    /// </summary>
    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
        return;
      ++_version;
      // A null comparer makes Array.Sort fall back to the default comparer.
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
    public virtual TaskTemplate[] ToArray()
    {
      // The result is exactly Count long and independent of the backing array, though the items
      // are shared.
      TaskTemplate[] array = new TaskTemplate[_count];
      Array.Copy(_array, array, _count);
      return array;
    }
    
    /// <summary>
    /// TrimToSize.
    /// </summary>
    public virtual void TrimToSize()
    {
      // Shrinks via the Capacity setter; an empty collection ends with 16 slots because of the
      // zero rule there.
      Capacity = _count;
    }
    #endregion
    
    #region Private

    private void CheckEnumIndex(int index)
    {
      // Index -1 before the first MoveNext or Count after the last means Current has no element.
      if (index < 0 || index >= _count)
        throw new InvalidOperationException(Models.enumeratorCollectionElement);
    }

    private void CheckEnumVersion(int version)
    {
      // Any change since the enumerator was created makes the numbers differ.
      if (version != _version)
        throw new InvalidOperationException(Models.enumeratorInvalidated);
    }

    private void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null)
        throw new ArgumentNullException(Models.array);
      // Only one-dimensional targets are accepted.
      if (array.Rank > 1)
        throw new ArgumentException(Models.argumentMultidimensional, Models.array);
      if (arrayIndex < 0)
        throw new ArgumentOutOfRangeException(Models.arrayIndex, arrayIndex, Models.argumentNegative);
      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length)
        throw new ArgumentException(Models.argumentArrayLength, Models.arrayIndex);
      // Example: 4 items into a 10-element array at index 7 leaves 3 free slots, so this throws.
      if (_count > array.Length - arrayIndex)
        throw new ArgumentException(Models.argumentSectionCollection, Models.array);
    }

    private void EnsureCapacity(int minimum)
    {
      // Doubling keeps repeated Adds amortized constant time; a zero-length array jumps to 16.
      int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
      if (capacity < minimum)
        capacity = minimum;
      Capacity = capacity;
    }

    private void ValidateIndex(int index)
    {
      if (index < 0)
        throw new ArgumentOutOfRangeException(Models.index, index, Models.argumentNegative);
      // Checked against Count, not the array length, so unused slots are out of range.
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
      private readonly TaskTemplateCollection _collection;
      /// <summary>
      /// Snapshot taken once at creation and never refreshed; Reset does not bring a stale
      /// enumerator back.
      /// </summary>
      private readonly int _version;
      private int _index;
      
      internal Enumerator(TaskTemplateCollection collection)
      {
        _collection = collection;
        _version = collection._version;
        // -1 sits before the first item, so MoveNext must run before Current.
        _index = -1;
      }

      public TaskTemplate Current
      {
        get
        {
          // Index is checked before version, so reading past the end reports the element error
          // even if the list also changed.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);
          // Goes through the indexer, which repeats the range check.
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
        // Increments before comparing, so each call advances even past the end; after false,
        // Current throws.
        return ++_index < _collection.Count;
      }
      
      public void Reset()
      {
        _collection.CheckEnumVersion(_version);
        // Allowed only while the collection is unchanged.
        _index = -1;
      }
    }
    #endregion
  }
}
