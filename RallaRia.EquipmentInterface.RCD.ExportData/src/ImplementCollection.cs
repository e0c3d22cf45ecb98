using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Represents a strongly typed collection of Implement objects.
	/// </summary>
	[Serializable]
	public class ImplementCollection : IList, ICollection, IEnumerable, ICloneable
	{
		#region Constructors
		#region Public
		/// <summary>
		/// Initializes a new instance of the ImplementCollection class with the default initial capacity.
		/// </summary>
		public ImplementCollection()
		{
			_array = new Implement[_defaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the ImplementCollection class with the specified initial capacity.
		/// </summary>
		/// <param name="capacity">The number of elements that the new ImplementCollection is initially capable of storing.</param>
		public ImplementCollection(int capacity)
		{
			if (capacity < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			}

			_array = new Implement[capacity];
		}

		/// <summary>
		/// Initializes a new instance of ImplementCollection class that has the specified collection of Implement objects.
		/// </summary>
		/// <param name="collection">An ImplementCollection object with which to initialize the values.</param>
		public ImplementCollection(ImplementCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			}

			_array = new Implement[collection.Count];
			AddRange(collection);
		}

		/// <summary>
		/// Initializes a new instance of ImplementCollection class that contains elements copied from the specified Implement array.
		/// </summary>
		/// <param name="array">An Implement array to use to initialize the collection.</param>
		public ImplementCollection(Implement[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			_array = new Implement[array.Length];
			AddRange(array);
		}
		#endregion Public
		#endregion Constructors

		#region Properties
		#region Protected
		/// <summary>
		/// Gets the internal Implement array.
		/// </summary>
		/// <value>
		/// The internal Implement array.
		/// </value>
		protected virtual Implement[] InnerArray
		{
			get { return _array; }
		}
		#endregion Protected

		#region Public
		/// <summary>
		/// Gets or sets the number of elements that the ImplementCollection can contain.
		/// </summary>
		/// <value>
		/// The number of elements that the ImplementCollection can contain.
		/// </value>
		public virtual int Capacity
		{
			get { return _array.Length; }

			set
			{
				if (value == _array.Length)
				{
					return;
				}
				if (value < _count)
				{
					ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
				}

				if (value == 0)
				{
					_array = new Implement[_defaultCapacity];
					return;
				}

				Implement[] newArray = new Implement[value];
				Array.Copy(_array, newArray, _count);
				_array = newArray;
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the ImplementCollection.
		/// </summary>
		/// <value>
		/// The number of elements actually contained in the ImplementCollection.
		/// </value>
		public virtual int Count
		{
			get { return _count; }
		}

		/// <summary>
		/// Gets a value indicating whether the ImplementCollection has a fixed size.
		/// </summary>
		/// <value>
		/// true if the ImplementCollection has a fixed size; otherwise, false.
		/// </value>
		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the ImplementCollection is read-only.
		/// </summary>
		/// <value>
		/// true if the ImplementCollection is read-only; otherwise, false.
		/// </value>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the ImplementCollection is synchronized (thread-safe).
		/// </summary>
		/// <value>
		/// true if access to the ImplementCollection is synchronized (thread-safe); otherwise, false.
		/// </value>
		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the Implement at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><i>index</i> is less than zero.</para>
		/// <para>-or-</para>
		/// <para><i>index</i> is equal to or greater than <see cref="ImplementCollection.Count"/>.</para>
		/// </exception>
		public virtual Implement this[int index]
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

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <returns>
		/// The element at the specified index.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><i>index</i> is less than zero.</para>
		/// <para>-or-</para>
		/// <para><i>index</i> is equal to or greater than <see cref="ImplementCollection.Count"/>.</para>
		/// </exception>
		object IList.this[int index]
		{
			get { return this[index]; }

			set { this[index] = value as Implement; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the ImplementCollection.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the ImplementCollection.</value>
		public virtual object SyncRoot
		{
			get { return this; }
		}
		#endregion Public
		#endregion Properties

		#region Methods
		#region Public
		/// <summary>
		/// Adds a Implement object to the end of the ImplementCollection.
		/// </summary>
		/// <param name="value">The Implement to be added to the end of the ImplementCollection.</param>
		/// <returns>The ImplementCollection index at which the value has been added.</returns>
		public virtual int Add(Implement value)
		{
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			++_version;
			_array[_count] = value;

			return _count++;
		}

		/// <summary>
		/// Adds a Implement object to the end of the ImplementCollection.
		/// </summary>
		/// <param name="value">The Object to be added to the end of the ImplementCollection.</param>
		/// <returns>
		/// <para>The ImplementCollection index at which the value has been added.</para>
		/// </returns>
		int IList.Add(object value)
		{
			return this.Add(value as Implement);
		}

		/// <summary>
		/// Adds the elements of a ImplementCollection to the end of the ImplementCollection.
		/// </summary>
		/// <param name="collection">An ImplementCollection containing the objects to add to the ImplementCollection.</param>
		public virtual void AddRange(ImplementCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			}

			if (collection.Count == 0)
			{
				return;
			}

			if ((_count + collection.Count) > _array.Length)
			{
				EnsureCapacity(_count + collection.Count);
			}

			++_version;
			// Reads the source's protected backing array directly and copies only its first Count
			// slots. Self-append works because the source count is read before _count is updated.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		/// <summary>
		/// Adds the elements of a Implement object to the end of the ImplementCollection.
		/// </summary>
		/// <param name="array">The Implement array containing the objects to add to the ImplementCollection.</param>
		public virtual void AddRange(Implement[] array)
		{
			if (array == null)
			{
				// A null array is rejected, while an empty array returns before the version
				// changes.
				ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			if (array.Length == 0)
			{
				return;
			}

			if ((_count + array.Length) > _array.Length)
			{
				// Growth happens only when the combined count exceeds the current length, and
				// EnsureCapacity guarantees at least that combined count.
				EnsureCapacity(_count + array.Length);
			}

			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Returns the index of the first occurrence of a Implement in ImplementCollection.
		/// </summary>
		/// <param name="value">The object to locate in the ImplementCollection.</param>
		/// <returns>The zero-based index of the first occurrence of value in the ImplementCollection, if found; otherwise, -1.</returns>
		public virtual int BinarySearch(Implement value)
		{
			// The range must already be sorted by Implement's IComparable. A negative result is
			// the bitwise complement of the insertion point, not always -1.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		/// <summary>
		/// Removes all elements from the ImplementCollection.
		/// </summary>
		public virtual void Clear()
		{
			if (_count == 0)
			{
				return;
			}

			++_version;
			// Only the used slots are nulled. Capacity stays as it was, so the array is reused for
			// later additions.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the ImplementCollection.
		/// </summary>
		/// <returns>A shallow copy of the ImplementCollection.</returns>
		public virtual object Clone()
		{
			// The clone's capacity equals the source count, not the source capacity.
			ImplementCollection tmp = new ImplementCollection(_count);
			Array.Copy(_array, 0, tmp._array, 0, _count);
			tmp._count = _count;
			// The clone takes the source's version number, but enumerators check only the
			// collection they were made from.
			tmp._version = _version;

			return tmp;
		}

		/// <summary>
		/// Determines whether a Implement is in the ImplementCollection.
		/// </summary>
		/// <param name="value">The object to locate in the ImplementCollection.</param>
		/// <returns>true, if value is found in the ImplementCollection; otherwise, false.</returns>
		public bool Contains(Implement value)
		{
			return (this.IndexOf(value) >= 0);
		}

		/// <summary>
		/// Determines whether an element is in the ImplementCollection.
		/// </summary>
		/// <param name="value">The object to locate in the ImplementCollection.</param>
		/// <returns>true, if value is found in the ImplementCollection; otherwise, false.</returns>
		bool IList.Contains(object value)
		{
			return this.Contains(value as Implement);
		}

		/// <summary>
		/// Copies the entire ImplementCollection to a compatible one-dimensional array.
		/// </summary>
		/// <param name="array">The one-dimensional Implement array that is the destination of the elements copied from ImplementCollection.</param>
		/// <exception cref="ArgumentNullException"><i>array</i> is a null reference.</exception>
		/// <exception cref="ArgumentException"><i>array</i> is multidimensional.</exception>
		public virtual void CopyTo(Implement[] array)
		{
			CheckTargetArray(array, 0); // throws
			// Copies Count elements starting at target index 0. CheckTargetArray has already
			// ensured they fit.
			Array.Copy(_array, array, _count);
		}

		/// <summary>
		/// Copies the entire ImplementCollection to a compatible one-dimensional array at the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional Implement array that is the destination of the elements copied from ImplementCollection.</param>
		/// <param name="arrayIndex">The index in target array at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><i>array</i> is a null reference.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><i>arrayIndex</i> is less than zero.</exception>
		/// <exception cref="ArgumentException">
		/// <para><i>array</i> is multidimensional.</para>
		/// <i>-or-</i>
		/// <para><i>arrayIndex</i> is greater than or equal to the length of the target array.</para>
		/// <i>-or-</i>
		/// <para>The number of elements in the ImplementCollection is greater than the available space from <i>arrayIndex</i> to the end of the destination array.</para>
		/// </exception>
		public virtual void CopyTo(Implement[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex); // throws
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Copies the ImplementCollection or a portion of it to a one-dimensional array.
		/// </summary>
		/// <param name="array">The one-dimensional Implement array that is the destination of the elements copied from ImplementCollection.</param>
		/// <param name="arrayIndex">The zero-based index of the ImplementCollection at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><i>array</i> is a null reference.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><i>arrayIndex</i> is less than zero.</exception>
		/// <exception cref="ArgumentException">
		/// <para><i>array</i> is multidimensional.</para>
		/// <i>-or-</i>
		/// <para><i>arrayIndex</i> is greater than or equal to the length of the target array.</para>
		/// <i>-or-</i>
		/// <para>The number of elements in the ImplementCollection is greater than the available space from <i>arrayIndex</i> to the end of the destination array.</para>
		/// </exception>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			// Any one-dimensional array whose element type can hold an Implement is accepted.
			CheckTargetArray(array, arrayIndex); // throws
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the ImplementCollection.
		/// </summary>
		/// <returns>An IEnumerator for the entire ImplementCollection.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the ImplementCollection.
		/// </summary>
		/// <returns>An IEnumerator for the entire ImplementCollection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Returns the index of the first occurrence of a Implement in ImplementCollection.
		/// </summary>
		/// <param name="value">The object to locate in the ImplementCollection.</param>
		/// <returns>The zero-based index of the first occurrence of value within the ImplementCollection, if found; otherwise, -1.</returns>
		public virtual int IndexOf(Implement value)
		{
			// Slots beyond Count are excluded, so stale or null spare slots are never reported as
			// matches.
			return Array.IndexOf(_array, value, 0, _count);
		}

		/// <summary>
		/// Returns the index of the first occurrence of a Implement in ImplementCollection.
		/// </summary>
		/// <param name="value">The object to locate in the ImplementCollection.</param>
		/// <returns>The zero-based index of the first occurrence of value within the ImplementCollection, if found; otherwise, -1.</returns>
		int IList.IndexOf(object value)
		{
			return IndexOf(value as Implement);
		}

		/// <summary>
		/// Inserts an element into the ImplementCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The Implement to insert into the ImplementCollection.</param>
		public virtual void Insert(int index, Implement value)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}
			// Index equal to Count is allowed and appends the value.
			if (index > _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
			}

			if (_count == _array.Length)
			{
				// Growth must happen before the shift, because the shift writes one slot past the
				// current Count.
				EnsureCapacity(_count + 1);
			}

			++_version;
			if (index < _count)
			{
				// Array.Copy handles the overlapping right shift correctly. For example, with
				// Count 3 and index 0, slots 0 to 2 move to 1 to 3.
				Array.Copy(_array, index, _array, (index + 1), (_count - index));
			}
			_array[index] = value;
			++_count;
		}

		/// <summary>
		/// Inserts an element into the ImplementCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The object to insert into the ImplementCollection.</param>
		void IList.Insert(int index, object value)
		{
			this.Insert(index, value as Implement);
		}

		/// <summary>
		/// Removes the first occurrence of a Implement from the ImplementCollection.
		/// </summary>
		/// <param name="value">The Implement to remove from the ImplementCollection.</param>
		public virtual void Remove(Implement value)
		{
			int index = IndexOf(value);

			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the ImplementCollection.
		/// </summary>
		/// <param name="value">The Object to remove from the ImplementCollection.</param>
		void IList.Remove(object value)
		{
			// Unlike the other IList members, this uses a hard cast, so a value of another type
			// throws InvalidCastException rather than becoming null.
			this.Remove((Implement)value);
		}

		/// <summary>
		/// Removes the element at the specified index of the ImplementCollection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index); // throws

			++_version;
			// _count is decremented first, so the shift moves only the elements after index and
			// the old last slot is then cleared.
			if (index < --_count)
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}
			// Clears the duplicate reference left at the old end after the shift.
			_array[_count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the ImplementCollection.
		/// </summary>
		/// <param name="index">The zero-based index at which the range starts.</param>
		/// <param name="count">The number of elements to remove.</param>
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}
			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			}
			// Keeps the range inside the live elements, for example index 4 with count 1 on Count
			// 5.
			if ((index + count) > _count)
			{
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			}

			// A zero-length removal after validation changes nothing and keeps enumerators valid.
			if (count == 0)
			{
				return;
			}

			++_version;
			// The tail moves down only when elements follow the removed range. For example, Count
			// 6 with index 1 and count 2 leaves Count 4 and moves slots 3 to 5 into 1 to 3.
			if ((_count -= count) > index)
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// Nulls the count slots freed at the end; this is needed both when the tail moved and
			// when the removed range was the tail itself.
			Array.Clear(_array, _count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the entire ImplementCollection.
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
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		/// <param name="index">The zero-based index at which the range starts.</param>
		/// <param name="count">The number of elements in the range.</param>
		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}
			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			}
			if ((index + count) > _count)
			{
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			}

			// The range check runs first, so an invalid range throws even when the reversal would
			// be trivial.
			if ((count <= 1) || (_count <= 1))
			{
				return;
			}

			++_version;
			Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// Sorts the elements in the entire ImplementCollection using the IComparable implementation of each element.
		/// </summary>
		public virtual void Sort()
		{
			if (_count <= 1)
			{
				return;
			}

			++_version;
			// Sorting only the first Count slots keeps the null spare slots out of the comparison.
			Array.Sort(_array, 0, _count);
		}

		/// <summary>
		/// Sorts the elements in the entire ImplementCollection using the specified IComparer.
		/// </summary>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.</param>
		/// <remarks>If comparer is a null reference, then default IComparable implementations are used.</remarks>
		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
			{
				return;
			}

			++_version;
			// A null comparer falls back to each element's IComparable.
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in ImplementCollection using the specified IComparer.
		/// </summary>
		/// <param name="index">The zero-based index at which the range starts.</param>
		/// <param name="count">The number of elements in the range.</param>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.</param>
		/// <remarks>If comparer is a null reference, then default IComparable implementations are used.</remarks>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}
			if (count < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			}
			if ((index + count) > _count)
			{
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			}

			if ((count <= 1) || (_count <= 1))
			{
				return;
			}

			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>
		/// Copies the elements of the ImplementCollection to a new Implement array.
		/// </summary>
		/// <returns>An Implement array containing copies of the elements of the ImplementCollection.</returns>
		public virtual Implement[] ToArray()
		{
			Implement[] array = new Implement[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the ImplementCollection.
		/// </summary>
		public virtual void TrimToSize()
		{
			// On an empty collection this leaves a 16-slot array, because the Capacity setter
			// turns 0 into the default.
			Capacity = _count;
		}
		#endregion Public

		#region Private
		private void CheckEnumIndex(int index)
		{
			// Rejects the -1 cursor before the first MoveNext and any cursor at or after Count.
			if ((index < 0) || (index >= _count))
			{
				ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
			}
		}

		private void CheckEnumVersion(int version)
		{
			if (version != _version)
			{
				ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
			}
		}

		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("array"));
			}
			if (array.Rank > 1)
			{
				ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));
			}
			if (arrayIndex < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));
			}
			if (arrayIndex > array.Length)
			{
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
			}
			// The space from arrayIndex to the end must hold all Count elements. For example,
			// Count 3 into length 5 allows arrayIndex up to 2.
			if (_count > array.Length - arrayIndex)
			{
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
			}
		}

		private void EnsureCapacity(int minimum)
		{
			// Doubling keeps appends cheap on average; starting from an empty array jumps straight
			// to 16. For example, length 0 needing 1 becomes 16, and length 8 needing 9 becomes
			// 16.
			int newCapacity = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2);
			if (newCapacity < minimum)
			{
				newCapacity = minimum;
			}

			Capacity = newCapacity;
		}

		private void ValidateIndex(int index)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}
			if (index >= _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
			}
		}
		#endregion Private
		#endregion Methods

		#region Structures
		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			#region Constructors
			internal Enumerator(ImplementCollection collection)
			{
				_collection = collection;
				// A snapshot of the version; every mutating call after this point makes the
				// enumerator throw on its next use.
				_version = collection._version;
				_index = -1;
			}
			#endregion Constructors

			#region Properties
			public Implement Current
			{
				get
				{
					_collection.CheckEnumIndex(_index); // throws
					// Bounds are checked before the version, so a stale cursor past the end
					// reports the position error first.
					_collection.CheckEnumVersion(_version); // throws
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				get { return this.Current; }
			}
			#endregion Properties

			#region Methods
			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version); // throws
				// The version is checked before advancing, so no element is read after a
				// modification.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				// Reset is also refused after a modification, so a stale enumerator cannot be
				// reused.
				_collection.CheckEnumVersion(_version); // throws
				_index = -1;
			}
			#endregion Methods

			#region Variables
			private readonly ImplementCollection _collection;
			private readonly int _version;
			private int _index;
			#endregion Variables
		}
		#endregion Structures

		#region Variables
		private const int _defaultCapacity = 16;
		private Implement[] _array;
		private int _count;
		/// <summary>
		/// Incremented by every mutating operation that actually changes state. No-op paths such as
		/// an empty Clear leave it untouched.
		/// </summary>
		private int _version;
		#endregion Variables
	}
}
