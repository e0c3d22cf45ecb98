using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Represents a strongly typed collection of Operator objects.
	/// </summary>
	[Serializable]
	public class OperatorCollection : IList, ICollection, IEnumerable, ICloneable
	{
		#region Constructors
		#region Public
		/// <summary>
		/// Initializes a new instance of the OperatorCollection class with the default initial capacity.
		/// </summary>
		public OperatorCollection()
		{
			_array = new Operator[_defaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the OperatorCollection class with the specified initial capacity.
		/// </summary>
		/// <param name="capacity">The number of elements that the new OperatorCollection is initially capable of storing.</param>
		public OperatorCollection(int capacity)
		{
			if (capacity < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			}

			_array = new Operator[capacity];
		}

		/// <summary>
		/// Initializes a new instance of OperatorCollection class that has the specified collection of Operator objects.
		/// </summary>
		/// <param name="collection">An OperatorCollection object with which to initialize the values.</param>
		public OperatorCollection(OperatorCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			}

			_array = new Operator[collection.Count];
			AddRange(collection);
		}

		/// <summary>
		/// Initializes a new instance of OperatorCollection class that contains elements copied from the specified Operator array.
		/// </summary>
		/// <param name="array">An Operator array to use to initialize the collection.</param>
		public OperatorCollection(Operator[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			_array = new Operator[array.Length];
			AddRange(array);
		}
		#endregion Public
		#endregion Constructors

		#region Properties
		#region Protected
		/// <summary>
		/// Gets the internal Operator array.
		/// </summary>
		/// <value>
		/// The internal Operator array.
		/// </value>
		protected virtual Operator[] InnerArray
		{
			get { return _array; }
		}
		#endregion Protected

		#region Public
		/// <summary>
		/// Gets or sets the number of elements that the OperatorCollection can contain.
		/// </summary>
		/// <value>
		/// The number of elements that the OperatorCollection can contain.
		/// </value>
		public virtual int Capacity
		{
			// Capacity is always the length of the backing array, never the element count. Slots
			// from Count up to Capacity hold null or stale references.
			get { return _array.Length; }

			set
			{
				// Setting the current length is a no-op, so TrimToSize on a full collection
				// allocates nothing.
				if (value == _array.Length)
				{
					return;
				}
				// Shrinking below Count would drop live elements, so it is rejected before any
				// reallocation.
				if (value < _count)
				{
					ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
				}

				// A request for zero capacity becomes a fresh array of 16 slots, not an empty one.
				// Because of this, Capacity read back after TrimToSize on an empty collection
				// reports 16, not 0.
				if (value == 0)
				{
					_array = new Operator[_defaultCapacity];
					return;
				}

				Operator[] newArray = new Operator[value];
				// Only the first Count slots are copied. Any stale references beyond Count are
				// left behind in the old array.
				Array.Copy(_array, newArray, _count);
				_array = newArray;
			}
		}

		/// <summary>
		/// Gets the number of elements actually contained in the OperatorCollection.
		/// </summary>
		/// <value>
		/// The number of elements actually contained in the OperatorCollection.
		/// </value>
		public virtual int Count
		{
			get { return _count; }
		}

		/// <summary>
		/// Gets a value indicating whether the OperatorCollection has a fixed size.
		/// </summary>
		/// <value>
		/// true if the OperatorCollection has a fixed size; otherwise, false.
		/// </value>
		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the OperatorCollection is read-only.
		/// </summary>
		/// <value>
		/// true if the OperatorCollection is read-only; otherwise, false.
		/// </value>
		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the OperatorCollection is synchronized (thread-safe).
		/// </summary>
		/// <value>
		/// true if access to the OperatorCollection is synchronized (thread-safe); otherwise, false.
		/// </value>
		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the Operator at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><i>index</i> is less than zero.</para>
		/// <para>-or-</para>
		/// <para><i>index</i> is equal to or greater than <see cref="OperatorCollection.Count"/>.</para>
		/// </exception>
		public virtual Operator this[int index]
		{
			get
			{
				ValidateIndex(index); // throws
				return _array[index];
			}

			set
			{
				ValidateIndex(index); // throws
				// Writing through the indexer bumps the version even when the same reference is
				// stored again, so any open enumerator fails on its next step.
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
		/// <para><i>index</i> is equal to or greater than <see cref="OperatorCollection.Count"/>.</para>
		/// </exception>
		object IList.this[int index]
		{
			get { return this[index]; }

			// A value of another type becomes null through "as" instead of throwing, so a
			// wrong-typed IList write silently stores null.
			set { this[index] = value as Operator; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the OperatorCollection.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the OperatorCollection.</value>
		public virtual object SyncRoot
		{
			get { return this; }
		}
		#endregion Public
		#endregion Properties

		#region Methods
		#region Public
		/// <summary>
		/// Adds a Operator object to the end of the OperatorCollection.
		/// </summary>
		/// <param name="value">The Operator to be added to the end of the OperatorCollection.</param>
		/// <returns>The OperatorCollection index at which the value has been added.</returns>
		public virtual int Add(Operator value)
		{
			// Growth happens only when the array is exactly full. After EnsureCapacity the slot at
			// Count is guaranteed to exist.
			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			++_version;
			_array[_count] = value;

			// The post-increment returns the index the value was written to. For example, with
			// Count 3 it returns 3 and leaves Count at 4.
			return _count++;
		}

		/// <summary>
		/// Adds a Operator object to the end of the OperatorCollection.
		/// </summary>
		/// <param name="value">The Object to be added to the end of the OperatorCollection.</param>
		/// <returns>
		/// <para>The OperatorCollection index at which the value has been added.</para>
		/// </returns>
		int IList.Add(object value)
		{
			// Non-Operator values are stored as null rather than rejected, and the call still
			// returns a valid index.
			return this.Add(value as Operator);
		}

		/// <summary>
		/// Adds the elements of a OperatorCollection to the end of the OperatorCollection.
		/// </summary>
		/// <param name="collection">An OperatorCollection containing the objects to add to the OperatorCollection.</param>
		public virtual void AddRange(OperatorCollection collection)
		{
			if (collection == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			}

			// Returning early on an empty source leaves the version unchanged, so live enumerators
			// stay valid.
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
			// slots. Passing this collection to itself is fine because the count is read before
			// _count changes.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		/// <summary>
		/// Adds the elements of a Operator object to the end of the OperatorCollection.
		/// </summary>
		/// <param name="array">The Operator array containing the objects to add to the OperatorCollection.</param>
		public virtual void AddRange(Operator[] array)
		{
			if (array == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("array"));
			}

			if (array.Length == 0)
			{
				return;
			}

			if ((_count + array.Length) > _array.Length)
			{
				EnsureCapacity(_count + array.Length);
			}

			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Returns the index of the first occurrence of a Operator in OperatorCollection.
		/// </summary>
		/// <param name="value">The object to locate in the OperatorCollection.</param>
		/// <returns>The zero-based index of the first occurrence of value in the OperatorCollection, if found; otherwise, -1.</returns>
		public virtual int BinarySearch(Operator value)
		{
			// The result is only meaningful if the first Count elements are already sorted. When
			// the value is absent, Array.BinarySearch returns the bitwise complement of the
			// insertion point, not just -1.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		/// <summary>
		/// Removes all elements from the OperatorCollection.
		/// </summary>
		public virtual void Clear()
		{
			// Clearing an empty collection does not bump the version, so enumerators survive it.
			if (_count == 0)
			{
				return;
			}

			++_version;
			// Nulling the used slots drops the references so the elements can be collected.
			// Capacity is kept.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the OperatorCollection.
		/// </summary>
		/// <returns>A shallow copy of the OperatorCollection.</returns>
		public virtual object Clone()
		{
			// A clone with Count 0 gets the 16-slot default only through later growth; here it
			// starts with a zero-length array.
			OperatorCollection tmp = new OperatorCollection(_count);
			Array.Copy(_array, 0, tmp._array, 0, _count);
			tmp._count = _count;
			// Copying the version means the clone's own enumerators follow the same version rules.
			// Enumerators stay tied to the instance they were created from.
			tmp._version = _version;

			return tmp;
		}

		/// <summary>
		/// Determines whether a Operator is in the OperatorCollection.
		/// </summary>
		/// <param name="value">The object to locate in the OperatorCollection.</param>
		/// <returns>true, if value is found in the OperatorCollection; otherwise, false.</returns>
		public bool Contains(Operator value)
		{
			return (this.IndexOf(value) >= 0);
		}

		/// <summary>
		/// Determines whether an element is in the OperatorCollection.
		/// </summary>
		/// <param name="value">The object to locate in the OperatorCollection.</param>
		/// <returns>true, if value is found in the OperatorCollection; otherwise, false.</returns>
		bool IList.Contains(object value)
		{
			return this.Contains(value as Operator);
		}

		/// <summary>
		/// Copies the entire OperatorCollection to a compatible one-dimensional array.
		/// </summary>
		/// <param name="array">The one-dimensional Operator array that is the destination of the elements copied from OperatorCollection.</param>
		/// <exception cref="ArgumentNullException"><i>array</i> is a null reference.</exception>
		/// <exception cref="ArgumentException"><i>array</i> is multidimensional.</exception>
		public virtual void CopyTo(Operator[] array)
		{
			CheckTargetArray(array, 0); // throws
			Array.Copy(_array, array, _count);
		}

		/// <summary>
		/// Copies the entire OperatorCollection to a compatible one-dimensional array at the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional Operator array that is the destination of the elements copied from OperatorCollection.</param>
		/// <param name="arrayIndex">The index in target array at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><i>array</i> is a null reference.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><i>arrayIndex</i> is less than zero.</exception>
		/// <exception cref="ArgumentException">
		/// <para><i>array</i> is multidimensional.</para>
		/// <i>-or-</i>
		/// <para><i>arrayIndex</i> is greater than or equal to the length of the target array.</para>
		/// <i>-or-</i>
		/// <para>The number of elements in the OperatorCollection is greater than the available space from <i>arrayIndex</i> to the end of the destination array.</para>
		/// </exception>
		public virtual void CopyTo(Operator[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex); // throws
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Copies the OperatorCollection or a portion of it to a one-dimensional array.
		/// </summary>
		/// <param name="array">The one-dimensional Operator array that is the destination of the elements copied from OperatorCollection.</param>
		/// <param name="arrayIndex">The zero-based index of the OperatorCollection at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><i>array</i> is a null reference.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><i>arrayIndex</i> is less than zero.</exception>
		/// <exception cref="ArgumentException">
		/// <para><i>array</i> is multidimensional.</para>
		/// <i>-or-</i>
		/// <para><i>arrayIndex</i> is greater than or equal to the length of the target array.</para>
		/// <i>-or-</i>
		/// <para>The number of elements in the OperatorCollection is greater than the available space from <i>arrayIndex</i> to the end of the destination array.</para>
		/// </exception>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			// Any one-dimensional array whose element type can hold an Operator is accepted.
			CheckTargetArray(array, arrayIndex); // throws
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the OperatorCollection.
		/// </summary>
		/// <returns>An IEnumerator for the entire OperatorCollection.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the OperatorCollection.
		/// </summary>
		/// <returns>An IEnumerator for the entire OperatorCollection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Returns the index of the first occurrence of a Operator in OperatorCollection.
		/// </summary>
		/// <param name="value">The object to locate in the OperatorCollection.</param>
		/// <returns>The zero-based index of the first occurrence of value within the OperatorCollection, if found; otherwise, -1.</returns>
		public virtual int IndexOf(Operator value)
		{
			// The search is limited to the first Count slots, so stale data beyond Count is never
			// matched. Operator's Equals decides what counts as a match.
			return Array.IndexOf(_array, value, 0, _count);
		}

		/// <summary>
		/// Returns the index of the first occurrence of a Operator in OperatorCollection.
		/// </summary>
		/// <param name="value">The object to locate in the OperatorCollection.</param>
		/// <returns>The zero-based index of the first occurrence of value within the OperatorCollection, if found; otherwise, -1.</returns>
		int IList.IndexOf(object value)
		{
			return IndexOf(value as Operator);
		}

		/// <summary>
		/// Inserts an element into the OperatorCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The Operator to insert into the OperatorCollection.</param>
		public virtual void Insert(int index, Operator value)
		{
			if (index < 0)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			}
			// Index may equal Count, which appends at the end.
			if (index > _count)
			{
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
			}

			if (_count == _array.Length)
			{
				EnsureCapacity(_count + 1);
			}

			++_version;
			if (index < _count)
			{
				// Shifts the tail one slot right, overlapping in place; Array.Copy handles
				// overlapping regions. For example, with Count 4 and index 1, slots 1 to 3 move to
				// 2 to 4.
				Array.Copy(_array, index, _array, (index + 1), (_count - index));
			}
			_array[index] = value;
			++_count;
		}

		/// <summary>
		/// Inserts an element into the OperatorCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The object to insert into the OperatorCollection.</param>
		void IList.Insert(int index, object value)
		{
			this.Insert(index, value as Operator);
		}

		/// <summary>
		/// Removes the first occurrence of a Operator from the OperatorCollection.
		/// </summary>
		/// <param name="value">The Operator to remove from the OperatorCollection.</param>
		public virtual void Remove(Operator value)
		{
			int index = IndexOf(value);

			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the OperatorCollection.
		/// </summary>
		/// <param name="value">The Object to remove from the OperatorCollection.</param>
		void IList.Remove(object value)
		{
			// Unlike the other IList members, this uses a hard cast, so a non-Operator argument
			// throws InvalidCastException instead of becoming null.
			this.Remove((Operator)value);
		}

		/// <summary>
		/// Removes the element at the specified index of the OperatorCollection.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index); // throws

			++_version;
			// _count is decremented before the comparison. Removing the last element therefore
			// skips the shift and only nulls that slot.
			if (index < --_count)
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}
			// Nulls the slot vacated at the old end so the collection does not keep the reference
			// alive.
			_array[_count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the OperatorCollection.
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
			// The range must lie inside Count. For example, with Count 5, index 3 with count 2 is
			// valid but index 3 with count 3 is not.
			if ((index + count) > _count)
			{
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			}

			if (count == 0)
			{
				return;
			}

			++_version;
			// _count is reduced first; elements move only when a tail follows the removed range.
			// For example, with Count 10, index 2 and count 3, Count becomes 7 and slots 5 to 9
			// move to 2 to 6.
			if ((_count -= count) > index)
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// Clears the count slots now past the new end, releasing their references.
			Array.Clear(_array, _count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the entire OperatorCollection.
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

			// A range of zero or one element is left unchanged and does not invalidate
			// enumerators.
			if ((count <= 1) || (_count <= 1))
			{
				return;
			}

			++_version;
			Array.Reverse(_array, index, count);
		}

		/// <summary>
		/// Sorts the elements in the entire OperatorCollection using the IComparable implementation of each element.
		/// </summary>
		public virtual void Sort()
		{
			if (_count <= 1)
			{
				return;
			}

			++_version;
			// Each element must implement IComparable, or Array.Sort throws
			// InvalidOperationException. Null elements are allowed.
			Array.Sort(_array, 0, _count);
		}

		/// <summary>
		/// Sorts the elements in the entire OperatorCollection using the specified IComparer.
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
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in OperatorCollection using the specified IComparer.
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

			// The range is validated before this shortcut, so a bad range throws even when there
			// is nothing to sort.
			if ((count <= 1) || (_count <= 1))
			{
				return;
			}

			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>
		/// Copies the elements of the OperatorCollection to a new Operator array.
		/// </summary>
		/// <returns>An Operator array containing copies of the elements of the OperatorCollection.</returns>
		public virtual Operator[] ToArray()
		{
			Operator[] array = new Operator[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements in the OperatorCollection.
		/// </summary>
		public virtual void TrimToSize()
		{
			Capacity = _count;
		}
		#endregion Public

		#region Private
		/// <summary>
		/// The enumerator calls this with its cursor, which is -1 before the first MoveNext and
		/// Count after the last.
		/// </summary>
		private void CheckEnumIndex(int index)
		{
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
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
			{
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));
			}
			if (_count > array.Length - arrayIndex)
			{
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
			}
		}

		private void EnsureCapacity(int minimum)
		{
			// Growth doubles the array, or starts at 16 when it is empty, but never goes below the
			// requested minimum. For example, length 16 needing 40 grows to 40; length 16 needing
			// 17 grows to 32.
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
			internal Enumerator(OperatorCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				_index = -1;
			}
			#endregion Constructors

			#region Properties
			public Operator Current
			{
				get
				{
					// The position is checked before the version, so reading Current past the end
					// reports the position error even after a modification.
					_collection.CheckEnumIndex(_index); // throws
					_collection.CheckEnumVersion(_version); // throws
					// Goes through the public indexer, which repeats the bounds check.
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
				// The cursor keeps advancing past Count on repeated calls, and Current keeps
				// rejecting it.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version); // throws
				_index = -1;
			}
			#endregion Methods

			#region Variables
			private readonly OperatorCollection _collection;
			/// <summary>
			/// A snapshot of the collection's version taken at creation. Any later mutation makes
			/// every further MoveNext, Reset or Current call throw.
			/// </summary>
			private readonly int _version;
			private int _index;
			#endregion Variables
		}
		#endregion Structures

		#region Variables
		/// <summary>
		/// Used both for a new collection with no argument and whenever Capacity is set to 0 or an
		/// empty array must grow.
		/// </summary>
		private const int _defaultCapacity = 16;
		private Operator[] _array;
		private int _count;
		private int _version;
		#endregion Variables
	}
}
