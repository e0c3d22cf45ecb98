/*
 * Keeps Crop references in a growable array where only the first _count slots hold items, and
 * exposes them through typed members and through the non-generic IList, ICollection and ICloneable
 * interfaces, whose object-typed members forward to the typed ones. Additions go through
 * EnsureCapacity, which resizes through the Capacity setter, and removals shift later items down
 * and clear the slots they leave. Each change to contents or order increments _version, and the
 * nested Enumerator records that value when created and refuses to go on once it differs. Argument
 * errors are handed to ExceptionManager.Throw rather than thrown here.
 */
using System;
using System.Collections;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  [Serializable]
  public class CropCollection: IList, ICollection, IEnumerable, ICloneable
  {
    /// <summary>
    /// Size of the array from the parameterless constructor, of a zero-length array's first growth,
    /// and of any Capacity assignment of zero.
    /// </summary>
    private const int _defaultCapacity = 16;
    /// <summary>
    /// Backing store; slots from _count to the end stay at default, because removals clear them and
    /// resizes copy only the used part.
    /// </summary>
    private Crop[] _array;
    private int _count;
    /// <summary>
    /// Bumped by every mutation so that enumerators created earlier can detect a change.
    /// </summary>
    private int _version;

    public CropCollection()
    {
      _array = new Crop[_defaultCapacity];
    }

    public CropCollection(int capacity)
    {
      if (capacity < 0)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity",
          capacity, "Argument cannot be negative."));
      }
      _array = new Crop[capacity];
    }

    public CropCollection(CropCollection collection)
    {
      if (collection == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
      }
      // Sized to exactly the source count, so copying an empty collection gives a zero-length
      // array that grows to 16 slots on the first Add.
      _array = new Crop[collection.Count];
      AddRange(collection);
    }

    public CropCollection(Crop[] array)
    {
      if (array == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
      }
      _array = new Crop[array.Length];
      AddRange(array);
    }

    protected virtual Crop[] InnerArray
    {
      get { return _array; }
    }

    public virtual int Capacity
    {
      get { return _array.Length; }
      // Reallocates and copies the first _count items; a value below Count is rejected, and zero
      // gives a fresh 16-slot array rather than an empty one.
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
          _array = new Crop[_defaultCapacity];
          return;
        }
        Crop[] moved = new Crop[value];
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

    public virtual Crop this[int index]
    {
      get
      {
        ValidateIndex(index);
        return _array[index];
      }
      set
      {
        ValidateIndex(index);
        // Replacing an item counts as a change, so it invalidates any open enumerator.
        ++_version;
        _array[index] = value;
      }
    }

    object IList.this[int index]
    {
      get { return this[index]; }
      // A value of another type becomes null through as and is stored as a null entry.
      set { this[index] = value as Crop; }
    }

    public virtual object SyncRoot
    {
      get { return this; }
    }

    public virtual int Add(Crop value)
    {
      // Grows only when full; with Count 16 and Capacity 16, the next Add raises Capacity to 32.
      if (_count == _array.Length)
      {
        EnsureCapacity(_count + 1);
      }
      ++_version;
      _array[_count] = value;
      // Returns the index the item took, then advances the count.
      return _count++;
    }

    int IList.Add(object value)
    {
      return Add(value as Crop);
    }

    public virtual void AddRange(CropCollection collection)
    {
      if (collection == null)
      {
        RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
      }
      if (collection.Count == 0)
      {
        return;
      }
      // With 10 items in 16 slots and 40 incoming, 50 slots are needed; doubling gives only 32, so
      // EnsureCapacity uses 50.
      if (_count + collection.Count > _array.Length)
      {
        EnsureCapacity(_count + collection.Count);
      }
      ++_version;
      // Reads the source's backing array directly but copies only its first Count slots.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }

    public virtual void AddRange(Crop[] array)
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

    /// <summary>
    /// Array.BinarySearch expects the first Count items sorted by their default comparison; a miss
    /// returns the bitwise complement of the insertion point.
    /// </summary>
    public virtual int BinarySearch(Crop value)
    {
      return Array.BinarySearch(_array, 0, _count, value);
    }

    public virtual void Clear()
    {
      if (_count == 0)
      {
        return;
      }
      ++_version;
      // Nulls the used slots so no references to removed items remain; Capacity is unchanged.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }

    /// <summary>
    /// Makes a shallow copy: the new array is sized to Count, refers to the same Crop objects and
    /// carries the same version number.
    /// </summary>
    public virtual object Clone()
    {
      CropCollection collection = new CropCollection(_count);
      Array.Copy(_array, 0, collection._array, 0, _count);
      collection._count = _count;
      collection._version = _version;
      return collection;
    }

    public bool Contains(Crop value)
    {
      return (IndexOf(value) >= 0);
    }

    bool IList.Contains(object value)
    {
      return Contains(value as Crop);
    }

    public virtual void CopyTo(Crop[] array)
    {
      CheckTargetArray(array, 0);
      Array.Copy(_array, array, _count);
    }

    public virtual void CopyTo(Crop[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    void ICollection.CopyTo(Array array, int arrayIndex)
    {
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

    public virtual int IndexOf(Crop value)
    {
      // Limiting the search to Count keeps the null spare slots from matching a null value.
      return Array.IndexOf(_array, value, 0, _count);
    }

    int IList.IndexOf(object value)
    {
      return IndexOf(value as Crop);
    }

    public virtual void Insert(int index, Crop value)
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
      // Moves the items from index onward up one slot; with 4 items and index 1, three items move
      // to slots 2 to 4. Inserting at index Count skips the move.
      if (index < _count)
      {
        Array.Copy(_array, index, _array, index + 1, _count - index);
      }
      _array[index] = value;
      _count++;
    }

    void IList.Insert(int index, object value)
    {
      Insert(index, value as Crop);
    }

    public virtual void Remove(Crop value)
    {
      int index = IndexOf(value);
      if (index >= 0)
      {
        RemoveAt(index);
      }
    }

    void IList.Remove(object value)
    {
      // Uses a cast rather than as, so a value of another type fails with an InvalidCastException
      // instead of being ignored.
      Remove((Crop)value);
    }

    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);
      ++_version;
      // Count drops first; if the removed item was not last, the items after it move down one.
      // With 5 items and index 2, Count becomes 4 and slots 3 and 4 move to 2 and 3.
      if (index < --_count)
      {
        Array.Copy(_array, index + 1, _array, index, _count - index);
      }
      // Clears the slot that is now past the end.
      _array[_count] = default(Crop);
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
      // With 10 items, index 2 and count 3, Count becomes 7, five items from slot 5 move to slot
      // 2, and slots 7 to 9 are cleared.
      _count -= count;
      if (index < _count)
      {
        Array.Copy(_array, index + count, _array, index, _count - index);
      }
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
      // A range of zero or one item needs no work and leaves the version as it was, so open
      // enumerators stay valid.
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
      // Relies on each item's IComparable implementation; giving the range keeps the null spare
      // slots out of the sort.
      Array.Sort(_array, 0, _count);
    }

    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
      {
        return;
      }
      ++_version;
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

    public virtual Crop[] ToArray()
    {
      Crop[] array = new Crop[_count];
      Array.Copy(_array, array, _count);
      return array;
    }

    public virtual void TrimToSize()
    {
      // Goes through the Capacity setter, so with Count zero the result is 16 slots unless the
      // array is already empty.
      Capacity = _count;
    }

    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
      private readonly CropCollection _collection;
      private readonly int _version;
      /// <summary>
      /// Starts before the first item; MoveNext must be called before Current is valid.
      /// </summary>
      private int _index = -1;

      internal Enumerator(CropCollection collection)
      {
        _collection = collection;
        _version = collection._version;
        _index = -1;
      }

      public Crop Current
      {
        get
        {
          // Rejects reads before the first MoveNext or after MoveNext has returned false.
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
        // Checks the version before advancing, so a change made since creation is reported on the
        // next step.
        return (++_index < _collection.Count);
      }

      public void Reset()
      {
        _collection.CheckEnumVersion(_version);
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
    /// Checks for a null or multidimensional target, a negative start and room for all Count items;
    /// a 10-slot array with arrayIndex 7 holds at most 3.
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
      // Doubles the current length, or starts at 16 from an empty array, and goes to the minimum
      // when one doubling is not enough.
      int capacity = (_array.Length == 0) ? _defaultCapacity : _array.Length * 2;
      if (capacity < minimum)
      {
        capacity = minimum;
      }
      // The Capacity setter does the reallocation and copy.
      Capacity = capacity;
    }

    private void ValidateIndex(int index)
    {
      // Accepts 0 to Count minus one; on an empty collection every index is rejected.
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
