/*
 * Stores a column of per-row values compactly as runs: each ICBlock holds one value for an
 * inclusive range of rows, and rows that no run covers read back as null or default(T). The runs
 * sit in an array-backed list kept sorted by start row. A range-aware comparer lets a binary
 * search go from a row number straight to the run that contains it. Writes through the indexer or
 * SetData look up the containing run and the runs directly touching that row, then shrink, split,
 * extend, merge or add runs; row deletions renumber later runs. The last lookup is cached per row
 * and cleared by the helpers that change runs, and Intialize must run first because it creates the
 * storage.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RallaRia.GISGeneral
{
	/// <summary>
	/// Reading a row costs one binary search over the runs, so lookup time grows with the number of
	/// runs rather than with the number of rows.
	/// </summary>
	public class SpatialColumnIC<T> : SpatialColumnTemplateBase<T>
	{
		/// <summary>
		/// Non-overlapping runs ordered by StartIndex; the range comparer's lookups depend on both
		/// properties.
		/// </summary>
		protected InternalSortedListICBlock _storage;
		/// <summary>
		/// A growable array whose first _count slots are live. Add and Insert do not sort, so
		/// callers keep the order; only the indexer setter re-sorts. IndexOf, Contains, Remove and
		/// ReSort use ICBlockComparer through a cast that succeeds only when Value is ICBlock.
		/// </summary>
		protected class InternalSortedList<Value> : IList<Value>
		{
			/// <summary>
			/// Reads the parent's array on each Current call instead of taking a copy.
			/// </summary>
			protected class InternalSortedListEnumerator : IEnumerator<Value>
			{
				InternalSortedList<Value> _parent;
				int _currentIndex;

				public InternalSortedListEnumerator(InternalSortedList<Value> parent)
				{
					_parent = parent;
					_currentIndex = -1;
				}

				#region IEnumerator<Value> Members

				Value IEnumerator<Value>.Current
				{
					get { return _parent._valueArray[_currentIndex]; }
				}

				#endregion

				#region IDisposable Members

				public void Dispose()
				{
					_parent = null;
				}

				#endregion

				#region IEnumerator Members

				/// <summary>
				/// Starting from -1, moves through positions 0 to _count - 1; with _count 3 it
				/// returns true three times and then false.
				/// </summary>
				public bool MoveNext()
				{
					if (_currentIndex < _parent._count - 1)
					{
						_currentIndex++;
						return true;
					}
					return false;
				}

				public void Reset()
				{
					_currentIndex = -1;
				}

				public object Current
				{
					get { return _parent._valueArray[_currentIndex]; }
				}
				#endregion

			}

			private Value[] _valueArray;
			private int _count;
			protected InternalSortedList()
			{
			}
			public InternalSortedList(int size)
			{
				_valueArray = new Value[size];
				_count = 0;
			}

			/// <summary>
			/// Last live entry, or null for an empty list; the ordered Add compares against it to
			/// append without a search.
			/// </summary>
			public Value GetTail()
			{
				if (_count > 0)
				{
					return _valueArray[_count - 1];
				}
				return default(Value);
			}

			/// <summary>
			/// Binary search by StartIndex over live entries: returns a position if an entry with
			/// that start exists, otherwise the bitwise complement of the insertion point. Correct
			/// only while entries stay sorted.
			/// </summary>
			public int IndexOf(Value item)
			{
				return Array.BinarySearch(_valueArray, 0, _count, item, (IComparer<Value>)(object)new ICBlockComparer());
			}

			/// <summary>
			/// One doubling is enough because both callers ask for just one more slot; for example,
			/// capacity 10 becomes 20 when the 11th run is added.
			/// </summary>
			protected void EnsureCapacity(int desiredCount)
			{
				if (desiredCount > _valueArray.Length)
				{
					this.Grow(_valueArray.Length * 2);
				}
			}

			protected void Grow(int newLength)
			{
				Value[] tempArray = new Value[newLength];
				Array.Copy(_valueArray, 0, tempArray, 0, _count);
				_valueArray = tempArray;
			}

			/// <summary>
			/// Shifts the entries at index and after one slot right to open a gap; index may equal
			/// _count to append.
			/// </summary>
			public void Insert(int index, Value item)
			{
				EnsureCapacity(_count + 1);
				if (index < _count)
				{
					Array.Copy(_valueArray, index, _valueArray, index + 1, _count - index);
				}
				_valueArray[index] = item;
				_count++;
			}

			/// <summary>
			/// Shifts later entries one slot left over the removed one; the stale copy past _count
			/// stays in the array.
			/// </summary>
			public void RemoveAt(int index)
			{
				if (index < (_count - 1))
				{
					Array.Copy(_valueArray, index + 1, _valueArray, index, _count - index - 1);
				}
				_count--;
			}

			public Value this[int index]
			{
				get
				{
					return _valueArray[index];
				}
				// A written entry may be out of order, so the live range is sorted again by
				// StartIndex.
				set
				{
					_valueArray[index] = value;
					ReSort();
				}
			}

			/// <summary>
			/// Appends at the end without checking order.
			/// </summary>
			public void Add(Value item)
			{
				EnsureCapacity(_count + 1);
				_valueArray[_count] = item;
				_count++;
			}

			private void ReSort()
			{
				Array.Sort(_valueArray, 0, _count, (IComparer<Value>)(object)new ICBlockComparer());
			}

			/// <summary>
			/// Only resets the count; the array and its capacity stay.
			/// </summary>
			public void Clear()
			{
				_count = 0;
			}

			public bool Contains(Value item)
			{

				return IndexOf(item) >= 0;
			}

			/// <summary>
			/// Copies the smaller of array.Length and _count entries, taken from the start of the
			/// list.
			/// </summary>
			public void CopyTo(Value[] array, int arrayIndex)
			{
				if (array != null)
				{
					int len = Math.Min(array.Length, _count);
					Array.Copy(_valueArray, 0, array, arrayIndex, len);
				}
				else
				{
					throw new ArgumentNullException("array", "parameter must not be null");
				}
			}

			public bool Remove(Value item)
			{
				int index = IndexOf(item);
				if (index >= 0)
				{
					RemoveAt(index);
					return true;
				}
				return true;
			}

			public int Count
			{
				get { return _count; }
			}

			public bool IsReadOnly
			{
				get { return _valueArray.IsReadOnly; }
			}

			#region IEnumerable<Value> Members

			IEnumerator<Value> IEnumerable<Value>.GetEnumerator()
			{
				return new InternalSortedListEnumerator(this);
			}

			#endregion
			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return new InternalSortedListEnumerator(this);
			}
			#endregion
			public int FindBy(Value key, IComparer comparer)
			{
				return Array.BinarySearch(_valueArray, 0, _count, key, comparer);
			}
			/// <summary>
			/// The object-key overload lets a boxed int row be searched against runs with
			/// ICBlockStartIndexComparer.
			/// </summary>
			public int FindBy(object key, IComparer comparer)
			{
				return Array.BinarySearch(_valueArray, 0, _count, key, comparer);
			}
			/// <summary>
			/// Entry matched by the comparer, or default(Value) when the list is empty or nothing
			/// matches.
			/// </summary>
			protected Value GetBy(Value key, IComparer comparer)
			{
				if (this.Count > 0)
				{
					int index = FindBy(key, comparer);
					if (index >= 0 && this.Count > 0)
					{
						return _valueArray[index];
					}
					else
					{
						return default(Value);
					}
				}
				else
				{
					return default(Value);
				}
			}
			protected Value GetBy(object key, IComparer comparer)
			{
				if (this.Count > 0)
				{
					int index = FindBy(key, comparer);
					if (index >= 0)
					{
						return _valueArray[index];
					}
					else
					{
						return default(Value);
					}
				}
				else
				{
					return default(Value);
				}
			}


		}
		protected class InternalSortedListICBlock : InternalSortedList<ICBlock>
		{
			public InternalSortedListICBlock(int size)
				: base(size)
			{
			}

			/// <summary>
			/// Position of the run containing the row, or the complement of where a run starting at
			/// that row would go.
			/// </summary>
			public int FindBy(int icBlockStartIndex)
			{
				return FindBy(icBlockStartIndex, new ICBlockStartIndexComparer());
			}

			public ICBlock GetBy(int icBlockStartIndex)
			{
				return GetBy(icBlockStartIndex, new ICBlockStartIndexComparer());
			}

			/// <summary>
			/// Keeps entries sorted by StartIndex. Example: with runs [0..2] and [10..12], adding a
			/// run that starts at 5 gives FindBy(5) = ~1, so the new run is inserted at position 1.
			/// </summary>
			public void Add(ICBlock item)
			{
				if (this.Count > 0)
				{
					if (item.StartIndex > GetTail().StartIndex)
					{
						// fast add towards the end of addresses, to avoid useless torsion of the heap.
						base.Add(item);
					}
					else
					{
						// If the search instead finds a run whose range already covers the new
						// start, nothing is inserted and the item is dropped.
						int insertAt = FindBy(item.StartIndex);
						if (insertAt < 0)
						{
							// item is not found, but may be inserted using
							// binary operator over the result
							insertAt = ~insertAt;
							Insert(insertAt, item);
						}
					}
				}
				else
				{
					base.Add(item);
				}

			}

		}
		/// <summary>
		/// One run: Value applies to every row from StartIndex to EndIndex, both inclusive, so
		/// [3..3] is a single row.
		/// </summary>
		protected class ICBlock
		{
			private T _value;
			private int _startIndex;
			private int _endIndex;

			public int StartIndex
			{
				get
				{
					return _startIndex;
				}
				set
				{
					_startIndex = value;
				}
			}

			public int EndIndex
			{
				get
				{
					return _endIndex;
				}
				set
				{
					_endIndex = value;
				}
			}

			public T Value
			{
				get
				{
					return _value;
				}
				set
				{
					_value = value;
				}
			}

			public ICBlock(T value, int startIndex, int endIndex)
			{
				_value = value;
				_startIndex = startIndex;
				_endIndex = endIndex;
			}
		}

		/// <summary>
		/// Position cache for the int? FindICBlock, keyed by the requested row; -1 marks that no
		/// row is cached.
		/// </summary>
		private int _cacheLastStartIndexRequested = -1;
		private int? _cacheICBlockIndexResult = null;
		private int? _cacheICBlockLowIndexResult = null;
		private int? _cacheICBlockHighIndexResult = null;
		/// <summary>
		/// Compares a run with a row number, as well as two runs or two rows. A row inside a run's
		/// range compares equal to it, so a binary search with a row key lands on the containing
		/// run; otherwise runs are ordered by StartIndex. For run [5..9], row 7 gives 0, row 12
		/// gives -7 (the run lies before it) and row 2 gives 3 (the run lies after it).
		/// </summary>
		protected class ICBlockStartIndexComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				if (x is ICBlock)
				{
					ICBlock blockX = (ICBlock)x;
					if (y is ICBlock)
					{
						ICBlock blockY = (ICBlock)y;
						return blockX.StartIndex - blockY.StartIndex;
					}
					else if (y is Int32)
					{
						int index = (int)y;

						// Inclusive bounds, so a row equal to StartIndex or EndIndex matches.
						if (index >= blockX.StartIndex && index <= blockX.EndIndex)
						{
							return 0;
						}
						return blockX.StartIndex - index;
					}
					else
					{
						throw new ArgumentException("x and y parameters on compare are incompatible.");
					}
				}
				else if (x is Int32)
				{
					int index = (int)x;
					if (y is ICBlock)
					{
						ICBlock blockY = (ICBlock)y;
						if (index >= blockY.StartIndex && index <= blockY.EndIndex)
						{
							return 0;
						}
						return index - blockY.StartIndex;
					}
					else if (y is Int32)
					{
						int blockYIndex = (int)y;
						return index - blockYIndex;
					}
					else
					{
						throw new ArgumentException("x and y parameters on compare are incompatible.");
					}
				}
				else
				{
					throw new ArgumentException("x parameter is not the correct type of ICBlock or int");
				}
			}
			#endregion
		}

		/// <summary>
		/// Orders runs by StartIndex only; IndexOf and ReSort use it.
		/// </summary>
		protected class ICBlockComparer : IComparer<ICBlock>
		{
			#region IComparer<Block> Members

			public int Compare(ICBlock x, ICBlock y)
			{
				if (x != null)
				{
					if (y != null)
					{
						return x.StartIndex - y.StartIndex;
					}
					else
					{
						throw new ArgumentException("y parameter must not be null.");
					}
				}
				else
				{
					throw new ArgumentException("x parameter nust not be null");
				}
			}

			#endregion
		}

		/// <summary>
		/// Reads return default(T) for rows that no run covers.
		/// </summary>
		public override T this[int i]
		{
			get
			{
				ICBlock iCBlockFound = FindICBlock(i);
				if (iCBlockFound != null)
				{
					return iCBlockFound.Value;
				}
				else
				{
					return default(T);
				}
			}
			// Row i ends up carrying the new value. A run ending just before i or starting just
			// after i absorbs the row when it holds the same value; otherwise a one-row run is
			// created.
			set
			{
				ICBlock iCBlockLow;
				ICBlock iCBlockHigh;
				ICBlock iCBlockFound = FindICBlock(i, out iCBlockLow, out iCBlockHigh);
				T nullValue = default(T);

				// For a value-type T this test is always true, so writing default(T) stores it
				// like any other value. Only a null reference for a reference-type T takes the
				// clearing branch below.
				if (!object.Equals(value, nullValue) || value is ValueType)
				{
					if (iCBlockFound != null)
					{
						T foundValue = iCBlockFound.Value;
						if (foundValue.Equals(value))
						{
							// nothing to do
							return;
						}
						// Row i is the first row of its run, so that run loses its first row.
						// Example: with [0..3]=A and [4..6]=B, setting row 4 to A makes B [5..6]
						// and extends A to [0..4].
						if (i == iCBlockFound.StartIndex)
						{
							// start index 
							if (i != iCBlockFound.EndIndex)
							{
								// leave one iCBlock
								ModifyStartIndex(iCBlockFound, iCBlockFound.StartIndex + 1);
								// add new one
								if (iCBlockLow != null)
								{
									T lowValue = iCBlockLow.Value;
									if (lowValue.Equals(value))
									{
										// expand range for iCBlock low with high starting point
										ModifyEndIndex(iCBlockLow, iCBlockLow.EndIndex + 1);
										// there is nothing to do
										return;
									}
									else
									{
										// add new iCBlock
										AddNewICBlock(value, i, i);
									}
								}
								else
								{
									// add new iCBlock
									AddNewICBlock(value, i, i);
								}

							}
							else
							{
								// value, is not the same for just this row, nothing else
								// to do.
								iCBlockFound.Value = value;
								return;
							}
						}
						else if (i == iCBlockFound.EndIndex)
						{
							// end index
							ModifyEndIndex(iCBlockFound, iCBlockFound.EndIndex - 1);
							// Mirror of the start case: the run gives up its last row, which joins
							// the high neighbour if that neighbour holds the same value.
							if (iCBlockHigh != null)
							{
								T highValue = iCBlockHigh.Value;
								if (highValue.Equals(value))
								{
									// expand blockRange for iCBlock high with low starting point 
									ModifyStartIndex(iCBlockHigh, iCBlockHigh.StartIndex - 1);
								}
								else
								{
									// add new iCBlock
									AddNewICBlock(value, i, i);
								}
							}
							else
							{
								// add new iCBlock
								AddNewICBlock(value, i, i);
							}
						}
						else
						{
							// middle index
							// create new iCBlock separating value we are goint to add.
							int oldEndIndex = iCBlockFound.EndIndex;
							// reduce range for old iCBlock
							ModifyEndIndex(iCBlockFound, i - 1);
							// Middle row: the run is cut around i. Example: [0..4]=A with row 2
							// set to B gives [0..1]=A, [3..4]=A and [2..2]=B.
							AddNewICBlock(iCBlockFound.Value, i + 1, oldEndIndex);
							AddNewICBlock(value, i, i);
						}
					}
					else
					{
						// Row i is uncovered; it joins an adjacent run with the same value or gets
						// its own run.
						if (iCBlockLow != null)
						{
							if (iCBlockHigh != null)
							{
								T lowValue = iCBlockLow.Value;
								if (lowValue.Equals(value))
								{
									T highValue = iCBlockHigh.Value;
									if (highValue.Equals(value))
									{
										// combine both iCBlocks expanding the low one
										RemoveICBlock(iCBlockHigh.StartIndex);
										// Row i fills the only gap between two equal runs.
										// Example: [0..1]=A and [3..5]=A with row 2 set to A
										// removes [3..5] and widens the low run to [0..5]. The
										// high run is removed first because the widened low run
										// would also contain its start, and the removal search
										// could hit the wrong run.
										ModifyEndIndex(iCBlockLow, iCBlockHigh.EndIndex);
									}
									else
									{
										// expand low iCBlock
										ModifyEndIndex(iCBlockLow, iCBlockLow.EndIndex + 1);
									}
								}
								else
								{
									T highValue = iCBlockHigh.Value;
									if (highValue.Equals(value))
									{
										// expand high iCBlock
										ModifyStartIndex(iCBlockHigh, iCBlockHigh.StartIndex - 1);
									}
									else
									{
										// add new iCBlock
										AddNewICBlock(value, i, i);
									}
								}
							}
							else
							{
								T lowValue = iCBlockLow.Value;
								if (lowValue.Equals(value))
								{
									// expand low iCBlock
									ModifyEndIndex(iCBlockLow, iCBlockLow.EndIndex + 1);
								}
								else
								{
									// add new iCBlock
									AddNewICBlock(value, i, i);
								}
							}
						}
						else
						{
							if (iCBlockHigh != null)
							{
								T highValue = iCBlockHigh.Value;
								if (highValue.Equals(value))
								{
									// expand iCBlock high
									ModifyStartIndex(iCBlockHigh, iCBlockHigh.StartIndex - 1);
								}
								else
								{
									// add new iCBlock
									AddNewICBlock(value, i, i);
								}
							}
							else
							{
								// add iCBlock
								AddNewICBlock(value, i, i);
							}
						}
					}
				}
				else
				{
					// Clearing row i: the covering run shrinks, disappears if it covered only i,
					// or is split around i, leaving i uncovered.
					if (iCBlockFound != null)
					{
						if (i == iCBlockFound.StartIndex)
						{
							if (i == iCBlockFound.EndIndex)
							{
								RemoveICBlock(i);
							}
							else
							{
								ModifyStartIndex(iCBlockFound, iCBlockFound.StartIndex + 1);
							}
						}
						else if (i == iCBlockFound.EndIndex)
						{
							ModifyEndIndex(iCBlockFound, iCBlockFound.EndIndex - 1);
						}
						else
						{
							int oldEndIndex = iCBlockFound.EndIndex;
							ModifyEndIndex(iCBlockFound, i - 1);
							AddNewICBlock(iCBlockFound.Value, i + 1, oldEndIndex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the end moves, so the order by StartIndex is unchanged and no re-insert is needed.
		/// The cache is cleared because cached neighbour results depend on end rows.
		/// </summary>
		private void ModifyEndIndex(ICBlock icBlockLow, int newEndIndex)
		{
			ClearCache();
			icBlockLow.EndIndex = newEndIndex;
		}

		/// <summary>
		/// Changing StartIndex affects the sort order, so the run is taken out, changed and
		/// re-added through the ordered Add. If the new start falls inside another stored run, that
		/// Add does not insert it.
		/// </summary>
		private void ModifyStartIndex(ICBlock icBlock, int newIndex)
		{
			RemoveICBlock(icBlock.StartIndex);
			icBlock.StartIndex = newIndex;
			_storage.Add(icBlock);
		}

		/// <summary>
		/// The lookup matches by range, so any row inside a run removes that run, not only its
		/// first row.
		/// </summary>
		private void RemoveICBlock(int icBlockStartIndex)
		{
			ClearCache();
			int removeIndex = _storage.FindBy(icBlockStartIndex, new ICBlockStartIndexComparer());
			_storage.RemoveAt(removeIndex);
		}

		/// <summary>
		/// Runs per table row: 5 runs over 100 rows gives 0.05. With zero rows, the double division
		/// gives infinity or NaN instead of throwing.
		/// </summary>
		public double GetChangePercent()
		{
			return (double)_storage.Count / (double)_table.RowCount;
		}

		/// <summary>
		/// Returns the raw binary-search result: the position of the run containing the row, or the
		/// complement of the insertion point when none does, so callers must test it for &gt;= 0.
		/// With empty storage it returns 0 and two null neighbours and caches nothing.
		/// </summary>
		protected int FindICBlock(int startIndex, out int? icBlockLow, out int? icBlockHigh)
		{
			// rules apply:
			// - icBlockLow.EndIndex + 1 == startIndex
			// - startIndex >= icBlockFound.StartIndex AND startIndex <= icBlockFound.EndIndex
			// - icBlockHigh.StartIndex - 1 == startIndex
			if (_cached && startIndex == _cacheLastStartIndexRequested)
			{
				icBlockLow = _cacheICBlockLowIndexResult;
				icBlockHigh = _cacheICBlockHighIndexResult;
				return _cacheICBlockIndexResult.Value;
			}
			icBlockLow = null;
			icBlockHigh = null;
			int result = 0;

			int count = _storage.Count;
			if (count > 0)
			{
				int blockIndex = _storage.FindBy(startIndex);

				result = blockIndex;

				int lowIndex, highIndex;
				// No containing run: the insertion point is the first run starting after the row.
				// Example: with runs [0..2] and [6..8], row 5 gives ~1; there is no low neighbour
				// because 5 is not 2 + 1, and the high neighbour is position 1 because 5 is 6 - 1.
				if (blockIndex < 0)
				{
					blockIndex = ~blockIndex;
					lowIndex = blockIndex - 1;
					highIndex = blockIndex;
				}
				else
				{
					// Found: the runs on either side are kept as neighbours only if they touch the
					// row itself. With non-overlapping runs, that can hold only when the row is
					// the containing run's first or last row.
					lowIndex = blockIndex - 1;
					highIndex = blockIndex + 1;
				}

				// Insertion point past the last run: the high position is set to Count, which the
				// ICBlock overload then drops by its bounds check.
				if (blockIndex == count)
				{
					icBlockHigh = blockIndex;
					if (blockIndex > 0 && startIndex == _storage[lowIndex].EndIndex + 1)
					{
						icBlockLow = lowIndex;
					}
				}
				else
				{
					if (lowIndex >= 0 && startIndex == _storage[lowIndex].EndIndex + 1)
					{
						icBlockLow = lowIndex;
					}
					if (highIndex < count && startIndex == _storage[highIndex].StartIndex - 1)
					{
						icBlockHigh = highIndex;
					}
				}

				// Cached under the requested row until ClearCache, since the positions go stale
				// once runs change.
				_cached = true;
				_cacheICBlockIndexResult = result;
				_cacheICBlockLowIndexResult = icBlockLow;
				_cacheICBlockHighIndexResult = icBlockHigh;
				_cacheLastStartIndexRequested = startIndex;

				return result;
			}
			else
			{
				return result;
			}
		}

		/// <summary>
		/// Plain lookup of the run containing a row, or null. It reuses only the cache filled by
		/// the three-output overload and never fills it.
		/// </summary>
		protected ICBlock FindICBlock(int startIndex)
		{
			if (_cachedICBlock && _cacheLastStartIndexRequested == startIndex)
			{
				return _cacheICBlockResult;
			}
			else
			{
				return _storage.GetBy(startIndex);
			}
		}

		private ICBlock _cacheICBlockResult;
		private ICBlock _cacheICBlockLowResult;
		private ICBlock _cacheICBlockHighResult;
		/// <summary>
		/// Turns the positions from the int? overload into run references, discarding out-of-range
		/// positions such as Count for a missing high neighbour and the negative result for an
		/// uncovered row. The references are cached under the row too.
		/// </summary>
		protected ICBlock FindICBlock(int startIndex, out ICBlock icBlockLow, out ICBlock icBlockHigh)
		{
			if (_cachedICBlock && _cacheLastStartIndexRequested == startIndex)
			{
				icBlockLow = _cacheICBlockLowResult;
				icBlockHigh = _cacheICBlockHighResult;
				return _cacheICBlockResult;
			}
			else
			{
				// rules apply:
				// - icBlockLow.EndIndex + 1 == startIndex
				// - startIndex >= icBlockFound.StartIndex AND startIndex <= icBlockFound.EndIndex
				// - icBlockHigh.StartIndex - 1 == startIndex

				icBlockLow = null;
				icBlockHigh = null;
				ICBlock result = null;


				int? lowBlockIndex;
				int? highBlockIndex;
				int blockIndex = FindICBlock(startIndex, out lowBlockIndex, out highBlockIndex);
				if (lowBlockIndex >= 0 && lowBlockIndex < _storage.Count)
				{
					icBlockLow = _storage[lowBlockIndex.Value];
				}
				if (highBlockIndex >= 0 && highBlockIndex < _storage.Count)
				{
					icBlockHigh = _storage[highBlockIndex.Value];
				}
				if (blockIndex >= 0 && blockIndex < _storage.Count)
				{
					result = _storage[blockIndex];
				}

				_cachedICBlock = true;
				_cacheICBlockResult = result;
				_cacheICBlockLowResult = icBlockLow;
				_cacheICBlockHighResult = icBlockHigh;
				_cacheLastStartIndexRequested = startIndex;

				return result;
			}
		}

		public override int Ordinal
		{
			get
			{
				return _ordinal;
			}
			internal set
			{
				_ordinal = value;
			}
		}

		public override Type DataType
		{
			get { return typeof(T); }
		}

		public override string ColumnName
		{
			get
			{
				return _columnName;
			}
			set
			{
				_columnName = value;
			}
		}

		/// <summary>
		/// Deletes one row and renumbers every later row one lower, working on a snapshot of the
		/// runs. Example: for [0..2]=A, [3..3]=B, [4..6]=C and row 3, A is untouched, B is dropped
		/// and C becomes [3..5].
		/// </summary>
		internal override void RemoveRow(int row)
		{
			ClearCache();
			List<ICBlock> tempArrayList = new List<ICBlock>(_storage);
			Dictionary<ICBlock, int> remainingBlocks = new Dictionary<ICBlock, int>();

			foreach (ICBlock blockItem in tempArrayList)
			{
				if (row == blockItem.StartIndex)
				{
					if (row == blockItem.EndIndex)
					{
						// A run holding only the removed row is marked and left out of the rebuild
						// below.
						remainingBlocks.Add(blockItem, 0);
					}
					else
					{
						// The start stays because the next row moves into it; the run just loses
						// one row at its end.
						ModifyEndIndex(blockItem, blockItem.EndIndex - 1);
					}
				}
				else if (row < blockItem.StartIndex)
				{
					// A run wholly after the row moves down by one, end first and then start
					// through a remove and re-add.
					ModifyEndIndex(blockItem, blockItem.EndIndex - 1);
					ModifyStartIndex(blockItem, blockItem.StartIndex - 1);
				}
				else if ((row > blockItem.StartIndex) && (row <= blockItem.EndIndex))
				{
					ModifyEndIndex(blockItem, blockItem.EndIndex - 1);
				}
			}
			// Storage is rebuilt from the snapshot in its original order, which stays sorted
			// because every shift is uniform. This also discards leftovers of the moves, such as C
			// in the example above: its new start 3 was still covered by the marked run B, so the
			// ordered Add skipped it.
			_storage.Clear();
			// remains blocks should be copied to set the final result of the operation
			foreach (ICBlock blockItem in tempArrayList)
			{
				if (!remainingBlocks.ContainsKey(blockItem))
				{
					_storage.Add(blockItem);
				}
			}
		}

		/// <summary>
		/// Called by the helpers that add, remove or move runs, since cached positions and
		/// references would otherwise describe stale runs.
		/// </summary>
		private void ClearCache()
		{
			_cached = false;
			_cachedICBlock = false;
			_cacheLastStartIndexRequested = -1;
			_cacheICBlockIndexResult = null;
			_cacheICBlockHighIndexResult = null;
			_cacheICBlockLowIndexResult = null;
			_cacheICBlockResult = null;
			_cacheICBlockHighResult = null;
			_cacheICBlockLowResult = null;
		}

		/// <summary>
		/// Walks from the last row to the first, so each removal renumbers only rows already
		/// visited. Example: deleted = {false, true, false, true} removes row 3, then row 1.
		/// </summary>
		internal override void RemoveRows(bool[] deleted)
		{
			ClearCache();
			int deletedLength = deleted.Length;
			for (int index = deletedLength - 1; index >= 0; index--)
			{
				if (deleted[index])
				{
					RemoveRow(index);
				}
			}
		}

		/// <summary>
		/// Storage grows on demand as runs are added, so nothing is reserved here.
		/// </summary>
		public override void EnsureCapacity(int size, float increment)
		{
			// no cap.
		}

		private string _columnName;
		private int _ordinal;
		private SpatialDataTable _table;

		/// <summary>
		/// _cached guards the position cache and _cachedICBlock the run-reference cache; both are
		/// keyed by _cacheLastStartIndexRequested.
		/// </summary>
		private bool _cached = false;
		private bool _cachedICBlock = false;
		/// <summary>
		/// Creates _storage, so it must run before any other member; the list starts with room for
		/// ten runs.
		/// </summary>
		public override void Intialize(int initialCapacity, int ordinal, SpatialDataTable table)
		{
			_storage = new InternalSortedListICBlock(10);
			_ordinal = ordinal;
			_table = table;
			ClearCache();
		}

		/// <summary>
		/// Returns null rather than default(T) for an uncovered row.
		/// </summary>
		public override object GetData(int i)
		{
			ICBlock iCBlockFound = FindICBlock(i);
			if (iCBlockFound != null)
			{
				return iCBlockFound.Value;
			}
			return null;
		}

		/// <summary>
		/// Makes the same run adjustments as the indexer setter, but null data clears the row for
		/// any T, value types included, and non-null data is cast to T.
		/// </summary>
		public override void SetData(int i, object data)
		{
			ICBlock iCBlockLow;
			ICBlock iCBlockHigh;
			ICBlock iCBlockFound = FindICBlock(i, out iCBlockLow, out iCBlockHigh);

			if (data != null)
			{
				if (iCBlockFound != null)
				{
					T foundValue = iCBlockFound.Value;
					// An equal value leaves the runs as they are.
					if (!foundValue.Equals(data))
					{
						if (i == iCBlockFound.StartIndex)
						{
							// start index 
							if (i != iCBlockFound.EndIndex)
							{
								// leave one iCBlock
								ModifyStartIndex(iCBlockFound, iCBlockFound.StartIndex + 1);
								// add new one
								if (iCBlockLow != null)
								{
									T lowValue = iCBlockLow.Value;
									if (lowValue.Equals(data))
									{
										// expand range for iCBlock low with high starting point
										ModifyEndIndex(iCBlockLow, iCBlockLow.EndIndex + 1);
										// there is nothing to do
										return;
									}
									else
									{
										AddNewICBlock((T)data, i, i);
									}
								}
								else
								{
									AddNewICBlock((T)data, i, i);
								}

							}
							else
							{
								// data, is not the same for just this row, nothing else
								// to do.
								iCBlockFound.Value = (T)data;
								return;
							}
						}
						else if (i == iCBlockFound.EndIndex)
						{
							// end index
							ModifyEndIndex(iCBlockFound, iCBlockFound.EndIndex - 1);
							if (iCBlockHigh != null)
							{
								T highValue = iCBlockHigh.Value;
								if (highValue.Equals(data))
								{
									// expand blockRange for iCBlock high with low starting point 
									ModifyStartIndex(iCBlockHigh, iCBlockHigh.StartIndex - 1);
								}
								else
								{
									// add new iCBlock
									AddNewICBlock((T)data, i, i);
								}
							}
							else
							{
								// add new iCBlock
								AddNewICBlock((T)data, i, i);
							}
						}
						else
						{
							// middle index
							// create new iCBlock separating value we are goint to add.
							int oldEndIndex = iCBlockFound.EndIndex;
							// reduce range for old iCBlock
							ModifyEndIndex(iCBlockFound, i - 1);
							AddNewICBlock(iCBlockFound.Value, i + 1, oldEndIndex);
							AddNewICBlock((T)data, i, i);
						}
					}
				}
				else
				{
					if (iCBlockLow != null)
					{
						if (iCBlockHigh != null)
						{
							T lowValue = iCBlockLow.Value;
							if (lowValue.Equals(data))
							{
								T highValue = iCBlockHigh.Value;
								if (highValue.Equals(data))
								{
									// combine both iCBlocks expanding the low one
									RemoveICBlock(iCBlockHigh.StartIndex);
									ModifyEndIndex(iCBlockLow, iCBlockHigh.EndIndex);
								}
								else
								{
									// expand low iCBlock
									ModifyEndIndex(iCBlockLow, iCBlockLow.EndIndex + 1);
								}
							}
							else
							{
								T highValue = iCBlockHigh.Value;
								if (highValue.Equals(data))
								{
									// expand high iCBlock
									ModifyStartIndex(iCBlockHigh, iCBlockHigh.StartIndex - 1);
								}
								else
								{
									// add new iCBlock
									AddNewICBlock((T)data, i, i);
								}
							}
						}
						else
						{
							T lowValue = iCBlockLow.Value;
							if (lowValue.Equals(data))
							{
								// expand low iCBlock
								ModifyEndIndex(iCBlockLow, iCBlockLow.EndIndex + 1);
							}
							else
							{
								// add new iCBlock
								AddNewICBlock((T)data, i, i);
							}
						}
					}
					else
					{
						if (iCBlockHigh != null)
						{
							T highValue = iCBlockHigh.Value;
							if (highValue.Equals(data))
							{
								// expand iCBlock high
								ModifyStartIndex(iCBlockHigh, iCBlockHigh.StartIndex - 1);
							}
							else
							{
								// add new iCBlock
								AddNewICBlock((T)data, i, i);
							}
						}
						else
						{
							// add iCBlock
							AddNewICBlock((T)data, i, i);
						}
					}
				}
			}
			else
			{
				if (iCBlockFound != null)
				{
					if (i == iCBlockFound.StartIndex)
					{
						if (i == iCBlockFound.EndIndex)
						{
							RemoveICBlock(i);
						}
						else
						{
							ModifyStartIndex(iCBlockFound, iCBlockFound.StartIndex + 1);
						}
					}
					else if (i == iCBlockFound.EndIndex)
					{
						ModifyEndIndex(iCBlockFound, iCBlockFound.EndIndex - 1);
					}
					else
					{
						int oldEndIndex = iCBlockFound.EndIndex;
						ModifyEndIndex(iCBlockFound, i - 1);
						AddNewICBlock(iCBlockFound.Value, i + 1, oldEndIndex);
					}
				}
			}
		}

		/// <summary>
		/// A row is null exactly when no run covers it; for value types, a stored default(T) does
		/// not count as null.
		/// </summary>
		public override bool IsNull(int i)
		{
			ICBlock iCBlockFound = FindICBlock(i);
			return (iCBlockFound == null);
		}

		/// <summary>
		/// Two rows match when both lookups return the same reference, which includes both rows
		/// being uncovered, or when their runs hold equal values.
		/// </summary>
		public override bool CompareWithPreviousRow(int i, int j)
		{
			ICBlock iCBlockI = FindICBlock(i);
			ICBlock iCBlockJ = FindICBlock(j);
			if (iCBlockJ == iCBlockI)
			{
				return true;
			}
			else if ((iCBlockI != null) && (iCBlockJ != null))
			{
				if (iCBlockI.Value.Equals(iCBlockJ.Value))
				{
					return true;
				}
			}
			return false;

		}

		/// <summary>
		/// A run containing row - 1 that ends before row must end at row - 1, so the check extends
		/// the run by one only when row is outside it. Nothing changes when row - 1 is uncovered.
		/// </summary>
		public override void CopyFromPreviousRow(int row)
		{
			ClearCache();
			ICBlock iCBlockI = FindICBlock(row - 1);
			if ((iCBlockI != null) && (row > iCBlockI.EndIndex))
			{
				ModifyEndIndex(iCBlockI, iCBlockI.EndIndex + 1);
			}
		}

		/// <summary>
		/// From another run-based column, the runs are copied as new ICBlock objects through the
		/// ordered Add, which skips any run whose start is already covered here. From a
		/// SpatialColumn&lt;T&gt;, each table row goes through SetData, which builds runs. Other
		/// column types leave this column unchanged.
		/// </summary>
		internal override void CopyFrom(SpatialColumnBase columnBase)
		{
			if (columnBase is SpatialColumnIC<T>)
			{
				SpatialColumnIC<T> column = (SpatialColumnIC<T>)columnBase;
				foreach (ICBlock iCBlockItem in column._storage)
				{
					AddNewICBlock(iCBlockItem.Value, iCBlockItem.StartIndex, iCBlockItem.EndIndex);
				}
			}
			else if (columnBase is SpatialColumn<T>)
			{
				SpatialColumn<T> column = (SpatialColumn<T>)columnBase;
				for (int i = 0; i < _table.RowCount; i++)
				{
					SetData(i, column.GetData(i));
				}
			}

		}

		internal override void CopyFrom(SpatialColumnBase columnBase, SpatialRow[] newOrder)
		{
			ClearCache();
			throw new NotImplementedException("CopyFrom with new order is not implemented!");
		}

		/// <summary>
		/// New runs enter storage through the ordered Add, which keeps storage sorted by
		/// StartIndex.
		/// </summary>
		private void AddNewICBlock(T value, int startIndex, int endIndex)
		{
			ClearCache();
			ICBlock iCBlock = new ICBlock(value, startIndex, endIndex);
			_storage.Add(iCBlock);
		}
	}
}
