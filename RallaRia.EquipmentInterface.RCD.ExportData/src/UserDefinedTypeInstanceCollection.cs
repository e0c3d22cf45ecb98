/*
 * Keeps UserDefinedTypeInstance items in an array that doubles when full, counting live items in
 * _count and leaving the slots after them null. The items can be used through typed members or
 * through the object-based IList, ICollection and IEnumerable members. Most object-based members
 * convert with as and forward to the typed ones. A version counter, raised by each change to
 * contents or order, is copied by the nested Enumerator and checked on every step, so an
 * enumeration notices changes made after it began. Reallocation always passes through the Capacity
 * setter, either directly, through TrimToSize, or through EnsureCapacity.
 */
using System; 
using System.Collections; 
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{ 
	/// <summary>
	/// Serializable, with the array, count and version as its serialized state. Removing items
	/// never shrinks the array; only Capacity or TrimToSize does.
	/// </summary>
	[Serializable] 
	public class UserDefinedTypeInstanceCollection : IList, ICollection, IEnumerable, ICloneable 
	{ 
		/// <summary>
		/// Begins with a 16-slot array and no items.
		/// </summary>
		public UserDefinedTypeInstanceCollection() 
		{ 
			_array = new UserDefinedTypeInstance[_defaultCapacity]; 
		} 
 
		/// <summary>
		/// Zero is allowed and produces an empty array. The first Add sees a full array and
		/// EnsureCapacity jumps it to 16.
		/// </summary>
		public UserDefinedTypeInstanceCollection(Int32 capacity) 
		{ 
			if (capacity < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.")); 
			} 
 
			_array = new UserDefinedTypeInstance[capacity]; 
		} 
 
		/// <summary>
		/// Allocates exactly the source's Count, so the next Add after construction has to grow the
		/// array. A source with no items leaves a zero-length array and AddRange returns early.
		/// </summary>
		public UserDefinedTypeInstanceCollection(UserDefinedTypeInstanceCollection collection) 
		{ 
			if (collection == null) 
			{ 
				ExceptionManager.Throw(new ArgumentNullException("collection")); 
			} 
 
			_array = new UserDefinedTypeInstance[collection.Count]; 
			AddRange(collection); 
		} 
 
		/// <summary>
		/// Only the references in the array are copied into the new storage, nulls included.
		/// </summary>
		public UserDefinedTypeInstanceCollection(UserDefinedTypeInstance[] array) 
		{ 
			if (array == null) 
			{ 
				ExceptionManager.Throw(new ArgumentNullException("array")); 
			} 
 
			_array = new UserDefinedTypeInstance[array.Length]; 
			AddRange(array); 
		} 
 
		/// <summary>
		/// Gives AddRange direct access to another collection's storage. Only the first Count
		/// entries of it are items; the rest are null slots.
		/// </summary>
		protected virtual UserDefinedTypeInstance[] InnerArray 
		{ 
			get 
			{ 
				return(_array); 
			} 
		} 
 
		public virtual Int32 Capacity 
		{ 
			get 
			{ 
				return(_array.Length); 
			} 
 
			// Setting 0 does not make an empty array but restores the 16-slot default. Any other
			// value at or above Count gets a new array with the live items copied over. The
			// version does not change, so open enumerators keep working after a resize.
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
					_array = new UserDefinedTypeInstance[_defaultCapacity]; 
					return; 
				} 
 
				UserDefinedTypeInstance[] array = new UserDefinedTypeInstance[value]; 
				Array.Copy(_array, array, _count); 
				_array = array; 
			} 
		} 
 
		public virtual Int32 Count 
		{ 
			get 
			{ 
				return(_count); 
			} 
		} 
 
		public virtual Boolean IsFixedSize 
		{ 
			get 
			{ 
				return(false); 
			} 
		} 
 
		public virtual Boolean IsReadOnly 
		{ 
			get 
			{ 
				return(false); 
			} 
		} 
 
		public virtual Boolean IsSynchronized 
		{ 
			get 
			{ 
				return(false); 
			} 
		} 
 
		/// <summary>
		/// Indices at or beyond Count are refused even when a slot exists there. A write raises the
		/// version, so any enumeration in progress fails at its next step.
		/// </summary>
		public virtual UserDefinedTypeInstance this[Int32 index] 
		{ 
			get 
			{ 
				ValidateIndex(index); 
				return(_array[index]); 
			} 
 
			set 
			{ 
				ValidateIndex(index); 
				++_version; 
				_array[index] = value; 
			} 
		} 
 
		Object IList.this[Int32 index] 
		{ 
			get 
			{ 
				return(this[index]); 
			} 
 
			// Anything that is not a UserDefinedTypeInstance turns into null through as, and that
			// null is what gets stored.
			set 
			{ 
				this[index] = value as UserDefinedTypeInstance; 
			} 
		} 
 
		public virtual Object SyncRoot 
		{ 
			get 
			{ 
				return(this); 
			} 
		} 
 
		/// <summary>
		/// The returned index is the Count before the add. Example: from 32 items in 32 slots, the
		/// array grows to 64 and the item is stored at index 32.
		/// </summary>
		public virtual Int32 Add(UserDefinedTypeInstance value) 
		{ 
			if (_count == _array.Length) 
			{ 
				EnsureCapacity(_count + 1); 
			} 
 
			++_version; 
			_array[_count] = value; 
			return(_count++); 
		} 
 
		Int32 IList.Add(Object value) 
		{ 
			return(Add(value as UserDefinedTypeInstance)); 
		} 
 
		public virtual void AddRange(UserDefinedTypeInstanceCollection collection) 
		{ 
			if (collection == null) 
			{ 
				ExceptionManager.Throw(new ArgumentNullException("collection")); 
			} 
 
			if (collection.Count == 0) 
			{ 
				return; 
			} 
 
			// EnsureCapacity receives the total needed and uses it only when doubling is not
			// enough. Example: 5 items in 8 slots plus 20 more gives a minimum of 25, which is
			// larger than 16, so 25 slots are allocated.
			if (_count + collection.Count > _array.Length) 
			{ 
				EnsureCapacity(_count + collection.Count); 
			} 
 
			++_version; 
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count); 
			_count += collection.Count; 
		} 
 
		public virtual void AddRange(UserDefinedTypeInstance[] array) 
		{ 
			if (array == null) 
			{ 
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
 
			++_version; 
			Array.Copy(array, 0, _array, _count, array.Length); 
			_count += array.Length; 
		} 
 
		/// <summary>
		/// Runs over the first Count items with the default comparer and assumes they are in sorted
		/// order, as left by Sort(). If the value is absent the result is negative: its bitwise
		/// complement is the index where it would go.
		/// </summary>
		public virtual Int32 BinarySearch(UserDefinedTypeInstance value) 
		{ 
			return Array.BinarySearch(_array, 0, _count, value); 
		} 
 
		/// <summary>
		/// Capacity is kept; only the used slots are nulled so the instances can be released. The
		/// version is raised only if there was something to clear.
		/// </summary>
		public virtual void Clear() 
		{ 
			if (_count == 0) 
			{ 
				return; 
			} 
 
			++_version; 
			Array.Clear(_array, 0, _count); 
			_count = 0; 
		} 
 
		/// <summary>
		/// The clone's array is exactly Count long and refers to the same instances; its version
		/// matches the source's. Cloning an empty collection gives a zero-length array that grows
		/// to 16 on the first Add.
		/// </summary>
		public virtual Object Clone() 
		{ 
			UserDefinedTypeInstanceCollection collection = new UserDefinedTypeInstanceCollection(_count); 
			Array.Copy(_array, 0, collection._array, 0, _count); 
			collection._count = _count; 
			collection._version = _version; 
			return(collection); 
		} 
 
		public Boolean Contains(UserDefinedTypeInstance value) 
		{ 
			return(IndexOf(value) >= 0); 
		} 
 
		Boolean IList.Contains(Object value) 
		{ 
			return(Contains(value as UserDefinedTypeInstance)); 
		} 
 
		/// <summary>
		/// Writes the live items starting at position 0 of the target, after CheckTargetArray has
		/// confirmed there is room for Count items.
		/// </summary>
		public virtual void CopyTo(UserDefinedTypeInstance[] array) 
		{ 
			CheckTargetArray(array, 0); 
			Array.Copy(_array, array, _count); 
		} 
 
		public virtual void CopyTo(UserDefinedTypeInstance[] array, Int32 arrayIndex) 
		{ 
			CheckTargetArray(array, arrayIndex); 
			Array.Copy(_array, 0, array, arrayIndex, _count); 
		} 
 
		void ICollection.CopyTo(Array array, Int32 arrayIndex) 
		{ 
			CheckTargetArray(array, arrayIndex); 
			Array.Copy(_array, 0, array, arrayIndex, _count); 
		} 
 
		/// <summary>
		/// Every call returns a new Enumerator positioned before the first item.
		/// </summary>
		public virtual IEnumerator GetEnumerator() 
		{ 
			return(new UserDefinedTypeInstanceCollection.Enumerator(this)); 
		} 
 
		IEnumerator IEnumerable.GetEnumerator() 
		{ 
			return(GetEnumerator()); 
		} 
 
		/// <summary>
		/// Equality is decided by Equals through Array.IndexOf, limited to the live items; passing
		/// null locates the first null item, if any.
		/// </summary>
		public virtual Int32 IndexOf(UserDefinedTypeInstance value) 
		{ 
			return(Array.IndexOf(_array, value, 0, _count)); 
		} 
 
		Int32 IList.IndexOf(Object value) 
		{ 
			return(IndexOf(value as UserDefinedTypeInstance)); 
		} 
 
		/// <summary>
		/// Accepts 0 through Count inclusive, with Count meaning append. Example: with Count 3,
		/// Insert(0, x) grows the array if it is full, moves slots 0..2 to 1..3, then writes x to
		/// slot 0.
		/// </summary>
		public virtual void Insert(Int32 index, UserDefinedTypeInstance value) 
		{ 
			if (index < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.")); 
			} 
 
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
				Array.Copy(_array, index, _array, index + 1, _count - index); 
			} 
 
			_array[index] = value; 
 
			++_count; 
		} 
 
		void IList.Insert(Int32 index, Object value) 
		{ 
			Insert(index, value as UserDefinedTypeInstance); 
		} 
 
		public virtual void Remove(UserDefinedTypeInstance value) 
		{ 
			Int32 index = IndexOf(value); 
			if (index >= 0) 
			{ 
				RemoveAt(index); 
			} 
		} 
 
		/// <summary>
		/// This member casts instead of using as, so a wrong type raises InvalidCastException
		/// rather than searching for null.
		/// </summary>
		void IList.Remove(Object value) 
		{ 
			Remove((UserDefinedTypeInstance)value); 
		} 
 
		public virtual void RemoveAt(Int32 index) 
		{ 
			ValidateIndex(index); 
			++_version; 
 
			// _count is decreased as part of the comparison. Example: with Count 4, RemoveAt(0)
			// sets _count to 3, copies slots 1..3 onto 0..2, then nulls slot 3. For the last index
			// the copy is skipped.
			if (index < --_count) 
			{ 
				Array.Copy(_array, index + 1, _array, index, _count - index); 
			} 
 
			_array[_count] = null;
		} 
 
		public virtual void RemoveRange(Int32 index, Int32 count) 
		{ 
			if (index < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.")); 
			} 
 
			if (count < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.")); 
			} 
 
			if (index + count > _count) 
			{ 
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements.")); 
			} 
 
			if (count == 0) 
			{ 
				return;
			} 
 
			++_version; 
			// Example: with Count 8, RemoveRange(2, 3) leaves _count 5, copies slots 5..7 onto
			// 2..4, then clears slots 5..7. A range that reaches the end skips the copy and only
			// clears.
			_count -= count; 
 
			if (index < _count) 
			{ 
				Array.Copy(_array, index + count, _array, index, _count - index); 
			} 
 
			Array.Clear(_array, _count, count);
		} 
 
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
		/// Reverses only the stated range. Ranges of one item or none return without touching the
		/// version.
		/// </summary>
		public virtual void Reverse(Int32 index, Int32 count) 
		{ 
			if (index < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.")); 
			} 
 
			if (count < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.")); 
			} 
 
			if (index + count > _count) 
			{ 
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements.")); 
			} 
 
			if (count <= 1 || _count <= 1) 
			{ 
				return; 
			} 
 
			++_version; 
			Array.Reverse(_array, index, count); 
		} 
 
		public virtual void Sort() 
		{ 
			if (_count <= 1) 
			{ 
				return; 
			} 
 
			++_version; 
			Array.Sort(_array, 0, _count); 
		} 
 
		/// <summary>
		/// Passing null as comparer sorts with the default comparison.
		/// </summary>
		public virtual void Sort(IComparer comparer) 
		{ 
			if (_count <= 1) 
			{ 
				return; 
			} 
 
			++_version; 
			Array.Sort(_array, 0, _count, comparer); 
		} 
 
		public virtual void Sort(Int32 index, Int32 count, IComparer comparer) 
		{ 
			if (index < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.")); 
			} 
 
			if (count < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.")); 
			} 
 
			if (index + count > _count) 
			{ 
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements.")); 
			} 
 
			if (count <= 1 || _count <= 1) 
			{ 
				return; 
			} 
 
			++_version;
			Array.Sort(_array, index, count, comparer); 
		} 
 
		public virtual UserDefinedTypeInstance[] ToArray() 
		{ 
			UserDefinedTypeInstance[] array = new UserDefinedTypeInstance[_count]; 
			Array.Copy(_array, array, _count); 
			return(array); 
		} 
 
		/// <summary>
		/// Makes the array exactly Count long. When Count is 0 the Capacity setter substitutes the
		/// 16-slot default.
		/// </summary>
		public virtual void TrimToSize() 
		{ 
			Capacity = _count; 
		} 
 
		/// <summary>
		/// Rejects the positions before the first MoveNext (-1) and after the last item (Count), so
		/// Current can only read a real item.
		/// </summary>
		private void CheckEnumIndex(Int32 index) 
		{ 
			if (index < 0 || index >= _count) 
			{ 
				ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element.")); 
			} 
		} 
 
		private void CheckEnumVersion(Int32 version) 
		{ 
			if (version != _version) 
			{ 
				ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection.")); 
			} 
		} 
 
		/// <summary>
		/// Validates the target for every CopyTo overload. An arrayIndex equal to the target length
		/// is allowed only when Count is 0. Example: length 10, arrayIndex 7, Count 5 fails because
		/// only 3 slots are free.
		/// </summary>
		private void CheckTargetArray(Array array, Int32 arrayIndex) 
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
 
			if (_count > array.Length - arrayIndex) 
			{ 
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array")); 
			} 
		} 
 
		/// <summary>
		/// The doubling base is the current length, or 16 if that length is 0. The result is raised
		/// to minimum if doubling falls short, then applied through Capacity.
		/// </summary>
		private void EnsureCapacity(Int32 minimum) 
		{ 
			Int32 capacity = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2); 
 
			if (capacity < minimum) 
			{ 
				capacity = minimum; 
			} 
 
			Capacity = capacity; 
		} 
 
		private void ValidateIndex(Int32 index) 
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
 
		/// <summary>
		/// Moves through the collection by index. It is bound to the version captured at
		/// construction, so any change to the collection afterwards causes its next step to be
		/// refused.
		/// </summary>
		[Serializable] 
		private sealed class Enumerator : IEnumerator 
		{ 
			internal Enumerator(UserDefinedTypeInstanceCollection collection) 
			{ 
				_collection = collection; 
				_version = collection._version; 
				_index = -1; 
			} 
 
			public UserDefinedTypeInstance Current 
			{ 
				get 
				{ 
					_collection.CheckEnumIndex(_index); 
					_collection.CheckEnumVersion(_version); 
					return(_collection[_index]); 
				} 
			} 
 
			Object IEnumerator.Current 
			{ 
				get 
				{ 
					return(Current); 
				} 
			} 
 
			public Boolean MoveNext() 
			{ 
				_collection.CheckEnumVersion(_version); 
				// The version is checked before moving. Calls after the end keep increasing _index
				// and keep returning false.
				return(++_index < _collection.Count); 
			} 
 
			public void Reset() 
			{ 
				_collection.CheckEnumVersion(_version); 
				_index = -1; 
			} 

			private readonly UserDefinedTypeInstanceCollection _collection; 
			private readonly Int32 _version; 
			private Int32 _index; 
		} // End Enumerator

		/// <summary>
		/// Starting size, and also the size used when Capacity is set to 0.
		/// </summary>
		private const Int32 _defaultCapacity = 16; 
		private UserDefinedTypeInstance[] _array; 
		/// <summary>
		/// Count of live items; all slots at or after this position are null.
		/// </summary>
		private Int32 _count; 
		/// <summary>
		/// Raised on every change to contents or order and compared by enumerators.
		/// </summary>
		private Int32 _version; 
	} // End UserDefinedTypeInstanceCollection
} // End RallaRia.EquipmentInterface.RCD.ExportData namespace
