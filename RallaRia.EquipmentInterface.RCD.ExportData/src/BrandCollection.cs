/*
 * A growable, strongly typed list of Brand references backed by an array, with non-generic IList
 * and ICollection access and cloning. Only the first _count slots are in use, and the removal
 * methods null the slots they vacate. Each call that actually changes the stored elements
 * increments _version; no-op calls and capacity changes leave it alone. The nested Enumerator
 * snapshots _version, so any such change made after it was created makes MoveNext, Reset and
 * Current fail. Growth goes through EnsureCapacity, which picks a size and assigns Capacity; the
 * Capacity setter reallocates and copies only the used prefix. Argument errors are reported
 * through ExceptionManager.Throw.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  #region Using directives

  using System;
  using System.Collections;
  using RallaRia.Exceptions;

  #endregion

  [Serializable]
  public class BrandCollection : IList, ICollection, IEnumerable, ICloneable
  {
    #region Member Variables

    /// <summary>
    /// Backing store; its length is Capacity, and entries at or past _count are unused.
    /// </summary>
    private Brand[] _array;
    private int     _count;
    /// <summary>
    /// Change counter compared by Enumerator; it only increases, and Clone copies it into the new
    /// collection.
    /// </summary>
    private int     _version;

    /// <summary>
    /// Used by the parameterless constructor, by EnsureCapacity when the array is empty, and when
    /// Capacity is set to 0.
    /// </summary>
    const int _defaultCapacity = 16;

    #endregion

    #region Constructors

    //--------------------------------------------------------
    public BrandCollection()
    {
      _array = new Brand[_defaultCapacity];
    }
    
    //--------------------------------------------------------
    public BrandCollection(int capacity)
    {
      if (capacity < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
      }
      // A capacity of 0 gives an empty array, and the first Add then grows it to 16 through
      // EnsureCapacity.
      _array = new Brand[capacity];
    }
    
    //--------------------------------------------------------
    public BrandCollection(BrandCollection collection)
    {
      if (collection == null) {
          ExceptionManager.Throw(new ArgumentNullException("collection"));
      }
      // Sized exactly to the source, so the AddRange that follows copies without growing.
      _array = new Brand[collection.Count];
      AddRange(collection);
    }
    
    //--------------------------------------------------------
    public BrandCollection(Brand[] array)
    {
      if (array == null) {
          ExceptionManager.Throw(new ArgumentNullException("array"));
      }
      // Sized to the array length, so AddRange needs no growth; the Brand references are copied,
      // not the objects.
      _array = new Brand[array.Length];
      AddRange(array);
    }

    #endregion

    [Serializable]
    private sealed class Enumerator : IEnumerator
    {
        private readonly BrandCollection _collection;
        /// <summary>
        /// Version of the collection at creation; any later change makes every member of this
        /// enumerator fail.
        /// </summary>
        private readonly int _version;
        private int _index;

        internal Enumerator(BrandCollection collection)
        {
            _collection = collection;
            _version = collection._version;
            // Starts before the first element, so Current fails until MoveNext has returned true.
            _index = -1;
        }

        public Brand Current
        {
            get
            {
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

        public bool MoveNext()
        {
            _collection.CheckEnumVersion(_version);
            // Past the end, the index keeps rising with each call, and MoveNext keeps returning
            // false.
            return (++_index < _collection.Count);
        }

        public void Reset()
        {
            _collection.CheckEnumVersion(_version);
            _index = -1;
        }
    }

    #region Properties

    //--------------------------------------------------------
    protected virtual Brand[] InnerArray 
    { 
      get { return _array; } 
    }
    
    //--------------------------------------------------------
    public virtual int Capacity 
    { 
      get { return _array.Length; }
      set {
        // Assigning the current length is a no-op, so TrimToSize on an exact-size array
        // reallocates nothing.
        if (value == _array.Length) {
          return;
        }
        // Shrinking below Count would drop elements, so it is refused.
        if (value < _count) {
            ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
        }
        // Zero, which is reachable only when Count is 0, yields a 16-slot array rather than an
        // empty one, so TrimToSize on an empty collection leaves 16 slots.
        if (value == 0) {
          _array = new Brand[_defaultCapacity];
          return;
        }
        Brand[] newArray = new Brand[value];
        // Only the used prefix is copied; the remaining slots of the new array start as null.
        Array.Copy(_array, newArray, _count);
        _array = newArray;
      }
    }
    
    //--------------------------------------------------------
    public virtual int Count 
    { 
      get { return _count; }
    }
    
    //--------------------------------------------------------
    public virtual bool IsFixedSize 
    { 
      get { return false; }
    }
    
    //--------------------------------------------------------
    public virtual bool IsReadOnly 
    { 
      get { return false; }
    }
    
    //--------------------------------------------------------
    public virtual bool IsSynchronized 
    { 
      get { return false; }
    }
    
    //--------------------------------------------------------
    public virtual Brand this[int index] 
    { 
      get {
          ValidateIndex(index);
          return _array[index];
      }
      set {
          ValidateIndex(index);
          // The version is bumped even when the same reference is stored again, so an open
          // enumerator is invalidated regardless.
          ++_version;
          _array[index] = value;
      }
    }
    
    //--------------------------------------------------------
    object IList.this[int index] 
    { 
      get {
        return this[index];
      }
      set {
       // The as cast turns a value that is not a Brand into null, and that null is what gets
       // stored.
       this[index] = value as Brand;
      }
    }
    
    //--------------------------------------------------------
    public virtual object SyncRoot 
    { 
      // The collection itself is the lock object, and no member takes a lock internally.
      get { return this; }
    }

    #endregion

    #region Public Methods

    //--------------------------------------------------------
    public virtual int Add(Brand value)
    {
      // Growth happens only when the array is full; for example, a full 16-slot array grows to 32.
      if (_count == _array.Length)
      {
          EnsureCapacity(_count + 1);
      }
      
      _version++;
      _array[_count] = value;
      // Returns the slot just written and then increments the count; with 3 items the call returns
      // 3 and Count becomes 4.
      return _count++;
    }
    int IList.Add(object value) 
    { 
      return this.Add(value as Brand);
    }
    
    //--------------------------------------------------------
    public virtual void AddRange(BrandCollection collection)
    {
      if (collection == null) {
          ExceptionManager.Throw(new ArgumentNullException("collection"));
      }
      if (collection.Count == 0) 
      {
        return;
      }
      // For example, with 10 items in 16 slots, adding 20 doubles the array to 32, which is at
      // least 30. Adding 40 instead asks for 50, which exceeds 32, so the array becomes exactly
      // 50.
      if (_count + collection.Count > _array.Length) 
      {
          EnsureCapacity(_count + collection.Count);
      }
      _version++;
      // Reads the source's backing array directly, limited to its used slots.
      Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
      _count += collection.Count;
    }
    
    //--------------------------------------------------------
    public virtual void AddRange(Brand[] array)
    {
      if (array == null) {
          ExceptionManager.Throw(new ArgumentNullException("array"));
      }
      if (array.Length == 0) 
      {
        return;
      }
      if (_count + array.Length > _array.Length) 
      {
          EnsureCapacity(_count + array.Length);
      }
      _version++;
      Array.Copy(array, 0, _array, _count, array.Length);
      _count += array.Length;
    }
    
    //--------------------------------------------------------
    public virtual int BinarySearch(Brand value)
    {
      // The result is meaningful only if the used range is sorted by the same default ordering
      // Sort uses. A miss returns a negative number, the bitwise complement of the insertion
      // index.
      return Array.BinarySearch(_array, 0, _count, value);
    }
    
    //--------------------------------------------------------
    public virtual void Clear()
    {
      if (_count == 0) {
        return;
      }
      ++_version;
      // Nulls the used slots so the array no longer references the removed Brands; the capacity is
      // kept.
      Array.Clear(_array, 0, _count);
      _count = 0;
    }
    
    //--------------------------------------------------------
    public virtual object Clone()
    {
      // Shallow copy: the new array is sized to Count, so an empty source gives a zero-length
      // array, and both collections share the same Brand objects.
      BrandCollection newCollection = new BrandCollection(_count);
      Array.Copy(_array, 0, newCollection._array, 0, _count);
      newCollection._count = _count;
      newCollection._version = _version;
      return newCollection;
    }
    
    //--------------------------------------------------------
    public bool Contains(Brand value)
    {
      // IndexOf compares with Equals over used slots only, so searching for null finds a stored
      // null but never an unused slot.
      return this.IndexOf(value) > -1;
    }
    bool IList.Contains(object value) 
    { 
      return this.Contains(value as Brand);
    }
    
    //--------------------------------------------------------
    public virtual void CopyTo(Brand[] array)
    {
      // The target must hold Count items from index 0, or CheckTargetArray reports it.
      CheckTargetArray(array, 0);
      Array.Copy(_array, array, _count);
    }
    
    //--------------------------------------------------------
    public virtual void CopyTo(Brand[] array, int arrayIndex)
    {
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    void ICollection.CopyTo(Array array, int arrayIndex) 
    { 
      CheckTargetArray(array, arrayIndex);
      Array.Copy(_array, 0, array, arrayIndex, _count);
    }
    
    //--------------------------------------------------------
    public virtual IEnumerator GetEnumerator()
    {
      return(IEnumerator)(new Enumerator(this));
    }
    IEnumerator IEnumerable.GetEnumerator() 
    { 
      return GetEnumerator();
    }
    
    //--------------------------------------------------------
    public virtual int IndexOf(Brand value)
    {
      return Array.IndexOf(_array, value, 0, _count);
    }
    int IList.IndexOf(object value) 
    { 
      return this.IndexOf(value as Brand);
    }
    
    //--------------------------------------------------------
    public virtual void Insert(int index, Brand value)
    {
      if (index < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index,"Argument cannot be negative."));
      }
      if (index > _count) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
      }
      // Insert grows only when full; inserting at index Count appends.
      if (_count == _array.Length)
      {
          EnsureCapacity(_count + 1);
      }
      _version++;
      // For example, with 4 items, inserting at 1 moves items 1 to 3 into slots 2 to 4 before
      // writing slot 1.
      if (index < _count) 
      {
        Array.Copy(_array, index, _array, index + 1, _count - index);
      }
      _array[index] = value;
      _count++;
    }
    void IList.Insert(int index, object value) 
    { 
      this.Insert(index, value as Brand);
    }
    
    //--------------------------------------------------------
    public virtual void Remove(Brand value)
    {
      int index = this.IndexOf(value);
      if (index >= 0) 
      {
        this.RemoveAt(index);
      }
    }
    void IList.Remove(object value) 
    { 
      // Unlike the other IList members, this uses a direct cast, so a value that is not a Brand
      // raises InvalidCastException instead of being treated as null.
      Remove((Brand) value);
    }
    
    //--------------------------------------------------------
    public virtual void RemoveAt(int index)
    {
      ValidateIndex(index);
      _version++;
      // The count is decremented first, so it is now the index of the last item. With 5 items,
      // removing at 1 leaves a count of 4, shifts the 3 items from slots 2 to 4 down one, and
      // nulls slot 4. Removing the last item skips the shift.
      if (index < --_count) 
      {
        Array.Copy(_array, index + 1, _array, index, _count - index);
      }
      _array[_count] = null;
    }
    
    //--------------------------------------------------------
    public virtual void RemoveRange(int index, int count)
    {
      if (index < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
      }
      if (count < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
      }
      // The range must lie inside the used slots; index plus count may equal Count.
      if (index + count > _count) {
          ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
      }
      if (count == 0) {
        return;
      }
      _version++;
      // For example, with 10 items, RemoveRange(2, 3) sets the count to 7, moves the 5 items from
      // slots 5 to 9 into slots 2 to 6, and then clears slots 7 to 9.
      _count -= count;
      if (index < _count) 
      {
        Array.Copy(_array, index + count, _array, index, _count - index);
      }
      Array.Clear(_array, _count, count);
    }
    
    //--------------------------------------------------------
    public virtual void Reverse()
    {
      if (_count <= 1) {
        return;
      }
      _version++;
      Array.Reverse(_array, 0, _count);
    }
    
    //--------------------------------------------------------
    public virtual void Reverse(int index, int count)
    {
      if (index < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
      }
      if (count < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
      }
      if (index + count > _count) {
          ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
      }
      // Ranges of one item or fewer change nothing, so they return without bumping the version.
      if (count <= 1 || _count <= 1) {
        return;
      }
      _version++;
      Array.Reverse(_array, index, count);
    }
    
    //--------------------------------------------------------
    public virtual void Sort()
    {
      if (_count <= 1) {
        return;
      }
      ++_version;
      // Uses the default comparer, so Array.Sort fails with InvalidOperationException unless Brand
      // implements IComparable.
      Array.Sort(_array, 0, _count);
    }
    
    //--------------------------------------------------------
    public virtual void Sort(IComparer comparer)
    {
      if (_count <= 1) {
        return;
      }
      _version++;
      // Array.Sort treats a null comparer as the default comparer.
      Array.Sort(_array, 0, _count, comparer);
    }
    
    //--------------------------------------------------------
    public virtual void Sort(int index, int count, IComparer comparer)
    {
      if (index < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
      }
      if (count < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
      }
      if (index + count > _count) {
          ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
      }
      if (count <= 1 || _count <= 1) {
        return;
      }
      _version++;
      Array.Sort(_array, index, count, comparer);
    }
    
    //--------------------------------------------------------
    public virtual Brand[] ToArray()
    {
      // A new array of exactly Count items, so later changes to the collection do not affect it.
      Brand[] newArray = new Brand[_count];
      Array.Copy(_array, newArray, _count);
      return newArray;
    }
    
    //--------------------------------------------------------
    public virtual void TrimToSize()
    {
      this.Capacity = _count;
    }

    #endregion

    #region Private Methods

    //--------------------------------------------------------
    private void CheckEnumIndex(int index)
    {
      // Fails both before the first MoveNext, at index -1, and after the end, at index Count.
      if( index < 0 || index >= _count) {
          ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
      }
    }
    
    //--------------------------------------------------------
    private void CheckEnumVersion(int version)
    {
      if( version != _version) {
          ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
      }
    }
    
    //--------------------------------------------------------
    private void CheckTargetArray(Array array, int arrayIndex)
    {
      if (array == null) {
          ExceptionManager.Throw(new ArgumentNullException("array"));
      }
      if (array.Rank > 1) {
          ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));
      }
      if (arrayIndex < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));
      }
      // An index equal to the length passes; the space check below covers any items.
      if (arrayIndex > array.Length) {
          ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
      }
      // For example, a target of length 10 at index 7 fits 3 items but not 4.
      if (_count > array.Length - arrayIndex) {
          ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
      }
    }
    
    //--------------------------------------------------------
    private void EnsureCapacity(int minimum)
    {
      // Doubles the current size, or uses 16 when the array is empty, and takes the requested
      // minimum instead whenever doubling falls short.
      int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
      if (newCapacity < minimum) 
      {
        newCapacity = minimum;
      }
      this.Capacity = newCapacity;
    }
    
    //--------------------------------------------------------
    private void ValidateIndex(int index)
    {
      // Valid indexes run from 0 to Count minus 1, whatever the capacity.
      if (index < 0) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
      }
      if (index >= _count) {
          ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index,"Argument must be less than Count."));
      }
    }

    #endregion
  }
}
