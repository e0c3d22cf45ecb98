using System;
using System.Collections;
using RallaRia.Exceptions;
namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>Represents a strongly typed collection of <see cref='Headland'/> objects.</summary>
	[Serializable()]
	public class HeadlandCollection : IList, ICloneable
	{
		private const int _defaultCapacity = 16;
		private Headland[] _array;
		private int _count;
		private int _version;
		#region Construction
		/// <summary>Initializes a new instance of <see cref='HeadlandCollection'/>.</summary>
		public HeadlandCollection()
		{
			// The default constructor allocates the default of 16 slots up front.
			this._array = new Headland[_defaultCapacity];
		}
		/// <summary>Initializes a new instance of <see cref='HeadlandCollection'/>.</summary>
		/// <param name="capacity">The number of elements that the new <see cref='HeadlandCollection'/> can initially store.</param>
		public HeadlandCollection(int capacity)
		{
			if (capacity < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
			this._array = new Headland[capacity];
		}
		/// <summary>Initializes a new instance of <see cref='HeadlandCollection'/> based on another <see cref='HeadlandCollection'/>.</summary>
		/// <param name="collection">A <see cref='HeadlandCollection'/> from which the contents are copied</param>
		public HeadlandCollection(HeadlandCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			// The array is sized to exactly the source count, so AddRange never needs to grow it
			// here. A source with a count of zero gives a zero-length array, which later grows to
			// 16 on the first Add.
			this._array = new Headland[collection.Count];
			AddRange(collection);
		}
		/// <summary>Initializes a new instance of <see cref='HeadlandCollection'/> containing any array of objects.</summary>
		/// <param name="array">A array of <see cref='Headland'/> objects with which to intialize the collection</param>
		public HeadlandCollection(Headland[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			// The array is sized to the input length. A zero-length input leaves a zero-length
			// array, and EnsureCapacity grows it to 16 on the first Add.
			this._array = new Headland[array.Length];
			AddRange(array);
		}
		#endregion
		#region Properties
		protected virtual Headland[] InnerArray
		{
			get { return _array; }
		}
		/// <summary>Represents the entry at the specified index of the <see cref='Headland'/>.</summary>
		/// <param name="index">The zero-based index of the entry to locate in the collection.</param>
		/// <value>The entry at the specified index of the collection.</value>
		/// <exception cref='ArgumentOutOfRangeException'>
		/// <paramref name="index"/> is outside the valid range of indexes for the collection.</exception>
		public virtual Headland this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);
				// Every mutation bumps the version, including overwriting a slot. Any enumerator
				// that is open then throws on its next call.
				++this._version;
				_array[index] = value;
			}
		}
		object IList.this[int index]
		{
			get { return this[index]; }
			// A non-Headland object becomes null through the as cast instead of throwing, so it is
			// stored as a null entry.
			set { this[index] = value as Headland; }
		}
		/// <summary>Gets or sets the number of elements that the <see cref='HeadlandCollection'/> can contain.</summary>
		public virtual int Capacity
		{
			get { return _array.Length; }
			set
			{
				if (value == _array.Length)
					return;
				if (value < _count)
					ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));
				// A capacity of zero is reached only when the count is zero, since a value below
				// the count throws above. In that case the array is reset to the default 16 slots
				// rather than to an empty one. This means TrimToSize on an empty collection leaves
				// 16 slots.
				if (value == 0)
				{
					_array = new Headland[_defaultCapacity];
					return;
				}
				Headland[] newArray = new Headland[value];
				Array.Copy(_array, newArray, _count);
				_array = newArray;
			}
		}
		/// <summary>Gets the number of elements actually contained in the <see cref='HeadlandCollection'/>.</summary>
		public virtual int Count
		{
			get { return _count; }
		}
		/// <summary>Gets a value indicating whether the <see cref='HeadlandCollection'/> has a fixed size.</summary>
		/// <value>true if the <see cref='HeadlandCollection'/> has a fixed size; otherwise, false.</value>
		public virtual bool IsFixedSize
		{
			get { return false; }
		}
		/// <summary>Gets a value indicating whether the <see cref='HeadlandCollection'/> is read-only.</summary>
		/// <value>true if the <see cref='HeadlandCollection'/> is read-only; otherwise, false.</value>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}
		/// <summary>Gets a value indicating whether access to the collection is synchronized (thread-safe).</summary>
		public virtual bool IsSynchronized
		{
			get { return false; }
		}
		/// <summary>Gets an object that can be used to synchronize access to the collection.</summary>
		public virtual object SyncRoot
		{
			// The collection itself is returned as the lock object. Nothing in this class takes
			// that lock.
			get { return this; }
		}
		#endregion
		#region Methods
		/// <summary>Adds a <see cref='Headland'/> with the specified value to the 
		/// <see cref='HeadlandCollection'/> .</summary>
		/// <param name="value">The <see cref='Headland'/> to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		/// <seealso cref='HeadlandCollection.AddRange'/>
		public virtual int Add(Headland value)
		{
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			_array[_count] = value;
			++this._version;
			return _count++;
		}
		int IList.Add(object value)
		{
			// A wrong type is added as null rather than rejected.
			return this.Add(value as Headland);
		}
		/// <summary>Copies the elements of an array to the end of the <see cref='HeadlandCollection'/>.</summary>
		/// <param name="collection">
        /// An array of type <see cref='Headland'/> containing the objects to add to the collection.</param>
		/// <seealso cref='HeadlandCollection.Add'/>
		public virtual void AddRange(HeadlandCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			if (collection.Count == 0)
				return;
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);
			++this._version;
			// The copy reads the source's backing array directly for Count elements. A derived
			// class that overrides InnerArray therefore changes what is copied.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}
		/// <summary>Copies the elements of an array to the end of the <see cref='HeadlandCollection'/>.</summary>
		/// <param name="array">
        /// An array of type <see cref='Headland'/> containing the Headlands to add to the collection.</param>
		/// <seealso cref='HeadlandCollection.Add'/>
		public virtual void AddRange(Headland[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			if (array.Length == 0)
				return;
			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);
			++this._version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}
		/// <summary>Searches the sorted <see cref='HeadlandCollection'/> for an 
		/// element using a binary search.</summary>
		/// <param name="value">The object to locate. The value can be null.</param>
		/// <returns>The zero-based index of value in the sorted <see cref='HeadlandCollection'/>, 
		/// if value is found; otherwise, a negative number, which is the bitwise complement 
		/// of the index of the next element that is larger than value or, if there is no 
		/// larger element, the bitwise complement of Count.</returns>
		/// <seealso cref='HeadlandCollection.Sort()'/>
		/// <exception cref='InvalidOperationException'>The default comparer can not compare 
		/// the specified values.</exception>
		public virtual int BinarySearch(Headland value)
		{
			// The search covers only the first Count slots, so the unused tail of the array is
			// never compared. The result is meaningful only if the collection was sorted with the
			// same ordering.
			return Array.BinarySearch(_array, 0, _count, value);
		}
		/// <summary>Removes all elements from the <see cref='HeadlandCollection'/>.</summary>
		/// <remarks>Count is set to zero, and references to other objects from elements of the 
		/// collection are also released.</remarks>
		public virtual void Clear()
		{
			if (_count == 0)
				return;
			++this._version;
			// Only the used slots are cleared, which releases references. The capacity is kept.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}
		/// <summary>Creates a shallow copy of the <see cref='HeadlandCollection'/>.</summary>
		public virtual object Clone()
		{
			// The clone's capacity equals the count, not the source capacity. The clone copies the
			// version, but enumerators are bound to their own collection, so the two never
			// interact.
			HeadlandCollection newColl = new HeadlandCollection(_count);
			Array.Copy(_array, 0, newColl._array, 0, _count);
			newColl._count = _count;
			newColl._version = _version;
			return newColl;
		}
		/// <summary>Determines whether a element is in the <see cref='HeadlandCollection'/>.</summary>
		/// <param name="value">The Headland.</param>
		/// <returns>true if value is found in the <see cref='HeadlandCollection'/>; 
		/// otherwise, false.</returns>
		/// <seealso cref='HeadlandCollection.IndexOf'/>
		public bool Contains(Headland value)
		{
			// If value is not in the list, Contains should return false.
			return (IndexOf(value) >= 0);
		}
		bool IList.Contains(object value)
		{
			return this.Contains(value as Headland);
		}
		/// <summary>Copies the <see cref='HeadlandCollection'/> to a one-dimensional Array instance
		///  at the specified index.</summary>
		/// <param name="array">The one-dimensional Array that is the destination of the 
		/// elements copied from <see cref='HeadlandCollection'/>. The Array must
		///  have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		/// <exception cref='ArgumentException'>
		/// array is multidimensional. -or- arrayIndex is equal to or greater than the length 
		/// of array. -or- The number of elements in the source ICollection is greater 
		/// than the available space from arrayIndex to the end of the 
		/// destination array.</exception>
		/// <exception cref='ArgumentNullException'><paramref name="array"/>  is a null reference.</exception>
		/// <exception cref='ArgumentOutOfRangeException'>
		/// <paramref name="arrayIndex"/> is less than the lower bound of array.</exception>
		public virtual void CopyTo(Headland[] array)
		{
			CheckTargetArray(array, 0);
			// CheckTargetArray has already ensured that the array has room for all the elements,
			// starting at index 0.
			Array.Copy(_array, array, _count);
		}
		public virtual void CopyTo(Headland[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}
		/// <summary>Returns an enumerator that can iterate through the 
		/// <see cref='HeadlandCollection'/>.</summary>
		/// <seealso cref='IEnumerator'/>
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
		/// <summary>Returns the zero-based index of the first occurrence of a value in the 
		/// <see cref='HeadlandCollection'/> .</summary>
		/// <param name="value">The <see cref='Headland'/> to locate in the 
		///  <see cref='HeadlandCollection'/>.</param>
		/// <returns>The zero-based index of the first occurrence of value in the 
		/// <see cref='HeadlandCollection'/>, if found; otherwise, -1.</returns>
		/// <seealso cref='HeadlandCollection.Contains'/>
		public virtual int IndexOf(Headland value)
		{
			// The search is limited to the used slots, so the nulls in the unused tail never
			// produce a false match for a null value.
			return Array.IndexOf(_array, value, 0, _count);
		}
		int IList.IndexOf(object value)
		{
			return this.IndexOf(value as Headland);
		}
		/// <summary>Inserts a element into the <see cref='HeadlandCollection'/> at the specified index.</summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The <see cref='Headland'/> to insert.</param>
		/// <seealso cref='HeadlandCollection.Add'/>
		/// <exception cref='ArgumentOutOfRangeException'>
		/// <para><paramref name="index"/> is less than zero</para>
		/// <para>-or-</para>
		/// <para><paramref name="index"/> is greater than <see cref='HeadlandCollection.Count'/>.</para></exception>
		public virtual void Insert(int index, Headland value)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			// An index equal to the count is allowed and appends at the end.
			if (index > _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			++this._version;
			// Elements are shifted up only when inserting before the end. The copy overlaps, which
			// Array.Copy handles as if through a temporary buffer.
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, _count - index);
			_array[index] = value;
			_count++;
		}
		void IList.Insert(int index, object value)
		{
			this.Insert(index, value as Headland);
		}

		/// <summary>Removes the first occurrence of a specific object from the <see cref='HeadlandCollection'/>.</summary>
		/// <param name="value">The <see cref='Headland'/> to remove from the <see cref='HeadlandCollection'/>.</param>
		/// <seealso cref='HeadlandCollection.Contains'/>
		public virtual void Remove(Headland value)
		{
			int index = IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}
		void IList.Remove(object value)
		{
			// Unlike the other IList members, this uses a hard cast. An object that is not a
			// Headland throws InvalidCastException instead of being treated as null.
			this.Remove((Headland)value);
		}
		/// <summary>Removes the element at the specified index of the 
		/// <see cref='HeadlandCollection'/>.</summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <seealso cref='HeadlandCollection.Clear'/>
		/// <exception cref='ArgumentOutOfRangeException'>
		/// <para><paramref name="index"/> is less than zero.</para>
		/// <para>-or-</para>
		/// <para><paramref name="index"/> is equal to or greater than <see cref='HeadlandCollection.Count'/>.</para></exception>
		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			++this._version;
			// The count is decremented before the comparison, so the shift covers only the
			// elements after the index. The old last slot is then nulled so the array does not
			// keep a reference to the removed item.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			_array[_count] = null;
		}
		/// <summary>Removes a range of elements from the <see cref='HeadlandCollection'/>.</summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		/// <exception cref='ArgumentOutOfRangeException'>
		/// <para><paramref name="index"/> is less than zero. -or-
		/// <paramref name="count"/> is less than zero.</para></exception>
		/// <exception cref='ArgumentException'>index and count do not denote a
		///  valid range of elements in the <see cref='HeadlandCollection'/>.</exception>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			// The index and count together must lie within the used part of the list. A count of
			// zero at index Count is accepted and does nothing.
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			if (count == 0)
				return;
			++this._version;
			// The count is reduced first, so the shift length and the cleared tail both use the
			// new count. For example, with a count of 10, index 2 and count 3, the new count is 7.
			// Elements 5 to 9 move to 2 to 6, and slots 7 to 9 are cleared.
			_count -= count;
			if (index < _count)
				Array.Copy(_array, index + count, _array, index, _count - index);
			Array.Clear(_array, _count, count);
		}
		/// <summary>Reverses the order of the elements in the <see cref='HeadlandCollection'/>.</summary>
		public virtual void Reverse()
		{
			if (_count <= 1)
				return;
			++this._version;
			Array.Reverse(_array, 0, _count);
		}
		/// <summary>Reverses the order of the elements in the specified range.</summary>
		/// <param name="index">The zero-based starting index of the range to reverse.</param>
		/// <param name="count">The number of elements in the range to reverse.</param>
		/// <exception cref='ArgumentOutOfRangeException'>
		/// <para><paramref name="index"/> is less than zero. -or-
		/// <paramref name="count"/> is less than zero.</para></exception>
		/// <exception cref='ArgumentException'>index and count do not denote a
		///  valid range of elements in the <see cref='HeadlandCollection'/>.</exception>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			// A range of zero or one element is unchanged by a reversal, so the version is not
			// bumped and open enumerators stay valid.
			if (count <= 1 || _count <= 1)
				return;
			++this._version;
			Array.Reverse(_array, index, count);
		}
		/// <summary>Sorts the elements in the entire <see cref='HeadlandCollection'/> using the <see cref='IComparable'/> implementation of each element.</summary>
		/// <exception cref='InvalidOperationException'>The default comparer can not compare 
		/// the specified values.</exception>
		public virtual void Sort()
		{
			if (_count <= 1)
				return;
			++this._version;
			Array.Sort(_array, 0, _count);
		}
		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
				return;
			++this._version;
			Array.Sort(_array, 0, _count, comparer);
		}
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			// As with Reverse, a trivial range is not counted as a change.
			if (count <= 1 || _count <= 1)
				return;
			++this._version;
			Array.Sort(_array, index, count, comparer);
		}
		/// <summary>Copies the elements of the <see cref='HeadlandCollection'/> to a new array.</summary>
		/// <returns>An array containing copies of the elements of the 
		/// <see cref='HeadlandCollection'/></returns>
		public virtual Headland[] ToArray()
		{
			Headland[] array = new Headland[_count];
			Array.Copy(_array, array, _count);
			return array;
		}
		/// <summary>Sets the capacity to the actual number of elements.</summary>
		public virtual void TrimToSize()
		{
			Capacity = _count;
		}
		#endregion
		#region Private
		private void CheckEnumIndex(int index)
		{
			// Before the first MoveNext the index is -1, and after the end it equals the count.
			// Current throws in both positions.
			if (index < 0 || index >= _count)
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
		}
		private void CheckEnumVersion(int version)
		{
			if (version != this._version)
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
		}
		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			if (array.Rank > 1)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			if (arrayIndex < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			if (this._count > array.Length - arrayIndex)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
		}
		private void EnsureCapacity(int minimum)
		{
			// Capacity doubles on each growth, and a zero-length array jumps straight to 16. If
			// doubling still falls short of the request, the exact minimum is used instead. For
			// example, 16 slots holding 16 items plus an AddRange of 40 gives max(32, 56) = 56.
			int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
			if (newCapacity < minimum)
				newCapacity = minimum;
			Capacity = newCapacity;
		}
		private void ValidateIndex(int index)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			if (index >= _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
		}
		/// <summary>Represents the enumerator for the <see cref='HeadlandCollection'/>.  It supports 
		/// simple iteration over a collection.</summary>
		[Serializable()]
		private sealed class Enumerator : IEnumerator
		{
			private readonly HeadlandCollection _collection;
			private readonly int _version;
			private int _index;
			internal Enumerator(HeadlandCollection collection)
			{
				this._collection = collection;
				// The enumerator captures the version at creation. Any later mutation of the
				// collection makes MoveNext, Reset and Current throw.
				this._version = collection._version;
				this._index = -1;
			}
			/// <summary>Gets the current element in the collection.</summary>
			public Headland Current
			{
				get
				{
					// The index check runs before the version check, so reading Current out of
					// range reports a position error even if the collection has also changed.
					this._collection.CheckEnumIndex(this._index);
					this._collection.CheckEnumVersion(this._version);
					return this._collection[this._index];
				}
			}
			object IEnumerator.Current
			{
				get { return this.Current; }
			}
			/// <summary>Advances the enumerator to the next element of the collection.</summary>
			public bool MoveNext()
			{
				this._collection.CheckEnumVersion(this._version);
				// The index keeps advancing past the end on each call. Current stays invalid from
				// then on until Reset.
				return ++this._index < this._collection.Count;
			}
			/// <summary>Sets the enumerator to its initial position, before the first element.</summary>
			public void Reset()
			{
				this._collection.CheckEnumVersion(this._version);
				this._index = -1;
			}
		}
		#endregion
	}
}
