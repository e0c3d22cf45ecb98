#pragma warning disable 1591

namespace RallaRia.EquipmentInterface.SpatialCatalog {
	using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// A strongly-typed collection of <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLine"/> objects.
	/// </summary>
	[Serializable()]
	public class ABLineCollection : IList, ICollection, IEnumerable, ICloneable {
		/// <summary>
		/// Starting size for a new list, and the size a zero Capacity or a zero-length array is
		/// replaced with when growth is needed.
		/// </summary>
		private const int _defaultCapacity = 16;

		private ABLine[] _array;
		private int _count = 0;
		/// <summary>
		/// Every change to the contents bumps this, so an Enumerator made earlier can tell the list
		/// has changed under it.
		/// </summary>
		private int _version = 0;

		/// <overloads>
		/// Initializes a new instance of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </overloads>
		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// class that is empty and has the default initial capacity. 
		/// </summary>
		public ABLineCollection() {
			_array = new ABLine[_defaultCapacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// class that is empty and has the specified initial capacity. 
		/// </summary>
		public ABLineCollection(int capacity) {
			if (capacity < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));
			}

			_array = new ABLine[capacity];
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// class by copying the elements from another collection. 
		/// </summary>
		public ABLineCollection(ABLineCollection collection) {
			if (collection == null) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			// Sized to exactly the source's count; an empty source gives a zero-length array,
			// which the first Add grows to 16 slots.
			_array = new ABLine[collection.Count];
			AddRange(collection);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// class by copying the elements from an array. 
		/// </summary>
		public ABLineCollection(ABLine[] array) {
			if (array == null) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			_array = new ABLine[array.Length];
			AddRange(array);
		}

		/// <summary>
		/// Gets direct access to the internal array.
		/// </summary>
		/// <remarks>Use caution when accessing this directly.</remarks>
		[SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes")]
		protected virtual ABLine[] InnerArray {
			// This is the live backing array, not a copy. Only the first Count slots hold
			// elements, and the rest are null.
			get { return _array; }
		}

		/// <summary>
		/// Gets or sets the number of elements that the
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// can contain.
		/// </summary>
		public virtual int Capacity {
			get { return _array.Length; }
			set {
				// Setting the current length does nothing, so TrimToSize on a full array never
				// reallocates.
				if (value == _array.Length) return;

				if (value < _count) {
					RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueLessThanCount));
				}

				// A zero capacity is replaced by the default of 16 slots, so TrimToSize on an
				// empty list leaves 16 slots rather than none.
				if (value == 0) {
					_array = new ABLine[_defaultCapacity];
					return;
				}

				ABLine[] temp = new ABLine[value];
				// Only the used slots are copied; the new slots past Count start as null.
				Array.Copy(_array, temp, _count);
				_array = temp;
			}
		}

		/// <summary>
		/// Gets the number of elements contained in the
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		public virtual int Count {
			get { return _count; }
		}

		/// <summary>
		/// Gets a value indicating whether the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/> has a fixed size.
		/// </summary>
		public virtual bool IsFixedSize {
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/> is read-only.
		/// </summary>
		public virtual bool IsReadOnly {
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// is synchronized (thread-safe).
		/// </summary>
		public virtual bool IsSynchronized {
			get { return false; }
		}

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		public virtual ABLine this[int index] {
			get {
				ValidateIndex(index); // throws
				return _array[index];
			}
			set {
				ValidateIndex(index); // throws
				// Replacing an element also counts as a change, so open enumerators stop after a
				// set.
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index] {
			get { return (object) this[index]; }
			// A value that is not an ABLine reaches the typed setter as null.
			set { this[index] = value as ABLine; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		public virtual object SyncRoot {
			get { return this; }
		}

		/// <summary>
		/// Adds an object to the end of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to be added to the end of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</param>
		/// <returns>The index at which the value has been added.</returns>
		public virtual int Add(ABLine value) {
			// Growth happens only when every slot is used, and it is sized by EnsureCapacity
			// rather than by one slot.
			if (_count == _array.Length) EnsureCapacity(_count + 1);

			++_version;
			_array[_count] = value;
			// Returns the slot the value went into, then counts it. For example, on an empty list
			// the first Add returns 0 and Count becomes 1.
			return _count++;
		}

		int IList.Add(object value) {
			return this.Add(value as ABLine);
		}

		/// <summary>
		/// Adds the elements of a 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// to the end of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="collection">The 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// whose elements should be added to the end of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</param>
		public virtual void AddRange(ABLineCollection collection) {
			if (collection == null) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.collection));
			}

			// An empty source leaves the version unchanged, so open enumerators stay valid.
			if (collection.Count == 0)
				return;
			
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);

			++_version;			
			// Only the source's used slots are copied, never its spare capacity.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		/// <summary>
		/// Adds the elements of an <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLine"/>
		/// array to the end of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="array">The array whose elements are to be added to the end of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</param>
		public virtual void AddRange(ABLine[] array) {
			if (array == null) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			if (array.Length == 0)
				return;
			
			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);

			++_version;			
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Searches the entire sorted 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// for an element using the 
		/// <see cref="System.IComparable"/> interface
		/// implemented by each element of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// and the specified object.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to locate. The value can be null.</param>
		/// <returns>The zero-based index of <i>value</i> in the sorted 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>, 
		/// if <i>value</i> is found; otherwise, a negative number that is the bitwise complement
		/// of the index of the next element that is larger than <i>value</i> or, if there is
		/// no larger element, the bitwise complement of <see cref="Count"/>.</returns>
		public virtual int BinarySearch(ABLine value) {
			// The search covers only the used slots, and its result means something only after the
			// list has been sorted with the same ordering.
			return Array.BinarySearch(_array, 0, _count, value);
		}

		/// <summary>
		/// Removes all elements from the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		public virtual void Clear() {
			if (_count == 0)
				return;
			
			++_version;
			// References in the freed slots are cleared so they are not held on to; the capacity
			// stays the same.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		/// <summary>
		/// Creates a shallow copy of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <returns>A shallow copy of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</returns>
		public virtual object Clone() {
			// The copy is shallow. Both lists share the same ABLine objects, and the clone's
			// capacity equals this list's count.
			ABLineCollection temp = new ABLineCollection(_count);
			Array.Copy(_array, 0, temp._array, 0, _count);

			temp._count = _count;
			temp._version = _version;

			return temp;
		}

		/// <summary>
		/// Determines whether a given <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLine"/> is
		/// in the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to check for.</param>
		/// <returns><c>true</c> if <i>value</i> is found in the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>;
		/// otherwise, <c>false</c>.</returns>
		public bool Contains(ABLine value) {
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value) {
			return Contains(value as ABLine);
		}

		/// <overloads>
		/// Copies the entire <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// to a compatible one-dimensional <see cref="System.Array"/>, 
		/// starting at the specified index of the target array.
		/// </overloads>
		/// <summary>
		/// Copies the entire <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// to a compatible one-dimensional <see cref="System.Array"/>.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</param>
		public virtual void CopyTo(ABLine[] array) {
			// The target needs room for Count elements from the start index on. For example, a
			// target of length 10 at index 7 takes at most 3 elements.
			CheckTargetArray(array, 0);

			Array.Copy(_array, array, _count);
		}

		/// <summary>
		/// Copies the entire <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// to a compatible one-dimensional <see cref="System.Array"/>, 
		/// starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="System.Array"/> that is the destination of the elements copied from 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</param>
		/// <param name="arrayIndex">The zero-based index in <i>array</i> 
		/// at which copying begins.</param>
		public virtual void CopyTo(ABLine[] array, int arrayIndex) {
			CheckTargetArray(array, arrayIndex);

			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex) {
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <returns>An <see cref="System.Collections.IEnumerator"/> for the entire
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</returns>
		public virtual IEnumerator GetEnumerator() {
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLine"/> and returns
		/// the zero-based index of the first occurrence within the entire 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to locate in the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>. The value can be null.</param>
		/// <returns>The zero-based index of the first occurrence of <i>value</i> in the entire 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>, if found; otherwise, -1.</returns>
		public virtual int IndexOf(ABLine value) {
			// Matching is by Equals over the used slots only, so the null padding past Count is
			// never found.
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value) {
			return IndexOf(value as ABLine);
		}

		/// <summary>
		/// Inserts an element into the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <i>value</i> should be inserted.</param>
		/// <param name="value">The <see cref="System.Object"/> to insert. The value can be null.</param>
		public virtual void Insert(int index, ABLine value) {
			if (index < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			// An index equal to Count is allowed and appends the value at the end.
			if (index > _count) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			}

			if (_count == _array.Length) EnsureCapacity(_count + 1);

			++_version;
			
			// Moves the tail up one slot to open the gap. For example, with Count 5 and index 2,
			// elements 2 to 4 move to 3 to 5.
			if (index < _count) {
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}
			
			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value) {
			Insert(index, value as ABLine);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="value">The <see cref="System.Object"/> to remove from the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>. 
		/// The value can be null.</param>
		public virtual void Remove(ABLine value) {
			int index = IndexOf(value);
			if (index >= 0) RemoveAt(index);
		}

		void IList.Remove(object value) {
			// Unlike the other IList members, this uses a hard cast, so a value that is not an
			// ABLine throws InvalidCastException.
			Remove((ABLine) value);
		}

		/// <summary>
		/// Removes the element at the specified index of the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="index"> The zero-based index of the element to remove.</param>
		public virtual void RemoveAt(int index) {
			ValidateIndex(index); // throws

			++_version;
			
			// The count is lowered before the shift. For example, removing index 1 from 5 elements
			// leaves Count 4 and moves the 3 elements at 2 to 4 down to 1 to 3.
			if (--_count > index) {
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}
			// Nulls the slot that has fallen out of use, so the array keeps no stale reference
			// past Count.
			_array[_count] = null;
		}

		/// <summary>
		/// Removes a range of elements from the 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		public virtual void RemoveRange(int index, int count) {
			if (index < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (count < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			}

			// The range must lie inside the used slots. For example, with Count 6, index 4 and
			// count 3 is rejected.
			if (index + count > _count) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			if (count == 0)
				return;

			++_version;

			// Removing 2 at index 1 from 6 elements gives Count 4 and moves the 3 elements at 3 to
			// 5 down to 1 to 3. The 2 freed slots at 4 and 5 are then cleared.
			_count -= count;
			if (index < _count) {
				Array.Copy(_array, index + count, _array, index, _count - index);
			}
			Array.Clear(_array, _count, count);
		}

		/// <summary>
		/// Reverses the order of the elements in the entire
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		public virtual void Reverse() {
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
		public virtual void Reverse(int index, int count) {
			if (index < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (count < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			}

			if (index + count > _count) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			// Ranges of zero or one element are left as they are and do not change the version.
			if (count <= 1 || _count <= 1)
				return;
			
			++_version;
			Array.Reverse(_array, index, count);
		}

		/// <overloads>
		/// Sorts the elements in the entire 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </overloads>
		/// <summary>
		/// Sorts the elements in the entire 
		/// <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// using the <see cref="System.IComparable"/> interface implemented by each
		/// element of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.
		/// </summary>
		public virtual void Sort() {
			if (_count <= 1)
				return;
			
			++_version;
			// Without a comparer, every element must implement IComparable, or the sort throws.
			Array.Sort(_array, 0, _count);
		}

		/// <summary>
		/// Sorts the elements in the entire <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// using the specified <see cref="System.Collections.IComparer"/>.
		/// </summary>
		/// <param name="comparer">The <see cref="System.Collections.IComparer"/> to use when comparing elements.</param>
		public virtual void Sort(IComparer comparer) {
			if (_count <= 1)
				return;
			
			++_version;
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>
		/// Sorts the elements in a range of elements in <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// using the specified <see cref="System.Collections.IComparer"/>.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range to sort.</param>
		/// <param name="count">The number of elements in the range to sort.</param>
		/// <param name="comparer">The <see cref="System.Collections.IComparer"/> to use when comparing elements.</param>
		public virtual void Sort(int index, int count, IComparer comparer) {
			if (index < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (count < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));
			}

			if (index + count > _count) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));
			}

			if (count <= 1 || _count <= 1)
				return;
			
			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		/// <summary>
		/// Copies the elements of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>
		/// to a new <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLine"/> array.
		/// </summary>
		/// <returns>A <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLine"/> array containing copies of 
		/// the elements of the <see cref="RallaRia.EquipmentInterface.SpatialCatalog.ABLineCollection"/>.</returns>
		public virtual ABLine[] ToArray() {
			ABLine[] temp = new ABLine[_count];
			Array.Copy(_array, temp, _count);
			return temp;
		}

		/// <summary>
		/// Sets the capacity to the actual number of elements.
		/// </summary>
		public virtual void TrimToSize() {
			this.Capacity = _count;
		}

		/// <summary>
		/// Throws before MoveNext has been called and after enumeration has ended, when the index
		/// is -1 or equal to Count.
		/// </summary>
		private void CheckEnumIndex(int index) {
			if (index < 0 || index >= _count) {
				RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratoCollectionElement));
			}
		}

		private void CheckEnumVersion(int version) {
			if (version != _version) {
				RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
			}
		}

		private void CheckTargetArray(Array array, int arrayIndex) {
			if (array == null) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException(Strings.array));
			}

			if (array.Rank > 1) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));
			}

