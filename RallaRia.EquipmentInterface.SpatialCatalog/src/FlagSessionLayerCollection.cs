using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
/// <summary>
/// Typed array-backed list of FlagSessionLayer. Every change bumps _version so enumerators fail
/// once the list changes.
/// </summary>
[Serializable]
public class FlagSessionLayerCollection: IList, ICloneable
{
	#region Constructors

	public FlagSessionLayerCollection()
	{
		_array = new FlagSessionLayer[_defaultCapacity];
	}


	/// <summary>
	/// A capacity of 0 is accepted here and gives an empty array; the first Add then grows it to
	/// 16.
	/// </summary>
	public FlagSessionLayerCollection(Int32 capacity)
	{
		if (capacity < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity , capacity, Strings.argumentNegative));

		_array = new FlagSessionLayer[capacity];
	}


	public FlagSessionLayerCollection(FlagSessionLayerCollection collection)
	{
		if (collection == null)
			ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
		
		_array = new FlagSessionLayer[collection.Count];
		// AddRange copies the other collection's inner array, so the items are shared rather than
		// cloned.
		AddRange(collection);
	}


	public FlagSessionLayerCollection(FlagSessionLayer[] array)
	{
		if (array == null)
			ExceptionManager.Throw(new ArgumentNullException(Strings.array));
		
		_array = new FlagSessionLayer[array.Length];
		AddRange(array);
	}

	#endregion //Constructors


	#region Properties

	/// <summary>
	/// Gets the internal array.
	/// <para>
	/// Notes to Inheritors: This property is provided for use by derived classes for
	/// optimization purposes only. Changes made to the inner array do not change this
	/// collection's internal state.
	/// </para>
	/// </summary>
	/// <value>The inner array.</value>
	protected virtual FlagSessionLayer[] InnerArray
	{
		get { return _array; }
	}


	/// <summary>
	/// Gets or sets the number of elements that the collection can contain.
	/// </summary>
	/// <value>The number of elements that the collection can contain.</value>
	public virtual Int32 Capacity
	{
		get { return _array.Length; }
		
		set
		{
			// Setting capacity to 0 allocates the default 16 slots rather than an empty array;
			// this can only happen when the list is empty.
			if (value == _array.Length)
				return;

			// Shrinking below Count is refused so no stored element is lost.
			if (value < _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, 
																	   Strings.valueLessThanCount));

			if (value == 0)
			{
				_array = new FlagSessionLayer[_defaultCapacity];
				return;
			}
			
			FlagSessionLayer[] temp = new FlagSessionLayer[value];
			Array.Copy(_array, temp, _count);
			_array = temp;
		}
	}


	/// <summary>
	/// Gets the number of elements actually contained in the collection.
	/// </summary>
	/// <value>The number of elements actually contained in the collection.</value>
	public virtual Int32 Count
	{
		get { return _count; }
	}


	/// <summary>
	/// Gets a value indicating whether the collection is of a fixed size.
	/// </summary>
	/// <value>True if the collection is of a fixed size, otherwise false.</value>
	public virtual bool IsFixedSize
	{
		get { return false; }
	}


	/// <summary>
	/// Gets a value indicating whether the collection is read-only.
	/// </summary>
	/// <value>True if the collection is read-only, otherwise false.</value>
	public virtual bool IsReadOnly
	{
		get { return false; }
	}


	/// <summary>
	/// Gets a value indicating whether access to the collection is synchronized
	/// (thread safe).
	/// </summary>
	/// <value>True if access to the collection is synchronized (thread safe), otherwise
	/// false.</value>
	public virtual bool IsSynchronized
	{
		get { return false; }
	}


	/// <summary>
	/// Gets an object that can be used to synchronize access to the collection.
	/// </summary>
	/// <value>The collection itself.</value>
	public virtual Object SyncRoot
	{
		get { return this; }
	}


	/// <summary>
	/// Gets or sets the at the specified index.
	/// <para>
	/// In C#, this property is the indexer for the FlagSessionLayerCollection class.
	/// </para>
	/// </summary>
	/// <value>The element at the specified index.</value>
	public virtual FlagSessionLayer this[Int32 index]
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

	#endregion //Properties


	#region IList methods

	/// <summary>
	/// Values of another type become null through the 'as' cast and are stored as null rather than
	/// rejected.
	/// </summary>
	int IList.Add(Object value)
	{ return Add(value as FlagSessionLayer); }


	bool IList.Contains(Object value)
	{ return Contains(value as FlagSessionLayer); }


	int IList.IndexOf(Object value)
	{ return IndexOf(value as FlagSessionLayer); }


	void IList.Insert(Int32 index, Object value)
	{ Insert(index, value as FlagSessionLayer); }


	/// <summary>
	/// The cast here throws InvalidCastException for a wrong type, unlike the other IList members,
	/// which use 'as'.
	/// </summary>
	void IList.Remove(Object value)
	{ Remove((FlagSessionLayer) value); }


	Object IList.this[Int32 index]
	{
		get { return this[index]; }

		set { this[index] = value as FlagSessionLayer; }
	}

	#endregion //IList methods


	#region Methods

	/// <summary>
	/// Adds the specified value to the collection.
	/// </summary>
	/// <param name="value">The value to add.</param>
	/// <returns>The index at which the value has been added.</returns>
	public virtual Int32 Add(FlagSessionLayer value)
	{
		if (_count == _array.Length)
			EnsureCapacity(_count + 1);

		++_version;
		_array[_count] = value;
		// Returns the index of the new item, then increments the count.
		return _count++;
	}


	/// <summary>
	/// Copies all the elements of the specified collection to the end of the current
	/// collection.
	/// </summary>
	/// <param name="collection">The collection containing the values to add.</param>
	public virtual void AddRange(FlagSessionLayerCollection collection)
	{
		if (collection == null)
			ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

		if (collection.Count == 0)
			return;

		if (_count + collection.Count > _array.Length)
			EnsureCapacity(_count + collection.Count);

		++_version;
		// Only the first Count entries of the source are copied, never its spare capacity.
		Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
		_count += collection.Count;
	}


	/// <summary>
	/// Copies all the elements of the specified array to the end of the current collection.
	/// </summary>
	/// <param name="array">The array containing the values to add.</param>
	public virtual void AddRange(FlagSessionLayer[] array)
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


	/// <summary>
	/// Searches the entire (sorted) collection for a value using the Array.BinarySearch
	/// method.
	/// </summary>
	/// <param name="value">The value to locate.</param>
	/// <returns>The zero-based index of value within the entire collection, if found;
	/// otherwise, a negative number, which is the bitwise complement of the index of the
	/// next element that is larger than value or, if there is no larger element, the
	/// bitwise complement of Count.</returns>
	public virtual Int32 BinarySearch(FlagSessionLayer value)
	{ return Array.BinarySearch(_array, 0, _count, value); }


	/// <summary>
	/// Removes all elements from the collection.
	/// </summary>
	public virtual void Clear()
	{
		if (_count == 0)
			return;

		++_version;
		// when FlagSessionLayer is a value type we don't need to waste cycles clearing, we
		// just zero the counter since all elements are of the same type, but when
		// FlagSessionLayer is a reference type we have to clear in order to prevent
		// memory leaks.
		Array.Clear(_array, 0, _count);
		_count = 0;
	}


	/// <summary>
	/// Creates a shallow copy of the collection.
	/// </summary>
	/// <returns>A shallow copy of the collection.</returns>
	public virtual Object Clone()
	{
		FlagSessionLayerCollection that = new FlagSessionLayerCollection(_count);
		Array.Copy(_array, 0, that._array, 0, _count);
		that._count = _count;
		// The clone copies the version number, but its enumerators are tied only to the clone.
		that._version = _version;
		return that;
	}


	/// <summary>
	/// Determines whether the collection contains the specified element.
	/// </summary>
	/// <param name="value">The value to locate.</param>
	/// <returns>True if value is found in the collection, otherwise false.</returns>
	public bool Contains(FlagSessionLayer value)
	{ return IndexOf(value) >= 0; }


	/// <summary>
	/// Copies the entire collection to a compatible one-dimensional array.
	/// </summary>
	/// <param name="array">The one-dimensional array of type FlagSessionLayer  that is the
	/// destination of the elements copied from collection. The array must have
	/// zero-based indexing.</param>
	public virtual void CopyTo(FlagSessionLayer[] array)
	{
		CheckTargetArray(array, 0); // throws
		
		Array.Copy(_array, array, _count);
	}


	/// <summary>
	/// Copies the entire collection to a compatible one-dimensional array, starting at
	/// the beginning of the target array.
	/// </summary>
	/// <param name="array">The array that is the destination of the values copied from
	/// collection.</param>
	/// <param name="arrayIndex">The zero-based index in array at which copying
	/// begins.</param>
	public virtual void CopyTo(FlagSessionLayer[] array, Int32 arrayIndex)
	{
		CheckTargetArray(array, arrayIndex); // throws
		
		Array.Copy(_array, 0, array, arrayIndex, _count);
	}


	/// <summary>
	/// Copies the collection, or a portion of it, to a one-dimensional array.
	/// </summary>
	/// <param name="array">The one-dimensional array that is the destination of the
	/// values copied from collection. The array must have zero-based indexing.</param>
	/// <param name="arrayIndex">The zero-based index in array at which copying
	/// begins.</param>
	void ICollection.CopyTo(Array array, Int32 arrayIndex)
	{
		CheckTargetArray(array, arrayIndex); // throws
		Array.Copy(_array, 0, array, arrayIndex, _count);
	}


	/// <summary>
	/// Returns an FlagSessionLayerCollection::Enumerator wrapper for this
	/// FlagSessionLayerCollection.
	/// </summary>
	/// <returns>An IEnumerator for this collection.</returns>
	public virtual IEnumerator GetEnumerator()
	{ return new Enumerator(this); }


	IEnumerator IEnumerable.GetEnumerator()
	{ return GetEnumerator(); }


	/// <summary>
	/// Searches for the specified value and returns the zero-based index of the first
	/// occurrence within the collection.
	/// </summary>
	/// <param name="value">The value to locate.</param>
	/// <returns>The zero-based index of the first occurrence of value within the entire
	/// collection, if found; otherwise, -1.</returns>
	public virtual Int32 IndexOf(FlagSessionLayer value)
	{ return Array.IndexOf(_array, value, 0, _count); }


	/// <summary>
	/// Inserts an element into the collection at the specified index.
	/// </summary>
	/// <param name="index">The zero-based index at which value should be inserted.</param>
	/// <param name="value">The value to insert. The value can be a null reference</param>
	public virtual void Insert(Int32 index, FlagSessionLayer value)
	{
		if (index < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

		if (index > _count)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));

		if (_count == _array.Length)
			EnsureCapacity(_count + 1);

		++_version;
		// Shifts the tail up one slot before writing; inserting at Count simply appends.
		if (index < _count)
			Array.Copy(_array, index, _array, index + 1, _count - index);

		_array[index] = value;
		_count++;
	}


	/// <summary>
	/// Removes the first occurrence of the specified value from the collection.
	/// </summary>
	/// <param name="value">The value to remove from the collection.</param>
	public virtual void Remove(FlagSessionLayer value)
	{
		Int32 index = IndexOf(value);
		if (index >= 0)
			RemoveAt(index);
	}


	/// <summary>
	/// Removes the element at the specified index.
	/// </summary>
	/// <param name="index">The zero-based index of the element to remove.</param>
	public virtual void RemoveAt(Int32 index)
	{
		ValidateIndex(index); // throws
		
		++_version;
		// Count is decremented before the comparison, so the tail is shifted only when the removed
		// item was not last; the freed end slot is then cleared.
		if (index < --_count)
			Array.Copy(_array, index + 1, _array, index, _count - index);

		// when FlagSessionLayer is a value type we don't need to waste cycles clearing, but when
		// FlagSessionLayer is a reference type we have to clear the element in order to prevent
		// memory leaks.
		_array[_count] = null;
	}


	/// <summary>
	/// Removes a range of elements from the collection.
	/// </summary>
	/// <param name="index">The zero-based starting index of the range of elements to
	/// remove.</param>
	/// <param name="count">The number of elements to remove.</param>
	public virtual void RemoveRange(Int32 index, Int32 count)
	{
		if (index < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

		if (count < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

		if (index + count > _count)
			ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

		if (count == 0)
			return;

		++_version;
		_count -= count;
		// Items after the removed range are moved down, and the vacated slots at the end are
		// cleared.
		if (index < _count)
			Array.Copy(_array, index + count, _array, index, _count - index);
		
		// when FlagSessionLayer is a value type we don't need to waste cycles clearing, but when
		// FlagSessionLayer is a reference type we have to clear all the removed elements in order
		// to prevent memory leaks.
		Array.Clear(_array, _count, count);
	}


	/// <summary>
	/// Reverses the order of the elements in the entire collection.
	/// </summary>
	public virtual void Reverse()
	{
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
	public virtual void Reverse(Int32 index, Int32 count)
	{
		if (index < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

		if (count < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

		if (index + count > _count)
			ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

		// Ranges of zero or one element are left untouched and do not invalidate enumerators.
		if (count <= 1 || _count <= 1)
			return;

		++_version;
		Array.Reverse(_array, index, count);
	}


	/// <summary>
	/// Sorts the elements in the entire collection using the IComparable interface
	/// implemented by each element of the FlagSessionLayerCollection.
	/// </summary>
	public virtual void Sort()
	{
		if (_count <= 1)
			return;

		++_version;
		// Uses each element's IComparable; elements without it make the sort throw.
		Array.Sort(_array, 0, _count);
	}


	/// <summary>
	/// Sorts the elements in the entire collection using the specified IComparer
	/// interface.
	/// </summary>
	/// <param name="comparer">The IComparer implementation to use when comparing
	/// elements, or a null reference to use the IComparable implementation of each
	/// element.</param>
	public virtual void Sort(IComparer comparer)
	{
		if (_count <= 1)
			return;

		++_version;
		Array.Sort(_array, 0, _count, comparer);
	}


	/// <summary>
	/// Sorts the elements in a range of elements in the collection using the specified
	/// IComparer interface.
	/// </summary>
	/// <param name="index">The zero-based starting index of the range to sort.</param>
	/// <param name="count">The number of elements in the range to sort.</param>
	/// <param name="comparer">The IComparer implementation to use when comparing
	/// elements, or a null reference to use the IComparable implementation of each
	/// element.</param>
	public virtual void Sort(Int32 index, Int32 count, IComparer comparer)
	{
		if (index < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

		if (count < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

		if (index + count > _count)
			ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

		if (count <= 1 || _count <= 1)
			return;
		
		++_version;
		Array.Sort(_array, index, count, comparer);
	}


	/// <summary>
	/// Copies the elements of the collection to a new FlagSessionLayer  array.
	/// </summary>
	/// <returns>An array containing copies of the elements of the collection.</returns>
	public virtual FlagSessionLayer[] ToArray()
	{
		FlagSessionLayer[] array = new FlagSessionLayer[_count];
		Array.Copy(_array, array, _count);
		return array;
	}


	/// <summary>
	/// Sets the capacity to the actual number of elements in the collection.
	/// </summary>
	public virtual void TrimToSize()
	{ Capacity = _count; }

	#endregion // Methods


	#region Private methods

	private void CheckEnumIndex(Int32 index)
	{
		if (index < 0 || index >= _count)
			ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
	}


	private void CheckEnumVersion(Int32 version)
	{
		if (version != _version)
			ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
	}


	private void CheckTargetArray(Array array, Int32 arrayIndex)
	{
		if (array == null)
			ExceptionManager.Throw(new ArgumentNullException(Strings.array));

		if (array.Rank > 1)
			ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));

		if (arrayIndex < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));

		if (arrayIndex > array.Length)
			ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));

		// The target needs room for all Count elements from arrayIndex on; e.g. 3 items fit into a
		// length-5 array only from index 0 to 2.
		if (_count > array.Length - arrayIndex)
			ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
	}


	private void EnsureCapacity(Int32 minimum)
	{
		// Capacity doubles, or starts at 16 when empty, and jumps straight to the minimum if
		// doubling is not enough, e.g. 16 slots plus 40 added items gives 56.
		Int32 newCapacity = _array.Length == 0 ? _defaultCapacity :
			_array.Length * 2;
		if (newCapacity < minimum)
			newCapacity = minimum;
		Capacity = newCapacity;
	}


	private void ValidateIndex(Int32 index)
	{
		if (index < 0)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

		if (index >= _count)
			ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
	}

	#endregion //Private methods


	#region Fields

	private const Int32 _defaultCapacity = 16;
	private FlagSessionLayer[] _array;
	private Int32 _count;
	private Int32 _version;

	#endregion //Fields


	#region Nested enumerator class

	[Serializable]
	private sealed class Enumerator: IEnumerator
	{
		#region Constructors

		internal Enumerator(FlagSessionLayerCollection collection)
		{
			_collection = collection;
			_version = collection._version;
			_index = -1;
		}

		#endregion //Constructors
		

		#region Properties

		public FlagSessionLayer Current
		{
			get
			{
				// The index is checked before the version, so reading Current before MoveNext or
				// after the end throws even when the list has not changed.
				_collection.CheckEnumIndex(_index);
				_collection.CheckEnumVersion(_version);
				
				return _collection[_index];
			}
		}

		#endregion //Properties


		#region Methods

		public bool MoveNext()
		{
			_collection.CheckEnumVersion(_version);
			// The index keeps advancing past the end, so Current stays invalid until Reset.
			return (++_index < _collection.Count);
		}

		public void Reset()
		{
			_collection.CheckEnumVersion(_version);
			_index = -1;
		}
		#endregion //Methods


		#region IEnumerator methods

		Object IEnumerator.Current
		{ get { return Current; } }

		#endregion //IEnumerator methods


		#region Fields

		private readonly FlagSessionLayerCollection _collection;
		private readonly Int32 _version;
		private Int32 _index;

		#endregion //Fields
	}

	#endregion //Nested enumerator class
}
}
