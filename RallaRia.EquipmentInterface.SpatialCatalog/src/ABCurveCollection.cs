/*
 * Stores ABCurve references in a growable array whose first _count slots hold the items. The items
 * are reachable through typed members and through the non-generic IList and ICollection
 * interfaces, which pass calls on to the typed members, mostly via an `as` cast. Growth goes
 * through EnsureCapacity, which doubles the array (or starts it at 16) and resizes it through the
 * Capacity setter. Every method that changes the contents or their order increments _version, and
 * the nested Enumerator stops working once that number differs from the one it captured. Removal
 * shifts the tail down and nulls the slots it vacates.
 */
#region Using Directives

using System;
using System.Collections;
using System.Security.Permissions;

using RallaRia.Exceptions;

#endregion

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
  //-----------------------------------------------------------------
  //	The A-B Curve Collection class.
  //-----------------------------------------------------------------
  [Serializable]
  public class ABCurveCollection : IList, ICloneable
  {
    #region Fields

    /// <summary>
    /// Starting size for the parameterless constructor, for growth from an empty array, and for
    /// Capacity set to 0.
    /// </summary>
    private const int _defaultCapacity = 16;
    /// <summary>
    /// Backing store; only indexes 0 to _count - 1 hold items, and the removal methods null out the
    /// slots they vacate past that range.
    /// </summary>
    private ABCurve[] _array;
    private int _count;
    /// <summary>
    /// Change counter checked by Enumerator; every content or order change bumps it, but a change
    /// of Capacity does not.
    /// </summary>
    private int _version;
    #endregion

    #region Constructors

    public ABCurveCollection
    (
    )
    {
      // Initializes a new instance of the ABCurveCollection class.
      _array = new ABCurve[_defaultCapacity];
    }
    //-----------------------------------------------------------------
    public ABCurveCollection
    (
      int capacity
    )
    {
      // A capacity of 0 is accepted and gives an empty array; the first Add then grows it to 16
      // through EnsureCapacity.
      if (capacity < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity,
            capacity, Strings.argumentNegative));

      _array = new ABCurve[capacity];
    }
    //-----------------------------------------------------------------
    public ABCurveCollection
    (
      ABCurveCollection collection
    )
    {
      if (collection == null)
        ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

      // The array is sized to exactly the source count, so the AddRange below never needs to grow
      // it.
      _array = new ABCurve[collection.Count];
      AddRange(collection);
    }
    //-----------------------------------------------------------------
    public ABCurveCollection
    (
      ABCurve[] array
    )
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException(Strings.array));

      // Sized exactly as in the copy constructor; the source array's references are copied, so
      // later changes to the source array's slots do not affect this collection.
      _array = new ABCurve[array.Length];
      AddRange(array);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Lets AddRange read another collection's backing array directly; only its first Count slots
    /// are meaningful.
    /// </summary>
    protected virtual ABCurve[] InnerArray
    {
      get
      {
        return _array;
      }
    }

    public virtual int Capacity
    {
      get
      {
        return _array.Length;
      }
      set
      {
        // Setting the current length does nothing, so TrimToSize on a full array allocates
        // nothing.
        if (value == _array.Length)
          return;

        if (value < _count)
          ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity,
              value, Strings.valueLessThanCount));

        // Zero becomes the default size rather than an empty array; for example TrimToSize on an
        // empty collection leaves 16 slots, not 0.
        if (value == 0)
        {
          _array = new ABCurve[_defaultCapacity];
          return;
        }

        // Only the _count live items are copied, and the rest of the new array starts null; open
        // enumerators stay valid because _version is untouched.
        ABCurve[] newArray = new ABCurve[value];
        Array.Copy(_array, newArray, _count);
        _array = newArray;
      }
    }

    public virtual int Count
    {
      get
      {
        return _count;
      }
    }

    public virtual bool IsFixedSize
    {
      get
      {
        return false;
      }
    }

    public virtual bool IsReadOnly
    {
      get
      {
        return false;
      }
    }

    public virtual bool IsSynchronized
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Reads and writes are limited to 0..Count-1 by ValidateIndex, so the setter cannot append
    /// (Add or Insert do that); null is stored as given.
    /// </summary>
    public virtual ABCurve this[int index]
    {
      get
      {
        ValidateIndex(index);
        return _array[index];
      }
      set
      {
        ValidateIndex(index);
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
        // A value that is not an ABCurve becomes null through the as cast and is stored as null
        // rather than rejected.
        this[index] = value as ABCurve;
      }
    }

    public virtual object SyncRoot
    {
      get
      {
        // None of the members here take a lock, which matches IsSynchronized returning false;
        // callers that share the collection lock on this object themselves.
        return this;
      }
    }
    #endregion

    #region Methods

    public virtual int Add
    (
      ABCurve value
    )
    {
      // Growth happens only when the array is full; e.g. with 16 items in 16 slots the array
      // doubles to 32 before the new item goes into slot 16.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;
      _array[_count] = value;
      // The post-increment returns the slot the item went into, which is its index, and then
      // updates the count.
      return _count++;
    }
    //-----------------------------------------------------------------
    int IList.Add
    (
      object value
    )
    {
      // Non-ABCurve objects are added as null entries, and the returned index counts them like any
      // other item.
      return Add(value as ABCurve);
    }
    //-----------------------------------------------------------------
    public virtual void AddRange
    (
      ABCurveCollection collection
    )
    {
      if (collection == null)
        ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

      if (collection.Count == 0)
        return;

      // Grows to at least the combined size; e.g. 10 items in 16 slots plus 20 more asks for 30,
      // and doubling to 32 covers it.
      if (_count + collection.Count > _array.Length)
        EnsureCapacity(_count + collection.Count);

      ++_version;
      // The other collection's backing array is read directly, limited to its Count, and its items
      // are appended as shared references.
      Array.Copy(collection.InnerArray, 0, _array, _count,
          collection.Count);
      _count += collection.Count;
    }
    //-----------------------------------------------------------------
    public virtual void AddRange
    (
      ABCurve[] array
    )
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
    //-----------------------------------------------------------------
    public virtual int BinarySearch
    (
      ABCurve value
    )
    {
      // Meaningful only if the live range is sorted by the same default ordering Sort uses; as
      // with Array.BinarySearch, a miss returns the bitwise complement of the insertion point.
      return Array.BinarySearch(_array, 0, _count, value);
    }
    //-----------------------------------------------------------------
    public virtual void Clear
    (
    )
    {
      if (_count == 0)
        return;
      ++_version;
      // Clearing the used slots drops their references, and the capacity stays the same.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }
    //-----------------------------------------------------------------
    public virtual object Clone
    (
    )
    {
      // The clone is sized to the current count rather than the capacity and shares the ABCurve
      // references; copying _version affects no enumerator, since each one is tied to its own
      // collection.
      ABCurveCollection clone = new ABCurveCollection(_count);
      Array.Copy(_array, 0, clone._array, 0, _count);
      clone._count = _count;
      clone._version = _version;
      return clone;
    }
    //-----------------------------------------------------------------
    public bool Contains
    (
      ABCurve value
    )
    {
      // Goes through IndexOf, so matching uses Equals, and a null value finds the first null
      // entry.
      return (IndexOf(value) >= 0);
    }
    //-----------------------------------------------------------------
    bool IList.Contains
    (
      object value
    )
    {
      return Contains(value as ABCurve);
    }
    //-----------------------------------------------------------------
    public virtual void CopyTo
    (
      ABCurve[] array
    )
    {
      // The target must hold at least Count items from index 0; items go to the front and any
      // later slots are left untouched.
      CheckTargetArray(array, 0);
      Array.Copy(_array, array, _count);
    }
    //-----------------------------------------------------------------
    public virtual void CopyTo
    (
      ABCurve[] array,
      int arrayIndex
    )
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    //-----------------------------------------------------------------
    void ICollection.CopyTo
    (
      Array array,
      int arrayIndex
    )
    {
      // Same checks as the typed overloads; a target whose element type cannot hold ABCurve is
      // left for Array.Copy to reject.
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    //-----------------------------------------------------------------
    public virtual IEnumerator GetEnumerator
    (
    )
    {
      // Each enumerator captures the current _version, so any change to the collection after this
      // call makes its next MoveNext, Reset or Current fail.
      return new Enumerator(this);
    }
    //-----------------------------------------------------------------
    IEnumerator IEnumerable.GetEnumerator
    (
    )
    {
      return GetEnumerator();
    }
    //-----------------------------------------------------------------
    public virtual int IndexOf
    (
      ABCurve value
    )
    {
      return Array.IndexOf(_array, value, 0, _count);
    }
    //-----------------------------------------------------------------
    int IList.IndexOf
    (
      object value
    )
    {
      return IndexOf(value as ABCurve);
    }
    //-----------------------------------------------------------------
    public virtual void Insert
    (
      int index,
      ABCurve value
    )
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
            index, Strings.argumentNegative));

      // An index equal to Count is allowed and means append.
      if (index > _count)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
            index, Strings.argumentCount));

      // Growth comes before the shift so that the shift has room for one more item.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);
      ++_version;

      if (index < _count)
        Array.Copy(_array, index, _array, index + 1, _count - index);
      _array[index] = value;
      _count++;
    }
    //-----------------------------------------------------------------
    void IList.Insert
    (
      int index,
      object value
    )
    {
      Insert(index, value as ABCurve);
    }
    //-----------------------------------------------------------------
    public virtual void Remove
    (
      ABCurve value
    )
    {
      int index = IndexOf(value);

      if (index >= 0)
        RemoveAt(index);
    }
    //-----------------------------------------------------------------
    void IList.Remove
    (
      object value
    )
    {
      // Unlike the other IList members this uses a direct cast, so a value of another type raises
      // InvalidCastException instead of being treated as null.
      Remove((ABCurve)value);
    }
    //-----------------------------------------------------------------
    public virtual void RemoveAt
    (
      int index
    )
    {
      ValidateIndex(index);
      ++_version;

      // _count is decremented before the comparison; e.g. with 5 items and index 1 the count drops
      // to 4 and items 2..4 shift down to 1..3, while removing the last item skips the copy.
      if (index < --_count)
        Array.Copy(_array, index + 1, _array, index, _count - index);
      _array[_count] = null;
    }
    //-----------------------------------------------------------------
    public virtual void RemoveRange
    (
      int index,
      int count
    )
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
            index, Strings.argumentNegative));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count,
            count, Strings.argumentNegative));

      // index + count may equal Count, which covers a range ending at the last item.
      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

      if (count == 0)
        return;
      ++_version;
      // E.g. 10 items, index 2, count 3: the count drops to 7, items 5..9 move to 2..6, and slots
      // 7..9 are then cleared.
      _count -= count;

      if (index < _count)
        Array.Copy(_array, index + count, _array, index, _count - index);
      Array.Clear(_array, _count, count);
    }
    //-----------------------------------------------------------------
    public virtual void Reverse
    (
    )
    {
      if (_count <= 1)
        return;

      ++_version;
      Array.Reverse(_array, 0, _count);
    }
    //-----------------------------------------------------------------
    public virtual void Reverse
    (
      int index,
      int count
    )
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
            index, Strings.argumentNegative));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count,
            count, Strings.argumentNegative));

      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException(
            Strings.argumentInvalidRange));

      // A range of 0 or 1 items is its own reverse, so it returns without bumping _version.
      if (count <= 1 || _count <= 1)
        return;
      ++_version;
      Array.Reverse(_array, index, count);
    }
    //-----------------------------------------------------------------
    public virtual void Sort
    (
    )
    {
      if (_count <= 1)
        return;

      ++_version;
      // Uses the elements' default comparer, so the ordering comes from ABCurve's IComparable;
      // only the live range is sorted, never the null tail.
      Array.Sort(_array, 0, _count);
    }
    //-----------------------------------------------------------------
    public virtual void Sort
    (
      IComparer comparer
    )
    {
      if (_count <= 1)
        return;

      ++_version;
      // A null comparer falls back to the default comparer, as Array.Sort does.
      Array.Sort(_array, 0, _count, comparer);
    }
    //-----------------------------------------------------------------
    public virtual void Sort
    (
      int index,
      int count,
      IComparer comparer
    )
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index,
            index, Strings.argumentNegative));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count,
            count, Strings.argumentNegative));

      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException(
            Strings.argumentInvalidRange));

      if (count <= 1 || _count <= 1)
        return;
      ++_version;
      Array.Sort(_array, index, count, comparer);
    }
    //-----------------------------------------------------------------
    public virtual ABCurve[] ToArray
    (
    )
    {
      // The result is a new array of exactly Count items; changing it leaves the collection alone,
      // though the ABCurve objects are shared.
      ABCurve[] array = new ABCurve[_count];
      Array.Copy(_array, array, _count);
      return array;
    }
    //-----------------------------------------------------------------
    public virtual void TrimToSize
    (
    )
    {
      Capacity = _count;
    }
    //-----------------------------------------------------------------

    private void CheckEnumIndex
    (
      int index
    )
    {
      // Fails for Current before the first MoveNext (index -1) or after MoveNext has returned
      // false.
      if (index < 0 || index >= _count)
      {
        ExceptionManager.Throw(new InvalidOperationException(
            Strings.enumeratoCollectionElement));
      }
    }
    //-----------------------------------------------------------------

    private void CheckEnumVersion
    (
      int version
    )
    {
      if (version != _version)
      {
        ExceptionManager.Throw(new InvalidOperationException(
            Strings.enumeratorInvalidated));
      }
    }
    //-----------------------------------------------------------------

    private void CheckTargetArray
    (
      Array array,
      int arrayIndex
    )
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException(Strings.array));

      // Multidimensional targets are rejected before any copying.
      if (array.Rank > 1)
        ExceptionManager.Throw(new ArgumentException(
            Strings.argumentMultidimensional, Strings.array));

      if (arrayIndex < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex,
            arrayIndex, Strings.argumentNegative));
      }

      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length)
      {
        ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength,
            Strings.arrayIndex));
      }

      // E.g. with 3 items and a target of length 5, arrayIndex 2 leaves exactly 3 slots and
      // passes, while arrayIndex 3 fails.
      if (_count > array.Length - arrayIndex)
      {
        ExceptionManager.Throw(new ArgumentException(
            Strings.argumentSectionCollection, Strings.array));
      }
    }
    //-----------------------------------------------------------------

    private void EnsureCapacity
    (
      int minimum
    )
    {
      // An empty array restarts at 16; otherwise the length doubles, and if that still falls short
      // the requested minimum is used, e.g. length 16 with minimum 40 gives 40.
      int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

      if (newCapacity < minimum)
        newCapacity = minimum;
      Capacity = newCapacity;
    }
    //-----------------------------------------------------------------

    private void ValidateIndex
    (
      int index
    )
    {
      // Shared bounds check for the indexer and RemoveAt; valid indexes are 0..Count-1, so an
      // empty collection rejects every index.
      if (index < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(
            Strings.index, index, Strings.argumentNegative));
      }

      if (index >= _count)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(
            Strings.index, index, Strings.argumentCount));
      }
    }
    #endregion

    #region Nested Types

    /// <summary>
    /// Reads through the owning collection rather than a copy, so it sees the current items and
    /// detects changes by comparing version numbers.
    /// </summary>
    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
      #region Private Fields

      private readonly ABCurveCollection _collection;
      private readonly int _version;
      private int _index;
      #endregion

      #region Constructors

      internal Enumerator
      (
        ABCurveCollection collection
      )
      {
        _collection = collection;
        _version = collection._version;
        // -1 places the enumerator before the first item, so MoveNext must be called before
        // Current.
        _index = -1;
      }
      #endregion

      #region Properties

      public ABCurve Current
      {
        get
        {
          // The index check runs before the version check, so reading Current before MoveNext
          // reports the position error even if the collection has changed.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);
          return _collection[_index];
        }
      }

      object IEnumerator.Current
      {
        get
        {
          return Current;
        }
      }
      #endregion

      #region Methods

      public bool MoveNext
      (
      )
      {
        _collection.CheckEnumVersion(_version);
        // The index keeps rising on calls past the end, and each such call still returns false.
        return (++_index < _collection.Count);
      }
      //-----------------------------------------------------------------

      public void Reset
      (
      )
      {
        // Reset also fails after the collection changes; it does not take up the new version.
        _collection.CheckEnumVersion(_version);
        _index = -1;
      }
      #endregion
    }
    #endregion
  }
}
