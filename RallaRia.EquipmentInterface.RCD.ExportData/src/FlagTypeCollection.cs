using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>   
	/// A collection that stores <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> objects.   
	/// </summary>   
	/// <seealso cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/>  
	[Serializable()]

	public class FlagTypeCollection : IList, ICloneable
	{
		/// <summary>  
		///  The default capacity of the collection.  
		/// </summary>  
		/// <remarks>   
		///  The capacity is the number of elements that the collection can hold.   
		///  The collection is expanded when necessary.   
		/// </remarks>    
		private const int _defaultCapacity = 16;

		/// <summary>  
		///  An array of <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> objects.  
		/// </summary>  
		private FlagType[] _array;

		/// <summary>  
		///  The number of elements currently in the collection.  
		/// </summary>  
		private int _count;

		/// <summary>  
		///  The collection's current version.  
		/// </summary>  
		private int _version;

		/// <summary>  
		///  Initializes a new instance of <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> that is empty with  
		///  the default initial capacity.  
		/// </summary>  
		public FlagTypeCollection()
		{
			// Starts with room for sixteen flag types so the first sixteen Add calls never
			// reallocate.
			_array = new FlagType[_defaultCapacity];
		}

		/// <summary>  
		///  Initializes a new Instance of <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> with the specified capacity.  
		/// </summary>  
		public FlagTypeCollection(int capacity)
		{
			// Zero is accepted here; the first Add then grows the array straight to the default
			// capacity of sixteen.
			if (capacity < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			_array = new FlagType[capacity];
		}


		/// <summary>   
		///  Initializes a new instance of <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> based   
		///  on another <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/>.  
		/// </summary>   
		public FlagTypeCollection(FlagTypeCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));

			// Sized exactly to the source count, so AddRange below never needs to grow the array.
			_array = new FlagType[collection.Count];
			AddRange(collection);
		}

		/// <summary>   
		///  Initializes a new instance of <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> containing   
		///  any array of <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> objects.  
		/// </summary>  
		public FlagTypeCollection(FlagType[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			// Sized exactly to the input length; an empty input gives a zero-length array that
			// grows to sixteen on first Add.
			_array = new FlagType[array.Length];
			AddRange(array);
		}

		/// <summary>  
		///  Gets or sets the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> at the specified index.  
		///  In C#, this property is the indexer for the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> class.  
		/// </summary>  
		public virtual FlagType this[int index]
		{
			get
			{
				// Only slots below Count are readable, even though the backing array may be
				// longer.
				ValidateIndex(index); // throws
				return _array[index];
			}
			set
			{
				ValidateIndex(index); // throws       
				// Replacing an element counts as a modification, so any open enumerator throws on
				// its next step.
				++_version;
				_array[index] = value;
			}
		}

		/// <summary>   
		///	Gets or sets the number of elements that the collection can contain.   
		/// </summary>   
		/// <remarks>    
		///	The capacity is the number of elements that the collection can hold.   
		///	The collection is expanded when necessary.    
		/// </remarks> 
		public virtual int Capacity
		{
			get
			{
				return _array.Length;
			}
			set
			{
				// Setting the current length is a no-op and keeps the existing array instance.
				if (value == _array.Length)
					return;

				// Shrinking below Count would drop live elements, so it is refused.
				if (value < _count)
					ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));

				// A requested capacity of zero is replaced by a fresh array of the default size,
				// so TrimToSize on an empty collection leaves sixteen slots, not none.
				if (value == 0)
				{
					_array = new FlagType[_defaultCapacity];
					return;
				}

				FlagType[] newArray = new FlagType[value];
				// Only the first Count slots are copied; slots past Count hold nothing worth
				// keeping.
				Array.Copy(_array, newArray, _count);
				_array = newArray;
			}
		}

		/// <summary>   
		///	Gets the number of <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/>s actually contained in the collection.   
		/// </summary>    
		public virtual int Count
		{
			get
			{
				return _count;
			}
		}

		/// <remarks>  
		///	Obtains a value indicating whether the collection has a fixed size.   
		/// </remarks> 
		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		/// <remarks>  
		///	Obtains a value indicating whether the collection is read-only.   
		/// </remarks> 
		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <remarks>  
		///	Obtains a value indicating whether access to the collection is synchronized (thread-safe).   
		/// </remarks> 
		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>  
		///	In C#, this property is the indexer for the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> class.  
		/// </summary>  
		object IList.this[int index] 
		{ 
			get 
			{ 
				return this[index]; 
			} 
			set 
			{ 
				// A value that is not a FlagType becomes null through the as cast and is stored as
				// null rather than rejected.
				this[index]=value as FlagType; 
			} 
		}

		/// <summary>  
		///	Gets an object that can be used to synchronize access to the collection.   
		///	This property simply returns a reference to this instance.  
		/// </summary>   
		public virtual object SyncRoot
		{
			get { return this; }
		}

		/// <summary>  
		///	Adds a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> with the specified value to the   
		/// 	<see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .  
		/// </summary> 
		public virtual int Add(FlagType value)
		{
			// Growth happens only when the array is exactly full, so Count never exceeds the array
			// length.
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			_array[_count] = value;
			_version++;
 
			// Returns the index the value was stored at, then bumps Count, matching the IList.Add
			// contract.
			return _count++;
		}

		/// <summary>  
		///	Adds an object to the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .  
		/// </summary> 
		int IList.Add(object value)
		{
			// Non-FlagType objects are added as null entries because of the as cast.
			return Add(value as FlagType);
		}

		/// <summary> 
		/// Adds the elements of a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> collection to the end of    
		///	the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> . 
		/// </summary>
		public virtual void AddRange(FlagTypeCollection collection) 
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));

			// An empty source changes nothing and leaves the version alone, so open enumerators
			// stay valid.
			if (collection.Count == 0)
				return;

			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);

			++_version;
			// Reads the source's backing array directly; only its first Count slots are copied, so
			// its spare capacity never leaks in.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		/// <summary> 
		///  Adds the elements of a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> array to the end of    
		///  the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> . 
		/// </summary>
		public virtual void AddRange(FlagType[] array) 
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			if (array.Length == 0)  // nothing to do
				return;

			if (_count + array.Length > _array.Length)  // make sure there's room
				EnsureCapacity(_count + array.Length);

			// The version moves before the copy, so even a copy that fails partway still
			// invalidates open enumerators.
			++_version;			// *BEFORE* calling Array.Copy() because it could throw.
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		public virtual int BinarySearch(FlagType value) 
		{
			// A null comparer makes the search rely on each element's IComparable; the result is
			// only meaningful if the first Count elements are already sorted the same way.
			return Array.BinarySearch(_array, 0, _count, value, null);
			
		}

		/// <summary>   
		///  Removes all objects from the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .   
		/// </summary>   
		public virtual void Clear()
		{
			if (_count == 0)
				return;		// no need to make any changes.

			++_version;

			// Clearing the used slots drops the references so removed flag types can be collected.
			Array.Clear(_array, 0, _count);	// so sickos that put Objects in here don't get stuck.
			_count = 0;	// do this *AFTER* Array.Clear() in case Array.Clear() throws.
		}

		/// <summary>   
		///  Creates a shallow copy of the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .  
		/// </summary>  
		public virtual object Clone() 
		{
			// The clone's array is sized to Count, so a clone of an empty collection starts with
			// zero capacity and grows to sixteen on first Add.
			FlagTypeCollection newColl = new FlagTypeCollection(_count);

			Array.Copy(_array, 0, newColl._array, 0, _count);
			newColl._count = _count;
			// The clone keeps the source's version number, but enumerators are bound to one
			// instance, so this only keeps both counters aligned at copy time.
			newColl._version = _version;

			return newColl;
		}

		/// <summary> 
		///  Determines if a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> is in the collection.  
		/// </summary>
		public bool Contains(FlagType value)
		{
			// IndexOf is a linear search, there's no method in the base Array class to do this.
			return (IndexOf(value) >= 0);
		}

		/// <summary>  
		///   Determines if a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> is in the collection.  
		/// </summary>
		bool IList.Contains(object value)
		{
			return Contains(value as FlagType);
		}

		/// <summary> 
		/// Copies the entire <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> to a compatible one-dimensional   
		///	array, starting at the beginning of the target array. 
		/// </summary>
		public virtual void CopyTo(FlagType[] array)
		{
			CheckTargetArray(array, 0);
			// The target is checked first so a short or multidimensional array fails with an
			// argument exception instead of inside Array.Copy.
			Array.Copy(_array, array, _count);
		}

		/// <summary>  
		///	Copies the entire <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> to a compatible one-dimensional  
		///	array, starting at the specified index of the target array.  
		/// </summary>  
		/// <remarks>  
		///	The target array <paramref name="array" /> must be able to hold the number of all of  
		///	<see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> s in this <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> plus any number  
		///	of free elements between <paramref name="array" /> start (<paramref name="arrayIndex" />)  
		///	and the end of <paramref name="array" />.  
		/// </remarks> 
		public virtual  void CopyTo(FlagType[] array, int arrayIndex) 
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		/// <summary>   
		/// Copies the entire <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> to a compatible one-dimensional   
		///	array, starting at the specified index of the target array. 
		/// </summary>   
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}
		
		/// <summary>  
		///  Retrieves a custom enumerator for this <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> instance.  
		///	The enumerator iterates over the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .  
		/// </summary>  
		/// <remarks>  
		///  The enumerator becomes invalid when the collection is modified.
		/// </remarks>      
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this); 
		}

		/// <summary>  
		///  Retrieves an enumerator for this <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> instance.  
		/// </summary>  
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		/// <summary> 
		/// Defines an enumerator class for the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .    
		/// </summary> 
		[Serializable()]
		private sealed class Enumerator : IEnumerator
		{
			/// <summary> 
			///	The <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> being enumerated.    
			/// </summary> 
			private readonly FlagTypeCollection _collection; 

			/// <summary> 
			///	The version of the underlying <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/>    
			///	when this enumerator was created. 
			/// </summary>   
			private readonly int _version; 

			/// <summary> 
			///	Current position in the enumerator.   
			/// </summary> 
			private int _index;

			/// <summary> 
			///	Initializes a new instance of the inner <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/>.Enumerator  
			///	class.
			/// </summary> 
			internal Enumerator(FlagTypeCollection collection)
			{
				_collection = collection; 
				_version = collection._version; 
				// Starts before the first element, so Current throws until MoveNext has been
				// called once.
				_index = -1; 
			} 

			/// <summary> 
			///	Gets the value of the enumerated collection element.    
			/// </summary>   
			public FlagType Current 
			{ 
				get 
				{ 
					// The position is checked before the version, so reading past the end reports
					// a position error even if the collection was also changed.
					_collection.CheckEnumIndex(_index); // throws
					_collection.CheckEnumVersion(_version); // throws
					return _collection[_index]; 
				} 
			} 

			/// <summary>  
			///	Gets the value of the enumerated collection element.    
			/// </summary>   
			object IEnumerator.Current 
			{ 
				get { return Current; } 
			} 

			/// <summary> 
			///	Moves the enumerator to the next element of the enumerated collection.    
			/// </summary>   
			/// <returns>     
			///	true if not at the end; otherwise, false.     
			/// </returns>   
			/// <exception cref="InvalidOperationException">     
			///	The enumerator and underlying collection were out of synch.     
			/// </exception>    
			public bool MoveNext()
			{ 
				// Make sure underlying collection wasn't modified.
				_collection.CheckEnumVersion(_version); // throws
				// The index keeps rising past Count on repeated calls, and each extra call still
				// returns false.
				return (++_index < _collection.Count); 
			} 

			/// <summary> 
			///	Resets the index of the enumerator.    
			/// </summary>   
			/// <exception cref="InvalidOperationException">     
			///	The enumerator and underlying collection were out of synch.     
			/// </exception>   
			public void Reset()
			{ 
				// Make sure underlying collection wasn't modified.
				_collection.CheckEnumVersion(_version); // throws
				// Reset also refuses to run once the collection has changed, so a stale enumerator
				// cannot be reused.
				_index = -1; 
			}
		}

		/// <summary> 
		///  Returns the index of a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> in   
		/// 	the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .   
		/// </summary>
		public virtual int IndexOf(FlagType value)
		{
			// The search is limited to the first Count slots so unused trailing nulls are never
			// matched.
			return Array.IndexOf(_array, value, 0, _count);
		}

		/// <summary>  
		/// Returns the index of a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> in   
		/// 	the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .   
		/// </summary>
		int IList.IndexOf(object value) 
		{ 
			// Any non-FlagType argument becomes null here, so it matches a stored null entry if
			// there is one.
			return IndexOf(value as FlagType); 
		} 

		/// <summary> 
		///	Inserts a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> into the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> at the specified index.    
		/// </summary> 
		/// <remarks> 
		///	All the elements following the location specified are moved over one position.    
		/// 
		///	<para>  
		///	Note that Insert is an O(n) operation for Arrays and Lists.   
		///	n is <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection.Count'/> . This could be a slow operation if the Collection   
		///	is large. If you need to add more than one element, use <see cref='System.Collections.ArrayList.AddRange'/> .    
		///	</para>  
		/// </remarks>   
		public virtual void Insert(int index, FlagType value)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			// Index equal to Count is allowed and appends at the end.
			if (index > _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			if (index < _count)
			{
				// Shifts the tail one slot right, back to front safe because Array.Copy handles
				// overlapping ranges within one array.
				Array.Copy(_array, index, _array, index + 1, _count - index);
			}
			_array[index] = value;
			_count++;
		}

		/// <summary>   
		/// Inserts a <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> into the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> at the specified index.    
		/// </summary> 
		/// <remarks> 
		///	All the elements following the location specified are moved over one position.    
		/// 
		///	<para>  
		///	Note that Insert is an O(n) operation for Arrays and Lists.   
		///	n is <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection.Count'/> . This could be a slow operation if the Collection   
		///	is large. If you need to add more than one element, use <see cref='System.Collections.ArrayList.AddRange'/> .    
		///	</para>  
		/// </remarks>   
		void IList.Insert(int index, object value) 
		{ 
			// Non-FlagType values are inserted as null because of the as cast.
			Insert(index, value as FlagType); 
		} 

		/// <summary> 
		///	Removes a specific <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> from the     
		///	<see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .     
		/// </summary>    
		public virtual void Remove(FlagType value)
		{
			int index = IndexOf(value); 
			// Only the first matching element is removed; a value not present is ignored silently.
			if (index >= 0) 
				RemoveAt(index);
		}

		/// <summary>  
		///	Removes a specific <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> from the  
		///	<see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> . 
		/// </summary> 
		void IList.Remove(object value) 
		{ 
			// Unlike the other IList members, this uses a direct cast, so a non-FlagType argument
			// throws InvalidCastException instead of being treated as null.
			Remove((FlagType)value); 
		} 

		/// <summary>  
		/// Removes the element at the specified index of the
		///	 <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .    
		/// </summary> 
		/// <exception cref="ArgumentOutOfRangeException">  
		///	<paramref name="index" /> is less than zero  
		///	-or-
		///	<paramref name="index" /> is equal to or greater than <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection.Count'/> . 
		/// </exception>  
		public virtual void RemoveAt(int index)  
		{
			ValidateIndex(index); // throws

			++_version;
			// Count is lowered first so it already equals the index of the slot that becomes free
			// after the shift.
			_count--;
			if (index < _count)
			{
				Array.Copy(_array, index + 1, _array, index, _count - index);
			}

			// We don't need to use Array.Clear, because we've shifted
			// everything over and no longer have a reference to the last 
			// item in our list.
			_array[_count] = null; 
		}

		/// <summary>  
		///	Removes a range of elements from the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .   
		/// </summary> 
		/// <exception cref="ArgumentOutOfRangeException">  
		///	<paramref name="index" /> is less than zero   
		///	-or-  
		///	<paramref name="count" /> is less than zero.  
		/// </exception>  
		/// <exception cref="ArgumentException">  
		///	<paramref name="index" /> and <paramref name="count" /> do not denote a   
		///	valid range of elements in the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .  
		/// </exception>   
		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0) 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.")); 
			if (count < 0) 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.")); 
			// Example: with Count 5, index 3 and count 2 is valid, but index 4 and count 2 is
			// rejected.
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements.")); 
			
			if (count == 0) // nothing to do
				return;

			++_version;
			// After lowering Count, the tail starts at index plus count and the freed slots start
			// at the new Count.
			_count -= count;

			if (index < _count)
			{
				Array.Copy(_array, index + count, _array, index, _count - index);
			}

			// Clears exactly the vacated tail so removed objects are not kept alive.
			Array.Clear(_array, _count, count);
		}

		/// <summary> 
		///	Reverses the order of the elements in the entire <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .   
		/// </summary> 
		public virtual void Reverse()
		{
			if (_count <= 1)
				return;

			++_version;
			Array.Reverse(_array, 0, _count);        
		}

		/// <summary> 
		///	Reverses the order of the elements in the specified range of the     
		///	<see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .    
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">  
		///	<paramref name="index" /> is less than zero
		///	-or- 
		///	<paramref name="count" /> is less than zero.
		/// </exception>  
		/// <exception cref="ArgumentException"> 
		///	<paramref name="index" /> and <paramref name="count" /> do not denote a    
		///	valid range of elements in the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .  
		/// </exception>   
		public virtual void Reverse(int index, int count)
		{
			if (index < 0) 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.")); 
			if (count < 0) 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.")); 
			if (index + count > _count) 
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements.")); 
			// A range of zero or one element is already in its reversed order, so the version
			// stays unchanged.
			if (count <= 1 || _count <= 1)
				return;

			++_version;
			Array.Reverse(_array, index, count);
		}

		/// <summary> 
		///	Sorts the elements in the entire <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .   
		/// </summary> 
		public virtual void Sort()
		{
			if (_count <= 1)
				return;

			++_version;
			// A null comparer means each element's own IComparable is used.
			Array.Sort(_array, 0, _count, null);
		}

		/// <summary> 
		///	Sorts the elements in the entire <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> using    
		///	the specified <see cref='System.Collections.IComparer'/> .    
		/// </summary> 
		public virtual void Sort(IComparer comparer)  
		{
			if (_count <= 1)
				return;

			++_version;
			Array.Sort(_array, 0, _count, comparer);
		}

		/// <summary>  
		///	Sorts the elements in a range of elements in <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/>   
		///	using the specified comparer. 
		/// </summary> 
		/// <exception cref="ArgumentOutOfRangeException">   
		///	<paramref name="index" /> is less than zero
		///	-or- 
		///	<paramref name="count" /> is less than zero.
		/// </exception>  
		/// <exception cref="ArgumentException">  
		///	<paramref name="index" /> and <paramref name="count" /> do not specify a    
		///	valid range in the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> .  
		/// </exception>   
		public virtual void Sort(int index, int count, IComparer comparer) 
		{
			if (index < 0) 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative.")); 
			if (count < 0) 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative.")); 
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements.")); 
			if (count <= 1 || _count <= 1)
				return;

			++_version;
			// Only the given range is ordered; elements outside it keep their positions.
			Array.Sort(_array, index, count, comparer);
		}
	
		/// <summary> 
		///	Copies the elements of the <see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagTypeCollection'/> to a new    
		///	<see cref='RallaRia.EquipmentInterface.RCD.ExportData.FlagType'/> array.  
		/// </summary> 
		public virtual FlagType[] ToArray()
		{
			// A new array of exactly Count elements, so later changes to the collection do not
			// affect it.
			FlagType[] targetArray = new FlagType[_count];
			Array.Copy(_array, targetArray, _count);
			return targetArray;
		}

		/// <summary> 
		/// Sets the capacity to the actual number of elements.    
		/// </summary> 
		public virtual void TrimToSize() 
		{
			// Goes through Capacity, so an empty collection ends up with the default sixteen slots
			// rather than zero.
			this.Capacity = _count;
		}

		/// <summary> 
		///	Checks Enumerator index. 
		/// </summary>
		private void CheckEnumIndex(int index) 
		{ 
			// Rejects both the before-first position of minus one and any position at or past
			// Count.
			if (index < 0 || index >= _count) 
				ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element.")); 
		} 

		/// <summary> 
		///	Checks Enumerator version against collection version.    
		/// </summary>
		private void CheckEnumVersion(int version) 
		{ 
			// Any change that bumped the version since the enumerator was created fails here.
			if (version != _version) 
				ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection.")); 
		} 

		/// <summary> 
		///  Checks target array for compatibility with the copyTo operations   
		/// </summary> 
		private void CheckTargetArray(Array array, int arrayIndex)   
		{ 
			if (array == null) 
				ExceptionManager.Throw(new ArgumentNullException("array")); 
			if (array.Rank > 1) 
				ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array")); 
			if (arrayIndex < 0) 
				ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative.")); 
			if (arrayIndex > array.Length) 
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex")); 
			// Example: Count 4 into a ten-slot array needs arrayIndex of 6 or less.
			if (_count > array.Length - arrayIndex)
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array")); 
		}

		/// <summary> 
		///	Expands the elements array to handle new items.    
		/// </summary>
		private void EnsureCapacity(int minimum)
		{
			// Doubles the current length, or starts at sixteen from an empty array; example: a
			// full sixteen-slot array grows to 32.
			int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;

			// AddRange may need more than double, so the requested minimum wins when larger.
			if (newCapacity < minimum)
				newCapacity = minimum;

			this.Capacity = newCapacity;
		}

		/// <summary> 
		///	Validates a Collection index.  Throws an exception if the index is out of range. 
		/// </summary>
		///
		///	<param name="index">  
		///	The 0-based index to validate
		/// </param> 
		private void ValidateIndex(int index)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (index >= _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
		}

		/// <summary> returns the internal array </summary>
		protected virtual FlagType[] InnerArray
		{
			get
			{
				// Exposes the live backing array, longer than Count in general, so callers must
				// read only the first Count slots.
				return _array;
			}
		}
	}
}
