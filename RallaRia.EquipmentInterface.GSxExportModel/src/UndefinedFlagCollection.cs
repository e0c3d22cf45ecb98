/*
 * Keeps an ordered, growable list of UndefinedFlag references in a backing array whose first
 * _count slots are in use, and exposes it through the non-generic IList and ICloneable contracts.
 * Adding and inserting grow the array through EnsureCapacity, which assigns Capacity to reallocate
 * and copy. Removals shift later items down and null the freed slots. Every mutating member bumps
 * _version, and the nested Enumerator records that number so a change made after enumeration
 * starts makes its next MoveNext, Reset or Current throw. Argument failures are raised through
 * ExceptionManager.Throw with messages from Strings.
 */
using System; 
using System.Xml.Schema; 
using System.Xml.Serialization;
using RallaRia.Exceptions ; 
namespace RallaRia.EquipmentInterface.GSxExportModel
{
[System.SerializableAttribute()]
public class UndefinedFlagCollection : System.Collections.IList, System.ICloneable
{
    /// <summary>
    /// Slot count used by the parameterless constructor, and again whenever growth starts from a
    /// zero-length array or Capacity is set to zero.
    /// </summary>
    private const int _defaultCapacity = 16;
    /// <summary>
    /// Backing store. Only indexes below _count hold items; the slots past it stay null because
    /// Clear, RemoveAt and RemoveRange clear what they free.
    /// </summary>
    UndefinedFlag[] _array; 
    private int _count; 
    /// <summary>
    /// Incremented by each call that changes contents or order, and compared by Enumerator to
    /// detect changes made while it is walking the list.
    /// </summary>
    private int _version; 
    #region  Constructors 
    public UndefinedFlagCollection()
    {
        _array = new UndefinedFlag[_defaultCapacity]; 
    }
    /// <summary>
    /// Preallocates exactly capacity slots. Zero is allowed and gives an empty array, which the
    /// first Add grows to _defaultCapacity slots.
    /// </summary>
    public UndefinedFlagCollection(int capacity)
    {
        if (capacity < 0)
        {
            ExceptionManager.Throw(new System.ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative)); 
        }
        this._array = new UndefinedFlag[capacity]; 
    }
    /// <summary>
    /// Sizes the backing array to the source's Count so the AddRange copy needs no growth; the
    /// source's spare capacity is not carried over.
    /// </summary>
    public UndefinedFlagCollection(UndefinedFlagCollection collection)
    {
        if (collection == null)
        {
            ExceptionManager.Throw(new System.ArgumentNullException(Strings.collection)); 
        }
        this._array = new UndefinedFlag[collection.Count]; 
        this.AddRange(collection); 
    }
    /// <summary>
    /// Copies the array's references in order; an empty array leaves a zero-length backing store.
    /// </summary>
    public UndefinedFlagCollection(UndefinedFlag[] array)
    {
        if (array == null)
        {
            ExceptionManager.Throw(new System.ArgumentNullException(Strings.array)); 
        }
        this._array = new UndefinedFlag[array.Length]; 
        this.AddRange(array); 
    }
    #endregion //Constructors 
    #region  NonPublic Members 
    /// <summary>
    /// Grows by doubling, or straight to minimum when doubling is not enough. A full 16-slot array
    /// needing 17 becomes 32, while 16 items plus a 40-item AddRange (minimum 56) gives 56. The
    /// Capacity setter does the reallocation and copy.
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
        // Fails when the items cannot fit from arrayIndex to the end, e.g. 5 items into a 10-slot
        // array at index 6 leaves only 4 slots.
        if ((this._count > (array.Length - arrayIndex)))
        {
            ExceptionManager.Throw(new System.ArgumentException(Strings.argumentSectionCollection, Strings.array)); 
        }
    }
    /// <summary>
    /// Used by Enumerator.Current: -1 before the first MoveNext and _count after the last one both
    /// fall outside the range and throw.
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
    /// Bounds check shared by the indexer and RemoveAt; valid indexes run from 0 to _count - 1, so
    /// any index on an empty collection throws.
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
    /// Walks the collection by index, starting at -1 and holding the _version seen at creation;
    /// each MoveNext, Reset and Current compares it with the collection's current value.
    /// </summary>
    [System.SerializableAttribute()]
    private sealed class Enumerator : System.Collections.IEnumerator
    {
        private readonly UndefinedFlagCollection _collection; 
        private readonly int _version; 
        private int _index; 
        internal Enumerator(UndefinedFlagCollection collection)
        {
            this._collection = collection; 
            this._version = collection._version; 
            this._index = -1; 
        }
        public UndefinedFlag Current
        {
            get
            {
                // The index is checked before the version, so reading Current past the end raises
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
            // Advances first and then compares, so after the last item _index equals Count and the
            // call returns false.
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
    /// Exposes the whole backing array, including the unused slots past Count;
    /// AddRange(UndefinedFlagCollection) reads the source through it and copies only its first
    /// Count entries.
    /// </summary>
    protected virtual UndefinedFlag[] InnerArray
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
        // Reallocates to exactly value slots and copies the first _count items. A value below
        // _count throws, and zero allocates _defaultCapacity slots instead of an empty array.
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
                _array = new UndefinedFlag[_defaultCapacity]; 
            }
            else
            {
                UndefinedFlag[] newArray = new UndefinedFlag[value]; 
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
    public virtual UndefinedFlag this[int index]
    {
        get
        {
            ValidateIndex(index); 
            return _array[index]; 
        }
        set
        {
            ValidateIndex(index); 
            // Replacing an item counts as a change, so open enumerators are invalidated.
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
            // A value that is not an UndefinedFlag becomes null through the as conversion before
            // the typed setter runs.
            this[index] = value  as  UndefinedFlag; 
        }
    }
    /// <summary>
    /// Locks on the collection itself; IsSynchronized is false, so sharing the list across threads
    /// needs this lock around every access.
    /// </summary>
    public virtual object SyncRoot
    {
        get
        {
            return this; 
        }
    }
    public virtual int Add(UndefinedFlag value)
    {
        // Grows only when every slot is taken; EnsureCapacity then at least doubles the array.
        if (_count == _array.Length)
        {
            EnsureCapacity(_count + 1); 
        }
        _version++; 
        _array[_count] = value; 
        // Returns the slot index the item was stored at, then increments the count: the first Add
        // returns 0 and leaves Count at 1.
        return _count++; 
        //return index
    }
    int System.Collections.IList.Add(object value)
    {
        return this.Add(value  as  UndefinedFlag); 
    }
    /// <summary>
    /// Appends the source's items in order with one Array.Copy; an empty source returns without
    /// touching _version.
    /// </summary>
    public virtual void AddRange(UndefinedFlagCollection collection)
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
    public virtual void AddRange(UndefinedFlag[] array)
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
    /// Delegates to Array.BinarySearch over the used range only, so the items must already be
    /// ordered by the same default comparison Sort uses; a miss returns the bitwise complement of
    /// the insertion point.
    /// </summary>
    public virtual int BinarySearch(UndefinedFlag value)
    {
        return System.Array.BinarySearch(_array, 0, _count, value); 
    }
    /// <summary>
    /// Nulls the used slots and resets the count but keeps the current capacity; an empty
    /// collection returns early without bumping _version.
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
    /// Makes a shallow copy sized to exactly Count: the flag objects are shared, and the clone
    /// starts with the same _version number.
    /// </summary>
    public virtual object Clone()
    {
        UndefinedFlagCollection newCollection = new UndefinedFlagCollection(_count); 
        System.Array.Copy((System.Array)_array, 0, (System.Array)newCollection._array, 0, _count); 
        newCollection._count = _count; 
        newCollection._version = _version; 
        return newCollection; 
    }
    public bool Contains(UndefinedFlag value)
    {
        return this.IndexOf(value) >= 0; 
    }
    bool System.Collections.IList.Contains(object value)
    {
        return this.Contains(value  as  UndefinedFlag); 
    }
    public virtual void CopyTo(UndefinedFlag[] array)
    {
        this.CheckTargetArray(array, 0); 
        System.Array.Copy((System.Array)this._array, (System.Array)array, this._count); 
    }
    public virtual void CopyTo(UndefinedFlag[] array, int arrayIndex)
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
    /// Each call creates a fresh Enumerator bound to the current _version.
    /// </summary>
    public virtual System.Collections.IEnumerator GetEnumerator()
    {
        return new UndefinedFlagCollection.Enumerator(this); 
    }
    /// <summary>
    /// Linear search of the used range using the elements' default equality; returns -1 when
    /// absent, which Contains and Remove rely on.
    /// </summary>
    public virtual int IndexOf(UndefinedFlag value)
    {
        return System.Array.IndexOf(this._array, value, 0, this._count); 
    }
    int System.Collections.IList.IndexOf(object value)
    {
        return this.IndexOf(value  as  UndefinedFlag); 
    }
    /// <summary>
    /// index may equal Count to append. For a 3-item list, Insert(1, x) moves items 1 and 2 to
    /// slots 2 and 3, then writes x at slot 1.
    /// </summary>
    public virtual void Insert(int index, UndefinedFlag value)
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
        this.Insert(index, value  as  UndefinedFlag); 
    }
    /// <summary>
    /// Removes only the first match found by IndexOf; an absent value is ignored without error.
    /// </summary>
    public virtual void Remove(UndefinedFlag value)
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
        this.Remove((UndefinedFlag)value); 
    }
    /// <summary>
    /// Decrementing first makes _count the index of the last used slot. With 5 items, RemoveAt(2)
    /// sets _count to 4, moves the 2 items at 3 and 4 down to 2 and 3, then nulls slot 4.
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
    /// After the bounds checks the gap is closed. With 10 items, RemoveRange(2, 3) sets _count to
    /// 7, moves the 5 items from index 5 down to index 2, and clears slots 7 through 9.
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
    /// Reverses only the used range; zero or one item returns without bumping _version.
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
        // Ranges of fewer than two items are a no-op and leave _version unchanged, so enumerators
        // stay valid.
        if (count <= 1 || _count <= 1)
        {
            return ; 
        }
        _version++; 
        System.Array.Reverse((System.Array)_array, index, count); 
    }
    /// <summary>
    /// Orders the used range with the elements' default comparison, so the items must be comparable
    /// as Array.Sort requires.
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
    /// A null comparer falls back to the elements' default comparison, as Array.Sort does.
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
    /// Returns a new array of exactly Count items; later changes to the collection do not affect
    /// it, though the flag objects are shared.
    /// </summary>
    public virtual UndefinedFlag[] ToArray()
    {
        UndefinedFlag[] array; 
        array = new UndefinedFlag[_count]; 
        System.Array.Copy((System.Array)_array, 0, (System.Array)array, 0, _count); 
        return array; 
    }
    /// <summary>
    /// Shrinks the backing array to Count through the Capacity setter, so an empty collection ends
    /// with _defaultCapacity slots, not zero.
    /// </summary>
    public virtual void TrimToSize()
    {
        Capacity = _count; 
    }
    #endregion //Public Members 
}
}
