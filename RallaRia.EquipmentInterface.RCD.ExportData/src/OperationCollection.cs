using System;
using System.Collections;

using RallaRia.Exceptions;




namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  /// <summary>
  /// Represents a collection of RallaRia.EquipmentInterface.RCD.ExportData.Operation objects.
  /// </summary>
  [Serializable]
  public class OperationCollection : IList, ICloneable
  {
    #region Member Variables
    /// <summary>
    /// Used by the default constructor, by Capacity when it is set to 0, and as the first size when
    /// an empty backing array has to grow.
    /// </summary>
    private const int _defaultCapacity = 16;
    private Operation[] _array;
    private int _count;
    /// <summary>
    /// Incremented on every change to contents or order. Enumerators compare it to the value they
    /// captured, so any change ends an open enumeration.
    /// </summary>
    private int _version;
    #endregion

    #region Constructors
    /// <summary>Default constructor. Sets the Capacity to 16.</summary>
    public OperationCollection()
    {
      _array = new Operation[_defaultCapacity];
    }

    /// <summary>Capacity constructor.</summary>
    /// <param name="capacity">The initial capacity of the collection.</param>
    public OperationCollection(int capacity)
    {
      if (capacity < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));

      _array = new Operation[capacity];
    }

    /// <summary>Initializes and populates the collection instance with the contents of another
    /// collection.</summary>
    /// <param name="collection">The collection whose contents are copied to the new instance.</param>
    public OperationCollection(OperationCollection collection)
    {
      if (collection == null)
        ExceptionManager.Throw(new ArgumentNullException("collection"));

      // Sized exactly to the source's Count, so AddRange does not need to grow it. An empty source
      // gives a zero-length array; the first Add then grows it to 16.
      _array = new Operation[collection.Count];
      AddRange(collection);
    }

    /// <summary>Initializes and populates the collection instance with the contents of an
    /// existing array.</summary>
    /// <param name="array">The array whose contents are copied to the new instance.</param>
    public OperationCollection(Operation[] array)
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException("array"));

      // Sized exactly to the source array, so AddRange copies without reallocating.
      _array = new Operation[array.Length];
      AddRange(array);
    }
    #endregion

    #region Protected Accessors
    /// <summary>
    /// Retrieves the internal references of the collection.
    /// </summary>
    protected virtual Operation[] InnerArray 
    {
      // Returns the whole backing array, including the unused null slots past Count. AddRange
      // reads only the first Count entries.
      get {return _array;}
    }
    #endregion

    #region Public Accessors
    /// <summary>
    /// Gets or sets the number of elements the collection can contain.
    /// </summary>
    public virtual int Capacity 
    {
      get 
      {
        return _array.Length;
      }
      // The new value must be at least Count. Only the first Count entries move to the new array.
      set 
      {
        // same size
        if (value == _array.Length)
          return;

        // fail if new size is less than current
        if (value < _count)
          ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));

        // allocate new array
        if (value == 0)
        {
          // A requested capacity of 0 gives 16 slots, not none. This branch is reached only when
          // Count is 0.
          _array = new Operation[_defaultCapacity];
        }
        else
        {
          Operation[] temp = new Operation[value];
          // Copies only the used slots; the rest of the new array stays null.
          Array.Copy(_array, temp, _count);
          _array = temp;
        }
      }
    }

    /// <summary>
    /// Gets the number of elements contained in the collection.
    /// </summary>
    public virtual int Count 
    {
      get {return _count;}
    }

    /// <summary>
    /// Gets a value indicating whether the collection has a fixed size.
    /// </summary>
    public virtual bool IsFixedSize 
    {
      get {return false;}
    }

    /// <summary>
    /// Gets a value indicating whether the collection is read-only.
    /// </summary>
    public virtual bool IsReadOnly
    {
      get {return false;}
    }

    /// <summary>
    /// Gets a value indicating whether access to the collection is synchronized (thread-safe).
    /// </summary>
    public virtual bool IsSynchronized
    {
      get {return false;}
    }

    /// <summary>
    /// Gets or sets the Operation at the specified index.
    /// </summary>
    public virtual Operation this[int index]
    {
      get 
      {
        ValidateIndex(index);
        return _array[index];
      }
      set 
      {
        ValidateIndex(index);
        // Replacing an element counts as a change, so enumerators already open will throw.
        ++_version;
        _array[index] = value;
      }
    }

    /// <summary>Gets or sets the element at the specified index.</summary>
    object IList.this[int index] 
    {
      get {return this[index];}
      // An object that is not an Operation is stored as null rather than rejected.
      set {this[index] = value as Operation;}
    }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the collection.
    /// </summary>
    public virtual object SyncRoot 
    {
      get {return this;}
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Adds an instance of type Operation to the end of this OperationCollection.
    /// </summary>
    /// <param name="value">The Operation to be added to the end of this OperationCollection.</param>
    /// <returns>The index at which the value has been added.</returns>
    public virtual int Add(Operation value)
    {
      // Grows only when full. For example, adding to a full array of 16 doubles it to 32.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);

      ++_version;
      _array[_count] = value;
      // Returns the slot just filled, then increments Count.
      return _count++;
    }

    /// <summary>Adds a value to the end of the collection.</summary>
    int IList.Add(object value) 
    {
      // A value that is not an Operation is added as null.
      return Add(value as Operation);
    }

    /// <summary>
    /// Copies the elements of another RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection
    /// to the end of this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <param name="collection">The RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection
    /// whose elements should be added to the end of this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.</param>
    public virtual void AddRange(OperationCollection collection)
    {
      if (collection == null)
        ExceptionManager.Throw(new ArgumentNullException("collection"));

      // nothing to copy out
      if (collection.Count == 0)
        return;

      // ensure enough room
      if (_count + collection.Count > _array.Length)
        EnsureCapacity(_count + collection.Count);

      ++_version;
      // Reads through InnerArray, so a subclass that overrides it supplies the source elements.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }

    /// <summary>
    /// Copies the elements of an array to the end of this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <param name="array">The array whose elements should be added to the end of this
    /// RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.</param>
    public virtual void AddRange(Operation[] array)
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException("array"));

      // nothing to copy out
      if (array.Length == 0)
        return;

      // ensure enough room
      if (_count + array.Length > _array.Length)
        EnsureCapacity(_count + array.Length);

      ++_version;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }


    /// <summary>
    /// Searches the sorted collection for a specific Operation using a binary search algorithm.
    /// </summary>
    /// <param name="value">The value to locate.</param>
    /// <returns>The zero-based index of value within the collection, if found; otherwise, 
    /// a negative number which is the bitwise complement of the index of the next element that is larger than value.</returns>
    public virtual int BinarySearch(Operation value)
    {
      // Searches only the used part, so the null slots past Count are never compared. The result
      // means something only if the elements are sorted by the same ordering.
      return Array.BinarySearch(_array, 0, _count, value);
    }

    /// <summary>
    /// Removes all items from the collection, but retains the items capacity.
    /// </summary>
    public virtual void Clear()
    {
      if (_count == 0)
        return;

      ++_version;
      // Releases the references so the removed items can be collected. The backing array keeps its
      // size.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }

    /// <summary>
    /// Creates a shallow copy of this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <returns>A shallow copy of this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.</returns>
    public virtual object Clone()
    {
      // The clone's capacity equals the current Count. The elements are shared, not copied. Count
      // and version carry over.
      OperationCollection clone = new OperationCollection(_count);
      Array.Copy(_array, 0, clone._array, 0, _count);
      clone._count = _count;
      clone._version = _version;
      return clone;
    }

    /// <summary>
    /// Determines whether a specfic Operation inside the collection.
    /// </summary>
    /// <param name="value">The value to be locate.</param>
    /// <returns>True of value is found within the collection; false otherwise.</returns>
    public bool Contains(Operation value)
    {
      // Goes through IndexOf, so equality is decided by Equals.
      return IndexOf(value) >= 0;
    }

    /// <summary>Determines whether a value is in the collection.</summary>
    bool IList.Contains(object value) 
    {
      // A value that is not an Operation becomes null, so this looks for null entries.
      return Contains(value as Operation);
    }

    /// <summary>
    /// Copies the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection to 
    /// a one-dimensional System.Array.
    /// </summary>
    /// <param name="array">The one-dimensional System.Array that is the destination of 
    /// the elements copied from this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// The System.Array must have zero-based indexing.</param>
    public virtual void CopyTo(Operation[] array)
    {
      CheckTargetArray(array, 0);
      // CheckTargetArray has already made sure the target holds Count elements from index 0.
      Array.Copy(_array, array, _count);
    }

    /// <summary>
    /// Copies the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection to 
    /// a one-dimensional System.Array, starting at the specified index of the target 
    /// array.
    /// </summary>
    /// <param name="array">The one-dimensional System.Array that is the destination of 
    /// the elements copied from this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// The System.Array must have zero-based indexing.</param>
    /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
    public virtual void CopyTo(Operation[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    /// <summary>
    /// Copies the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection to 
    /// a one-dimensional System.Array, starting at the specified index of the target 
    /// array.
    /// </summary>
    /// <param name="array">The one-dimensional System.Array that is the destination of 
    /// the elements copied from this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// The System.Array must have zero-based indexing.</param>
    /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
    void ICollection.CopyTo(Array array, int arrayIndex) 
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }

    /// <summary>
    /// Returns an enumerator that can iterate through the RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <returns>A System.Collections.IEnumerator for this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.</returns>
    public virtual IEnumerator GetEnumerator()
    {
      return new Enumerator(this);
    }

    /// <summary>
    /// Returns an enumerator that can iterate through the RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <returns>A System.Collections.IEnumerator for this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.</returns>
    IEnumerator IEnumerable.GetEnumerator() 
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Searches for the specified object and returns the zero-based index of the first
    /// occurrence within the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <param name="value">The value to locate.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection,
    /// if found; otherwise, –1.</returns>
    public virtual int IndexOf(Operation value)
    {
      // Searches only the used part, and uses Equals.
      return Array.IndexOf(_array, value, 0, _count);
    }

    /// <summary>
    /// Searches for the specified object and returns the zero-based index of the first
    /// occurrence within the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <param name="value">The value to locate.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection,
    /// if found; otherwise, –1.</returns>
    int IList.IndexOf(object value) 
    {
      // A value that is not an Operation becomes null, so this finds the first null entry.
      return IndexOf(value as Operation);
    }

    /// <summary>
    /// Inserts an instance of type Operation into this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection at the specified index.
    /// </summary>
    /// <param name="index">The index at which the Operation should be inserted.</param>
    /// <param name="value">The RallaRia.EquipmentInterface.RCD.ExportData.Operation to insert.</param>
    public virtual void Insert(int index, Operation value)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

      // An index equal to Count is allowed and appends.
      if (index > _count)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));

      if (_count == _array.Length)
        EnsureCapacity(_count + 1);

      ++_version;
      // Moves the tail right by one to open the slot. For example, with Count 3, inserting at 1
      // moves items 1..2 to 2..3. Inserting at Count copies nothing.
      if (index < _count)
        Array.Copy(_array, index, _array, index + 1, _count - index);

      _array[index] = value;
      ++_count;
    }

    /// <summary>Inserts a value into the collection at the specified index.</summary>
    void IList.Insert(int index, object value) 
    {
      Insert(index, value as Operation);
    }

    /// <summary>
    /// Removes the first occurrence of a specific Operation from this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <param name="value">The Operation value to remove from this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.</param>
    public virtual void Remove(Operation value)
    {
      // Removes only the first match; later duplicates stay.
      int index = IndexOf(value);
      if (index >= 0)
        RemoveAt(index);
    }

    /// <summary>Removes the first occurrence of a value from the collection.</summary>
    void IList.Remove(object value) 
    {
      // Unlike the other IList members, which use "as", this uses a direct cast, so a value that
      // is not an Operation throws InvalidCastException.
      Remove((Operation)value);
    }

    /// <summary>
    /// Removes the instance of RallaRia.EquipmentInterface.RCD.ExportData.Operation at
    /// the specified index from this RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <param name="index">The zero-based index of the RallaRia.EquipmentInterface.RCD.ExportData.Operation to remove.</param>
    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);
      ++_version;
      // Count is decremented first, so it now indexes the last used slot. For example, with Count
      // 5, removing at 1 moves items 2..4 to 1..3.
      if (index < --_count)
        Array.Copy(_array, index + 1, _array, index, _count - index);

      // Clears the slot that still holds a stale duplicate reference after the shift.
      _array[_count] = null;
    }

    /// <summary>
    /// Removes a range of elements from the RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
    /// <param name="count">The number of elements to remove.</param>
    public virtual void RemoveRange(int index, int count)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));

      // The range must lie inside the used part.
      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

      if (count == 0)
        return;

      ++_version;
      // For example, with Count 10, removing index 2 with count 3 leaves Count 7. The 5 items at
      // 5..9 move to 2..6, and slots 7..9 are cleared.
      _count -= count;
      if (index < _count)
        Array.Copy(_array, index + count, _array, index, _count - index);

      Array.Clear(_array, _count, count);
    }

    /// <summary>
    /// Reverses the order of the elements in the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.
    /// </summary>
    public virtual void Reverse()
    {
      // Zero or one element is already its own reverse, so the version stays unchanged.
      if (_count <= 1)
        return;

      ++_version;
      Array.Reverse(_array, 0, _count);
    }

    /// <summary>
    /// Reverses the order of the elements in the specified range.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range to reverse.</param>
    /// <param name="count">The number of elements in the range to reverse.</param>
    public virtual void Reverse(int index, int count)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));

      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

      // vacuously true
      if (count <= 1 || _count <= 1)
        return;

      ++_version;
      Array.Reverse(_array, index, count);
    }

    /// <summary>
    /// Sorts the elements in the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection
    /// using the System.IComparable implementation.
    /// </summary>
    public virtual void Sort()
    {
      if (_count <= 1)
        return;

      ++_version;
      // Uses each element's IComparable. It throws if the elements cannot be compared.
      Array.Sort<Operation>(_array, 0, _count);
    }

    /// <summary>
    /// Sorts the elements in the entire RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection
    /// using the specified System.Collections.IComparer.
    /// </summary>
    /// <param name="comparer">The System.Collections.IComparer implementation to use when comparing
    /// elements, or a null reference to use the System.IComparable implementation of
    /// each element.</param>
    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
        return;

      ++_version;
      // A null comparer falls back to each element's IComparable.
      Array.Sort(_array, 0, _count, comparer);
    }

    /// <summary>
    /// Sorts the elements in a range of elements in the RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection
    /// using the specified System.Collections.IComparer.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range to sort.</param>
    /// <param name="count">The number of elements in the range to sort.</param>
    /// <param name="comparer">The System.Collections.IComparer implementation to use when comparing
    /// elements, or a a null reference to use the System.IComparable implementation of
    /// each element.</param>
    public virtual void Sort(int index, int count, IComparer comparer)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));

      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

      // vacuously true
      if (count <= 1 || _count <= 1)
        return;

      ++_version;
      Array.Sort(_array, index, count, comparer);
    }

    /// <summary>
    /// Copies the elements of the RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection
    /// to a new array.
    /// </summary>
    /// <returns>An array containing copies of the elements of the RallaRia.EquipmentInterface.RCD.ExportData.OperationCollection.</returns>
    public virtual Operation[] ToArray()
    {
      // A fresh array of exactly Count. The elements themselves are shared, not copied.
      Operation[] temp = new Operation[_count];
      Array.Copy(_array, temp, _count);
      return temp;
    }

    /// <summary>Sets the capacity to the actual number of elements in the collection.</summary>
    public virtual void TrimToSize()
    {
      // With zero elements this leaves 16 slots, because the Capacity setter maps 0 to the
      // default.
      Capacity = _count;
    }
    #endregion

    #region Private Methods
    private void CheckEnumIndex(int index)
    {
      // Before the first MoveNext the index is -1, and after the last it equals Count; Current is
      // invalid in both cases.
      if (index < 0 || index >= _count)
        ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
    }

    private void CheckEnumVersion(int version)
    {
      if (version != _version)
        ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
    }

    private void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException("array"));

      if (array.Rank > 1)
        ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));

      if (arrayIndex < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));

      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length)
        ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));

      // The target must have room for all Count elements from arrayIndex onward.
      if (_count > array.Length - arrayIndex)
        ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
    }

    private void EnsureCapacity(int minimum) 
    { 
      // Doubles the capacity, or starts at 16 from an empty array, but never goes below the
      // minimum asked for. For example, 16 slots with a minimum of 17 gives 32.
      int temp = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2);
      if (temp < minimum)
        temp = minimum;

      Capacity = temp;
    }

    private void ValidateIndex(int index)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));

      if (index >= _count)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
    }
    #endregion

    #region Private Enumerator
    /// <summary>Nested enumerator type.</summary>
    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
      readonly OperationCollection _collection;
      /// <summary>
      /// The version when the enumerator was created. Any later change to the collection makes
      /// every member of this enumerator throw.
      /// </summary>
      readonly int _version;
      int _index;

      /// <summary>Constructs and initializes an enumerator for the collection.</summary>
      internal Enumerator(OperationCollection collection) 
      {
        _collection = collection;
        _version = collection._version;
        _index = -1;
      }

      // IEnumerator
      public Operation Current 
      {
        get 
        {
          // The position is checked before the version, so an enumerator that is off the elements
          // reports that first.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);
          // Goes through the indexer, which checks the index again.
          return _collection[_index];
        }
      }

      object IEnumerator.Current 
      {
        get {return Current;}
      }

      public bool MoveNext() 
      {
        _collection.CheckEnumVersion(_version);
        // Past the end the index keeps rising, and Current then throws.
        return ++_index < _collection.Count;
      }

      public void Reset() 
      {
        // Reset also fails once the collection has changed. A new enumerator is needed after a
        // change.
        _collection.CheckEnumVersion(_version);
        _index = -1;
      }
    }
    #endregion
  }
}
