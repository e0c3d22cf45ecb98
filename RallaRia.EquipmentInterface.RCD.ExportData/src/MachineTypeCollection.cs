 using System;
using System.Collections;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// A collection of elements of type MachineType
	/// </summary>
	[Serializable()]
	public class MachineTypeCollection : IList, ICloneable
	{
		/// <summary>
		/// The default capacity of the ArrayList
		/// </summary>
		private const int _defaultCapacity = 16;

		/// <summary>
		/// Representation of the array that stores the collection
		/// </summary>
		private MachineType[] _array;
		/// <summary>
		/// Number of elements currently in the ArrayList
		/// </summary>
		private int _count;
		/// <summary>
		/// Keeps count of changes to the ArrayList
		/// </summary>
		private int _version;
		/// <summary>
		/// Create a new collection
		/// </summary>
		public MachineTypeCollection()
		{
			// The collection starts with 16 slots, so the first 16 Adds never reallocate.
			_array = new MachineType[_defaultCapacity];
		}

		/// <summary>
		/// Create a new collection with the specified capacity
		/// </summary>
		public MachineTypeCollection(int capacity)
		{
			// A capacity of zero is accepted here and gives an empty backing array; the first Add
			// then grows it to 16.
			if(capacity<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity,"Argument cannot be negative."));
			_array=new MachineType[capacity];
		}

		/// <summary>
		/// Create a new collection containing the elements of the specified collection
		/// </summary>
		public MachineTypeCollection(MachineTypeCollection collection)
		{
			if(collection==null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
			// The backing array is sized to the source count, so the AddRange below fits without
			// growing.
			_array=new MachineType[collection.Count];
			this.AddRange(collection);
		}

		/// <summary>
		/// Create a new collection containing the elemenst of the specified collection
		/// </summary>
		public MachineTypeCollection(MachineType[] array)
		{
			if(array==null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			// The backing array is sized to the source length; an empty source array leaves a
			// zero-length store.
			_array=new MachineType[array.Length];
			this.AddRange(array);
		}

		/// <summary>
		/// Get the internal array
		/// </summary>
		protected virtual MachineType[] InnerArray
		{
			get
			{
				// Derived classes get the live backing array, not a copy, and slots at Count and
				// beyond are unused; only the first Count entries hold elements.
				return _array;
			}
		}

		/// <summary>
		/// Get or set the number of elements that the collection can contain
		/// </summary>
		public virtual int Capacity
		{
			get
			{
				return _array.Length;
			}
			// Changing the capacity does not bump the version, because the element sequence seen
			// by enumerators stays the same.
			set
			{
				// If capacity is unchanged, do nothing
				if(value==_array.Length)
					return;
				// If the new capacity is less than the count, throw an exception
				if(value<_count)
					RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity",value,"Value cannot be less than Count."));
				// If capacity is zero, create a default array
				// Otherwise, create a new array of the specified size
				if(value==0)
				{
					// A requested capacity of zero gives a 16-slot array rather than an empty one,
					// so TrimToSize on an empty collection still leaves 16 slots.
					_array=new MachineType[_defaultCapacity];
				}
				else
				{
					// Only the first Count slots are copied; the new slots beyond them start as
					// null.
					MachineType[] newArray=new MachineType[value];
					// Copy the existing items into the new array
					Array.Copy(_array,newArray,_count);
					// Change the collection to use the new array
					_array=newArray;
				}
			}
		}

		/// <summary>
		/// Get the number of elements contained in the collection
		/// </summary>
		public virtual int Count
		{
			get
			{
				return _count;
			}
		}

		/// <summary>
		/// Indicates whether the collection has a fixed size. Always returns false
		/// </summary>
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Indicates whether the collection is read-only. Always returns false
		/// </summary>
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Indicates whether access to the collection is synchronized (thread safe)
		/// Always returns false
		/// </summary>
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Get or set the element at the specified index
		/// </summary>
		public virtual MachineType this[int index]
		{
			get
			{
				// Reads are checked against Count, not the array length, so unused spare slots can
				// never be read.
				ValidateIndex(index);	// Throws
				return _array[index];
			}
			set
			{
				ValidateIndex(index);	// Throws
				// Replacing an element counts as a modification, so any open enumerator fails on
				// its next step.
				++_version;
				_array[index]=value;
			}
		}

		/// <summary>
		/// Get or set the element at the specified index
		/// </summary>
		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
                // An object that is not a MachineType is turned into null by the as cast and
                // stored as null.
                this[index] = value as MachineType;
			}
		}

		/// <summary>
		/// Get an object that can be used to synchronize collection access (thread safety).
		/// Always returns a reference to this instance
		/// </summary>
		public virtual object SyncRoot
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Add an element to the end of the collection
		/// </summary>
		public virtual int Add(MachineType value)
		{
			// The array only grows when it is completely full; EnsureCapacity at least doubles it,
			// so repeated Adds reallocate rarely (16, 32, 64, ...).
			if(_count==_array.Length)
				this.EnsureCapacity(_count+1);
			++_version;
			_array[_count]=value;
			// Returns the index the value was stored at; the post-increment returns the old Count,
			// so the first Add returns 0.
			return _count++;
		}
        
		/// <summary>
		/// Add an element to the end of the collection
		/// </summary>
		int IList.Add(object value)
		{
			// A non-MachineType argument is added as a null element.
			return this.Add(value as MachineType);
		}

		/// <summary>
		/// Add the elements of a collection to the end of this collection
		/// </summary>
		public virtual void AddRange(MachineTypeCollection collection)
		{
			if(collection==null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("collection"));
			// If the collection is empty, there is nothing to do
			if(collection.Count==0)
				return;
			// If adding range would exceed capacity, ensure larger capacity
			if(_count+collection.Count>_array.Length)
				this.EnsureCapacity(_count+collection.Count);
			// The version is bumped only after the capacity check, so an empty range leaves
			// enumerators valid.
			++_version;
			// This reads the source's backing array directly, limited to its Count, so its unused
			// spare slots are never copied.
			Array.Copy(collection.InnerArray,0,_array,_count,collection.Count);
			_count+=collection.Count;
		}

		/// <summary>
		/// Add an array of elements to the end of this collection
		/// </summary>
		public virtual void AddRange(MachineType[] array)
		{
			if(array==null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			// If the array is empty, there is nothing to do
			if(array.Length==0)
				return;
			// If adding range would exceed capacity, ensure larger capacity
			if(_count+array.Length>_array.Length)
				this.EnsureCapacity(_count+array.Length);
			// The elements are copied by reference; the caller's array and this collection then
			// share the same MachineType objects.
			++_version;
			Array.Copy(array,0,_array,_count,array.Length);
			_count+=array.Length;
		}

		/// <summary>
		/// Find the zero-based index of an element in the collection, given the element
		/// </summary>
		public virtual int BinarySearch(MachineType value)
		{
			// This gives a meaningful result only if the first Count elements are sorted by their
			// default comparison. A miss returns the bitwise complement of the insertion point,
			// which is always negative.
			return Array.BinarySearch(_array,0,_count,value);
		}

		/// <summary>
		/// Clear the collection
		/// </summary>
		public virtual void Clear()
		{
			// Clearing an empty collection leaves the version unchanged, so enumerators stay
			// valid.
			if(_count==0)
				return;
			++_version;
			// Used slots are nulled so the collection stops holding references to the removed
			// elements.
			Array.Clear(_array,0,_count);
			_count=0;
		}

		/// <summary>
		/// Make a copy of the collection
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			// The clone's array is sized to Count; with Count 0 it is a zero-length array that
			// grows to 16 on the first Add.
			MachineTypeCollection clone=new MachineTypeCollection(_count);
			// This is a shallow copy: both collections refer to the same MachineType objects.
			Array.Copy(_array,0,clone._array,0,_count);
			clone._count=this._count;
			// The clone starts from the source's version number but changes independently after
			// that.
			clone._version=this._version;
			return clone;
		}

		/// <summary>
		/// Indicate whether the collection contains the given value
		/// </summary>
		public bool Contains(MachineType value)
		{
			// Matching uses the element's Equals through Array.IndexOf, and only the first Count
			// slots are searched.
			return this.IndexOf(value)>=0;
		}

		/// <summary>
		/// Indicate whether the collection contains the given value
		/// </summary>
		bool IList.Contains(object value)
		{
			// A non-MachineType argument is turned into null, so the call reports whether a null
			// element is present.
			return this.Contains(value as MachineType);
		}

		/// <summary>
		/// Copy the collection contents to an array
		/// </summary>
		public virtual void CopyTo(MachineType[] array)
		{
			CheckTargetArray(array,0);
			Array.Copy(_array,array,_count);
		}

		/// <summary>
		/// Copy the collection contents to an array, starting at a particular index
		/// </summary>
		public virtual void CopyTo(MachineType[] array, int arrayIndex)
		{
			CheckTargetArray(array,arrayIndex);
			Array.Copy(_array,0,array,arrayIndex,_count);
		}

		/// <summary>
		/// Copy the collection contents to an array
		/// </summary>
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array,arrayIndex);
			Array.Copy(_array,0,array,arrayIndex,_count);
		}

		/// <summary>
		/// Returns an enumerator that can enumerate the items in the collection
		/// </summary>
		/// <returns></returns>
		public virtual IEnumerator GetEnumerator()
		{
			// Each enumerator records the current version; any later modification makes it throw
			// on MoveNext, Current or Reset.
			return new Enumerator(this);
		}
		
		/// <summary>
		/// Returns an enumerator that can enumerate the items in the collection
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Find the zero-based index of the first occurrence of a value in the collection
		/// </summary>
		public virtual int IndexOf(MachineType value)
		{
			// The search is limited to the first Count slots, so null spare slots beyond Count
			// never match a null value.
			return Array.IndexOf(_array,value,0,_count);
		}

		/// <summary>
		/// Find the zero-based index of the first occurrence of a value in the collection
		/// </summary>
		int IList.IndexOf(object value)
		{
			return this.IndexOf(value as MachineType);
		}

		/// <summary>
		/// Insert an element into the collection at the specified index
		/// </summary>
		public virtual void Insert(int index, MachineType value)
		{
			// Throw if index is less than zero
			if(index<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",index,"Argument cannot be negative."));
			// Throw if index is greater than count because that implies a gap is created in the array
			if(index>_count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",index,"Argument cannot exceed Count."));
			// Ensure capacity
			if(_count==_array.Length)
				this.EnsureCapacity(_count+1);
			// The capacity is ensured before shifting, because the shift writes one slot past the
			// current last element.
			++_version;
			// Copy elements if necessary
			if(index<_count)
			{
				// The source and destination overlap; Array.Copy copies overlapping ranges
				// correctly. For example, with Count 4 and index 1, elements 1..3 move to 2..4.
				Array.Copy(_array,index,_array,index+1,_count-index);
			}
			// Add the element
			_array[index]=value;
			// Inserting at index equal to Count appends the element, and no shift is needed.
			_count++;
		}

		/// <summary>
		/// Insert an element into the collection at the specified index
		/// </summary>
		void IList.Insert(int index, object value)
		{
			// A non-MachineType argument is inserted as null.
			this.Insert(index,value as MachineType);
		}

		/// <summary>
		/// Removes the first occurrence of the specified value from the collection
		/// </summary>
		public virtual void Remove(MachineType value)
		{
			// Only the first matching element is removed; if nothing matches, the version is not
			// bumped.
			int index=IndexOf(value);
			if(index>=0)
				RemoveAt(index);
		}

		/// <summary>
		/// Removes the first occurrence of the specified value from the collection
		/// </summary>
		void IList.Remove(object value)
		{
			// This uses a hard cast, so an argument of any other type throws InvalidCastException
			// instead of being treated as null.
			this.Remove((MachineType)value);
		}

		/// <summary>
		/// Removes the element at the specified index from the collection
		/// </summary>
		public virtual void RemoveAt(int index)
		{
			// ValidateIndex runs before the decrement, so it checks the index against the original
			// Count.
			ValidateIndex(index);
			++_version;
			// Count is decremented first, so Count - index is the number of elements after the
			// removed one. For example, with Count 5 and index 1: Count becomes 4, and 3 elements
			// move from 2..4 down to 1..3.
			_count--;
			if(index<_count)
			{
				// After the shift, the old last slot holds a duplicate reference, so it is nulled
				// next.
				Array.Copy(_array,index+1,_array,index,_count-index);
			}
			// Clear the element pointer at the end of the array
			_array[_count]=null;
		}

		/// <summary>
		/// Removes the specified range of objects from the collection
		/// </summary>
		public virtual void RemoveRange(int index, int count)
		{
			// Throw if index is less than zero
			if(index<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",index,"Argument cannot be negative."));
			// Throw if count is less than zero
			if(count<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count",count,"Argument cannot be negative."));
			// Throw if range exceeds collection boundaries
			if(index+count>_count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			// An empty range is valid even at index Count, and it leaves the version unchanged.
			if(count==0)
				return;
			++_version;
			// Remove entries from collection, reducing the Count appropriately
			_count-=count;
			// Copy subsequent entries if necessary
			if(index<_count)
			{
				// For example, with Count 5, index 1 and count 2: Count becomes 3, and 2 elements
				// move from 3..4 down to 1..2. Then slots 3..4 are cleared.
				Array.Copy(_array,index+count,_array,index,_count-index);
			}
			// Clear extraneous entries at the end
			Array.Clear(_array,_count,count);
		}

		/// <summary>
		/// Reverses the order of the elements in the collection
		/// </summary>
		public virtual void Reverse()
		{
			// No need to do anything for a collection with less than two elements
			if(_count<=1)
				return;
			// Only the used slots are reversed, so null spare slots never move into the list.
			++_version;
			Array.Reverse(_array,0,_count);
		}

		/// <summary>
		/// Reverses the order of the elements in a range in the collection
		/// </summary>
		public virtual void Reverse(int index, int count)
		{
			// Throw if index is less than zero
			if(index<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",index,"Argument cannot be negative."));
			// Throw if count is less than zero
			if(count<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count",count,"Argument cannot be negative."));
			// Throw if range exceeds collection boundaries
			if(index+count>_count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			// Nothing to do if count is zero or collection contains fewer than 2 elements
			if(count<=1 || _count<=1)
				return;
			// A one-element range is left untouched and does not invalidate enumerators.
			++_version;
			Array.Reverse(_array,index,count);
		}

		/// <summary>
		/// Sort the elements in the collection
		/// </summary>
		public virtual void Sort()
		{
			// Nothing to do for a collection with less than two elements
			if(_count<=1)
				return;
			// The elements must be comparable by default; otherwise Array.Sort throws
			// InvalidOperationException.
			++_version;
			Array.Sort(_array,0,_count);
		}

		/// <summary>
		/// Sort the elements in the collection
		/// </summary>
		public virtual void Sort(IComparer comparer)
		{
			// Nothing to do for a collection with less than two elements
			if(_count<=1)
				return;
			++_version;
			// A null comparer makes Array.Sort use the elements' default comparison.
			Array.Sort(_array,0,_count,comparer);
		}

		/// <summary>
		/// Sort the elements in the specified range of the collection
		/// </summary>
		public virtual void Sort(int index, int count, IComparer comparer)
		{
			// Throw if index is less than zero
			if(index<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",index,"Argument cannot be negative."));
			// Throw if count is less than zero
			if(count<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("count",count,"Argument cannot be negative."));
			// Throw if range exceeds collection boundaries
			if(index+count>_count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			// Nothing to do if count is zero or collection contains fewer than 2 elements
			if(count<=1 || _count<=1)
				return;
			// The range check above guarantees index + count is at most Count, so the sort never
			// reaches spare slots.
			++_version;
			Array.Sort(_array,index,count,comparer);
		}

		/// <summary>
		/// Returns an array containing copies of the elements in the collection
		/// </summary>
		public virtual MachineType[] ToArray()
		{
			// The result has exactly Count slots; the elements are the same references, not copies
			// of the objects.
			MachineType[] newArray=new MachineType[_count];
			Array.Copy(_array,newArray,_count);
			return newArray;
		}

		/// <summary>
		/// Trims the collection capacity to reflect the current number of elements
		/// </summary>
		public virtual void TrimToSize()
		{
			// With Count 0 this leaves 16 slots, because of the zero-capacity rule in the Capacity
			// setter.
			this.Capacity=_count;
		}

		/// <summary>
		/// Determines whether an enumerator is positioned on a valid collection element
		/// </summary>
		private void CheckEnumIndex(int index)
		{
			// An index of -1 means MoveNext has not been called; an index equal to Count means the
			// enumeration has finished.
			if(index<0 || index>=_count)
				RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
		}

		/// <summary>
		/// Determines whether an enumerator has been invalidated
		/// </summary>
		private void CheckEnumVersion(int version)
		{
			// If the version numbers don't match, the enumerator is invalid
			if(version!=_version)
				RallaRia.Exceptions.ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
		}

		/// <summary>
		/// Determines whether a target array is valid
		/// </summary>
		private void CheckTargetArray(Array array, int arrayIndex)
		{
			// The array cannot be null
			if(array==null)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentNullException("array"));
			// The array cannot be multi-dimensional
			if(array.Rank>1)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.","array"));
			// The array index cannot be negative
			if(arrayIndex<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex",arrayIndex,"Argument cannot be negative."));
			// An index equal to the length passes; the space check below covers any items.
			if(arrayIndex>array.Length)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.","arrayIndex"));
			// There must be enough space between the array index and the end of the array
			// to accomodate the contents of the collection
			if(_count>array.Length-arrayIndex)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.","array"));
		}

		/// <summary>
		/// Ensures that the collection has the specified minimum required capacity
		/// </summary>
		private void EnsureCapacity(int minimum)
		{
			// Growth doubles the current length, or starts at 16 from an empty array, but never
			// below the requested minimum. For example, length 16 with minimum 17 gives 32; length
			// 16 with minimum 56 gives 56.
			int newCapacity=(_array.Length==0)?_defaultCapacity:(_array.Length*2);
			if(newCapacity<minimum) newCapacity=minimum;
			Capacity=newCapacity;
		}

		/// <summary>
		/// Check that an index is within the collection
		/// </summary>
		private void ValidateIndex(int index)
		{
			// The upper bound is Count, not the capacity, so spare slots are out of range.
			if(index<0)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",index,"Argument cannot be negative."));
			if(index>=_count)
				RallaRia.Exceptions.ExceptionManager.Throw(new ArgumentOutOfRangeException("index",index,"Argument must be less than Count."));
		}

		/// <summary>
		/// An enumerator that can iterate through the collection
		/// </summary>
		[Serializable()]
		private sealed class Enumerator : IEnumerator
		{
			/// <summary>
			/// The collection to enumerate
			/// </summary>
			private readonly MachineTypeCollection _collection;
			/// <summary>
			/// The version of the collection being enumerated
			/// </summary>
			private readonly int _version;
			/// <summary>
			/// The current index in the collection enumeration
			/// </summary>
			private int _index;

			/// <summary>
			/// Create a new enumerator
			/// </summary>
			internal Enumerator(MachineTypeCollection collection)
			{
				// The enumerator reads through the live collection, not a snapshot, so the version
				// check is what detects changes.
				_collection=collection;
				_version=collection._version;
				// The enumerator starts before the first element; MoveNext must be called before
				// Current.
				_index=-1;
			}

			/// <summary>
			/// Get the element at the current index
			/// </summary>
			public MachineType Current
			{
				get
				{
					// The position is checked before the version, so on a finished enumeration the
					// position error is reported even if the collection also changed.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			/// <summary>
			/// Get the element at the current index
			/// </summary>
			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}

			/// <summary>
			/// Advance to the next element in the collection
			/// </summary>
			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				// After the end is reached, the index keeps increasing on each further call, and
				// MoveNext keeps returning false.
				return ++_index<_collection.Count;
			}
			
			/// <summary>
			/// Reset the index to its initial value
			/// </summary>
			public void Reset()
			{
				// Reset also fails once the collection has changed; a new enumerator is needed
				// instead.
				_collection.CheckEnumVersion(_version);
				_index=-1;
			}
		}
	}
}
