/*
 * Stores Setup items in a growable array, where slots 0 to _count-1 hold the items and the
 * remaining slots are null. The items are reached through typed members and through the
 * non-generic IList, ICollection and IEnumerable interfaces. Each member that changes contents or
 * order increments _version. The nested Enumerator records that number when it is created and
 * compares it on every step. Growth runs through EnsureCapacity, which sets Capacity, and the
 * Capacity setter copies the live items into the new array.
 */
using System; 
using System.Collections; 
using RallaRia.Exceptions;   
 
namespace RallaRia.EquipmentInterface.RCD.ExportData 
{ 
	/// <summary>
	/// Serializable, so the array, count and version fields are serialized. The array only gets
	/// larger on its own; it shrinks only when Capacity is set or TrimToSize is called.
	/// </summary>
	[Serializable] 
	public class SetupCollection : IList, ICollection, IEnumerable, ICloneable 
	{ 
		#region collection class
		/// <summary>
		/// Starts with 16 empty slots and a count of zero.
		/// </summary>
		public SetupCollection() 
		{ 
			_array = new Setup[_defaultCapacity]; 
		} 
 
		/// <summary>
		/// A capacity of 0 is accepted and gives a zero-length array. The first Add then grows it
		/// to 16 through EnsureCapacity.
		/// </summary>
		public SetupCollection(Int32 capacity) 
		{ 
			if (capacity < 0) 
			{ 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative.")); 
			} 
 
			_array = new Setup[capacity]; 
		} 
 
		/// <summary>
		/// The array is sized to exactly the source's Count before copying, so the first later Add
		/// doubles it. An empty source leaves a zero-length array.
		/// </summary>
		public SetupCollection(SetupCollection collection) 
		{ 
			if (collection == null) 
			{ 
				ExceptionManager.Throw(new ArgumentNullException("collection")); 
			} 
 
			_array = new Setup[collection.Count]; 
			AddRange(collection); 
		} 
 
		/// <summary>
		/// The new collection holds the same Setup references as the array, and null entries are
		/// copied as they are.
		/// </summary>
		public SetupCollection(Setup[] array) 
		{ 
			if (array == null) 
			{ 
				ExceptionManager.Throw(new ArgumentNullException("array")); 
			} 
 
			_array = new Setup[array.Length]; 
			AddRange(array); 
		} 
 
		/// <summary>
		/// Returns the backing array itself, including unused trailing slots, so AddRange can copy
		/// straight from another collection's storage. Readers must stop at Count.
		/// </summary>
		protected virtual Setup[] InnerArray 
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
 
			// Zero is a special case: instead of an empty array it allocates the 16-slot default,
			// so TrimToSize on an empty collection leaves 16 slots. Any other value copies the
			// first _count items into a new array of that length. The version is left unchanged
			// because contents and order stay the same.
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
					_array = new Setup[_defaultCapacity]; 
					return; 
				} 
 
				Setup[] array = new Setup[value]; 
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
		/// Both accessors require 0 &lt;= index &lt; Count, so the unused slots past Count cannot
		/// be reached. Assigning an item counts as a change and invalidates enumerators.
		/// </summary>
		public virtual Setup this[Int32 index] 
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
 
			// A value that is not a Setup becomes null through as and is stored as null.
			set 
			{ 
				this[index] = value as Setup; 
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
		/// Returns the old Count, which is where the item lands. Example: with 16 items in 16
		/// slots, EnsureCapacity(17) doubles the array to 32 and the item goes to index 16.
		/// </summary>
		public virtual Int32 Add(Setup value) 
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
			return(Add(value as Setup)); 
		} 
 
