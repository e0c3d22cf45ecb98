/*
 * Keeps an ordered, resizable list of FertilizerType references in an array that it grows as
 * needed. Items fill the array from slot 0 to _count-1, and every slot beyond is null. Mutating
 * calls raise a _version counter. The nested Enumerator records that counter and checks it on each
 * step, so it stops after the list changes. Every growth path runs through EnsureCapacity into the
 * Capacity setter. The untyped IList and ICollection members pass through to the typed ones.
 */
using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
  [Serializable]
  public class FertilizerTypeCollection : IList, ICloneable
  {
    const int _defaultCapacity = 16;
    /// <summary>
    /// Length is the capacity and the first _count entries are the items; removals null the vacated
    /// entries so those objects are not kept referenced.
    /// </summary>
    FertilizerType[] _array;
    int _count = 0;
    /// <summary>
    /// Counter raised by every change to the items or their order; enumerators store it at creation
    /// and fail when it no longer matches.
    /// </summary>
    int _version = 0;

    /// <summary>
    /// The parameterless constructor starts with 16 slots, so the first 16 additions need no
    /// reallocation.
    /// </summary>
    public FertilizerTypeCollection()
    {
      _array = new FertilizerType[_defaultCapacity];
    }

    public FertilizerTypeCollection(int capacity)
    {
      if (capacity < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
      _array = new FertilizerType[capacity];
    }

    /// <summary>
    /// The new array is exactly as long as the source's count, so the following AddRange never has
    /// to grow it.
    /// </summary>
    public FertilizerTypeCollection(FertilizerTypeCollection collection)
    {
      if (collection == null)
        ExceptionManager.Throw(new System.ArgumentNullException(Strings.collection));
      _array = new FertilizerType[collection.Count];
      AddRange(collection);
    }

    public FertilizerTypeCollection(FertilizerType[] array)
    {
      if (array == null)
        ExceptionManager.Throw(new System.ArgumentNullException(Strings.array));
      _array = new FertilizerType[array.Length];
      AddRange(array);
    }

    /// <summary>
    /// Returns the full backing array, with its empty tail; AddRange reads it from the other
    /// collection and copies only that collection's Count entries.
    /// </summary>
    protected virtual FertilizerType[] InnerArray => _array;

    public virtual int Capacity
    {
      get => _array.Length;

      // A size equal to the current length is ignored and one below Count is rejected. Asking for
      // 0 is only possible while empty and yields 16 slots, not 0. Other sizes copy the _count
      // items into a new array of that exact length without raising _version, as no item moves.
      set
      {
        if (value == _array.Length)
          return; // Optimization

        if (value < _count)
          ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));

        if (value == 0)
        {
          _array = new FertilizerType[_defaultCapacity]; // Optimization
          return;
        }
        FertilizerType[] newArray = new FertilizerType[value];
        Array.Copy(_array, newArray, _count);
        _array = newArray;
      }
    }

    public virtual int Count => _count;

    public virtual bool IsFixedSize => false;

    public virtual bool IsReadOnly => false;

    public virtual bool IsSynchronized => false;

    /// <summary>
    /// Bounds are 0 to Count-1, not the capacity; assigning through the setter raises _version and
    /// so ends any running enumeration.
    /// </summary>
    public virtual FertilizerType this[int index]
    {
      get
      {
        ValidateIndex(index); // throws
        return _array[index];
      }

      set
      {
        ValidateIndex(index); // throws
        ++_version;
        _array[index] = value;
      }
    }

    object IList.this[int index]
    {
      get => this[index];
      set => this[index] = value as FertilizerType;
    }

    /// <summary>
    /// The instance itself serves as the lock object, but no member here locks, so callers sharing
    /// it between threads must do so.
    /// </summary>
    public virtual object SyncRoot => this;


    /// <summary>
    /// Returns where the item landed, which equals the previous count. For example, with 32 slots
    /// full, EnsureCapacity(33) doubles the array to 64, the item is stored at 32, and 32 is
    /// returned.
    /// </summary>
    public virtual int Add(FertilizerType value)
    {
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;
      _array[_count] = value;
      return _count++;
    }

    int IList.Add(object value) => Add(value as FertilizerType);

    /// <summary>
    /// Reserves room for the whole source in one step; an empty source changes nothing, not even
    /// _version.
    /// </summary>
    public virtual void AddRange(FertilizerTypeCollection collection)
    {
      if (collection == null)
        ExceptionManager.Throw(new System.ArgumentNullException(Strings.collection));

      if (collection.Count == 0)
        return;

      if (_count + collection.Count > _array.Length)
        EnsureCapacity(_count + collection.Count);

      ++_version;
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }

    public virtual void AddRange(FertilizerType[] array)
    {
      if (array == null)
        ExceptionManager.Throw(new System.ArgumentNullException(Strings.array));

      if (array.Length == 0)
        return;

      if (_count + array.Length > _array.Length)
        EnsureCapacity(_count + array.Length);

      ++_version;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }

    /// <summary>
    /// Only valid when the first Count items are already in default sorted order; a negative result
    /// is the bitwise complement of where the value would be inserted.
    /// </summary>
    public virtual int BinarySearch(FertilizerType value) => Array.BinarySearch(_array, 0, _count, value);

    /// <summary>
    /// Capacity is kept while the used entries are nulled; an already empty list returns before
    /// touching _version.
    /// </summary>
    public virtual void Clear()
    {
      if (_count == 0)
        return; // Optimization

      ++_version;

      Array.Clear(_array, 0, _count);
      _count = 0;
    }

    /// <summary>
    /// Allocates exactly Count slots for the copy, so cloning an empty list gives capacity 0. The
    /// clone shares the FertilizerType objects with the source.
    /// </summary>
    public virtual object Clone()
    {
      FertilizerTypeCollection newColl = new FertilizerTypeCollection(_count);
      Array.Copy(_array, 0, newColl._array, 0, _count);
      newColl._count = _count;
      newColl._version = _version;
      return newColl;
    }

    /// <summary>
    /// Relies on the virtual IndexOf, so a subclass that changes IndexOf also changes what Contains
    /// reports.
    /// </summary>
    public bool Contains(FertilizerType value) => IndexOf(value) >= 0;

    bool IList.Contains(object value) => Contains(value as FertilizerType);

    public virtual void CopyTo(FertilizerType[] array)
    {
      CheckTargetArray(array, 0); // throws
      Array.Copy(_array, array, _count);
    }

    /// <summary>
    /// CheckTargetArray ensures the array has room for all Count items from arrayIndex onward
    /// before anything is copied.
    /// </summary>
    public virtual void CopyTo(FertilizerType[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex); // throws
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    void ICollection.CopyTo(Array array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    public virtual IEnumerator GetEnumerator() => new Enumerator(this);

    /// <summary>
    /// Only the used range is searched, with Array.IndexOf equality, so the null entries past Count
    /// are never matched.
    /// </summary>
    public virtual int IndexOf(FertilizerType value) => Array.IndexOf(_array, value, 0, _count);

    int IList.IndexOf(object value) => IndexOf(value as FertilizerType);

    /// <summary>
    /// Index Count is allowed and adds at the end. With 4 items, Insert(0, x) moves all four one
    /// slot right, stores x in slot 0, and Count becomes 5.
    /// </summary>
    public virtual void Insert(int index, FertilizerType value)
    {
      if (index < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
      if (index > _count)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));

      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;
      if (index < _count)
        Array.Copy(_array, index, _array, index + 1, _count - index);

      _array[index] = value;
      ++_count;
    }

    void IList.Insert(int index, object value) => Insert(index, value as FertilizerType);

    /// <summary>
    /// Only the first equal item is removed; if none matches, nothing happens and _version stays
    /// the same.
    /// </summary>
    public virtual void Remove(FertilizerType value)
    {
      int index = IndexOf(value);
      if (index >= 0)
        this.RemoveAt(index);
    }

    void IList.Remove(object value) => Remove((FertilizerType)value);

    /// <summary>
    /// The count drops first, so it marks the vacated last slot. With 3 items, RemoveAt(0) sets it
    /// to 2, shifts slots 1 and 2 down to 0 and 1, and nulls slot 2.
    /// </summary>
    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index); // throws
      ++_version;
      --_count;
      if (index < _count)
        Array.Copy(_array, index + 1, _array, index, _count - index);

      _array[_count] = null;
    }

    /// <summary>
    /// With 6 items, RemoveRange(1, 2) sets the count to 4, moves the 3 items at slots 3 to 5 down
    /// to slots 1 to 3, and clears slots 4 and 5. Removing from the end skips the move.
    /// </summary>
    public virtual void RemoveRange(int index, int count)
    {
      if (index < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

      if (count < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

      if (index + count > _count)
        ExceptionManager.Throw(new System.ArgumentException(Strings.argumentInvalidRange));

      if (count == 0)
        return;

      ++_version;
      _count -= count;
      if (index < _count)
        Array.Copy(_array, index + count, _array, index, _count - index);

      Array.Clear(_array, _count, count);
    }

    public virtual void Reverse()
    {
      if (_count <= 1)
        return; // Optimization

      ++_version;
      Array.Reverse(_array, 0, _count);
    }

    /// <summary>
    /// After validation, a range of 0 or 1 items returns without raising _version, leaving
    /// enumerators valid.
    /// </summary>
    public virtual void Reverse(int index, int count)
    {
      if (index < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

      if (count < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

      if (index + count > _count)
        ExceptionManager.Throw(new System.ArgumentException(Strings.argumentInvalidRange));

      if (count <= 1 || _count <= 1)
        return; // Optimization

      ++_version;
      Array.Reverse(_array, index, count);
    }

    /// <summary>
    /// Sorts only the used range with each element's own comparison; Array.Sort is unstable, so
    /// equal items may swap.
    /// </summary>
    public virtual void Sort()
    {
      if (_count <= 1)
        return; // Optimization

      ++_version;
      Array.Sort(_array, 0, _count);
    }

    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
        return; // Optimization

      ++_version;
      Array.Sort(_array, 0, _count, comparer);
    }

    /// <summary>
    /// The range is validated against Count; ranges too small to reorder return before _version is
    /// raised.
    /// </summary>
    public virtual void Sort(int index, int count, IComparer comparer)
    {
      if (index < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

      if (count < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

      if (index + count > _count)
        ExceptionManager.Throw(new System.ArgumentException(Strings.argumentInvalidRange));

      if (count <= 1 || _count <= 1)
        return; // Optimization

      ++_version;
      Array.Sort(_array, index, count, comparer);
    }

    /// <summary>
    /// Returns a new array of exactly Count items, apart from the collection's later changes,
    /// though the elements are shared.
    /// </summary>
    public virtual FertilizerType[] ToArray()
    {
      FertilizerType[] newArray = new FertilizerType[_count];
      Array.Copy(_array, newArray, _count);
      return newArray;
    }

    /// <summary>
    /// Sets Capacity to Count; an empty list therefore ends up with 16 slots by the setter's rule
    /// for 0.
    /// </summary>
    public virtual void TrimToSize() => this.Capacity = _count;

    #region IEnumerator 

    /// <summary>
    /// Begins at -1, before the first item; Current is only valid after MoveNext has returned true.
    /// </summary>
    [Serializable]
    sealed class Enumerator : IEnumerator
    {
      readonly FertilizerTypeCollection _collection;
      readonly int _version;
      int _index;

      internal Enumerator(FertilizerTypeCollection collection)
      {
        _collection = collection;
        _version = collection._version;
        _index = -1;
      }

      /// <summary>
      /// Checks position first, then version, so reading before the first MoveNext or past the end
      /// reports the element error even if the list also changed.
      /// </summary>
      public FertilizerType Current
      {
        get
        {
          _collection.CheckEnumIndex(_index); // throws
          _collection.CheckEnumVersion(_version); // throws
          return _collection[_index];
        }
      }

      object IEnumerator.Current => this.Current;

      /// <summary>
      /// The index rises before the test, so with 1 item the calls return true, then false, and
      /// _index moves past Count.
      /// </summary>
      public bool MoveNext()
      {
        _collection.CheckEnumVersion(_version);
        return ++_index < _collection.Count;
      }

      public void Reset()
      {
        _collection.CheckEnumVersion(_version);
        _index = -1;
      }
    } // Enumerator

    #endregion

    #region Non-vertion number validators

    void CheckEnumIndex(int index)
    {
      if (index < 0 || index >= _count)
        ExceptionManager.Throw(new System.InvalidOperationException(Strings.enumeratorCollectionElement));
    }

    void CheckEnumVersion(int version)
    {
      if (version != _version)
        ExceptionManager.Throw(new System.InvalidOperationException(Strings.enumeratorInvalidated));
    }

    /// <summary>
    /// With 4 items and a target of length 6, arrayIndex 2 passes (6 - 2 = 4 free slots), while 3
    /// fails the space check.
    /// </summary>
    void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null)
        ExceptionManager.Throw(new System.ArgumentNullException(Strings.array));

      if (array.Rank > 1)
        ExceptionManager.Throw(new System.ArgumentException(Strings.argumentMultidimensional, Strings.array));

      if (arrayIndex < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));

      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length)
        ExceptionManager.Throw(new System.ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));

      if (_count > array.Length - arrayIndex)
        ExceptionManager.Throw(new System.ArgumentException(Strings.argumentSectionCollection, Strings.array));
    }

    /// <summary>
    /// Doubles the array unless that is still below the minimum. 32 slots needing 33 gives 64; 8
    /// slots needing 40 gives 40; an empty array gives 16.
    /// </summary>
    void EnsureCapacity(int minimum)
    {
      int newCapacity = (_array.Length == 0) ? _defaultCapacity : (_array.Length * 2);
      if (newCapacity < minimum)
        newCapacity = minimum;

      this.Capacity = newCapacity;
    }

    /// <summary>
    /// Restricts indexes to 0 to Count-1, so the unused tail of the array can never be read or
    /// written through the indexer.
    /// </summary>
    void ValidateIndex(int index)
    {
      if (index < 0)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
      if (index >= _count)
        ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
    }   

    #endregion

  } // FertilizerTypeCollection
}
