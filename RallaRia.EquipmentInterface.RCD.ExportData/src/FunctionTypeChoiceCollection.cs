/*
 * Keeps FunctionTypeChoice items in a growable array whose first Count slots hold the items. The
 * explicit IList, ICollection and IEnumerable members convert object arguments and forward to the
 * typed members. Add, AddRange and Insert grow the array through EnsureCapacity, which sets
 * Capacity, so every reallocation goes through the Capacity setter. Each method that changes
 * contents or order increments _version. The nested Enumerator records that number when it is
 * created and fails through CheckEnumVersion once the number differs. Argument errors are handed
 * to ExceptionManager.Throw rather than thrown directly.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System;
	using System.Collections;
	using RallaRia.Exceptions;

	[ Serializable ] public class FunctionTypeChoiceCollection : IList, ICollection, IEnumerable, System.ICloneable
	{
		/// <summary>
		/// Size used by the parameterless constructor, by EnsureCapacity when the array is empty,
		/// and by the Capacity setter when it is asked for zero.
		/// </summary>
		private const int _defaultCapacity = 16;

		/// <summary>
		/// Backing store whose slots from Count up to Length stay null, because Clear, RemoveAt and
		/// RemoveRange null the slots they vacate, so removed items are not held.
		/// </summary>
		private FunctionTypeChoice[] _array;
		private  int _count;
		/// <summary>
		/// Change counter that enumerators compare against; it only increments, so any change
		/// between two enumerator calls is detected.
		/// </summary>
		private  int _version;

		public FunctionTypeChoiceCollection()
		{
			_array = new FunctionTypeChoice[ _defaultCapacity ];
		}

		/// <summary>
		/// A capacity of zero is allowed and gives an empty array; the first Add then grows it to
		/// 16 through EnsureCapacity.
		/// </summary>
		public FunctionTypeChoiceCollection( int capacity )
		{
			if ( capacity < 0 ) 
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "capacity", capacity, "Argument cannot be negative." ) );
			}

			_array = new FunctionTypeChoice[ capacity ];
		}

		/// <summary>
		/// The new array is sized exactly to the source Count, so a copy of an empty collection
		/// starts with length zero.
		/// </summary>
		public FunctionTypeChoiceCollection( FunctionTypeChoiceCollection collection )
		{
			if ( collection == null ) 
			{
				ExceptionManager.Throw( new ArgumentNullException( "collection" ) );
			}

			_array = new FunctionTypeChoice[ collection.Count ];
			AddRange( collection );
		}

		public FunctionTypeChoiceCollection( FunctionTypeChoice[] array )
		{		
			if ( array == null ) 
			{
				ExceptionManager.Throw( new ArgumentNullException( "array" ) );
			}

			_array = new FunctionTypeChoice[ array.Length ];
			AddRange( array );
		}

		/// <summary>
		/// Exposes the raw array, unused slots included, so AddRange can copy straight from another
		/// collection; only the first Count entries are items.
		/// </summary>
		protected virtual FunctionTypeChoice[] InnerArray
		{ 
			get { return _array; }
		}

		public virtual int Capacity 
		{
			get 
			{
                return _array.Length;
			}
			set 
			{
				// An equal length returns without reallocating. A value below Count is rejected
				// because the copy would drop items. Zero, which is reachable only when Count is
				// zero, reallocates to the default 16 slots rather than to an empty array. Any
				// other value moves the first Count items into a new array of exactly that size,
				// so the setter both grows and shrinks the array.
				if (value == _array.Length)
				{
					return;
				}

				if (value < _count)
				{
					ExceptionManager.Throw( new ArgumentOutOfRangeException( "Capacity", value, "Value cannot be less than Count." ) );
				}

				if ( value == 0 ) 
				{
					_array = new FunctionTypeChoice[ _defaultCapacity ];
					return;
				}

				FunctionTypeChoice[] newArray = new FunctionTypeChoice[ value ];
				System.Array.Copy( _array, newArray, _count );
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
		/// Both accessors check the index against Count, not against the array length, so spare
		/// slots are never reachable; setting counts as a change and invalidates enumerators.
		/// </summary>
		public virtual FunctionTypeChoice this[ int index ] 
		{
			get
			{
				ValidateIndex( index );
				return _array[ index ];
			}
			set
			{
				ValidateIndex( index );
				++_version;
				_array[ index ] = value;
			}
		}

		/// <summary>
		/// Explicit IList.Item implementation.  Scalar collections are based on non-ValueType's.
		/// </summary>
		/// <param name="index">The index of the item to get or set.</param>
		object IList.this[ int index ]
		{
			get 
			{
				return this[ index ];
			}
			set 
			{
				// A value that is not a FunctionTypeChoice becomes null through as, so null is
				// stored and no exception is raised.
				this[ index ] = value as FunctionTypeChoice;
			}
		}

		public virtual object SyncRoot 
		{
			get { return this; }
		}
		
		#region IList Members

		/// <summary>
		/// Grows only when the array is full, then writes at slot Count and returns that index
		/// before Count is incremented. For example, with 16 items in 16 slots, EnsureCapacity(17)
		/// doubles the array to 32 and the call returns 16. Null values are accepted.
		/// </summary>
		public virtual int Add( FunctionTypeChoice value )
		{ 
			if ( _count == _array.Length ) 
			{
				EnsureCapacity( _count + 1 );
			}

			++_version;
			_array[ _count ] = value;
			return _count++;
		}

		/// <summary>
		/// Explicit IList.Add implementation.  Scalar collections are based on non-ValueType's.
		/// </summary>
		/// <param name="value">The object to be added.</param>
		int IList.Add( object value )
		{
			return this.Add( value as FunctionTypeChoice );
		}

		public virtual void AddRange( FunctionTypeChoiceCollection collection )
		{
			if( collection == null ) 
			{
				ExceptionManager.Throw( new ArgumentNullException( "collection" ) );
			}

			if( collection.Count == 0 ) 
			{
				return;
			}

			// Grows once for the whole range. For example, 10 items in 16 slots plus 40 more asks
			// for 50; doubling to 32 falls short, so capacity becomes exactly 50.
			if( _count + collection.Count > _array.Length ) 
			{
				EnsureCapacity( _count + collection.Count );
			}
				
			++_version;
			// Copies only the first Count slots of the source's InnerArray.
			System.Array.Copy( collection.InnerArray, 0, _array, _count, collection.Count );
			_count += collection.Count;
		}

		public virtual void AddRange( FunctionTypeChoice[] array )
		{
			if( array == null ) 
			{
				ExceptionManager.Throw( new ArgumentNullException( "array" ) );
			}

			if( array.Length == 0 ) 
			{
				return;
			}

			if( _count + array.Length > _array.Length ) 
			{
				EnsureCapacity( _count + array.Length );
			}

			++_version;
			System.Array.Copy( array, 0, _array, _count, array.Length );
			_count += array.Length;
		}

		/// <summary>
		/// Searches only the first Count items and is meaningful only if they are sorted by the
		/// same default comparison Sort uses. On a miss it returns a negative number, the bitwise
		/// complement of the insertion point, as Array.BinarySearch does.
		/// </summary>
		public virtual int BinarySearch( FunctionTypeChoice value )
		{
			return System.Array.BinarySearch( _array, 0, _count, value );
		}

		/// <summary>
		/// Returns early on an empty collection, so _version stays the same and enumerators remain
		/// valid; otherwise the item slots are nulled and capacity is kept.
		/// </summary>
		public virtual void Clear()
		{ 
			if ( _count == 0 )
			{
				return;
			}
			
			++_version;
			System.Array.Clear( _array, 0, _count );
			_count = 0;
		}

		/// <summary>
		/// The clone gets a fresh array sized exactly to Count and the same _version; the items
		/// themselves are shared references, not copies.
		/// </summary>
		public virtual object Clone()
		{ 
			FunctionTypeChoiceCollection collection = new FunctionTypeChoiceCollection( _count );
			System.Array.Copy( _array, 0, collection._array, 0, _count ); 
			collection._count = _count;
			collection._version = _version;			
			return collection;
		}
		
		/// <summary>
		/// Array.IndexOf compares with the items' Equals over the first Count slots only.
		/// </summary>
		public bool Contains( FunctionTypeChoice value ) 
		{
			return ( this.IndexOf( value ) >= 0 );
		}
		
		/// <summary>
		/// Explicit IList.Contains implementation.  Scalar collections are based on non-ValueType's.
		/// </summary>
		/// <param name="value">The object to search for.</param>
		bool IList.Contains( object value ) 
		{
			return ( this.Contains( value as FunctionTypeChoice ) );
		}
			
		/// <summary>
		/// The target checks run first, so a short array is rejected before anything is written.
		/// </summary>
		public virtual void CopyTo( FunctionTypeChoice[] array )
		{
			this.CheckTargetArray( array, 0 );
			System.Array.Copy( _array, array, _count ); 
		}

		public virtual void CopyTo( FunctionTypeChoice[] array, int arrayIndex )
		{
			this.CheckTargetArray( array, arrayIndex );
			System.Array.Copy( _array, 0, array, arrayIndex, _count ); 
		}

		/// <summary>
		/// Explicit ICollection.CopyTo implementation.
		/// </summary>
		void ICollection.CopyTo( Array array, int arrayIndex )
		{
			this.CheckTargetArray( array, arrayIndex );
			System.Array.Copy( _array, 0, array, arrayIndex, _count );
		}

		public virtual IEnumerator GetEnumerator() 
		{
			return new Enumerator( this );
		}
		/// <summary>
		/// Explicit IEnumerable.GetEnumerator implementation.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public virtual int IndexOf( FunctionTypeChoice value )
		{ 
			return System.Array.IndexOf( _array, value, 0, _count );
		}

		/// <summary>
		/// Explicit IList.IndexOf implementation.  Scalar collections are based on non-ValueType's.
		/// </summary>
		/// <param name="value">The object to locate.</param>
		int IList.IndexOf( object value )
		{
			return this.IndexOf( value as FunctionTypeChoice );
		}

		/// <summary>
		/// An index equal to Count is accepted and appends. An index inside the list first moves
		/// the tail one slot right; for example, with Count 4 and index 1, items 1..3 move to 2..4
		/// before slot 1 is written.
		/// </summary>
		public virtual void Insert( int index, FunctionTypeChoice value )
		{
			if ( index < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );
			}

			if ( index > _count )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot exceed Count." ) );
			}

			if ( _count == _array.Length ) 
			{
				EnsureCapacity( _count + 1 );
			}
				
			++_version;

			if ( index < _count )
			{
				System.Array.Copy( _array, index, _array, index + 1, _count - index );
			}

			_array[ index ] = value;
			_count++;
		}

		/// <summary>
		/// Explicit IList.Insert implementation.  Scalar collections are based on non-ValueType's.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="value">The object to insert.</param>
		void IList.Insert( int index, object value )
		{
			this.Insert( index, value as FunctionTypeChoice );
		}

		/// <summary>
		/// Removes only the first match and does nothing when the value is absent.
		/// </summary>
		public virtual void Remove( FunctionTypeChoice value )
		{ 
			int index = this.IndexOf( value );

			if ( index >= 0 )
			{
				this.RemoveAt( index );
			}
		}

		/// <summary>
		/// Explicit IList.Remove implementation.  Scalar collections are based on non-ValueType's.
		/// </summary>
		/// <param name="value">The object to remove.</param>
		void IList.Remove( object value )
		{
			this.Remove( (FunctionTypeChoice) value );
		}

		/// <summary>
		/// Count is decremented before the comparison, so index &lt; --_count is true only when
		/// items follow the removed one. For example, with Count 5 and index 2, Count becomes 4,
		/// items 3..4 shift to 2..3, and slot 4 is nulled.
		/// </summary>
		public virtual void RemoveAt( int index )
		{ 
			this.ValidateIndex( index );

			++_version;

			if ( index < --_count )
			{
				System.Array.Copy( _array, index + 1, _array, index, _count - index );
			}

			_array[ _count ] = null;
		}

		/// <summary>
		/// For example, with Count 10, index 2 and count 3, Count becomes 7, the five items from
		/// slot 5 move to slot 2, and slots 7..9 are cleared. A count of zero returns after the
		/// checks without touching _version.
		/// </summary>
		public virtual void RemoveRange( int index, int count )
		{ 			
			if ( index < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );
			}

			if ( count < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." ) );
			}

			if ( index + count > _count )
			{
				ExceptionManager.Throw( new ArgumentException( "Arguments denote invalid range of elements." ) );
			}

			if ( count == 0 )
			{
				return;
			}

			++_version;
			_count -= count;

			if ( index < _count )
			{
				System.Array.Copy( _array, index + count, _array, index, _count - index );
			}

			System.Array.Clear( _array, _count, count );			
		}

		public virtual void Reverse()
		{ 
			if ( _count <= 1 )
			{
				return;
			}

			++_version;
			System.Array.Reverse( _array, 0, _count );
		}

		public virtual void Reverse( int index, int count )
		{ 
			if ( index < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );
			}

			if ( count < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." ) );
			}

			if ( index + count > _count )
			{
				ExceptionManager.Throw( new ArgumentException( "Arguments denote invalid range of elements." ) );
			}	

			// A range of one item or fewer leaves the order unchanged, so _version is not bumped.
			if ( count <= 1 || _count <= 1 )
			{
				return;
			}

			++_version;
			System.Array.Reverse( _array, index, count );
		}
		
		/// <summary>
		/// Sorts only the first Count slots by the items' default ordering, so the null slots past
		/// Count are never compared.
		/// </summary>
		public virtual void Sort()
		{ 
			if ( _count <= 1 )
			{
				return;
			}

			++_version;
			System.Array.Sort( _array, 0, _count );	
		}

		public virtual void Sort( IComparer comparer )
		{ 
			if ( _count <= 1 )
			{
				return;
			}

			++_version;
			System.Array.Sort( _array, 0, _count, comparer );	
		}

		public virtual void Sort( int index, int count, IComparer comparer )
		{ 
			if ( index < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );
			}

			if ( count < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." ) );
			}

			if ( index + count > _count )
			{
				ExceptionManager.Throw( new ArgumentException( "Arguments denote invalid range of elements." ) );
			}
						
			if ( count <= 1 || _count <= 1 )
			{
				return;
			}

			++_version;
			System.Array.Sort( _array, index, count, comparer );	
		}

		public virtual FunctionTypeChoice[] ToArray()
		{ 			
			FunctionTypeChoice[] array = new FunctionTypeChoice[ _count ];
			System.Array.Copy( _array, array, _count );
			return array;
		}

		/// <summary>
		/// On an empty collection this sets Capacity to zero, which the setter turns into 16 slots.
		/// </summary>
		public virtual void TrimToSize()
		{ 
			this.Capacity = _count;
		}

		#endregion
	
		#region Private methods

		private void CheckEnumIndex( int index )
		{
			if ( index < 0 || index >= _count )
			{
				ExceptionManager.Throw( new InvalidOperationException( "Enumerator is not on a collection element." ) );
			}
		}

		private void CheckEnumVersion( int version ) 
		{	
			if ( version != _version )
			{
				ExceptionManager.Throw( new InvalidOperationException( "Enumerator invalidated by modification to collection." ) );
			}
		}

		/// <summary>
		/// Shared by all three CopyTo overloads. It rejects a null or multidimensional array, a
		/// negative index, and a target with fewer than Count slots after arrayIndex. For example,
		/// 3 items into an array of length 5 pass at index 2 and fail at index 3.
		/// </summary>
		private void CheckTargetArray( Array array, int arrayIndex ) 
		{ 
			if( array == null ) 
			{
				ExceptionManager.Throw( new ArgumentNullException( "array" ) );
			}

			if( array.Rank > 1 )
			{
				ExceptionManager.Throw( new ArgumentException( "Argument cannot be multidimensional.", "array" ) );
			}

			if( arrayIndex < 0 ) 
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "arrayIndex", arrayIndex, "Argument cannot be negative." ) );
			}

			// An index equal to the length passes; the space check below covers any items.
			if ( arrayIndex > array.Length ) 
			{
				ExceptionManager.Throw( new ArgumentException( "Argument must be less than array length.", "arrayIndex" ) );
			}

			if ( _count > array.Length - arrayIndex ) 
			{
				ExceptionManager.Throw( new ArgumentException( "Argument section must be large enough for collection.", "array" ) );
			}
		}

		/// <summary>
		/// Doubles the current length, or starts at 16 from an empty array, and uses minimum
		/// instead when doubling falls short.
		/// </summary>
		private void EnsureCapacity( int minimum ) 
		{
			int desired  = _array.Length == 0 ? 
							_defaultCapacity : 
							_array.Length * 2;
							
			if ( desired < minimum )
			{
				desired = minimum;
			}

			this.Capacity = desired;			
		}

        /// <summary>
        /// Valid indexes run from 0 to Count-1; any spare capacity lies outside this range.
        /// </summary>
        private void ValidateIndex(int index)
		{
			if ( index < 0 )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );
			}

			if ( index >= _count )
			{
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." ) );
			}
		}

		#endregion
	
		/// <summary>
		/// Reads the collection live rather than from a copy, but refuses to continue once _version
		/// differs from the value it captured when created.
		/// </summary>
		[ Serializable ] private sealed class Enumerator : System.Collections.IEnumerator
		{
			private readonly FunctionTypeChoiceCollection _collection;
			private readonly int _version;
			private int _index;

			internal Enumerator( FunctionTypeChoiceCollection collection )
			{
				_collection = collection;
				_version = collection._version;
				_index = -1;
			}

			public FunctionTypeChoice Current
			{ 
				get 
				{
					// The index is checked before the version, so reading Current before the first
					// MoveNext or after the last one fails with the not-on-element message.
					_collection.CheckEnumIndex( _index );
					_collection.CheckEnumVersion( _version );

					return _collection[ _index ];
				}
			}
		
			object IEnumerator.Current
			{ 
				get { return this.Current; }
			}

			public bool MoveNext()
			{ 
				_collection.CheckEnumVersion( _version );
				// Starts from -1, so the first call moves to item 0; once past the end, further
				// calls keep returning false.
				return ++_index < _collection.Count;
			}

			public void Reset()
			{ 
				_collection.CheckEnumVersion( _version );
				_index = -1;
			}
		}
	}
}
