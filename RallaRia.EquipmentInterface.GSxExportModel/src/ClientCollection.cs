using System;
using System.Collections;

using RallaRia.Exceptions;
using Strings = RallaRia.EIC.Models.Models;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>Specify a collection of Client objects</summary>
  [Serializable]
  public class ClientCollection : IList, ICloneable
  {
    /// <summary>DefaultCapacity of the collection</summary>
    private const int _defaultCapacity = 16;

    /// <summary>The array to hold the collection objects</summary>
    private Client[] _array;

    /// <summary>Number of objects in the collection</summary>
    private int _count;

    /// <summary>Version of the collection</summary>
    private int _version;

    /// <summary>Default construtor</summary>
    public ClientCollection()
    {
      // A fresh list gets 16 slots, so the first 16 adds never reallocate.
      _array = new Client[_defaultCapacity];
    }

    /// <summary>Construtor</summary>
    /// <paramname="capacity">capacity of collection</param>
    public ClientCollection(int capacity)
    {
      // A capacity of zero is allowed. The first Add then grows the array to the default 16
      // through EnsureCapacity.
      if (capacity < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
      }

      _array = new Client[capacity];
    }

    /// <summary>Construtor</summary>
    /// <paramname="collection">a section of the collection</param>
    public ClientCollection(ClientCollection collection)
    {
      if (collection == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
      }

      // The array is sized exactly to the source count so AddRange copies without growing. An
      // empty source leaves a zero-length array.
      _array = new Client[collection.Count];
      AddRange(collection);
    }

    /// <summary>Construtor</summary>
    /// <paramname="array">an array of Client</param>
    public ClientCollection(Client[] array)
    {
      if (array == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(Strings.array));
      }

      _array = new Client[array.Length];
      AddRange(array);
    }

    /// <summary>Gets the array of the collection</summary>
    protected virtual Client[] InnerArray
    {
      get { return this._array; }
    }

    #region IList implementation
    /// <summary>
    /// Gets or sets the Capacity.
    /// </summary>
    /// <value>The capacity of the collection.</value>
    /// <exception cref="System.ArgumentOutOfRangeException"> when capacity below Count.</exception>
    public virtual int Capacity
    {
      get { return _array.Length; }
      set
      {
        // Setting the current capacity does nothing and keeps the same backing array.
        if (value == _array.Length)
        {
          return;
        }

        // Capacity may not drop below Count, because the items past the new length would be lost.
        if (value < _count)
        {
          ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));
        }

        // Zero can only get here when the list is empty. It yields a new 16-slot array, not an
        // empty one.
        if (value == 0)
        {
          _array = new Client[_defaultCapacity];
          return;
        }

        Client[] newArray = new Client[value];
        // Only the first _count slots are copied. Every slot after them in the new array is null.
        Array.Copy(_array, newArray, _count);
        _array = newArray;
      }
    }
    #endregion

    #region ICollection implementation
    /// <summary>Gets a value indicating whether this instance is synchronized.</summary>
    /// <value><c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
    public virtual bool IsSynchronized
    {
      get { return false; }
    }

    /// <summary>Gets the number of items in the collection.</summary>
    /// <value>The count.</value>
    public virtual int Count
    {
      get { return _count; }
    }
    #endregion

    #region IList implementation
    /// <summary>
    /// Gets a value indicating whether this instance is fixed size.
    /// </summary>
    /// <value><c>true</c> if this instance is fixed size; otherwise, <c>false</c>.</value>
    public virtual bool IsFixedSize
    {
      get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is read only.
    /// </summary>
    /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
    public virtual bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Gets or sets the Client at the specified index.
    /// </summary>
    public virtual Client this[int index]
    {
      get
      {
        ValidateIndex(index);
        return _array[index];
      }

      set
      {
        ValidateIndex(index);
        // Even replacing an item bumps the version, so any open enumerator fails on its next step.
        ++_version;
        _array[index] = value;
      }
    }

    /// <summary>Gets or sets the IList value</summary>
    /// <value>The IList value.</value>
    object IList.this[int index]
    {
      get { return this[index]; }
      // The "as" cast turns a value of any other type into null, and that null is stored.
      set { this[index] = value as Client; }
    }
    #endregion

    #region ICollection implementation
    /// <summary>
    /// Gets an object that can be used to synchronize access to the collection.
    /// </summary>
    public virtual object SyncRoot
    {
      get { return this; }
    }
    #endregion

    #region IList implementation
    /// <summary>
    /// Adds the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    public virtual int Add(Client value)
    {
      // The list grows only when every slot is used, so most adds just write into the array.
      if (_count == _array.Length)
      {
        EnsureCapacity(_count + 1);
      }

      ++_version;
      _array[_count] = value;
      // This returns the slot the item went into before Count moves on. With Count 3, it returns 3
      // and Count becomes 4.
      return _count++;
    }

    /// <summary>
    /// Adds the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    int IList.Add(Object value)
    {
      return Add(value as Client);
    }
    #endregion

    #region Collection
    /// <summary>
    /// Adds the range.
    /// </summary>
    /// <param name="collection">The collection.</param>
    public virtual void AddRange(ClientCollection collection)
    {
      if (collection == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
      }

      // An empty source changes nothing and does not bump the version, so open enumerators stay
      // valid.
      if (collection.Count == 0)
      {
        return;
      }

      if (_count + collection.Count > _array.Length)
      {
        EnsureCapacity(_count + collection.Count);
      }

      ++_version;
      // This reads the source's InnerArray but copies only its Count items, so unused slots there
      // are never taken.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }

    /// <summary>
    /// Adds the range.
    /// </summary>
    /// <param name="array">The array.</param>
    public virtual void AddRange(Client[] array)
    {
      if (array == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(Strings.array));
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
    /// Binaries the search.
    /// </summary>
    /// <param name="value">The value.</param>
    public virtual int BinarySearch(Client value)
    {
      // The result is only meaningful if the live items are sorted in the order Client compares
      // by. A miss gives the bitwise complement of the insert point.
      return Array.BinarySearch(this._array, 0, this._count, value);
    }

    /// <summary>
    /// Clears this instance.
    /// </summary>
    public virtual void Clear()
    {
      // Clearing an empty list leaves the version alone.
      if (_count == 0)
      {
        return;
      }

      ++_version;
      // Nulling the used slots drops the references, so removed clients can be collected. Capacity
      // stays the same.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    public virtual object Clone()
    {
      // The clone's capacity equals Count. It holds the same Client references, so a change to an
      // item shows in both lists.
      ClientCollection collection = new ClientCollection(_count);
      Array.Copy(_array, 0, collection._array, 0, _count);
      collection._count = _count;
      // The clone carries on the version number but has its own counter from here.
      collection._version = _version;
      return collection;
    }

    /// <summary>
    /// Contains the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    public bool Contains(Client value)
    {
      return (IndexOf(value) >= 0);
    }

    /// <summary>
    /// Contains the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    bool IList.Contains(Object value)
    {
      return Contains(value as Client);
    }

    /// <summary>
    /// Copies to.
    /// </summary>
    /// <param name="array">The array.</param>
    public virtual void CopyTo(Client[] array)
    {
      CheckTargetArray(array, 0);
      // This copies Count items to the start of the target. CheckTargetArray has already made sure
      // they fit.
      Array.Copy(this._array, array, _count);
    }

    /// <summary>
    /// Copies to.
    /// </summary>
    /// <param name="array">The array.</param>
    /// <param name="arrayIndex">Index of the array.</param>
    public virtual void CopyTo(Client[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    /// <summary>
    /// Copies to.
    /// </summary>
    /// <param name="array">The array.</param>
    /// <param name="arrayIndex">Index of the array.</param>
    void ICollection.CopyTo(Array array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    public virtual IEnumerator GetEnumerator()
    {
      return new Enumerator(this);
    }

    /// <summary>
    /// Indexes the of.
    /// </summary>
    /// <param name="value">The value.</param>
    public virtual int IndexOf(Client value)
    {
      // Only the live range is searched, so the null slots past Count are never matched.
      return Array.IndexOf(_array, value, 0, _count);
    }

    /// <summary>
    /// Indexes the of.
    /// </summary>
    /// <param name="value">The value.</param>
    int IList.IndexOf(Object value)
    {
      return IndexOf(value as Client);
    }

    /// <summary>
    /// Insert the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="value">The value.</param>
    /// <exception cref="System.ArgumentOutOfRangeException"> if index argument is out of range</exception>
    public virtual void Insert(int index, Client value)
    {
      if (index < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
      }

      // An index equal to Count is accepted and appends at the end.
      if (index > _count)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
      }

      if (_count == _array.Length)
      {
        EnsureCapacity(_count + 1);
      }

      ++_version;
      if (index < _count)
      {
        // This shifts the tail right by one to open the slot. Capacity was ensured above, so the
        // last item has room.
        Array.Copy(_array, index, _array, index + 1, _count - index);
      }

      _array[index] = value;
      _count++;
    }

    /// <summary>
    /// Insert the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="value">The value.</param>
    void IList.Insert(int index, Object value)
    {
      Insert(index, value as Client);
    }

    /// <summary>
    /// Remove the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    public virtual void Remove(Client value)
    {
      var index = IndexOf(value);
      if (index >= 0)
      {
        RemoveAt(index);
      }
    }

    /// <summary>
    /// Remove the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    void IList.Remove(Object value)
    {
      // Unlike the other IList members, this uses a direct cast, so a value of another type throws
      // instead of becoming null.
      Remove((Client)value);
    }

    /// <summary>
    /// Remove the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);
      ++_version;

      // Count is decremented before the compare. With Count 5 and index 2, Count becomes 4 and the
      // 2 items from slot 3 move down to slot 2.
      if (index < --_count)
      {
        Array.Copy(_array, index + 1, _array, index, _count - index);
      }

      // After the shift, the old last slot holds a stale reference, so it is cleared.
      _array[_count] = null;
    }

    /// <summary>
    /// Remove the range.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="count">The count.</param>
    public virtual void RemoveRange(int index, int count)
    {
      if (index < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
      }

      if (count < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
      }

      // The range index..index+count must lie within the live items.
      if (index + count > _count)
      {
        ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
      }

      if (count == 0)
      {
        return;
      };

      ++_version;
      // With Count 6, index 1 and count 2, Count becomes 4. The 3 items from slot 3 move to slot
      // 1, and then slots 4 and 5 are cleared.
      _count -= count;

      if (index < _count)
      {
        Array.Copy(_array, index + count, _array, index, _count - index);
      }

      Array.Clear(_array, _count, count);
    }

    /// <summary>
    /// Reverses this instance.
    /// </summary>
    public virtual void Reverse()
    {
      if (_count <= 1)
      {
        return;
      }

      ++_version;
      Array.Reverse(_array, 0, _count);
    }

    /// <summary>
    /// Reverses the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="count">The count.</param>
    public virtual void Reverse(int index, int count)
    {
      if (index < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
      }

      if (count < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
      }

      if (index + count > _count)
      {
        ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
      }

      // A range of one item or less is left untouched, without a version bump.
      if (count <= 1 || _count <= 1)
      {
        return;
      }

      ++_version;
      Array.Reverse(_array, index, count);
    }

    /// <summary>
    /// Sorts this instance.
    /// </summary>
    public virtual void Sort()
    {
      if (_count <= 1)
      {
        return;
      }

      ++_version;
      // The default sort needs Client to implement IComparable. If it does not, Array.Sort throws
      // InvalidOperationException.
      Array.Sort(_array, 0, _count);
    }

    /// <summary>
    /// Sorts the specified comparer.
    /// </summary>
    /// <param name="comparer">The comparer.</param>
    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
      {
        return;
      }

      ++_version;
      // A null comparer makes Array.Sort use the default comparison.
      Array.Sort(_array, 0, _count, comparer);
    }

    /// <summary>
    /// Sorts the specified index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="count">The count.</param>
    /// <param name="comparer">The comparer.</param>
    public virtual void Sort(int index, int count, IComparer comparer)
    {
      if (index < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
      }

      if (count < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
      }

      if (index + count > _count)
      {
        ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
      }

      if (count <= 1 || _count <= 1)
      {
        return;
      }

      ++_version;
      Array.Sort(_array, index, count, comparer);
    }

    /// <summary>
    /// Toes the array.
    /// </summary>
    public virtual Client[] ToArray()
    {
      Client[] array = new Client[_count];
      Array.Copy(this._array, array, _count);
      return array;
    }

    /// <summary>
    /// Trims to size.
    /// </summary>
    public virtual void TrimToSize()
    {
      // On an empty list this goes through the zero case of Capacity and leaves 16 slots.
      Capacity = _count;
    }
    #endregion

    /// <summary>
    /// Checks the enumerator index.
    /// </summary>
    /// <param name="index">The index.</param>
    private void CheckEnumIndex(int index)
    {
      // The index is -1 before the first MoveNext and equals Count after the last one. Both are
      // rejected.
      if (index < 0 || index >= _count)
      {
        ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
      }
    }

    /// <summary>
    /// Checks the enumerator version.
    /// </summary>
    /// <param name="version">The version.</param>
    private void CheckEnumVersion(int version)
    {
      if (version != _version)
      {
        ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
      }
    }

    /// <summary>
    /// Checks the target array.
    /// </summary>
    /// <param name="array">The array.</param>
    /// <param name="arrayIndex">Index of the array.</param>
    private void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(Strings.array));
      }

      if (array.Rank > 1)
      {
        ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
      }

      if (arrayIndex < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
      }

      if (arrayIndex > array.Length)
      {
        ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
      }

      // The items must fit after arrayIndex. With a length of 10, index 7 and Count 4, only 3
      // slots are free, so this throws.
      if (_count > array.Length - arrayIndex)
      {
        ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
      }
    }

    /// <summary>
    /// Ensures the capacity.
    /// </summary>
    /// <paramname="minimum">The minimum.</parma>
    private void EnsureCapacity(int minimum)
    {
      // Growth doubles the array, or starts at 16 from an empty array. If doubling is still short,
      // the exact minimum is used: Count 10 and length 16 plus 40 more needs 50, and 32 is too
      // small, so the new capacity is 50.
      int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

      if (capacity < minimum)
      {
        capacity = minimum;
      }

      Capacity = capacity;
    }

    /// <summary>
    /// Validates the index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <exception cref="System.ArgumentOutOfRangeException"> when index < 0.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException"> when index > Count.</exception>
    private void ValidateIndex(int index)
    {
      if (index < 0)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
      }

      // Count itself is rejected. Only live items are addressable through the indexer.
      if (index >= _count)
      {
        ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
      }
    }

    #region Nested Classes

    /// <summary>
    /// Enumerator Class
    /// </summary>
    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
      /// <summary>
      /// The collection
      /// </summary>
      private readonly ClientCollection _collection;
      private readonly int _version;
      private int _index;

      /// <summary>
      /// Initializes a new instance of the <see cref="Enumerator"/> class.
      /// </summary>
      /// <paramname="collection">The collection.</param>
      internal Enumerator(ClientCollection collection)
      {
        _collection = collection;
        // The enumerator records the version at creation. Any later change to the list makes it
        // throw.
        _version = collection._version;
        _index = -1;
      }

      /// <summary>
      /// Gets the Current element.
      /// </summary>
      /// <value>The current.</value>
      public Client Current
      {
        get
        {
          // Position is checked before version, so reading Current outside the range reports the
          // position error first.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);
          return _collection[_index];
        }
      }

      /// <summary>
      /// Gets the current.
      /// </summary>
      /// <value>The current.</value>
      object IEnumerator.Current
      {
        get { return Current; }
      }

      /// <summary>
      /// Moves the next.
      /// </summary>
      public bool MoveNext()
      {
        _collection.CheckEnumVersion(_version);
        // This returns false once the index passes the last item. Each call still checks the
        // version first.
        return (++_index < _collection.Count);
      }

      /// <summary>
      /// resets the index
      /// </summary>
      public void Reset()
      {
        // Reset also fails after the list has changed, so a stale enumerator cannot be reused.
        _collection.CheckEnumVersion(_version);
        _index = -1;
      }
    }
    #endregion
  }
}
