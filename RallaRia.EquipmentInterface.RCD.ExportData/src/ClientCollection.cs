/*
 * Stores Client references in one array whose length is the capacity, with _count marking how many
 * leading slots are in use. Add, insert, remove, reverse and sort paths first grow the array
 * through EnsureCapacity and the Capacity setter if needed, then move entries with Array.Copy and
 * clear freed slots. The typed public members do the work, and the IList and ICollection members
 * convert object arguments and forward to them. A nested Enumerator keeps the collection and the
 * _version value it saw at creation, and compares that value with the live counter on each call.
 */
using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Typed growable list of Client backed by an array. Slots from Count up to Capacity
	/// are always kept null. Every change bumps _version so that live enumerators fail fast.
	/// </summary>
	[Serializable()]
	public class ClientCollection: IList, ICloneable
	{
		#region Constructors

		public ClientCollection()
		{
			// A new empty collection starts with room for 16 entries, so the first 16 Add calls
			// allocate nothing.
			_array = new Client[_defaultCapacity];
		}

		public ClientCollection(int capacity)
		{
			// Zero is accepted and gives an empty array; the first Add then grows it to 16 through
			// EnsureCapacity.
			if (capacity < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			
			_array = new Client[capacity];
		}

		public ClientCollection(ClientCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			
			// Sizing the array to the source Count means AddRange needs no growth; an empty source
			// leaves a zero-length array that grows on the first Add.
			_array = new Client[collection.Count];
			AddRange(collection);
		}

		public ClientCollection(Client[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));
			
			// The new array is exactly as long as the source array, so AddRange copies into it
			// without calling EnsureCapacity.
			_array = new Client[array.Length];
			AddRange(array);
		}
		#endregion

		#region Fields
		private const int _defaultCapacity = 16;

		/// <summary>
		/// Backing store; only indices 0 to _count - 1 hold entries.
		/// </summary>
		private Client[] _array;
		private int _count;
		/// <summary>
		/// Change counter read by Enumerator; it is only ever incremented, never reset.
		/// </summary>
		private int _version;
		#endregion

		#region Properties

		/// <summary>
		/// Lets AddRange on another instance read this backing array directly; only its first Count
		/// slots are meaningful.
		/// </summary>
		protected virtual Client[] InnerArray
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
				// Setting the current length does nothing, so TrimToSize does not copy when the
				// array is already exact.
				if (value == _array.Length)
					return;
				
				if (value < _count)
					ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
				
				// Zero does not give an empty array but 16 fresh slots, so TrimToSize on an empty
				// collection leaves Capacity at 16.
				if (value == 0)
				{
					_array = new Client[_defaultCapacity];
					return;
				}
				
				// Only the first _count entries are copied and the rest start null. Example: Count
				// 5 and Capacity set to 8 gives an 8-slot array holding the same 5 entries.
				Client[] array = new Client[value];
				Array.Copy(_array, array, _count);
				_array = array;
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

		public virtual Client this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);
				// Replacing an entry counts as a change, so an open enumerator fails on its next
				// call even though Count is unchanged.
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			// A value that is not a Client is stored as null instead of throwing.
			set { this[index] = value as Client; }
		}

		public virtual object SyncRoot
		{
			get { return this; }
		}
		#endregion

		#region Methods

		public virtual int Add(Client value)
		{
			// Growth happens only when the array is full. Example: Count 16 and Capacity 16 double
			// to 32 before the store.
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			
			++_version;
			_array[_count] = value;
			// Returns the position of the new entry, which is the old Count, then advances Count.
			return _count++;
		}

		
		int IList.Add(object value)
		{
			// A value that is not a Client becomes null and is appended as a null entry.
			return Add(value as Client);
		}

		public virtual void AddRange(ClientCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			
			if (collection.Count == 0)
				return;
			
			// Example: Count 10, Capacity 16 and 40 entries to add need 50; doubling gives only
			// 32, so EnsureCapacity uses 50.
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);
			
			++_version;
			// Copies only the source's used slots, not the null tail of its inner array.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(Client[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));
			
			if (array.Length == 0)
				return;
			
			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);
			
			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// Searches only the used range; the result is meaningful only if the entries are sorted by
		/// the same default ordering, and a negative result is the bitwise complement of the
		/// insertion point.
		/// </summary>
		public virtual int BinarySearch(Client value)
		{
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
				return;
			
			++_version;
			// Nulls the used slots so the array stops referencing removed entries; the capacity is
			// kept.
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		public virtual object Clone()
		{
			// Shallow copy: the clone shares the Client instances. Its capacity equals
			// Count, with 16 used when Count is 0.
			ClientCollection collection = new ClientCollection(_count);
			Array.Copy(_array, 0, collection._array, 0, _count);
			collection._count = _count;
			// The clone starts from the same counter value; enumerators taken from the original
			// still refer only to the original.
			collection._version = _version;
			return collection;
		}

		public bool Contains(Client value)
		{
			// Matching follows Array.IndexOf, which uses Equals, so an equal but distinct object
			// also counts as contained.
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains(value as Client);
		}

		public virtual void CopyTo(Client[] array)
		{
			CheckTargetArray(array, 0);
			// Copies into the start of the target; CheckTargetArray has already confirmed it has
			// at least Count slots.
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(Client[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			// The untyped overload runs the same checks and leaves the target's element type to
			// Array.Copy.
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public virtual int IndexOf(Client value)
		{
			// Searches only the used slots, so the null padding past Count is never matched;
			// returns -1 when absent.
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as Client);
		}

		public virtual void Insert(int index, Client value)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			
			// An index equal to Count is allowed and appends at the end.
			if (index > _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
			
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			
			++_version;
			
			// Shifts the tail one slot right. Example: with Count 3, inserting at 1 moves entries
			// 1 and 2 to slots 2 and 3, which exist because of the growth check above.
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, _count - index);
			
			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as Client);
		}

		public virtual void Remove(Client value)
		{
			// Only the first matching entry is removed; a value that is not present is ignored.
			int index = IndexOf(value);
			
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			// Unlike the other IList members, this cast throws for a non-Client value.
			Remove((Client)value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			++_version;
			
			// Count is decremented before the comparison, so removing the last entry needs no
			// shift. Example: Count 4 and RemoveAt(1) give Count 3 and copy slots 2 and 3 down to
			// 1 and 2.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			
			// Clears the slot that just fell out of use, keeping the null-tail rule.
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			
			// Example: with Count 5, index 3 and count 3 are rejected because 6 > 5, while index 5
			// and count 0 pass and return below.
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			
			if (count == 0)
				return;
			
			++_version;
			_count -= count;
			
			// Example: with Count 6, RemoveRange(1, 2) sets Count to 4, copies slots 3 to 5 down
			// to 1 to 3, then clears slots 4 and 5.
			if (index < _count)
				Array.Copy(_array, index + count, _array, index, _count - index);
			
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
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			
			// Ranges of one entry or none need no work and leave the change counter untouched.
			if (count <= 1 || _count <= 1)
				return;
			
			++_version;
			Array.Reverse(_array, index, count);
		}

		public virtual void Sort()
		{
			if (_count <= 1)
				return;
			
			++_version;
			// Uses the default comparer, so the entries must be comparable with each other.
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
				return;
			
			++_version;
			// The comparer decides the order; Array.Sort falls back to the default comparer when
			// it is null.
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			
			// A one-entry range is already sorted, so the counter is not bumped.
			if (count <= 1 || _count <= 1)
				return;
			
			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual Client[] ToArray()
		{
			// Returns a new array of exactly Count entries; changing it does not affect the
			// collection.
			Client[] array = new Client[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		public virtual void TrimToSize()
		{
			// Shrinks the array to Count; see the Capacity setter for the zero case.
			Capacity = _count;
		}                

		void CheckEnumIndex(int index)
		{
			// Index -1 before the first MoveNext and Count after the last one are both outside
			// this range, so Current is rejected at both ends.
			if (index < 0 || index >= _count)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
		}

		void CheckEnumVersion(int version)
		{
			if (version != _version)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
		}

		void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			if (array.Rank > 1)
				ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));

			if (arrayIndex < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));

			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));

			// Example: Count 5, a target of length 8 and arrayIndex 4 leave 4 slots, which is too
			// few.
			if (_count > array.Length - arrayIndex)
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
		}

		void EnsureCapacity(int minimum)
		{
			// Doubles the current length, or starts at 16 from a zero-length array, and takes the
			// requested minimum if that is larger.
			int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
			
			if (capacity < minimum)
				capacity = minimum;
			
			// The Capacity setter does the allocation and the copy.
			Capacity = capacity;
		}

		void ValidateIndex(int index)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			
			if (index >= _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
		}

		#endregion

		#region Class Enumerator

		[Serializable()]
		private sealed class Enumerator: IEnumerator
		{
			#region Constructors
			/// <summary>
			/// Reading the version here ties the enumerator to the collection state at creation.
			/// </summary>
			internal Enumerator(ClientCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				// Starts before the first entry, so MoveNext must be called before Current.
				_index = -1;
			}

			#endregion

			#region Properties

			public Client Current
			{
				get
				{
					// Position is checked before version, then the indexer checks the index again
					// against the live Count.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			#endregion

			#region Methods

			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				// The index keeps growing on repeated calls past the end, and each of those calls
				// returns false.
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				// Reset also fails once the collection has changed, so a stale enumerator cannot
				// be reused.
				_index = -1;
			}

			#endregion

			#region Fields

			private readonly ClientCollection _collection;
			/// <summary>
			/// The collection's counter as it was at construction, compared on every call.
			/// </summary>
			private readonly int _version;
			private int _index;
			#endregion

		}

		#endregion
	}
}
