/*
 * Holds JobFieldRef references in an array that is only partly filled: _count marks how many
 * leading slots are in use, and the rest are spare room kept at default. Typed members do the
 * work, and the non-generic IList, ICollection and ICloneable members forward to them after
 * converting the object argument. Growth runs from Add, AddRange and Insert through EnsureCapacity
 * into the Capacity setter, which reallocates and copies. Every mutation increments _version,
 * which the private Enumerator captures and compares on each step so that it stops after the
 * collection changes. Invalid arguments are passed to ExceptionManager.Throw.
 */
using System;
using System.Collections;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  [Serializable]
  public class JobFieldRefCollection : IList, ICollection, IEnumerable, ICloneable
  {
    /// <summary>
    /// Used as the starting length, as the first growth step from a zero-length array, and when
    /// Capacity is set to zero.
    /// </summary>
    private const int _defaultCapacity = 16;
    /// <summary>
    /// Only indexes below _count are items; everything above stays at default because removals
    /// clear it and resizes copy only the used range.
    /// </summary>
    private JobFieldRef[] _array;
    private int _count;
    /// <summary>
    /// Counter compared by enumerators; any change here ends an enumeration already in progress.
    /// </summary>
    private int _version;

    public JobFieldRefCollection()
    {
      _array = new JobFieldRef[_defaultCapacity];
    }

    public JobFieldRefCollection(int capacity)
    {
      if (capacity < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity",
          capacity, "Argument cannot be negative."));
      }
      _array = new JobFieldRef[capacity];
    }

    public JobFieldRefCollection(JobFieldRefCollection collection)
    {
      if (collection == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
      }
      // The new array holds exactly the source's items; an empty source leaves a zero-length
      // array, which the first Add grows to 16.
      _array = new JobFieldRef[collection.Count];
      AddRange(collection);
    }

    public JobFieldRefCollection(JobFieldRef[] array)
    {
      if (array == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
      }
      _array = new JobFieldRef[array.Length];
      AddRange(array);
    }

    protected virtual JobFieldRef[] InnerArray
    {
      get { return _array; }
    }

    public virtual int Capacity
    {
      get { return _array.Length; }
      // Rejects values below Count, turns zero into a 16-slot array, and otherwise copies the used
      // items into a new array of the requested size.
      set
      {
        if (value == _array.Length)
        {
          return;
        }
        if (value < _count)
        {
          RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity",
            value, "Value cannot be less than Count."));
        }
        if (value == 0)
        {
          _array = new JobFieldRef[_defaultCapacity];
          return;
        }
        JobFieldRef[] moved = new JobFieldRef[value];
        Array.Copy(_array, moved, _count);
        _array = moved;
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

    public virtual JobFieldRef this[int index]
    {
      get
      {
        ValidateIndex(index);
        return _array[index];
      }
      set
      {
        ValidateIndex(index);
        // Overwriting an element also counts as a modification for open enumerators.
        ++_version;
        _array[index] = value;
      }
    }

    object IList.this[int index]
    {
      get { return this[index]; }
      // Values that are not JobFieldRef turn into null through as and are stored as null.
      set { this[index] = value as JobFieldRef; }
    }

    public virtual object SyncRoot
    {
      get { return this; }
    }

    public virtual int Add(JobFieldRef value)
    {
      // Growth happens only at full capacity: 16 items in 16 slots become 32 slots on the next
      // Add.
      if (_count == _array.Length)
      {
        EnsureCapacity(_count + 1);
      }
      ++_version;
      _array[_count] = value;
      // The returned index is the position before the count advances.
      return _count++;
    }

    int IList.Add(object value)
    {
      return Add(value as JobFieldRef);
    }

    public virtual void AddRange(JobFieldRefCollection collection)
    {
      if (collection == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
      }
      if (collection.Count == 0)
      {
        return;
      }
      // EnsureCapacity is asked for the exact total; 12 items in 16 slots plus 30 incoming needs
      // 42, which beats the doubled 32.
      if (_count + collection.Count > _array.Length)
      {
        EnsureCapacity(_count + collection.Count);
      }
      ++_version;
      // Uses the source's InnerArray, copying its first Count entries and none of its spare slots.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }

    public virtual void AddRange(JobFieldRef[] array)
    {
      if (array == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
      }
      if (array.Length == 0)
      {
        return;
      }
      if (_count + array.Length > _array.Length)
      {
        EnsureCapacity(_count + array.Length);
      }
      ++_version;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }

    public virtual int BinarySearch(JobFieldRef value)
    {
      // Works only if the used range is already sorted by the default comparison; a negative
      // result is the complement of where the value would go.
      return Array.BinarySearch(_array, 0, _count, value);
    }

    public virtual void Clear()
    {
      if (_count == 0)
      {
        return;
      }
      ++_version;
      // Releases the item references; the array keeps its size.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }

    public virtual object Clone()
    {
      // The copy shares the JobFieldRef objects, has an array exactly Count long and starts with
      // the same version.
      JobFieldRefCollection collection = new JobFieldRefCollection(_count);
      Array.Copy(_array, 0, collection._array, 0, _count);
      collection._count = _count;
      collection._version = _version;
      return collection;
    }

    public bool Contains(JobFieldRef value)
    {
      return (IndexOf(value) >= 0);
    }

    bool IList.Contains(object value)
    {
      return Contains(value as JobFieldRef);
    }

    public virtual void CopyTo(JobFieldRef[] array)
    {
      CheckTargetArray(array, 0);
      Array.Copy(_array, array, _count);
    }

    public virtual void CopyTo(JobFieldRef[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    /// <summary>
    /// Copies into any one-dimensional array that can hold a JobFieldRef.
    /// </summary>
    void ICollection.CopyTo(Array array, int arrayIndex)
    {
      // Array.Copy checks element types at run time, so a target whose element type cannot hold a
      // JobFieldRef is rejected there.
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    public virtual IEnumerator GetEnumerator()
    {
      return new Enumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public virtual int IndexOf(JobFieldRef value)
    {
      // The search stops at Count so spare null slots are never reported as a match for null.
      return Array.IndexOf(_array, value, 0, _count);
    }

    int IList.IndexOf(object value)
    {
      return IndexOf(value as JobFieldRef);
    }

    public virtual void Insert(int index, JobFieldRef value)
    {
      if (index < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",
          index, "Argument cannot be negative."));
      }
      if (index > _count)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",
          index, "Argument cannot exceed Count."));
      }
      if (_count == _array.Length)
      {
        EnsureCapacity(_count + 1);
      }
      ++_version;
      // Items from index to the end shift up one; inserting at 0 into 3 items moves all three to
      // slots 1 to 3. At index Count nothing moves.
      if (index < _count)
      {
        Array.Copy(_array, index, _array, index + 1, _count - index);
      }
      _array[index] = value;
      _count++;
    }

    void IList.Insert(int index, object value)
    {
      Insert(index, value as JobFieldRef);
    }

    public virtual void Remove(JobFieldRef value)
    {
      int index = IndexOf(value);
      if (index >= 0)
      {
        RemoveAt(index);
      }
    }

    void IList.Remove(object value)
    {
      // A cast is used here rather than as, so a foreign type raises an InvalidCastException.
      Remove((JobFieldRef)value);
    }

    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);
      ++_version;
      // The pre-decrement makes _count the new length before the move; removing index 0 of 3 moves
      // slots 1 and 2 down to 0 and 1.
      if (index < --_count)
      {
        Array.Copy(_array, index + 1, _array, index, _count - index);
      }
      // Clears the old last position, which is now outside the used range.
      _array[_count] = default(JobFieldRef);
    }

    public virtual void RemoveRange(int index, int count)
    {
      if (index < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",
          index, "Argument cannot be negative."));
      }
      if (count < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count,
          "Argument cannot be negative."));
      }
      if (index + count > _count)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(
          "Arguments denote invalid range of elements."));
      }
      if (count == 0)
      {
        return;
      }
      ++_version;
      // Removing 2 items at index 1 from 6 leaves Count 4, moves three items from slot 3 to slot
      // 1, and clears slots 4 and 5.
      _count -= count;
      if (index < _count)
      {
        Array.Copy(_array, index + count, _array, index, _count - index);
      }
      // Clears exactly the removed count of slots above the new end.
      Array.Clear(_array, _count, count);
    }

    public virtual void Reverse()
    {
      if (_count <= 1)
      {
        return;
      }
      ++_version;
      Array.Reverse(_array, 0, _count);
    }

    public virtual void Reverse(int index, int count)
    {
      if (index < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",
          index, "Argument cannot be negative."));
      }
      if (count < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count,
          "Argument cannot be negative."));
      }
      if (index + count > _count)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(
          "Arguments denote invalid range of elements."));
      }
      // Ranges of zero or one item return early without touching the version.
      if (count <= 1 || _count <= 1)
      {
        return;
      }
      ++_version;
      Array.Reverse(_array, index, count);
    }

    public virtual void Sort()
    {
      if (_count <= 1)
      {
        return;
      }
      ++_version;
      // Uses the items' IComparable implementation over the used range only, so spare null slots
      // stay out.
      Array.Sort(_array, 0, _count);
    }

    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
      {
        return;
      }
      ++_version;
      // The supplied comparer orders the used range.
      Array.Sort(_array, 0, _count, comparer);
    }

    public virtual void Sort(int index, int count, IComparer comparer)
    {
      if (index < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",
          index, "Argument cannot be negative."));
      }
      if (count < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count,
          "Argument cannot be negative."));
      }
      if (index + count > _count)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(
          "Arguments denote invalid range of elements."));
      }
      if (count <= 1 || _count <= 1)
      {
        return;
      }
      ++_version;
      Array.Sort(_array, index, count, comparer);
    }

    public virtual JobFieldRef[] ToArray()
    {
      JobFieldRef[] array = new JobFieldRef[_count];
      Array.Copy(_array, array, _count);
      return array;
    }

    public virtual void TrimToSize()
    {
      // Sets Capacity to Count; an empty collection ends with 16 slots unless its array is already
      // zero-length.
      Capacity = _count;
    }

    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
      private readonly JobFieldRefCollection _collection;
      private readonly int _version;
      /// <summary>
      /// -1 means before the first element; MoveNext advances it to 0.
      /// </summary>
      private int _index = -1;

      internal Enumerator(JobFieldRefCollection collection)
      {
        _collection = collection;
        _version = collection._version;
        _index = -1;
      }

      public JobFieldRef Current
      {
        get
        {
          // Fails before the first MoveNext or once MoveNext has returned false, then checks the
          // version.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);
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
        // The version is checked before the index advances, so a modification is caught even when
        // the enumerator is at the end.
        return (++_index < _collection.Count);
      }

      public void Reset()
      {
        _collection.CheckEnumVersion(_version);
        // Reset is also refused after a modification.
        _index = -1;
      }
    }

    private void CheckEnumIndex(int index)
    {
      if (index < 0 || index >= _count)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new
          InvalidOperationException("Enumerator is not on a collection element."));
      }
    }

    private void CheckEnumVersion(int version)
    {
      if (version != _version)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new
          InvalidOperationException("Enumerator invalidated by modification to collection."));
      }
    }

    /// <summary>
    /// Verifies null, rank, a non-negative start and enough room after arrayIndex; copying 5 items
    /// into an 8-slot array needs arrayIndex 3 or less.
    /// </summary>
    private void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
      }
      if (array.Rank > 1)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new
          ArgumentException("Argument cannot be multidimensional.", "array"));
      }
      if (arrayIndex < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex",
          arrayIndex, "Argument cannot be negative."));
      }
      // An index equal to the length passes; the space check below covers any items.
      if ((arrayIndex > array.Length))
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(
          "Argument must be less than array length.", "arrayIndex"));
      }
      if (_count > array.Length - arrayIndex)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new
          ArgumentException("Argument section must be large enough for collection.", "array"));
      }
    }

    private void EnsureCapacity(int minimum)
    {
      // From length 8 doubling gives 16; from a zero-length array it gives 16 instead.
      int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;
      // One doubling may fall short after a large AddRange, so the request itself becomes the new
      // size.
      if (capacity < minimum)
      {
        capacity = minimum;
      }
      Capacity = capacity;
    }

    private void ValidateIndex(int index)
    {
      // Valid indexes run from 0 to Count minus one, so an empty collection accepts none.
      if (index < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",
          index, "Argument cannot be negative."));
      }
      if (index >= _count)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",
          index, "Argument must be less than Count."));
      }
    }
  }
}
