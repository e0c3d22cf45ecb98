/*
 * Holds an ordered, growable list of Fertilizer references in a backing array whose first _count
 * slots are the items, behind the non-generic IList and ICloneable interfaces. Add, AddRange and
 * Insert grow the array through EnsureCapacity and the Capacity setter, while RemoveAt and
 * RemoveRange close gaps by shifting and then clear the vacated slots. Every mutation increments
 * _version, which the nested Enumerator captures and checks, so changing the list while
 * enumerating it is reported. Argument errors go to ExceptionManager.Throw.
 */
using System;
using System.Collections;


using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	[Serializable]
	public class FertilizerCollection : IList, ICloneable
	{
		#region IndexerProperty {ValidateIndex}
		/// <summary>
		/// Valid indexes run from 0 to Count - 1; unused capacity is unreachable. A set bumps
		/// _version and so invalidates open enumerators.
		/// </summary>
		public virtual Fertilizer this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);
				_version++;
				_array[index] = value;
			}
		}
		#endregion

		#region Fields (6) 

		private const int _defaultCapacity = 16;
		private Fertilizer[] _array;
		private int _count;
		/// <summary>
		/// Increases on each mutation; enumerators compare it with the value they captured.
		/// </summary>
		private int _version;

		#endregion Fields 

		#region Constructors (4) 

		public FertilizerCollection()
		{
			_array = new Fertilizer[_defaultCapacity];
		}

		public FertilizerCollection( int capacity )
		{
			if ( capacity < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "capacity", capacity, "Argument cannot be negative." ) );

			_array = new Fertilizer[capacity];
		}

		public FertilizerCollection( FertilizerCollection collection )
		{
			if ( collection == null )
				ExceptionManager.Throw( new ArgumentNullException( "collection" ) );

			// An empty source yields capacity 0; the first later Add then grows to 16.
			_array = new Fertilizer[collection.Count];
			AddRange( collection );
		}

		public FertilizerCollection( Fertilizer[] array )
		{
			if ( array == null )
				ExceptionManager.Throw( new ArgumentNullException( "array" ) );

			_array = new Fertilizer[array.Length];
			AddRange( array );
		}

		#endregion Constructors 

		#region Properties (8) 

		/// <summary>
		/// Gives AddRange direct access to another collection's array; entries past that
		/// collection's Count are ignored.
		/// </summary>
		protected virtual Fertilizer[] InnerArray
		{
			get
			{
				return _array;
			}
		}
		public virtual int Capacity
		{
			get
			{
				return _array.Length;
			}
			set
			{
				// Setting the current length does nothing, so TrimToSize on a tight list allocates
				// nothing.
				if ( value == _array.Length )
					return;

				if ( value < _count )
					ExceptionManager.Throw( new ArgumentOutOfRangeException( 
						"Capacity", value, "Value cannot be less than Count." ) );

				if ( value == 0 )
				{
					_array = new Fertilizer[_defaultCapacity];
					return;
				}

				Fertilizer[] newArray = new Fertilizer[value];
				// Example: 12 items moved into a 24-slot array copy 12 references; the other 12
				// slots stay null.
				Array.Copy( _array, newArray, _count );
				_array = newArray;
			}
		}		

		public virtual int Count
		{
			get
			{
				return _count;
			}
		}

		public virtual bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public virtual bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// No locking happens inside; SyncRoot returns this instance for callers that lock.
		/// </summary>
		public virtual bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = value as Fertilizer;
			}
		}

		public virtual object SyncRoot
		{
			get
			{
				return this;
			}
		}

		#endregion Properties 

		#region Methods (47) 

		#region ResizingMethod {EnsureCapacity}
		public virtual int Add( Fertilizer value )
		{
			if ( _count == _array.Length ) EnsureCapacity( _count + 1 );
			_version++;
			_array[_count] = value;
			return _count++;
		}

		int IList.Add( object value )
		{
			// An argument of another type arrives as null and is appended as a null entry.
			return Add( value as Fertilizer );
		}

		public virtual void AddRange( FertilizerCollection collection )
		{
			if ( collection == null )
				ExceptionManager.Throw( new ArgumentNullException( "collection" ) );

			if ( collection.Count == 0 )
				return;

			// Example: 16 items in 16 slots plus 1 more needs 17, so capacity doubles to 32.
			if ( _count + collection.Count > _array.Length )
				EnsureCapacity( _count + collection.Count );

			_version++;
			Array.Copy( collection.InnerArray, 0, _array, _count, collection.Count );
			_count += collection.Count;
		}

		public virtual void AddRange( Fertilizer[] array )
		{
			if ( array == null )
				ExceptionManager.Throw( new ArgumentNullException( "array" ) );

			if ( array.Length == 0 )
				return;

			if ( _count + array.Length > _array.Length )
				EnsureCapacity( _count + array.Length );

			_version++;
			Array.Copy( array, 0, _array, _count, array.Length );
			_count += array.Length;
		}
		#endregion

		public virtual int BinarySearch( Fertilizer value )
		{
			// Needs the live range sorted by the default comparison first; a negative result is
			// the complement of the insertion point.
			return Array.BinarySearch( _array, 0, _count, value );
		}

		public virtual void Clear()
		{
			if ( _count == 0 )
				return;

			_version++;
			Array.Clear( _array, 0, _count );
			_count = 0;
		}

		public virtual object Clone()
		{
			// The clone's capacity equals Count, and it holds the same Fertilizer references
			// rather than new objects.
			FertilizerCollection newCollection = new FertilizerCollection( _count );
			Array.Copy( _array, 0, newCollection._array, 0, _count );
			newCollection._count = _count;
			// The clone starts at the same version, but its enumerators check only its own
			// counter.
			newCollection._version = _version;

			return newCollection;
		}

		public bool Contains( Fertilizer value )
		{
			return IndexOf( value ) >= 0;
		}

		bool IList.Contains( object value )
		{
			return Contains( value as Fertilizer );
		}

		public virtual void CopyTo( Fertilizer[] array )
		{
			// The target is validated before anything is written, so a short or null array is
			// reported first.
			CheckTargetArray( array, 0 );
			Array.Copy( _array, array, _count );
		}

		public virtual void CopyTo( Fertilizer[] array, int arrayIndex )
		{
			CheckTargetArray( array, arrayIndex );
			Array.Copy( _array, 0, array, arrayIndex, _count );
		}

		void ICollection.CopyTo( Array array, int arrayIndex )
		{
			CheckTargetArray( array, arrayIndex );
			Array.Copy( _array, 0, array, arrayIndex, _count );
		}

		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator( this );
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public virtual int IndexOf( Fertilizer value )
		{
			return Array.IndexOf( _array, value, 0, _count );
		}

		int IList.IndexOf( object value )
		{
			return IndexOf( value as Fertilizer );
		}

		#region ResizingMethod {EnsureCapacity}
		public virtual void Insert( int index, Fertilizer value )
		{
			if ( index < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );

			if ( index > _count )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot exceed Count." ) );

			// Growth happens before shifting, so the move to index + 1 always has a free final
			// slot.
			if ( _count == _array.Length )
				EnsureCapacity( _count + 1 );

			_version++;
			if ( index < _count )
			{
				// Example: with 4 items, inserting at 0 moves all 4 up one place before writing
				// slot 0.
				Array.Copy( _array, index, _array, index + 1, _count - index );
			}
			_array[index] = value;
			_count++;
		}

		void IList.Insert( int index, object value )
		{
			Insert( index, value as Fertilizer );
		}
		#endregion

		public virtual void Remove( Fertilizer value )
		{
			int index = IndexOf( value );
			if ( index >= 0 )
				RemoveAt( index );
		}

		void IList.Remove( object value )
		{
			// Unlike the as casts elsewhere, this cast raises InvalidCastException for an
			// unrelated type; null removes the first null entry.
			Remove( (Fertilizer)value );
		}

		public virtual void RemoveAt( int index )
		{
			ValidateIndex( index );
			_version++;
			if ( index < --_count )
			{
				Array.Copy( _array, index + 1, _array, index, _count - index );
			}
			// Clearing the freed last slot keeps slots past Count at default and drops the extra
			// reference.
			_array[_count] = default( Fertilizer );
		}

		public virtual void RemoveRange( int index, int count )
		{
			if ( index < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );

			if ( count < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." ) );

			// index + count may equal Count, so a range ending at the last item is allowed.
			if ( index + count > _count )
				ExceptionManager.Throw( new ArgumentException( "Arguments denote invalid range of elements." ) );

			if ( count == 0 )
				return;

			_version++;
			_count -= count;
			if ( index < _count )
				Array.Copy( _array, index + count, _array, index, _count - index );

			// Example: 8 items, RemoveRange(6, 2) sets _count to 6, skips the move and clears
			// slots 6 and 7.
			Array.Clear( _array, _count, count );
		}

		public virtual void Reverse()
		{
			if ( _count <= 1 )
				return;

			_version++;
			Array.Reverse( _array, 0, _count );
		}

		public virtual void Reverse( int index, int count )
		{
			if ( index < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );

			if ( count < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." ) );

			if ( index + count > _count )
				ExceptionManager.Throw( new ArgumentException( "Arguments denote invalid range of elements." ) );

			if ( count <= 1 || _count <= 1 )
				return;

			_version++;
			Array.Reverse( _array, index, count );
		}

		public virtual void Sort()
		{
			if ( _count <= 1 )
				return;

			_version++;
			Array.Sort( _array, 0, _count );
		}

		public virtual void Sort( IComparer comparer )
		{
			if ( _count <= 1 )
				return;

			_version++;
			// A null comparer falls back to the default comparison; only live items are sorted.
			Array.Sort( _array, 0, _count, comparer );
		}

		public virtual void Sort( int index, int count, IComparer comparer )
		{
			if ( index < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );

			if ( count < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "count", count, "Argument cannot be negative." ) );

			if ( index + count > _count )
				ExceptionManager.Throw( new ArgumentException( "Arguments denote invalid range of elements." ) );

			if ( count <= 1 || _count <= 1 )
				return;

			_version++;
			Array.Sort( _array, index, count, comparer );
		}

		public virtual Fertilizer[] ToArray()
		{
			// Exactly Count long, unlike InnerArray, which may carry unused trailing slots.
			Fertilizer[] array = new Fertilizer[_count];
			Array.Copy( _array, array, _count );
			return array;
		}

		public virtual void TrimToSize()
		{
			// Goes through the Capacity setter, so an empty list ends with 16 slots, not 0.
			Capacity = _count;
		}

		#region ValidationMethod {CheckEnumIndex}
		private void CheckEnumIndex( int index )
		{
			if ( index < 0 || index >= _count )
				ExceptionManager.Throw( new InvalidOperationException( "Enumerator is not on a collection element." ) );
		}

		private void CheckEnumVersion( int version )
		{
			if ( version != _version )
				ExceptionManager.Throw( new InvalidOperationException( "Enumerator invalidated by modification to collection." ) );
		}

		private void CheckTargetArray( Array array, int arrayIndex )
		{
			if ( array == null )
				ExceptionManager.Throw( new ArgumentNullException( "array" ) );

			if ( array.Rank > 1 )
				ExceptionManager.Throw( new ArgumentException( 
					"Argument cannot be multidimensional.", "array" ) );

			if ( arrayIndex < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( 
					"arrayIndex", arrayIndex, "Argument cannot be negative." ) );

			// An index equal to the length passes; the space check below covers any items.
			if ( arrayIndex > array.Length )
				ExceptionManager.Throw( new ArgumentException( 
					"Argument must be less than array length.", "arrayIndex" ) );

			// Example: a 4-element target at arrayIndex 4 passes with 0 items but fails with 1.
			if ( _count > array.Length - arrayIndex )
				ExceptionManager.Throw( new ArgumentException( 
					"Argument section must be large enough for collection.", "array" ) );
		}

		#endregion
		#region ValidationMethod {ValidateIndex}
		private void ValidateIndex( int index )
		{
			if ( index < 0 )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument cannot be negative." ) );

			// Bounded by Count, not Capacity, so allocated but unused slots are rejected.
			if ( index >= _count )
				ExceptionManager.Throw( new ArgumentOutOfRangeException( "index", index, "Argument must be less than Count." ) );
		}
		#endregion
		#endregion Methods 

		#region Other 
		#region ResizingMethod {EnsureCapacity}
		private void EnsureCapacity( int minimum )
		{
			// Example: a full 16-slot array doubles to 32 on Add; a 0-length one starts at 16
			// unless more is requested.
			int newCapacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
			if ( newCapacity < minimum )
				newCapacity = minimum;

			Capacity = newCapacity;
		}
		#endregion

		[Serializable]
		private sealed class Enumerator : IEnumerator
		{
			private readonly FertilizerCollection _collection;
			private readonly int _version;
			private int _index;

			internal Enumerator( FertilizerCollection collection )
			{
				_collection = collection;
				_version = collection._version;
				_index = -1;
			}

			public Fertilizer Current
			{
				get
				{
					_collection.CheckEnumIndex( _index );
					// Index is checked before version, so reading past the end reports the
					// position even if the list also changed.
					_collection.CheckEnumVersion( _version );
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return Current;
				}
			}

			public bool MoveNext()
			{
				_collection.CheckEnumVersion( _version );
				return ( ++_index < _collection.Count );
			}

			public void Reset()
			{
				// Rewinding is also refused once the list has changed; a new enumerator from
				// GetEnumerator is needed then.
				_collection.CheckEnumVersion( _version );
				_index = -1;
			}
		}
		#endregion
	}
}