			if (arrayIndex < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));
			}

			if (arrayIndex > array.Length) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));
			}

			// A target that is too short is rejected before anything is copied, so a failing copy
			// leaves the target unchanged.
			if (_count > array.Length - arrayIndex) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
			}
		}

		private void EnsureCapacity(int minimum) {
			// The capacity doubles, or becomes 16 from an empty array, but is never less than what
			// was asked for. For example, adding 40 to a full 16-slot list gives 40, not 32.
			int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
			if (newCapacity < minimum) newCapacity = minimum;

			this.Capacity = newCapacity;
		}

		/// <summary>
		/// Valid indexes run from 0 to Count minus 1; slots beyond Count exist in the array but are
		/// rejected here.
		/// </summary>
		private void ValidateIndex(int index) {
			if (index < 0) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));
			}

			if (index >= _count) {
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
			}
		}

		[Serializable()]
		private sealed class Enumerator : IEnumerator {
			private readonly ABLineCollection _collection;
			private readonly int _version;
			private int _index;

			internal Enumerator(ABLineCollection collection) {
				_collection = collection;
				// Takes a snapshot of the version; any later change to the list makes MoveNext,
				// Reset and Current throw.
				_version = _collection._version;
				_index = -1;
			}

			public ABLine Current {
				get {
					// The position is checked before the version, so a stale enumerator past the
					// end reports position first.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			object IEnumerator.Current {
				get { return (object) Current; }
			}

			public bool MoveNext() {
				_collection.CheckEnumVersion(_version);
				// The index still advances when it returns false, so Current throws until Reset is
				// called.
				return (++_index < _collection.Count);
			}

			public void Reset() {
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}
		}
	}
}
#pragma warning restore 1591
