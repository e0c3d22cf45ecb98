/*
 * Holds an ordered, resizable list of VarietyLocator references in a backing array, of which only
 * the first _count slots are in use, behind the non-generic IList and ICloneable contracts. Add,
 * AddRange and Insert grow storage through EnsureCapacity, which assigns Capacity to reallocate;
 * removals shift later items down and null the vacated slots. Each mutating member increments
 * _version, and the nested Enumerator keeps the number it saw at creation so that any later change
 * makes its MoveNext, Reset or Current throw. Bad arguments are reported through
 * ExceptionManager.Throw using messages from Strings.
 */
using System; 
using System.Xml.Schema; 
using System.Xml.Serialization;
using RallaRia.Exceptions ; 
namespace RallaRia.EquipmentInterface.GSxExportModel
{
[System.SerializableAttribute()]
public class VarietyLocatorCollection : System.Collections.IList, System.ICloneable
{
    /// <summary>
    /// Slot count for the parameterless constructor, also used when growth starts from a
    /// zero-length array or when Capacity is set to zero.
    /// </summary>
    private const int _defaultCapacity = 16;
    /// <summary>
    /// Backing store whose indexes below _count hold items; slots freed by Clear, RemoveAt and
    /// RemoveRange are set back to null.
    /// </summary>
    VarietyLocator[] _array; 
    private int _count; 
    /// <summary>
    /// Change counter, incremented by every call that alters contents or order and checked by
    /// Enumerator on each step.
    /// </summary>
    private int _version; 
    #region  Constructors 
    public VarietyLocatorCollection()
    {
        _array = new VarietyLocator[_defaultCapacity]; 
    }
    /// <summary>
    /// Allocates exactly capacity slots. Zero gives an empty array that the first Add grows to
    /// _defaultCapacity.
    /// </summary>
    public VarietyLocatorCollection(int capacity)
    {
        if (capacity < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative)); 
        }
        this._array = new VarietyLocator[capacity]; 
    }
    /// <summary>
    /// The new array is sized to the source's Count, so AddRange copies without growing; spare
    /// capacity in the source is not kept.
    /// </summary>
    public VarietyLocatorCollection(VarietyLocatorCollection collection)
    {
        if (collection == null)
        {
            ExceptionManager.Throw(new System.ArgumentNullException(Strings.collection)); 
        }
        this._array = new VarietyLocator[collection.Count]; 
        this.AddRange(collection); 
    }
    /// <summary>
    /// Copies the array's references in order; an empty array leaves a zero-length backing store.
    /// </summary>
    public VarietyLocatorCollection(VarietyLocator[] array)
    {
        if (array == null)
        {
            ExceptionManager.Throw(new System.ArgumentNullException(Strings.array)); 
        }
        this._array = new VarietyLocator[array.Length]; 
        this.AddRange(array); 
    }
    #endregion //Constructors 
    #region  NonPublic Members 
    /// <summary>
    /// Doubles the current length, or jumps to minimum when doubling falls short. A full 16-slot
    /// array needing 17 becomes 32; 16 items plus a 40-item AddRange (minimum 56) becomes 56.
    /// Assigning Capacity performs the copy.
    /// </summary>
    private void EnsureCapacity(int minimum)
    {
        int rangeMin; 
        rangeMin = (this._array.Length == 0) ? _defaultCapacity : this._array.Length * 2; 
        if (rangeMin < minimum)
        {
            rangeMin = minimum; 
        }
        this.Capacity = rangeMin; 
    }
    private void CheckTargetArray(System.Array array, int arrayIndex)
    {
        if (array == null)
        {
            ExceptionManager.Throw(new System.ArgumentNullException(Strings.array)); 
        }
        if (array.Rank > 1)
        {
            ExceptionManager.Throw(new System.ArgumentException(Strings.argumentMultidimensional, Strings.array)); 
        }
        if (arrayIndex < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative)); 
        }
        // An index equal to the length passes; the space check below covers any items.
        if (arrayIndex > array.Length)
        {
            ExceptionManager.Throw(new System.ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex)); 
        }
        // Rejects the copy when the remaining room from arrayIndex is smaller than Count, e.g. 5
        // items into a 10-slot array at index 6 with only 4 slots left.
        if ((this._count > (array.Length - arrayIndex)))
        {
            ExceptionManager.Throw(new System.ArgumentException(Strings.argumentSectionCollection, Strings.array)); 
        }
    }
    /// <summary>
    /// Used by Enumerator.Current: the start position -1 and the position _count reached after the
    /// last MoveNext both throw here.
    /// </summary>
    private void CheckEnumIndex(int index)
    {
        if ((index < 0)  || (index >= _count))
        {
            ExceptionManager.Throw(new System.InvalidOperationException(Strings.enumeratorCollectionElement)); 
        }
    }
    private void CheckEnumVersion(int version)
    {
        if (version != _version)
        {
            ExceptionManager.Throw(new System.InvalidOperationException(Strings.enumeratorInvalidated)); 
        }
    }
    /// <summary>
    /// Bounds check for the indexer and RemoveAt; only 0 through _count - 1 pass, so every index
    /// fails on an empty collection.
    /// </summary>
    private void ValidateIndex(int index)
    {
        if (index < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative)); 
        }
        if (index >= this._count)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount)); 
        }
    }
    #region  Enumerator 
    /// <summary>
    /// Steps through the collection by index from -1, holding the _version captured at creation;
    /// MoveNext, Reset and Current each compare it with the collection's current value.
    /// </summary>
    [System.SerializableAttribute()]
    private sealed class Enumerator : System.Collections.IEnumerator
    {
        private readonly VarietyLocatorCollection _collection; 
        private readonly int _version; 
        private int _index; 
        internal Enumerator(VarietyLocatorCollection collection)
        {
            this._collection = collection; 
            this._version = collection._version; 
            this._index = -1; 
        }
        public VarietyLocator Current
        {
            get
            {
                // Checking the index before the version means reading Current past the end reports
                // the element error even if the collection has also changed.
                _collection.CheckEnumIndex(_index); 
                _collection.CheckEnumVersion(_version); 
                return _collection[_index]; 
            }
        }
        object System.Collections.IEnumerator.Current
        {
            get
            {
                return Current; 
            }
        }
        public bool MoveNext()
        {
            _collection.CheckEnumVersion(_version); 
            // Increments before comparing, so once the last item is passed _index equals Count and
            // the call returns false.
            return (++_index < _collection.Count); 
        }
        public void Reset()
        {
            _collection.CheckEnumVersion(_version); 
            _index = -1; 
        }
    }
    #endregion //Enumerator 
    #endregion //NonPublic Members 
    #region  Protected Members 
    /// <summary>
    /// Returns the whole backing array, unused slots included; AddRange(VarietyLocatorCollection)
    /// reads the source through it and copies just its first Count entries.
    /// </summary>
    protected virtual VarietyLocator[] InnerArray
    {
        get
        {
            return this._array; 
        }
    }
    #endregion //Protected Members 
    #region  Public Members 
    public virtual int Capacity
    {
        get
        {
            return this._array.Length; 
        }
        // Allocates exactly value slots and copies the first _count items across. A value below
        // _count throws; zero allocates _defaultCapacity slots rather than an empty array.
        set
        {
            if (value == _array.Length)
            {
                return; 
            }
            if (value < _count)
            {
                ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount)); 
            }
            if (value == 0)
            {
                _array = new VarietyLocator[_defaultCapacity]; 
            }
            else
            {
                VarietyLocator[] newArray = new VarietyLocator[value]; 
                System.Array.Copy((System.Array)_array, 0, (System.Array)newArray, 0, _count); 
                _array = newArray; 
            }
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
    public virtual VarietyLocator this[int index]
    {
        get
        {
            ValidateIndex(index); 
            return _array[index]; 
        }
        set
        {
            ValidateIndex(index); 
            // Assigning an item counts as a change and invalidates open enumerators.
            _version++; 
            _array[index] = value; 
        }
    }
    object System.Collections.IList.this[int index]
    {
        get
        {
            return this[index]; 
        }
        set
        {
            // A value that is not a VarietyLocator becomes null through the as conversion before
            // reaching the typed setter.
            this[index] = value  as  VarietyLocator; 
        }
    }
    /// <summary>
    /// The collection itself serves as the lock object; since IsSynchronized is false, cross-thread
    /// use needs this lock held around every access.
    /// </summary>
    public virtual object SyncRoot
    {
        get
        {
            return this; 
        }
    }
    public virtual int Add(VarietyLocator value)
    {
        // Growth happens only when the array is full, and then at least doubles it.
        if (_count == _array.Length)
        {
            EnsureCapacity(_count + 1); 
        }
        _version++; 
        _array[_count] = value; 
        // Returns the slot the item was written to and then increments the count: the first Add
        // returns 0 and leaves Count at 1.
        return _count++; 
        //return index
    }
    int System.Collections.IList.Add(object value)
    {
        return this.Add(value  as  VarietyLocator); 
    }
    /// <summary>
    /// Appends all of the source's items in one Array.Copy; an empty source returns without bumping
    /// _version.
    /// </summary>
    public virtual void AddRange(VarietyLocatorCollection collection)
    {
        if (collection == null)
        {
            ExceptionManager.Throw(new System.ArgumentNullException(Strings.collection)); 
        }
        if (collection.Count == 0)
        {
            return ; 
        }
        if (_count + collection.Count > _array.Length)
        {
            EnsureCapacity(_count + collection.Count); 
        }
        _version++; 
        System.Array.Copy((System.Array)collection.InnerArray, 0, (System.Array)_array, _count, collection.Count); 
        _count += collection.Count; 
    }
    public virtual void AddRange(VarietyLocator[] array)
    {
        if (array == null)
        {
            ExceptionManager.Throw(new System.ArgumentNullException(Strings.array)); 
        }
        if (array.Length == 0)
        {
            return ; 
        }
        if ((this._count + array.Length) > _array.Length)
        {
            EnsureCapacity(this._count + array.Length); 
        }
        this._version++; 
        System.Array.Copy((System.Array)array, 0, (System.Array)this._array, this._count, array.Length); 
        this._count += array.Length; 
    }
    /// <summary>
    /// Array.BinarySearch over the used range only, so the items must already be sorted by the
    /// default comparison that Sort uses; when absent it returns the bitwise complement of the
    /// insertion point.
    /// </summary>
    public virtual int BinarySearch(VarietyLocator value)
    {
        return System.Array.BinarySearch(_array, 0, _count, value); 
    }
    /// <summary>
    /// Clears the used slots and resets the count while keeping capacity; an empty collection
    /// returns early and leaves _version alone.
    /// </summary>
    public virtual void Clear()
    {
        if (this._count == 0)
        {
            return ; 
        }
        this._version++; 
        System.Array.Clear((System.Array)_array, 0, _count); 
        this._count = 0; 
    }
    /// <summary>
    /// Shallow copy with capacity exactly Count: locator objects are shared, and the clone carries
    /// over the same _version number.
    /// </summary>
    public virtual object Clone()
    {
        VarietyLocatorCollection newCollection = new VarietyLocatorCollection(_count); 
        System.Array.Copy((System.Array)_array, 0, (System.Array)newCollection._array, 0, _count); 
        newCollection._count = _count; 
        newCollection._version = _version; 
        return newCollection; 
    }
    public bool Contains(VarietyLocator value)
    {
        return this.IndexOf(value) >= 0; 
    }
    bool System.Collections.IList.Contains(object value)
    {
        return this.Contains(value  as  VarietyLocator); 
    }
    public virtual void CopyTo(VarietyLocator[] array)
    {
        this.CheckTargetArray(array, 0); 
        System.Array.Copy((System.Array)this._array, (System.Array)array, this._count); 
    }
    public virtual void CopyTo(VarietyLocator[] array, int arrayIndex)
    {
        this.CheckTargetArray(array, arrayIndex); 
        System.Array.Copy((System.Array)this._array, 0, (System.Array)array, arrayIndex, this._count); 
    }
    void System.Collections.ICollection.CopyTo(System.Array array, int arrayIndex)
    {
        this.CheckTargetArray(array, arrayIndex); 
        System.Array.Copy((System.Array)this._array, 0, array, arrayIndex, this._count); 
    }
    /// <summary>
    /// Each call gives a new Enumerator tied to the current _version.
    /// </summary>
    public virtual System.Collections.IEnumerator GetEnumerator()
    {
        return new VarietyLocatorCollection.Enumerator(this); 
    }
    /// <summary>
    /// Linear scan of the used range by the elements' default equality; -1 means not found, which
    /// Contains and Remove test for.
    /// </summary>
    public virtual int IndexOf(VarietyLocator value)
    {
        return System.Array.IndexOf(this._array, value, 0, this._count); 
    }
    int System.Collections.IList.IndexOf(object value)
    {
        return this.IndexOf(value  as  VarietyLocator); 
    }
    /// <summary>
    /// index may equal Count, which appends. For 3 items, Insert(1, x) moves items 1 and 2 to slots
    /// 2 and 3, then stores x at slot 1.
    /// </summary>
    public virtual void Insert(int index, VarietyLocator value)
    {
        if (index < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative)); 
        }
        if (index > _count)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount)); 
        }
        if (_count == _array.Length)
        {
            EnsureCapacity(_count + 1); 
        }
        _version++; 
        if (index < _count)
        {
            System.Array.Copy((System.Array)_array, index, (System.Array)_array, index + 1, _count - index); 
        }
        _array[index] = value; 
        _count++; 
    }
    void System.Collections.IList.Insert(int index, object value)
    {
        this.Insert(index, value  as  VarietyLocator); 
    }
    /// <summary>
    /// Only the first match from IndexOf is removed; a missing value is ignored without error.
    /// </summary>
    public virtual void Remove(VarietyLocator value)
    {
        int rangeIndex; 
        rangeIndex = this.IndexOf(value); 
        if (rangeIndex >= 0)
        {
            this.RemoveAt(rangeIndex); 
        }
    }
    void System.Collections.IList.Remove(object value)
    {
        this.Remove((VarietyLocator)value); 
    }
    /// <summary>
    /// Decrementing first leaves _count pointing at the last used slot. With 5 items, RemoveAt(2)
    /// makes _count 4, moves the items at 3 and 4 down to 2 and 3, and nulls slot 4.
    /// </summary>
    public virtual void RemoveAt(int index)
    {
        ValidateIndex(index); 
        _version++; 
        if ((--_count) > index)
        {
            System.Array.Copy((System.Array)_array, index + 1, (System.Array)_array, index, _count - index); 
        }
        _array[_count] = null; 
    }
    /// <summary>
    /// Validates both bounds, then closes the gap. With 10 items, RemoveRange(2, 3) makes _count 7,
    /// moves the 5 items starting at index 5 down to index 2, and clears slots 7 to 9.
    /// </summary>
    public virtual void RemoveRange(int index, int count)
    {
        if (index < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative)); 
        }
        if (count < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative)); 
        }
        if (index + count > _count)
        {
            ExceptionManager.Throw(new System.ArgumentException(Strings.argumentInvalidRange)); 
        }
        if (count == 0)
        {
            return ; 
        }
        _version++; 
        _count -= count; 
        if (index < _count)
        {
            System.Array.Copy((System.Array)_array, index + count, (System.Array)_array, index, _count - index); 
        }
        System.Array.Clear((System.Array)_array, _count, count); 
    }
    /// <summary>
    /// Only the used range is reversed; with zero or one item the call returns without bumping
    /// _version.
    /// </summary>
    public virtual void Reverse()
    {
        if (_count <= 1)
        {
            return ; 
        }
        _version++; 
        System.Array.Reverse((System.Array)_array, 0, _count); 
    }
    public virtual void Reverse(int index, int count)
    {
        if (index < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative)); 
        }
        if (count < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative)); 
        }
        if (index + count > _count)
        {
            ExceptionManager.Throw(new System.ArgumentException(Strings.argumentInvalidRange)); 
        }
        // A range shorter than two items changes nothing, so _version is left as is and
        // enumerators stay valid.
        if (count <= 1 || _count <= 1)
        {
            return ; 
        }
        _version++; 
        System.Array.Reverse((System.Array)_array, index, count); 
    }
    /// <summary>
    /// Sorts the used range by the elements' default comparison, so the items must be comparable as
    /// Array.Sort requires.
    /// </summary>
    public virtual void Sort()
    {
        if (_count <= 1)
        {
            return ; 
        }
        _version++; 
        System.Array.Sort(_array, 0, _count); 
    }
    /// <summary>
    /// Passing null for comparer uses the elements' default comparison, as Array.Sort does.
    /// </summary>
    public virtual void Sort(System.Collections.IComparer comparer)
    {
        if (_count <= 1)
        {
            return ; 
        }
        _version++; 
        System.Array.Sort((System.Array)_array, 0, _count, comparer); 
    }
    public virtual void Sort(int index, int count, System.Collections.IComparer comparer)
    {
        if (index < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative)); 
        }
        if (count < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative)); 
        }
        if (index + count > _count)
        {
            ExceptionManager.Throw(new System.ArgumentException(Strings.argumentInvalidRange)); 
        }
        if (count <= 1 || _count <= 1)
        {
            return ; 
        }
        _version++; 
        System.Array.Sort((System.Array)_array, index, count, comparer); 
    }
    /// <summary>
    /// Returns a fresh array of exactly Count items that later collection changes do not touch; the
    /// locator objects themselves are shared.
    /// </summary>
    public virtual VarietyLocator[] ToArray()
    {
        VarietyLocator[] array; 
        array = new VarietyLocator[_count]; 
        System.Array.Copy((System.Array)_array, 0, (System.Array)array, 0, _count); 
        return array; 
    }
    /// <summary>
    /// Sets Capacity to Count, so a non-empty collection loses its spare slots while an empty one
    /// ends with _defaultCapacity slots, not zero.
    /// </summary>
    public virtual void TrimToSize()
    {
        Capacity = _count; 
    }
    #endregion //Public Members 
}
}