		public virtual void AddRange(SetupCollection collection) 
		{ 
			if (collection == null) 
			{ 
				ExceptionManager.Throw(new ArgumentNullException("collection")); 
			} 
 
			if (collection.Count == 0) 
			{ 
				return; 
			} 
 
			// Growth asks for at least the combined count, and EnsureCapacity takes the larger of
			// that and double the current length. For example, 10 items in 16 slots plus 30 more
			// needs 40, which beats 32.
			if (_count + collection.Count > _array.Length) 
			{ 
				EnsureCapacity(_count + collection.Count); 
			} 
 
			++_version; 
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count); 
			_count += collection.Count; 
		} 
 
		public virtual void AddRange(Setup[] array) 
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
		/// Searches only the live items with the default comparer, so the result is meaningful only
		/// after sorting. A miss returns the bitwise complement of the insertion point, e.g. -3 for
		/// a value that belongs at index 2.
		/// </summary>
		public virtual Int32 BinarySearch(Setup value) 
		{ 
			return Array.BinarySearch(_array, 0, _count, value);
		} 
 
		/// <summary>
		/// Nulls the used slots to release the Setup references but keeps the capacity. An already
		/// empty collection is left as is, version included.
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
		/// Makes a shallow copy sized to Count: the clone shares the same Setup objects and takes
		/// over the version number. With Count 0 the clone starts with a zero-length array, which
		/// its first Add grows to 16.
		/// </summary>
		public virtual Object Clone() 
		{ 
			SetupCollection collection = new SetupCollection(_count); 
			Array.Copy(_array, 0, collection._array, 0, _count); 
			collection._count = _count; 
			collection._version = _version; 
			return(collection); 
		} 
 
		public Boolean Contains(Setup value) 
		{ 
			return(IndexOf(value) >= 0); 
		} 
 
		Boolean IList.Contains(Object value) 
		{ 
			return(Contains(value as Setup)); 
		} 
 
		/// <summary>
		/// Copies the live items to the start of the target. CheckTargetArray requires the target
		/// to hold at least Count slots.
		/// </summary>
		public virtual void CopyTo(Setup[] array) 
		{ 
			CheckTargetArray(array, 0); 
			Array.Copy(_array, array, _count); 
		} 
 
		public virtual void CopyTo(Setup[] array, Int32 arrayIndex) 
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
		/// Each call creates a fresh Enumerator tied to the collection's current version.
		/// </summary>
		public virtual IEnumerator GetEnumerator() 
		{ 
			return(new SetupCollection.Enumerator(this)); 
		} 
 
		IEnumerator IEnumerable.GetEnumerator() 
		{ 
			return(GetEnumerator()); 
		} 
 
		/// <summary>
		/// Array.IndexOf compares with Equals over the live range only, so a null argument finds
		/// the first null item.
		/// </summary>
		public virtual Int32 IndexOf(Setup value) 
		{ 
			return(Array.IndexOf(_array, value, 0, _count)); 
		} 
 
		Int32 IList.IndexOf(Object value) 
		{ 
			return(IndexOf(value as Setup)); 
		} 
 
		/// <summary>
		/// An index equal to Count appends. Growth happens before the shift so there is room.
		/// Example: with Count 5, Insert(2, x) moves slots 2..4 to 3..5, then x fills slot 2.
		/// </summary>
		public virtual void Insert(Int32 index, Setup value) 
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
			Insert(index, value as Setup); 
		} 
 
		public virtual void Remove(Setup value) 
		{ 
			Int32 index = IndexOf(value); 
			if (index >= 0) 
			{ 
				RemoveAt(index); 
			} 
		} 
 
		void IList.Remove(Object value) 
		{ 
			// Uses a cast rather than as, so a value of another type raises InvalidCastException
			// here instead of turning into null. A null value still reaches Remove.
			Remove((Setup)value); 
		} 
 
		public virtual void RemoveAt(Int32 index) 
		{ 
			ValidateIndex(index); 
			++_version; 
 
			// The count is decremented inside the test. Example: with Count 5, RemoveAt(2) leaves
			// _count 4, shifts slots 3..4 down to 2..3, then nulls slot 4. Removing the last item
			// skips the shift and only clears its slot.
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
			// Example: with Count 10, RemoveRange(3, 4) sets _count to 6, moves slots 7..9 to
			// 3..5, then clears slots 6..9 so no stale references remain.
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
		/// A null comparer makes Array.Sort fall back to the default comparison.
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
 
		public virtual Setup[] ToArray() 
		{ 
			Setup[] array = new Setup[_count]; 
			Array.Copy(_array, array, _count); 
			return(array); 
		} 
 
		/// <summary>
		/// Shrinks the array to Count, except that Count 0 yields the 16-slot default through the
		/// Capacity setter.
		/// </summary>
		public virtual void TrimToSize() 
		{ 
			Capacity = _count; 
		} 
 
		/// <summary>
		/// Called from the enumerator's Current. Index -1 before the first MoveNext and index Count
		/// after the last one both fail this check.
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
		/// Shared by all three CopyTo overloads. Example: a target of length 8 with arrayIndex 5
		/// and Count 4 fails the last check because only 3 slots remain.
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
 
			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length) 
			{ 
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex")); 
			} 
 
			if (_count > array.Length - arrayIndex) 
			{ 
				ExceptionManager.Throw(new ArgumentException("Argument Setup must be large enough for collection.", "array")); 
			} 
		} 
 
		/// <summary>
		/// Picks double the current length, or 16 for a zero-length array, then raises it to
		/// minimum if that is still short. The Capacity setter does the reallocation.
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
		/// Walks the collection by index starting at -1 and takes a snapshot of the version at
		/// creation. Current, MoveNext and Reset each compare that snapshot, so any later
		/// assignment, add, insert, removal, sort, reverse or clear is detected.
		/// </summary>
		[Serializable] 
		private sealed class Enumerator : IEnumerator 
		{ 
			internal Enumerator(SetupCollection collection) 
			{ 
				_collection = collection; 
				_version = collection._version; 
				_index = -1; 
			} 
 
			public Setup Current 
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
				// The version check runs before the index moves. The index keeps climbing past
				// Count on repeated calls, so Current stays rejected after the end.
				return(++_index < _collection.Count); 
			} 
 
			public void Reset() 
			{ 
				_collection.CheckEnumVersion(_version); 
				_index = -1; 
			} 

			private readonly SetupCollection _collection; 
			private readonly Int32 _version; 
			private Int32 _index; 
		}  // End Enumerator
		#endregion

		/// <summary>
		/// Used as the starting size and whenever Capacity is set to zero.
		/// </summary>
		private const Int32 _defaultCapacity = 16; 
 
		private Setup[] _array; 
		/// <summary>
		/// Number of live items; every slot from here to the end of the array holds null.
		/// </summary>
		private Int32 _count; 
		/// <summary>
		/// Incremented by each change to contents or order; enumerators compare against it.
		/// </summary>
		private Int32 _version; 
	} // End SetupCollection 
} // End RallaRia.EquipmentInterface.RCD.ExportData namespace
