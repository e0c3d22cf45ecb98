/*
 * Keeps Prescription references in a growable array in which only the first _count slots are in
 * use, and exposes them through the non-generic IList, ICollection, IEnumerable and ICloneable
 * interfaces. Add, Insert and AddRange grow the array through EnsureCapacity and the Capacity
 * setter before they write, and removals shift later items down and null out the slots they free.
 * Each method that changes the contents or order of the items increments _version. The nested
 * Enumerator records that number when it is created and checks it on each step, so changing the
 * collection during enumeration ends that enumeration with an InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// Represents a strongly typed collection of <see cref="RallaRia.EquipmentInterface.GSxExportModel.Prescription"/> objects.
	/// </summary>
	[Serializable()]
	public class PrescriptionCollection : IList, ICollection, IEnumerable, ICloneable
	{
        /// <summary>
        /// Used for the parameterless constructor, by EnsureCapacity when the array has length
        /// zero, and by the Capacity setter when it is given 0.
        /// </summary>
        private const int _defaultCapacity = 16;
        /// <summary>
        /// Only slots 0 to _count - 1 hold items; the removal methods set the slots they free back
        /// to null.
        /// </summary>
        private Prescription[] _array;
        private int _count = 0;
        /// <summary>
        /// Enumerators compare their saved copy of this number with the current one to detect
        /// changes made after they were created.
        /// </summary>
        private int _version = 0;

        // Constructors
		public PrescriptionCollection()
		{
             _array = new Prescription[_defaultCapacity];
		}

   		public PrescriptionCollection(int capacity)
		{
			// A capacity of 0 is accepted and gives a zero-length array; the first Add then grows
			// it to 16 slots through EnsureCapacity.
			if (capacity < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, capacity, Strings.argumentNegative));

			_array = new Prescription[capacity];
		}

		public PrescriptionCollection(PrescriptionCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.collection));

			// Sized exactly to the source's item count, so AddRange below copies without growing;
			// an empty source leaves a zero-length array.
			_array = new Prescription[collection.Count];
			AddRange(collection);
		}

		public PrescriptionCollection(Prescription[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));

			_array = new Prescription[array.Length];
			AddRange(array);
		}

   
		// Properties
		protected virtual Prescription[] InnerArray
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
                // Setting the current length does nothing, which also keeps TrimToSize from
                // reallocating when the array is already full.
                if (value == _array.Length) 
					return;

                if (value < _count)
					ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.capacity, value, Strings.valueCount));

                // Asking for 0, which only passes the check above when the collection is empty,
                // gives 16 fresh slots, not an empty array.
                if (value == 0)
                {
                    _array = new Prescription[_defaultCapacity];
                    return;
                }

                // Only the _count used slots are copied; any slots past them in the new array
                // start as null.
                Prescription[] temp = new Prescription[value];
                Array.Copy(_array, temp, _count);
                _array = temp;
            }
        }

        public virtual int Count
		{
            get {return _count;}
        }

        public virtual bool IsFixedSize
		{
            get {return false;}
        }

        public virtual bool IsReadOnly
		{
            get {return false;}
        }

        public virtual bool IsSynchronized
		{
            get {return false;}
        }

        public virtual Prescription this[int index]
		{
            get 
			{
				 ValidateIndex(index);
                 return _array[index];
            }
            set 
			{
                 ValidateIndex(index);
                 // Replacing an item also counts as a change, so enumerators created before the
                 // assignment stop working.
                 ++_version;
				 _array[index] = value;
            }
        }
            
		object IList.this[int index]
		{
            get { return this[index]; }
            // The "as" conversion turns a value of any other type into null, and that null is
            // stored without an error.
            set { this[index] = value as Prescription; }
        }


        public virtual object SyncRoot
		{
            get { return this; }
        }

		// Methods
        public virtual int Add(Prescription value)
		{
			 // Growth happens only when every slot is taken; the returned value is the index at
			 // which the item was stored.
			 if (_count == _array.Length)
				 EnsureCapacity(_count + 1);

			 ++_version;
			 _array[_count] = value;
			 return _count++;
        }
            
		int IList.Add(object value)
		{
            return this.Add(value as Prescription);
        }

		public virtual void AddRange(PrescriptionCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));

			if (collection.Count == 0)
				return;

			// Grows once for the whole range, so a large source causes one reallocation instead of
			// one for each item.
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);

			++_version;
			// The source's InnerArray may be longer than its Count, so only the first Count
			// entries are copied.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
        }

		public virtual void AddRange(Prescription[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));

			if (array.Length == 0)
				return;

			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);

			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
        }

        public virtual int BinarySearch(Prescription value)
		{
            // The items must already be in sorted order; when no match is found,
            // Array.BinarySearch returns the bitwise complement of the index where the value would
            // go.
            return Array.BinarySearch(_array, 0, _count, value);
        }

		public virtual void Clear()
		{
            if (_count == 0)
				return;

			++_version;
            // Setting the used slots to null drops the references the array held; the array keeps
            // its length.
            Array.Clear(_array, 0, _count);
            _count = 0;
        }

        public virtual object Clone()
		{
            // The copy's capacity equals the item count, and it shares the same Prescription
            // objects instead of copying them.
            PrescriptionCollection nc = new PrescriptionCollection(_count);
            Array.Copy(_array, 0, nc._array, 0, _count);

            nc._count = _count;
            nc._version = _version;

			return nc;
        }
        public bool Contains(Prescription value) 
		{
 			return (IndexOf(value) >= 0);
		}
           
        bool IList.Contains(object value) 
		{
              return Contains(value as Prescription);
        }


        public virtual void CopyTo(Prescription[] array)
		{
			this.CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
        }

        public virtual void CopyTo(Prescription[] array, int arrayIndex)
		{
			this.CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
        }
            
		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			this.CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
        }

		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
        }

        public virtual int IndexOf(Prescription value)
		{
			// Compares with Equals and looks only at the used slots, so the null slots past _count
			// never produce a match.
			return Array.IndexOf(_array, value, 0, _count);
        }
            
		int IList.IndexOf(object value)
		{
            return IndexOf(value as Prescription);
        }


		public virtual void Insert(int index, Prescription value)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

			if (index > _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));

			if (_count == _array.Length)
				EnsureCapacity(_count + 1);

			++_version;
			// Inserting at index 1 into 3 items moves the items at 1 and 2 to 2 and 3 to free slot
			// 1; inserting at _count appends without moving anything.
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, _count - index);

            _array[index] = value;
            _count++;
        }
            
		void IList.Insert(int index, object value)
		{
            Insert(index, value as Prescription);
        }

		public virtual void Remove(Prescription value)
		{
            int i = IndexOf(value);
			if (i >= 0)
				RemoveAt(i);
        }
            
		void IList.Remove(object value)
		{
            // A direct cast, so a value of another type raises InvalidCastException here, while
            // the other IList members convert it to null.
            Remove((Prescription)value);
        }


		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);

            ++_version;

            // _count is lowered before the comparison: removing index 2 of 5 items makes _count 4
            // and moves the 2 items at 3 and 4 down by one.
            if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);

            // The old last slot now holds a stale duplicate or the removed item, so it is set to
            // null.
            _array[_count] = null;
        }
            
        public virtual void RemoveRange(int index, int count)
		{
            if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

            if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

			if (count == 0)
				return;
            
			++_version;
            // With 10 items, index 2 and count 3, _count becomes 7, the 5 items from 5 to 9 move
            // to 2 to 6, and slots 7 to 9 are cleared.
            _count -= count;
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
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

            if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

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
            // Without a comparer, Array.Sort orders the items through their IComparable
            // implementation.
            Array.Sort(_array, 0, _count);
        }

        public virtual void Sort(IComparer comparer)
		{
            if (_count <= 1)
				return;

			++_version;
            Array.Sort(_array, 0, _count, comparer);
        }
            
        public virtual void Sort(int index, int count, IComparer comparer)
		{
            if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

            if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.count, count, Strings.argumentNegative));

            if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentInvalidRange));

			if (count <= 1 || _count <= 1)
				return;
            
			++_version;
            Array.Sort(_array, index, count, comparer);
        }

        public virtual Prescription[] ToArray()
		{
            Prescription[] temp = new Prescription[_count];
            Array.Copy(_array, temp, _count);
            return temp;
        }

        public virtual void TrimToSize()
		{
            // On an empty collection this goes through the zero case of the Capacity setter, which
            // leaves 16 slots instead of none.
            this.Capacity = _count;
        }

        private void CheckEnumIndex(int index)
		{
			// Rejects the starting position of -1 before the first MoveNext and any position at or
			// past the end once MoveNext has returned false.
			if (index < 0 || index >= _count)
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorCollectionElement));
        }
            
		private void CheckEnumVersion(int version)
		{
			if (version != _version)
				ExceptionManager.Throw(new InvalidOperationException(Strings.enumeratorInvalidated));
        }
        
		private void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.array));

			if (array.Rank > 1)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentMultidimensional, Strings.array));

			if (arrayIndex < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.arrayIndex, arrayIndex, Strings.argumentNegative));

			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentArrayLength, Strings.arrayIndex));

			if (_count > array.Length - arrayIndex)
				ExceptionManager.Throw(new ArgumentException(Strings.argumentSectionCollection, Strings.array));
        }

        private void EnsureCapacity(int minimum)
		{
			// A full array of 16 that must fit 17 items grows to 32; if 40 items are added to
			// those 16, doubling gives only 32, so 56 is used.
			int newCapacity = (_array.Length == 0 ? _defaultCapacity : _array.Length * 2);
			if (newCapacity < minimum)
				newCapacity = minimum;

            this.Capacity = newCapacity;
        }
        
		private void ValidateIndex(int index) 
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentNegative));

			if (index >= _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException(Strings.index, index, Strings.argumentCount));
        }


		// Iterators
        [Serializable()]
        private sealed class Enumerator : IEnumerator
		{
			private readonly PrescriptionCollection _collection;
            private readonly int _version;
            /// <summary>
            /// Starts at -1 so that the first MoveNext moves to index 0.
            /// </summary>
            private int _index;
            
			internal Enumerator(PrescriptionCollection collection)
			{
                _collection = collection;
                _version = collection._version;
                _index = -1;
            }

            public Prescription Current
			{
				get
				{
					// The position is checked before the version, so reading Current before
					// MoveNext fails with the element error even if the collection has changed.
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return (Prescription) _collection[_index];
				}
            }

			object IEnumerator.Current
			{
				get {return Current;}
            }
            
			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				// Returns false once the position reaches Count, and each later call moves it
				// further past the end.
				return (++_index < _collection.Count);
            }
            
			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
            }
        }
    }
}
