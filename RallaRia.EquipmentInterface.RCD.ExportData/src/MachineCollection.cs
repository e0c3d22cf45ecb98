namespace RallaRia.EquipmentInterface.RCD.ExportData
{

	using System;
	using System.Collections;

	using RallaRia.Exceptions;

	/// <summary>
	/// A strongly typed collection of RallaRia.EquipmentInterface.RCD.ExportData.Machine objects.
	/// </summary>
  [Serializable]
  public class MachineCollection : IList, ICloneable
  {
		/// <summary>
    /// Summary of _defaultCapacity.
    /// </summary>
		private const int _defaultCapacity = 16;

		/// <summary>
    /// Summary of _array.
    /// </summary>
		private Machine[] _array;

		/// <summary>
    /// Summary of _count.
    /// </summary>
		private int _count = 0;

    /// <summary>
    /// Summary of _version.
    /// </summary>
		private int _version = 0;

		/// <summary>
    /// Constructor.
    /// </summary>
    /// <acronym>CTR</acronym>
    /// 
    public MachineCollection()
    {
      // Starts with 16 slots so that the first additions do not reallocate.
      _array = new Machine[_defaultCapacity];
    }

		/// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="capacity">capacity value.</param>
    /// <acronym>CTR</acronym>
    /// 
    public MachineCollection(int capacity)
    {
      if (capacity < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", 
          capacity, "Argument cannot be negative."));

      // A capacity of 0 is allowed; EnsureCapacity then grows straight to 16 on the first Add.
      _array = new Machine[capacity];
    }

		/// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="collection">the collection.</param>
    /// <acronym>CTR</acronym>
    /// 
    public MachineCollection(MachineCollection collection)
    {
      if (collection == null)
        ExceptionManager.Throw(new ArgumentNullException("collection"));

      // The backing array is sized exactly to the source, so AddRange copies without having to
      // grow it.
      _array = new Machine[collection.Count];
      AddRange(collection);
    }

		/// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="array">the array.</param>
    /// <acronym>CTR</acronym>
    /// 
    public MachineCollection(Machine[] array)
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException("array"));

      _array = new Machine[array.Length];
      AddRange(array);
    }

    #region RallaRia.EquipmentInterface.RCD.ExportData.MachineCollection Properties.
    #region override protected Machine[] InnerArray.
    /// <summary>
    /// Property of InnerArray.
    /// </summary>
    /// <value> the array.</value>
    /// <acronym>Property</acronym>
    ///
    protected virtual Machine[] InnerArray
    {
      get { return _array; }
    }
    #endregion

    #region abstract virtual public int Capacity.
    /// <summary>
    /// Property of Capacity.
    /// </summary>
    /// <value>the capacity.</value>
    /// <acronym>Property</acronym>
    /// 
    public virtual int Capacity
    {
      get { return _array.Length; }
      set
      {
        // Setting the current length is a no-op, which means TrimToSize on a full array allocates
        // nothing.
        if (value == _array.Length)
          return;

        // Shrinking below Count would lose elements, so it is refused.
        if (value < _count)
          ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", 
            value, "Value cannot be less than Count."));

        // A requested capacity of 0 (for example TrimToSize on an empty collection) resets the
        // array to the default 16 slots instead of allocating an empty one.
        if (value == 0)
        {
          _array = new Machine[_defaultCapacity];
          return;
        }

        Machine[] array = new Machine[value];
        Array.Copy(_array, array, _count);
        _array = array;
      }
    }
    #endregion

    #region abstract virtual public int Count.
    /// <summary>
    /// Property of Count.
    /// </summary>
    /// <value> the count.</value>
    /// <acronym>Property</acronym>
    /// 
    public virtual int Count
    {
      get { return _count; }
    }
    #endregion

    #region abstract virtual  public bool IsFixedSize.
    /// <summary>
    /// Property of IsFixedSize.
    /// </summary>
    /// <value>whether fixed size </value>
    /// <acronym>Property</acronym>
    /// 
    public virtual bool IsFixedSize
    {
      get { return false; }
    }
    #endregion

    #region abstract virtual public bool IsReadOnly.
    /// <summary>
    /// Property of IsReadOnly.
    /// </summary>
    /// <value>whether read only</value>
    /// <acronym>Property</acronym>
    /// 
    public virtual bool IsReadOnly
    {
      get { return false; }
    }
    #endregion

    #region abstract virtual public bool IsSynchronized.
    /// <summary>
    /// Property of IsSynchronized.
    /// </summary>
    /// <value>whether synchronized</value>
    /// <acronym>Property</acronym>
    /// 
    public virtual bool IsSynchronized
    {
      get { return false; }
    }
    #endregion

    #region abstract virtual public Machine this[int index].
    /// <summary>
    /// Property of Machine.
    /// </summary>
    /// <value> the thing.</value>
    /// <acronym>Property</acronym>
    /// 
    public virtual Machine this[int index]
    {
      get
      {
        ValidateIndex(index);
        return _array[index];
      }
      set
      {
        ValidateIndex(index);
        // Each change of contents increments _version, which makes any live enumerator fail on its
        // next step.
        ++_version;
        _array[index] = value;
      }
    }
    #endregion

    #region abstract virtual public Object this[int index].
    /// <summary>
    /// Property of System.Collections.IList index
    /// </summary>
    /// <acronym>Property</acronym>
    /// 
    Object System.Collections.IList.this[int index]
    {
      get
      {
        return this[index];
      }
      set
      {
        // Through IList, a value that is not a Machine is stored as null rather than rejected.
        this[index] = value as Machine;
      }
    }
    #endregion

    #region abstract virtual public Object SyncRoot.
    /// <summary>
    /// Property of SyncRoot.
    /// </summary>
    /// <value>the SyncRoot</value>
    /// <acronym>Property</acronym>
    /// 
    public virtual Object SyncRoot
    {
      get { return this; }
    }
    #endregion
    #endregion // End of Properties.

    #region RallaRia.EquipmentInterface.RCD.ExportData.MachineCollection Public Methods.
    #region abstract virtual public System.Int32 Add(Machine value).
    /// <summary>
    /// Add a Machine collection.
    /// </summary>
    /// <param name="value">Machine object</param>
    /// <returns> the value.</returns>
    /// <acronym>METH</acronym>
    /// 
    public virtual int Add(Machine value)
    {
      // Grows only when full: doubling, so 16 becomes 32 and then 64, which keeps appends cheap on
      // average.
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);

      ++_version;
      _array[_count] = value;

      // Returns the index of the new element, then increments Count.
      return _count++;
    }

    #endregion

    #region override abstract virtual public int Add(int value).
    /// <summary>
    /// Adds the specified value to machine object
    /// </summary>
    /// <param name="value">the value</param>
    /// <returns>the result</returns>
    /// <acronym>CLMTH</acronym>
    /// 
    int System.Collections.IList.Add(Object value)
    {
      // A non-Machine value is added as null instead of raising an error.
      return Add(value as Machine);
    }
    #endregion

    #region abstract virtual public void AddRange(MachineCollection collection).
    /// <summary>
    /// Addrange with a collection.
    /// </summary>
    /// <param name="collection">collection of machine</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void AddRange(MachineCollection collection)
    {
      if (collection == null)
        ExceptionManager.Throw(new ArgumentNullException("collection"));

      if (collection.Count == 0)
        return;

      if (_count + collection.Count > _array.Length)
        EnsureCapacity(_count + collection.Count);

      ++_version;
      // Only the used part (Count elements) of the source's inner array is copied, and never its
      // spare slots.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }
    #endregion

    #region abstract virtual public void AddRange(Machine[] array).
    /// <summary>
    /// Add a range
    /// </summary>
    /// <param name="array">collection of machine</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void AddRange(Machine[] array)
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException("array"));

      if (array.Length == 0)
        return;

      if (_count + array.Length > _array.Length)
        EnsureCapacity(_count + array.Length);

      ++_version;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }
    #endregion

    #region abstract virtual public int BinarySearch(Machine value).
    /// <summary>
    /// BinarySearch.
    /// </summary>
    /// <param name="value">The value to search on</param>
    /// <returns> the binary search.</returns>
    /// <acronym>METH</acronym>
    /// 
    public virtual int BinarySearch(Machine value)
    {
      // The result is meaningful only when the first Count elements are sorted by their default
      // comparison; otherwise it is undefined.
      return Array.BinarySearch(_array, 0, _count, value);
    }

    #endregion

    #region abstract virtual public void Clear().
    /// <summary>
    /// Clears this object
    /// </summary>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Clear()
    {
      if (_count == 0)
        return;

      ++_version;
      // The used slots are cleared so the collection no longer holds references to the removed
      // machines.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }
    #endregion

    #region abstract virtual public Object Clone().
    /// <summary>
    /// Clone this array
    /// </summary>
    /// <returns>this array cloned</returns>
    /// <acronym>METH</acronym>
    /// 
    public virtual Object Clone()
    {
      // Shallow copy: the clone holds the same Machine instances with capacity equal to Count, and
      // copies the version number as well.
      MachineCollection collection = new MachineCollection(_count);
      Array.Copy(_array, 0, collection._array, 0, _count);
      collection._count = _count;
      collection._version = _version;
      return collection;
    }
    #endregion

    #region abstract virtual public void Contains(Machine value).
    /// <summary>
    /// Whether this conatins the specified value 
    /// </summary>
    /// <param name="value">value</param>
    /// <returns>yes or no</returns>
    /// <acronym>METH</acronym>
    /// 
    public bool Contains(Machine value)
    {
      return IndexOf(value) >= 0;
    }
    #endregion

    #region abstract virtual public void Contains(Object value).
    /// <summary>
    /// Whether this conatins the specified value 
    /// </summary>
    /// <param name="value">value</param>
    /// <returns>yes or no</returns>
    /// <acronym>METH</acronym>
    /// 
    bool System.Collections.IList.Contains(Object value)
    {
      return Contains(value as Machine);
    }
    #endregion

    #region abstract virtual public void CopyTo(Machine[] array).
    /// <summary>
    /// copies this MachineCollection to a array
    /// </summary>
    /// <param name="array">the array</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void CopyTo(Machine[] array)
    {
      CheckTargetArray(array, 0);
      Array.Copy(_array, array, _count);
    }
    #endregion

    #region abstract virtual public void CopyTo(Machine[] array, int arrayIndex).
    /// <summary>
    /// copyTo array.
    /// </summary>
    /// <param name="array">the array</param>
    /// <param name="arrayIndex">the arrayIndex</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void CopyTo(Machine[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    #endregion

    #region abstract virtual public void CopyTo(Array array, int arrayIndex).
    /// <summary>
    /// copyTo System.Collections.ICollection
    /// </summary>
    /// <param name="array">array</param>
    /// <param name="arrayIndex">arrayIndex</param>
    /// <acronym>METH</acronym>
    /// 
    void System.Collections.ICollection.CopyTo(Array array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    #endregion

    #region abstract virtual public void GetEnumerator().
    /// <summary>
    /// Returns an IEnumerator
    /// </summary>
    /// <returns>the result</returns>
    /// <acronym>METH</acronym>
    /// 
    public virtual IEnumerator GetEnumerator()
    {
      return new Enumerator(this);
    }
    #endregion

    #region abstract virtual public void GetEnumerator().
    /// <summary>
    /// Returns an IEnumerator
    /// </summary>
    /// <returns>the result</returns>
    /// <acronym>METH</acronym>
    /// 
    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    #endregion

    #region abstract virtual public int IndexOf(Machine value).
    /// <summary>
    /// Index of a Machine object
    /// </summary>
    /// <param name="value">the value</param>
    /// <returns> the index.</returns>
    /// <acronym>METH</acronym>
    /// 
    public virtual int IndexOf(Machine value)
    {
      // Searching only the first Count slots keeps the null spare slots from matching a null
      // search value.
      return Array.IndexOf(_array, value, 0, _count);
    }
    #endregion

    #region abstract virtual public int IndexOf(Object value).
    /// <summary>
    /// Index of
    /// </summary>
    /// <param name="value">value</param>
    /// <returns>the index</returns>
    /// <acronym>METH</acronym>
    /// 
    int System.Collections.IList.IndexOf(Object value)
    {
      return IndexOf(value as Machine);
    }
    #endregion

    #region abstract virtual public void Insert(int index, Machine value).
    /// <summary>
    /// insert a Machine object into this array at the speicified index
    /// </summary>
    /// <param name="index">the index</param>
    /// <param name="value">the value</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Insert(int index, Machine value)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", 
          index, "Argument cannot be negative."));

      // An index equal to Count is allowed and appends at the end.
      if (index > _count)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", 
          index, "Argument cannot exceed Count."));
        
      if (_count == _array.Length)
        EnsureCapacity(_count + 1);

      ++_version;

      // Elements from index onward move up one slot. With Count 5 and index 2, slots 2 to 4 move
      // to 3 to 5.
      if (index < _count)
        Array.Copy(_array, index, _array, index + 1, _count - index);

      _array[index] = value;
      ++_count;
    }
    #endregion

    #region abstract virtual public void Insert(int index, Object value).
    /// <summary>
    /// insert a value into this array at the speicified index
    /// </summary>
    /// <param name="index">the index</param>
    /// <param name="value">the value</param>
    /// <acronym>METH</acronym>
    /// 
    void System.Collections.IList.Insert(int index, Object value)
    {
      Insert(index, value as Machine);
    }
    #endregion

    #region abstract virtual public void Remove(Machine value).
    /// <summary>
    /// removes the Machine value from this array
    /// </summary>
    /// <param name="value">the value</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Remove(Machine value)
    {
      int index = IndexOf(value);

      if (index >= 0)
        RemoveAt(index);
    }
    #endregion

    #region abstract virtual public void Remove(Object value).
    /// <summary>
    /// removes the Machine value from this array
    /// </summary>
    /// <param name="value">the value</param>
    /// <acronym>METH</acronym>
    /// 
    void System.Collections.IList.Remove(Object value)
    {
      // Unlike the other IList members, this one uses a hard cast, so a non-Machine value throws
      // instead of being treated as null.
      Remove((Machine)value);
    }
    #endregion

    #region abstract virtual public void RemoveAt(int index).
    /// <summary>
    /// removes the Machine value from this array at the specified index.
    /// </summary>
    /// <param name="index">the value</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);

      ++_version;
      
      // Count is decremented first; the later elements then shift down one slot and the freed last
      // slot is set to null.
      if (index < --_count)
        Array.Copy(_array, index + 1, _array, index, _count - index);

      _array[ _count] = null;
    }
    #endregion

    #region abstract virtual public void RemoveRange(int index, int count).
    /// <summary>
    /// removes the Machine value from this array at the specified index
    /// with the specified count.
    /// </summary>
    /// <param name="index">the index</param>
    /// <param name="count">the count</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void RemoveRange(int index, int count)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", 
          index, "Argument cannot be negative."));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("count", 
          count, "Argument cannot be negative."));
          
      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

      if (count == 0)
        return;

      ++_version;
      // With Count 10, index 2 and count 3, the new Count is 7, elements 5 to 9 move to 2 to 6,
      // and slots 7 to 9 are cleared.
      _count -= count;
      
      if (index < _count)
        Array.Copy(_array, index + count, _array, index, _count - index);
        
      Array.Clear(_array, _count, count);
    }
    #endregion

    #region abstract virtual public void Reverse().
    /// <summary>
    /// reverse this collecitons array.
    /// </summary>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Reverse()
    {
      if (_count <= 1)
        return;

      ++_version;
      Array.Reverse(_array, 0, _count);
    }
    #endregion

    #region abstract virtual public void Reverse(int index, int count).
    /// <summary>
    /// reverses this collections array of items at the index and count.
    /// </summary>
    /// <param name="index">the index</param>
    /// <param name="count">the count</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Reverse(int index, int count)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", 
          index, "Argument cannot be negative."));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("count", 
          count, "Argument cannot be negative."));
          
      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

      // A range of one element (or none), or a collection of at most one element, needs no change,
      // so the version is left alone and enumerators stay valid.
      if (count <= 1 || _count <= 1)
        return;

      ++_version;
      Array.Reverse(_array, index, count);
    }
    #endregion

    #region abstract virtual public void Sort().
    /// <summary>
    /// sorts this collection.
    /// </summary>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Sort()
    {
      if (_count <= 1)
        return;

      ++_version;
      Array.Sort(_array, 0, _count);
    }
    #endregion

    #region abstract virtual public void Sort(IComparer comparer).
    /// <summary>
    /// sorts this collection.
    /// </summary>
    /// <param name="comparer">the comparer</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1)
        return;

      ++_version;
      Array.Sort(_array, 0, _count, comparer);
    }
    #endregion

    #region abstract virtual public void Sort(int index, int count, IComparer comparer).
    /// <summary>
    /// sorts this collection in an ordering determined by the matching comparer
    /// </summary>
    /// <param name="index">the index</param>
    /// <param name="count">the count</param>
    /// <param name="comparer">the comparer</param>
    /// <acronym>METH</acronym>
    /// 
    public virtual void Sort(int index, int count, IComparer comparer)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", 
          index, "Argument cannot be negative."));

      if (count < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("count", 
          count, "Argument cannot be negative."));

      if (index + count > _count)
        ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));

      if (count <= 1 || _count <= 1)
        return;

      ++_version;
      Array.Sort(_array, index, count, comparer);
    }
    #endregion

    #region abstract virtual public void ToArray().
    /// <summary>
    /// to array.
    /// </summary>
    /// <returns> the array.</returns>
    /// <acronym>METH</acronym>
    /// 
    public virtual Machine[] ToArray()
    {
      Machine[] array = new Machine[_count];
      Array.Copy(_array, array, _count);

      return array;
    }
    #endregion

    #region abstract virtual public void TrimToSize().
    /// <summary>
    /// trim this collection.
    /// </summary>
    /// <acronym>METH</acronym>
    /// 
    public virtual void TrimToSize()
    {
      // Uses the Capacity setter, so an empty collection ends up with 16 slots rather than zero.
      Capacity = _count;
    }
    #endregion
    #endregion // End of Public Methods.

    #region RallaRia.EquipmentInterface.RCD.ExportData.MachineCollection Private Methods.
    #region public void CheckEnumIndex(int index).
    /// <summary>
    /// check enumerationIndex.
    /// </summary>
    /// <param name="index">the index</param>
    /// <acronym>METH</acronym>
    /// 
    private void CheckEnumIndex(int index)
    {
      if (index < 0 || index >= _count)
        ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
    }
    #endregion

    #region public void CheckEnumVersion(int version).
    /// <summary>
    /// check enumeration version.
    /// </summary>
    /// <param name="version">the version</param>
    /// <acronym>METH</acronym>
    /// 
    private void CheckEnumVersion(int version)
    {
      if (version != _version)
        ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
    }
    #endregion

    #region CheckTargetArray(Array array, int arrayIndex).
    /// <summary>
    /// Summary of CheckTargetArray.
    /// </summary>
    /// <param name="array">The array.</param>
    /// <param name="arrayIndex">The arrayIndex.</param>
    /// <acronym>METH</acronym>
    /// 
    private void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null)
        ExceptionManager.Throw(new ArgumentNullException("array"));

      if (array.Rank > 1)
        ExceptionManager.Throw(new ArgumentException(
          "Argument cannot be multidimensional.", "array"));

      if (arrayIndex < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException(
          "arrayIndex", arrayIndex, "Argument cannot be negative."));

      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length)
        ExceptionManager.Throw(new ArgumentException(
          "Argument must be less than array length.", "arrayIndex"));

      // The target must have room for all Count elements from arrayIndex onward. With length 10
      // and index 4, at most 6 elements fit.
      if (_count > array.Length - arrayIndex)
        ExceptionManager.Throw(new ArgumentException(
          "Argument section must be large enough for collection.", "array"));
    }
    #endregion

    #region void EnsureCapacity(int minimum).
    /// <summary>
    /// Summary of EnsureCapacity.
    /// </summary>
    /// <param name="minimum">The minimum.</param>
    /// <acronym>METH</acronym>
    /// 
    private void EnsureCapacity(int minimum)
    {
      // Doubling from the current length, or 16 from zero. When the doubled value is still too
      // small, as with a large AddRange, the exact minimum is used.
      int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

      if (capacity < minimum)
        capacity = minimum;

      Capacity = capacity;
    }
    #endregion

    #region void ValidateIndex(int index).
    /// <summary>
    /// Summary of ValidateIndex.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <acronym>METH</acronym>
    ///
    private void ValidateIndex(int index)
    {
      if (index < 0)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", 
          index, "Argument cannot be negative."));
        
      if (index >= _count)
        ExceptionManager.Throw(new ArgumentOutOfRangeException("index", 
          index, "Argument must be less than Count."));
    }
    #endregion

    #region class Enumerator : IEnumerator.
    /// <summary>
    /// Summary of RallaRia.EquipmentInterface.RCD.ExportData.MachineCollection.Enumerator.
    /// </summary>
    /// <acronym>CLSS</acronym>
    /// 
    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
      ///<summary> the _collection </summary>
		  private readonly MachineCollection _collection;
      ///<summary> the _version </summary>
      private readonly int _version;
      ///<summary> the _index </summary>
      private int _index;

      ///<summary> 
      /// Constructor. 
      /// </summary>
      /// <param name="collection">Thecollection</param>
      /// <acronym>CTOR</acronym>
      /// 
      internal Enumerator(MachineCollection collection)
      {
        _collection = collection;
        // The version is fixed when the enumerator is created; any modification after that
        // invalidates it.
        _version = collection._version;
        _index = -1;
      }

      #region VISIBLE PROPERTIES. 
      #region public Machine Current.
      /// <summary>
      /// Summary of Current.
      /// </summary>
      /// <acronym>CLPROP</acronym>
      /// 
      public Machine Current
      {
        get
        {
          // Current throws both before the first MoveNext and after the end has been passed.
          _collection.CheckEnumIndex(_index);
          _collection.CheckEnumVersion(_version);

          return _collection[_index];
        }
      }
      #endregion

      #region Object System.Collections.IEnumerator.Current.
      /// <summary>
      /// Summary of System.Collections.IEnumerator.Current.
      /// </summary>
      /// <acronym>CLPROP</acronym>
      ///
      Object System.Collections.IEnumerator.Current
      {
        get { return Current; }
      }
      #endregion
      #endregion // Done with visible properties.

      #region PUBLIC METHODS.
      #region public bool MoveNext().
      /// <summary>
      /// Summary of MoveNext.
      /// </summary>
      /// <acronym>CLMTH</acronym>
      ///
      public bool MoveNext()
      {
        _collection.CheckEnumVersion(_version);
        // Moves first and then compares, so the first call moves from -1 to index 0.
        return ++_index < _collection.Count;
      }
      #endregion

      #region public void Reset().
      /// <summary>
      /// Summary of Reset.
      /// </summary>
      /// <acronym>CLMTH</acronym>
      /// 
      public void Reset()
      {
        _collection.CheckEnumVersion(_version);
        _index = -1;
      }
      #endregion
      #endregion // Done with PUBLIC Methods.
    }
    #endregion

    #endregion // End of Private Methods.
  }
}
