/*
 * Holds a variety locator for export: a field, crop and season, geographic bounds, a list of up to
 * 250 variety numbers, and a grid of integer cell values. The grid is a nested VarietyLocatorGrid
 * with the same block layout and cursor order as the prescription grid, but with 3 m cells: call
 * Reset, then MoveNext before each GetCellValue or SetCellValue. Setting HorizontalBlockCount or
 * VerticalBlockCount resizes the grid and keeps existing values where they still fit.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;


namespace RallaRia.EIC.Models.GSx.Export
{
	/// <summary>
	/// Class containing the 'VarietyLocator' data
	/// </summary>
	public class VarietyLocator : IBucketItem
	{

		/// <summary>
		/// Untyped list of the Int32 variety numbers added through AddVariety, kept in insertion
		/// order.
		/// </summary>
		private ArrayList _varieties		= new ArrayList();
		/// <summary>
		/// BlockSize, CellSize and both block counts are read through this grid, so replacing it
		/// replaces those as well.
		/// </summary>
		private IPrescriptionGrid _grid		= new VarietyLocatorGrid();
		private VariableNumber _minLongitude;
		private VariableNumber _maxLongitude;
		private VariableNumber _minLatitude;
		private VariableNumber _maxLatitude;
		private Field _field;
		private Crop _crop;
		/// <summary>
		/// Not validated; any integer is accepted here and by the Season setter.
		/// </summary>
		private int _season;

		/// <summary>
		/// A constructor setting required parameters
		/// </summary>
		/// <param name="field"></param>
		/// <param name="crop"></param>
		/// <param name="season"></param>
		public VarietyLocator(Field field,Crop crop, int season)
		{
			if (field == null)
			{
				throw new ArgumentNullException(Models.Field);
			}
			if (crop == null)
			{
				throw new ArgumentNullException("Crop");
			}
			this._field = field;
			this._crop = crop;
			this._season = season;
		}

		public Type GetBucketType()
		{
			return this.GetType();
		}

		/// <summary>
		/// Get or set the varietyLocator's grid.
		/// </summary>
		public IPrescriptionGrid Grid
		{
			get { return this._grid; }
			set
			{
				// Assigning a new grid replaces the previous cell values and block counts with
				// those of the new grid.
				if (value == null)
				{
					throw new ArgumentNullException("Grid");
				}
				this._grid = value;
			}
		}

		/// <summary>
		/// Field object
		/// </summary>
		public Field Field
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(Models.Field);
				}
				this._field = value;
			}
			get
			{
				return this._field;
			}
		}

		/// <summary>
		/// Crop object
		/// </summary>
		public Crop Crop
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Crop");
				}
				this._crop = value;
			}
			get
			{
				return this._crop;
			}
		}

		/// <summary>
		/// Season
		/// </summary>
		public int Season
		{
			set
			{
				this._season = value;
			}
			get
			{
				return this._season;
			}
		}


		/// <summary>
		/// Min latitude
		/// </summary>
		public VariableNumber MinLatitude
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(Models.minLatitude);
				}
				// Latitude bounds need the latitude domain, compared ignoring letter case.
				if (String.Compare(value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
				{
					throw new ArgumentException(Models.minLatRep);
				}
				this._minLatitude = value;
			}
			get
			{
				return this._minLatitude;
			}
		}
		
		/// <summary>
		/// Max latitude
		/// </summary>
		public VariableNumber MaxLatitude
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(Models.maxLatitude);
				}
				if (String.Compare(value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
				{
					throw new ArgumentException(Models.maxLatRep);
				}
				this._maxLatitude = value;
			}
			get
			{
				return this._maxLatitude;
			}
		}

		/// <summary>
		/// Min longitude
		/// </summary>
		public VariableNumber MinLongitude
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(Models.minLongitude);
				}
				// Longitude bounds need the longitude domain, also compared ignoring case.
				if (String.Compare(value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
				{
					throw new ArgumentException(Models.minLonRep);
				}
				this._minLongitude = value;
			}
			get
			{
				return this._minLongitude;
			}
		}

		/// <summary>
		/// Max longitude
		/// </summary>
		public VariableNumber MaxLongitude
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(Models.maxLongitude);
				}
				if (String.Compare(value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
				{
					throw new ArgumentException(Models.maxLonRep);
				}
				this._maxLongitude = value;
			}
			get
			{
				return this._maxLongitude;
			}
		}

		/// <summary>
		///  Size of one side of the square making up one block.
		/// </summary>
		public int BlockSize
		{
			get { return this._grid.BlockSize; }
		}

		/// <summary>
		/// Size of one side of a cell
		/// </summary>
		public BaseNumber CellSize
		{
			get { return this._grid.CellSize; }
		}

		/// <summary>
		/// Add a variety
		/// </summary>
		/// <param name="variety"></param>
		public void AddVariety(Int32 variety)
		{
			// The list holds at most 250 entries, so the 251st call throws; duplicate variety
			// numbers are not checked.
			if (this._varieties.Count >= 250)
			{
				throw new System.ApplicationException(Models.TooManyVarieties);
			}
			this._varieties.Add(variety);
		}

		/// <summary>
		/// array of varieties
		/// </summary>
		public Int32[] Varieties
		{
			get
			{
				// Returns a new array on each read, separate from the stored list.
				return this._varieties.ToArray(typeof(Int32)) as Int32[];
			}
		}
	
		/// <summary>
		/// Horizontal block count
		/// </summary>
		public int HorizontalBlockCount
		{
			get { return Grid.BlockColumnCount; }
			set
			{
				// Only positive counts reach the grid, which resizes at once.
				if (value  <= 0)
				{
					throw new ArgumentOutOfRangeException("HorizontalBlockCount", value, "The value must be greater than 0");
				}

				Grid.BlockColumnCount = value;
			}
		}

		/// <summary>
		/// Vertical block count
		/// </summary>
		public int VerticalBlockCount
		{
			get { return Grid.BlockRowCount; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("VerticalBlockCount", value, "The value must be greater than 0");
				}

				Grid.BlockRowCount = value;
			}
		}
		
		/// <summary>
		/// Class containing the variety locator's grid
		/// </summary>
		public class VarietyLocatorGrid : IPrescriptionGrid
		{
			// Number of cells in a block in each dimension
			private static readonly int _blockSize = 10;

			// Size of each cell in the grid.
			private static readonly BaseNumber _cellSize = new BaseNumber(3, UnitSystemManager.Instance.UnitOfMeasures["m"]);

			/// <summary>
			/// Block counts per axis; each block is BlockSize by BlockSize cells.
			/// </summary>
			private int _blockRowCount;
			private int _blockColumnCount;
			private int _currentCellRow;
			private int _currentBlockRow;
			private int _currentBlockColumn;
			/// <summary>
			/// -1 places the cursor before the first cell, so MoveNext must run before the first
			/// read or write.
			/// </summary>
			private int _currentCellColumn = -1;
			/// <summary>
			/// Indexed by global cell column first and global cell row second.
			/// </summary>
			private int[][] _grid = new Int32[][] {};

			/// <summary>
			/// Restores the starting cursor position; stored values remain.
			/// </summary>
			public void Reset()
			{
				this._currentCellRow = 0;
				this._currentCellColumn = -1;
				this._currentBlockRow = 0;
				this._currentBlockColumn = 0;
			}

			public void End()
			{
			}

			/// <summary>
			/// Visits cells across a cell row, down the block, across the block columns, then down
			/// the block rows. With BlockSize 10, the eleventh call reaches cell column 0, row 1 of
			/// the first block.
			/// </summary>
			public bool MoveNext()
			{
				this._currentCellColumn += 1;
				if (this._currentCellColumn >= this.BlockSize)
				{
					this._currentCellColumn = 0;
					this._currentCellRow += 1;
					if (this._currentCellRow >= this.BlockSize)
					{
						this._currentCellRow = 0;
						this._currentBlockColumn += 1;
						if (this._currentBlockColumn >= this._blockColumnCount)
						{
							this._currentBlockColumn = 0;
							this._currentBlockRow += 1;
						}
					}
				}
				// Returns false when the cursor leaves the last block row.
				return this._currentBlockRow < this._blockRowCount;
			}

			public void SetCellValue(int value)
			{
				if (this._currentCellRow >= this.BlockSize)
				{
					throw new IndexOutOfRangeException("Moved past the number of cell rows.");
				}
				if (this._currentCellColumn >= this.BlockSize)
				{
					throw new IndexOutOfRangeException("Moved past the number of cell columns.");
				}
				// After MoveNext has returned false this check fails, so no value is written past
				// the end.
				if (this._currentBlockRow >= this._blockRowCount)
				{
					throw new IndexOutOfRangeException("Moved past the number of block rows.");
				}
				if (this._currentBlockColumn >= this._blockColumnCount)
				{
					throw new IndexOutOfRangeException("Moved past the number of block columns.");
				}

				int column = this._currentCellColumn + (this._currentBlockColumn * this.BlockSize);
				// For example, cell row 4 in block row 1 becomes global row 14.
				int row = this._currentCellRow + (this._currentBlockRow * this.BlockSize);	
				this._grid[column][row] = value;
			}

			public int GetCellValue()
			{
				if (this._currentCellRow >= this.BlockSize)
				{
					throw new IndexOutOfRangeException("Moved past the number of cell rows.");
				}
				if (this._currentCellColumn >= this.BlockSize)
				{
					throw new IndexOutOfRangeException("Moved past the number of cell columns.");
				}
				if (this._currentBlockRow >= this._blockRowCount)
				{
					throw new IndexOutOfRangeException("Moved past the number of block rows.");
				}
				if (this._currentBlockColumn >= this._blockColumnCount)
				{
					throw new IndexOutOfRangeException("Moved past the number of block columns.");
				}

				int column = this._currentCellColumn + (this._currentBlockColumn * this.BlockSize);
				int row = this._currentCellRow + (this._currentBlockRow * this.BlockSize);
				return this._grid[column][row];
			}

			public int BlockSize
			{
				get { return _blockSize; }
			}

			public BaseNumber CellSize
			{
				// 3 m per cell, so a 10-cell block is 30 m on a side.
				get { return _cellSize; }
			}

			public int BlockRowCount
			{
				get { return this._blockRowCount; }
				set
				{
					// Each change reallocates the arrays right away.
					this._blockRowCount = value;
					this.ResizeGrid();
				}
			}

			public int BlockColumnCount
			{
				get { return this._blockColumnCount; }
				set
				{
					this._blockColumnCount = value;
					this.ResizeGrid();
				}
			}

			private void ResizeGrid()
			{
				int[][] newGrid = this._grid;
				// New size is BlockSize times the column count arrays of BlockSize times the row
				// count cells, all zero at first.
				this._grid = new Int32[this.BlockSize * this._blockColumnCount][];
				for (int row = 0; row < (this.BlockSize * this._blockColumnCount); row++)
				{
					this._grid[row] = new Int32[this.BlockSize * this._blockRowCount];
					// Only columns present in the old grid are copied, cut to the new height when
					// it shrank.
					if (row < newGrid.GetLength(0))
					{
						Array.Copy(newGrid[row], 0, this._grid[row], 0, Math.Min(newGrid[row].Length, (this.BlockSize * this._blockRowCount)));
					}
				}
			}
		} // VarietyLocatorGrid
	} // VarietyLocator
}
