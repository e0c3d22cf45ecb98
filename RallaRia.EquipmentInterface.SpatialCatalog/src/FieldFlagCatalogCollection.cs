using System;
using System.Collections;

using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// Strongly typed growable array list of FieldFlagCatalog; slots from _count up to the array
	/// length are always kept null.
	/// </summary>
	[Serializable]
	public class FieldFlagCatalogCollection : IList, ICollection, IEnumerable, ICloneable 
	{
		#region Fields

		[Serializable]
		private sealed class Enumerator : IEnumerator 
		{
			private readonly FieldFlagCatalogCollection _collection;
			private readonly int _version;
			private int _index;

			internal Enumerator(FieldFlagCatalogCollection collection) 
			{
				_collection	= collection;
				_version	= collection._version;
				_index		= -1;
			}

			public FieldFlagCatalog Current
			{
				get 
				{
					// Current is only valid after MoveNext has returned true and before it runs
					// past the end.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}
			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}
			public bool MoveNext() 
			{
				_collection.CheckEnumVersion(_version);

				// Index advances even past the end, so further MoveNext calls keep returning false
				// until Reset.
				return ++_index < _collection.Count;
			}

			public void Reset() 
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}
		}

		#region Default Capacity

		private const int _defaultCapacity = 16;

		#endregion

		#region Data

		private FieldFlagCatalog[] _array;
		private int _count;
		private int _version;

		#endregion

		#endregion

		#region Initialization

		/// <summary>
		/// Starts with 16 slots so small lists do not grow on their first adds.
		/// </summary>
		public FieldFlagCatalogCollection()
		{
			_array = new FieldFlagCatalog[_defaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the FieldFlagCatalogCollection class with the specified capacity.
		/// </summary>
		/// <param name="capacity">The capacity of the collection.</param>
		/// <exception cref="ArgumentOutOfRangeException"><c>capacity</c> is less than zero.</exception>
		public FieldFlagCatalogCollection(int capacity)
		{
			if(capacity < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.capacity, 
					capacity, 
					Strings.argumentNegative
					)
					);

			}

			_array = new FieldFlagCatalog[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the FieldFlagCatalogCollection class with the specified collection.
		/// </summary>
		/// <param name="collection">The collection in which to initialize the new instance of the FieldFlagCatalogCollection class.</param>
		/// <exception cref="ArgumentNullException"><c>collection</c> is a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
		public FieldFlagCatalogCollection(FieldFlagCatalogCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException(Strings.collection)
					);
			}

			// Sized exactly to the source, so AddRange copies without a resize.
			_array = new FieldFlagCatalog[collection.Count];
			AddRange(collection);
		}

		/// <summary>
		/// Initializes a new instance of the FieldFlagCatalogCollection class with the specified array.
		/// </summary>
		/// <param name="array">The array in which to initialize the new instance of the FieldFlagCatalogCollection class.</param>
		/// <exception cref="ArgumentNullException"><c>array</c> is a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
		public FieldFlagCatalogCollection(FieldFlagCatalog[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException(Strings.array)
					);
			}

			_array = new FieldFlagCatalog[array.Length];
			AddRange(array);
		}

		#endregion

		#region Inner Implementation

		/// <summary>
		/// Lets AddRange copy straight from another collection's backing array, reading only its
		/// first Count slots.
		/// </summary>
		protected virtual FieldFlagCatalog[] InnerArray
		{
			get { return _array; }
		}

		#endregion

		#region IList Members

		/// <summary>
		/// Setting capacity below Count throws; zero resets to the default 16 rather than an empty
		/// array.
		/// </summary>
		public virtual int Capacity
		{
			get { return _array.Length; }
			set
			{
				if (value == _array.Length) return;

				if (value < _count)
				{
					ExceptionManager.Throw(
						new ArgumentOutOfRangeException(
							Strings.capacity,
							value,
							Strings.valueLessThanCount
							)
						);
				}

				if (value == 0)
				{
					_array = new FieldFlagCatalog[_defaultCapacity];
					return;
				}

				// resize
				FieldFlagCatalog[] newArray = new FieldFlagCatalog[value];
				Array.Copy(_array, newArray, _count);
				_array = newArray;
			}
		}

		public virtual int Count
		{
			get { return _count; }
		}

		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Every setter, add, remove, sort or reverse bumps _version, invalidating live
		/// enumerators.
		/// </summary>
		public virtual FieldFlagCatalog this[int index]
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
			get { return this[index]; }
			// A non-FieldFlagCatalog value is stored as null rather than throwing.
			set { this[index] = value as FieldFlagCatalog; }
		}

		public virtual object SyncRoot
		{
			get { return this; }
		}

		/// <summary>
		/// Returns the index the value was stored at, which is the old Count.
		/// </summary>
		public virtual int Add(FieldFlagCatalog value)
		{
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			_array[_count] = value;
			return _count++;
		}

		int IList.Add(object value)
		{
			return Add(value as FieldFlagCatalog);
		}

		/// <summary>
		/// Adds the elements of the specified collection to the end of the FieldFlagCatalogCollection.
		/// </summary>
		/// <param name="collection">The FieldFlagCatalogCollection whose elements should be added to the end of the FieldFlagCatalogCollection.</param>
		/// <exception cref="ArgumentNullException"><c>collection</c> is a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
		public virtual void AddRange(FieldFlagCatalogCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException(Strings.collection)
					);
			}

			if (collection.Count == 0)
			{
				return;
			}

			// Growth goes through EnsureCapacity, so it doubles or jumps straight to the required
			// size, whichever is larger.
			if (_count + collection.Count > _array.Length)
			{
				EnsureCapacity(_count + collection.Count);
			}

			++_version;
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		/// <summary>
		/// Adds the elements of the specified array to the end of the FieldFlagCatalogCollection.
		/// </summary>
		/// <param name="array">The array whose elements should be added to the end of the FieldFlagCatalogCollection.</param>
		/// <exception cref="ArgumentNullException"><c>array</c> is a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
		public virtual void AddRange(FieldFlagCatalog[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException(Strings.array)
					);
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
		/// Only meaningful after Sort with the same ordering; searches the used part only.
		/// </summary>
		public virtual int BinarySearch(FieldFlagCatalog value)
		{
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
			{
				return;
			}

			++_version;
			// Clears references so removed items can be collected; capacity is kept.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Shallow copy: the new list shares the same FieldFlagCatalog objects and starts with the
		/// same version.
		/// </summary>
		public virtual object Clone()
		{
			FieldFlagCatalogCollection newList = 
				new FieldFlagCatalogCollection(_count); 
			Array.Copy(_array, 0, newList._array, 0, _count);
			newList._count = _count;
			newList._version = _version;

			return newList;
		}

		/// <summary>
		/// Determines whether a given FieldFlagCatalog is in the FieldFlagCatalogCollection.
		/// </summary>
		/// <param name="value">The FieldFlagCatalog to check for.</param>
		/// <returns><c>true</c> if <c>value</c> is found in the FieldFlagCatalogCollection; otherwise, <c>false</c>.</returns>
		public bool Contains(FieldFlagCatalog value)
		{
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains(value as FieldFlagCatalog);
		}

		/// <summary>
		/// Copies the entire FieldFlagCatalogCollection to a one-dimensional 
		/// <see cref="FieldFlagCatalog"/> array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="FieldFlagCatalog"/> array to copy to.</param>
		/// <exception cref="ArgumentNullException">
		///    <para><c>array</c> is a null reference (<see langword="Nothing"/> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///    <para><c>array</c> is multidimensional.</para>
		///    <para>-or-</para>
		///    <para>The number of elements in the source FieldFlagCatalogCollection is 
		///    greater than the available space in the destination <c>array</c>.</para>
		/// </exception>
		public virtual void CopyTo(FieldFlagCatalog[] array)
		{
			this.CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		/// <summary>
		/// Copies the entire FieldFlagCatalogCollection to a one-dimensional 
		/// <see cref="FieldFlagCatalog"/> array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="FieldFlagCatalog"/> array to copy to.</param>
		/// <param name="arrayIndex">The zero-based index in <c>array</c> at which copying begins.</param>
		/// <exception cref="ArgumentNullException">
		///    <para><c>array</c> is a null reference (<see langword="Nothing"/> in Visual Basic).</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		///    <para><c>array</c> is multidimensional.</para>
		///    <para>-or-</para>
		///    <para>The number of elements in the source FieldFlagCatalogCollection is 
		///    greater than the available space in the destination <c>array</c>.</para>
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException"><c>arrayIndex</c> is less than zero.</exception>
		/// <exception cref="ArgumentException"><c>arrayIndex</c> is equal to or greater than the length of <c>array</c>.</exception>
		public virtual void CopyTo(FieldFlagCatalog[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Throws InvalidCastException for an array not of FieldFlagCatalog type.
		/// </summary>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the FieldFlagCatalogCollection.
		/// </summary>
		/// <returns>An <see cref="FieldFlagCatalogCollection.Enumerator"/> for the entire FieldFlagCatalogCollection.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified FieldFlagCatalog and returns the zero-based index of the
		/// first occurrence within the entire FieldFlagCatalogCollection.
		/// </summary>
		/// <param name="value">The FieldFlagCatalog to locate in the FieldFlagCatalogCollection. The value can be a null reference (<see langword="Nothing"/> in Visual Basic).</param>
		/// <returns> The zero-based index of the first occurrence of <c>value</c> 
		/// within the entire FieldFlagCatalogCollection, if found; otherwise, -1.</returns>
		public virtual int IndexOf(FieldFlagCatalog value)
		{
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as FieldFlagCatalog);
		}

		/// <summary>
		/// Inserts an element into the FieldFlagCatalogCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <c>value</c> should be inserted.</param>
		/// <param name="value">The FieldFlagCatalog to insert. The value can be a null reference (<see langword="Nothing"/> in Visual Basic).</param>
		/// <exception cref="ArgumentOutOfRangeException"><c>index</c> is less than zero.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><em>index</em> is greater than <see cref="FieldFlagCatalogCollection.Count">Count</see>.</exception>
		public virtual void Insert(int index, FieldFlagCatalog value)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.index,
					index,
					Strings.argumentNegative)
					);
			}

			if (index > _count)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.index,
					index,
					Strings.argumentCount)
					);
			}

			// Grows before shifting so the move below always has a free slot at the end.
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			if (index < _count)
			{
				// Shifts the tail right by one, e.g. Count 3, index 1 moves slots 1..2 to 2..3.
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}

			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as FieldFlagCatalog);
		}

		/// <summary>
		/// Removes the first occurrence of a specific FieldFlagCatalog from the 
		/// FieldFlagCatalogCollection.
		/// </summary>
		/// <param name="value">The FieldFlagCatalog to remove from the FieldFlagCatalogCollection. The value can be a null reference (<see langword="Nothing"/> in Visual Basic).</param>
		public virtual void Remove(FieldFlagCatalog value) 
		{
			int index = IndexOf(value);

			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		void IList.Remove(object value)
		{
			// Direct cast, so a value of another type throws here, unlike the other IList members.
			Remove((FieldFlagCatalog)value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			++_version;
			// Count is lowered first so _count - index is the number of elements after the removed
			// one.
			_count--;
			if (index < _count)
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}
			// Nulls the vacated last slot to keep the unused tail empty.
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
						Strings.index,
						index,
						Strings.argumentNegative
						)
					);
			}

			if (count < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
						Strings.count,
						count,
						Strings.argumentNegative
						)
					);
			}

			// Range end must stay within Count; e.g. Count 5 allows index 3, count 2 but not index
			// 3, count 3.
			if (index + count > _count)
			{
				ExceptionManager.Throw(
					new ArgumentException(Strings.argumentInvalidRange)
					);
			}

			if (count == 0) return;

			++_version;
			_count -= count;
			if (index < _count)
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// Clears the count slots freed at the end after the tail moved left.
			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse()
		{
			if (_count <= 1)
				return;

			++_version;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.index,
					index,
					Strings.argumentNegative)
					);
			}

			if (count < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.count,
					count,
					Strings.argumentNegative)
					);
			}

			if (index + count > _count)
			{
				ExceptionManager.Throw(
					new ArgumentException(Strings.argumentInvalidRange)
					);
			}

			// Nothing to reverse for zero or one element, so the version is left unchanged.
			if (count <= 1 || _count <= 1) return;

			++_version;
			Array.Reverse(_array, index, count);
		}

		public virtual void Sort()
		{
			if (_count <= 1) return;
			++_version;
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1) return;
			++_version;
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.index, 
					index,
					Strings.argumentNegative)
					);
			}

			if (count < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.count,
					count,
					Strings.argumentNegative)
					);
			}

			if (index + count > _count)
			{
				ExceptionManager.Throw(
					new ArgumentException(Strings.argumentInvalidRange)
					);
			}

			if (count <= 1 || _count <= 1) return;

			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual FieldFlagCatalog[] ToArray()
		{
			FieldFlagCatalog[] newArray = new FieldFlagCatalog[_count];
			Array.Copy(_array, newArray, _count);
			return newArray;
		}

		/// <summary>
		/// With Count zero this sets capacity back to 16, not zero.
		/// </summary>
		public virtual void TrimToSize()
		{
			Capacity = _count;
		}

		#endregion

		#region Internal Members

		private void CheckEnumIndex(int index)
		{
			if ((index < 0) || (index >= _count))
			{
				ExceptionManager.Throw(
					new InvalidOperationException(Strings.enumeratoCollectionElement)
					);
			}
		}

		private void CheckEnumVersion(int version)
		{
			if (version != _version)
			{
				ExceptionManager.Throw(
					new InvalidOperationException(Strings.enumeratorInvalidated)
					);
			}
		}
		
		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException(Strings.array)
					);
			}

			if (array.Rank > 1)
			{
				ExceptionManager.Throw(
					new ArgumentException(Strings.argumentMultidimensional, Strings.array)
					);
			}

			if (arrayIndex < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
						Strings.arrayIndex,
						arrayIndex,
						Strings.argumentNegative)
					);
			}

			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
			{
				ExceptionManager.Throw(
					new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex)
					);
			}

			if (_count > array.Length - arrayIndex)
			{
				ExceptionManager.Throw(
					new ArgumentException(Strings.argumentSectionCollection, Strings.array)
					);
			}
		}

		/// <summary>
		/// Doubles the current length, or uses 16 from an empty array, then takes at least the
		/// requested minimum; e.g. length 16, minimum 40 gives 40.
		/// </summary>
		private void EnsureCapacity(int minimum)
		{
			int newCapacity = ((_array.Length == 0) ? 
				_defaultCapacity : 
				_array.Length * 2);

			if (newCapacity < minimum) newCapacity = minimum;

			Capacity = newCapacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.index,
					index,
					Strings.argumentNegative)
					);
			}

			if (index >= _count)
			{
				ExceptionManager.Throw(
					new ArgumentOutOfRangeException(
					Strings.index,
					index,
					Strings.argumentCount)
					);
			}
		}

		#endregion
	}
}
