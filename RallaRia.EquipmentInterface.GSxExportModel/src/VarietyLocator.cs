using System;
using System.Collections;
using System.Globalization;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// Variety location map for a field, crop and season.
	/// </summary>
	public class VarietyLocator : IBucketItem
	{
		#region [ class VarietyLocatorGrid ]

		/// <summary>
		/// grid with which to show under the geometry tab
		/// </summary>
		public class VarietyLocatorGrid : IPrescriptionGrid
		{
			/// <summary>
			/// block size
			/// </summary>
			private static readonly int _blockSize = 10;
			/// <summary>
			/// cell size
			/// </summary>
			private static readonly BaseNumber _cellSize = new BaseNumber(3, UnitSystemManager.Instance.UnitOfMeasures["m"]);

			/// <summary>
			/// block row and column counts
			/// </summary>
			private int _blockRowCount;
			private int _blockColumnCount;

			private int _currentCellRow;
			private int _currentBlockRow;
			private int _currentBlockColumn;
			// bump current cell column to -1 so that first one will be 0
			private int _currentCellColumn = -1;

			/// <summary>
			/// Starts empty so the first resize has nothing to copy.
			/// </summary>
			private int[][] _grid = new int[0][];


			#region [ Properties ]

			/// <summary>
			/// block size
			/// </summary>
			public int BlockSize
			{
				get
				{
					return _blockSize;
				}
			}

			/// <summary>
			/// cell size
			/// </summary>
			public BaseNumber CellSize
			{
				get
				{
					return _cellSize;
				}
			}
			
			/// <summary>
			/// block row count
			/// </summary>
			public int BlockRowCount
			{
				get
				{
					return _blockRowCount;
				}
				set
				{
					_blockRowCount = value;
					ResizeGrid();
				}
			}

			/// <summary>
			/// block column count
			/// </summary>
			public int BlockColumnCount
			{
				get
				{
					return _blockColumnCount;
				}
				set
				{
					_blockColumnCount = value;
					ResizeGrid();
				}
			}

			private void ResizeGrid()
			{
				int[][] oldGrid = _grid;
				// Outer arrays are columns and inner arrays rows; 2 block columns and 4 block rows
				// give 20 arrays of 40 cells.
				_grid = new int[BlockSize * _blockColumnCount][];
				for (int index = 0;
					index < (BlockSize * _blockColumnCount);
					index++)
				{
					_grid[index] = new int[
						BlockSize * _blockRowCount];
					// Cells within the overlap of old and new sizes are kept; the rest start at 0.
					if (index < oldGrid.GetLength(0))
					{
						Array.Copy(oldGrid[index], 0,
							_grid[index], 0,
							Math.Min(
								oldGrid[index].Length,
								BlockSize * _blockRowCount));
					}
				}
			}
			#endregion

			#region IPrescriptionGrid Members

			/// <summary>
			/// Default constructor
			/// </summary>
			public VarietyLocatorGrid()
			{

			}
			/// <summary>
			/// reset all values for the move operations.
			/// </summary>
			public void Reset()
			{
				_currentCellRow = 0;
				// -1 makes the next MoveNext land on cell 0.
				_currentCellColumn = -1;
				_currentBlockRow = 0;
				_currentBlockColumn = 0;
			}

			/// <summary>
			/// End gets called at the end of a grid guide
			/// (right after the final call to MoveNext)
			/// </summary>
			public void End()
			{

			}

			/// <summary>
			/// Move to next cell position
			/// </summary>
			/// <returns></returns>
			public bool MoveNext()
			{
				// Same traversal as the prescription grid: cell columns, cell rows, block columns,
				// then block rows.
				_currentCellColumn++;
				if (_currentCellColumn >= BlockSize)
				{
					_currentCellColumn = 0;
					_currentCellRow++;
					if (_currentCellRow >= BlockSize)
					{
						_currentCellRow = 0;
						_currentBlockColumn++;
						if (_currentBlockColumn >= _blockColumnCount)
						{
							_currentBlockColumn = 0;
							_currentBlockRow++;
						}
					}
				}
				// False once all block rows are used; a grid with no block rows yields no cells.
				return _currentBlockRow < _blockRowCount;
			}

			/// <summary>
			/// Set value of the cell 
			/// </summary>
			/// <param name="value"></param>
			public void SetCellValue(int value)
			{
				if (_currentCellRow >= BlockSize)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of cell rows."));
				}
				if (_currentCellColumn >= BlockSize)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of cell columns."));
				}
				if (_currentBlockRow >= _blockRowCount)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of block rows."));
				}
				if (_currentBlockColumn >= _blockColumnCount)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of block columns."));
				}
				// Converts the block and cell position to absolute indexes; cell row 5 in block
				// row 1 is row 15.
				int columnNumber = _currentCellColumn + _currentBlockColumn * BlockSize;
				int rowNumber = _currentCellRow + _currentBlockRow * BlockSize;

				// Called before the first MoveNext, the column is -1 and the write throws.
				_grid[columnNumber][rowNumber] = value;
			}

			/// <summary>
			/// Return the current cell value
			/// </summary>
			/// <returns></returns>
			public int GetCellValue()
			{
				if (_currentCellRow >= BlockSize)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of cell rows."));
				}
				if (_currentCellColumn >= BlockSize)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of cell columns."));
				}
				if (_currentBlockRow >= _blockRowCount)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of block rows."));
				}
				if (_currentBlockColumn >= _blockColumnCount)
				{
					ExceptionManager.Throw(new System.IndexOutOfRangeException("Moved past the number of block columns."));
				}
				int columnNumber = _currentCellColumn + _currentBlockColumn * BlockSize;
				int rowNumber = _currentCellRow + _currentBlockRow * BlockSize;

				// Cells never set read as 0.
				return _grid[columnNumber][rowNumber];
			}

			#endregion
		}
		#endregion

		/// <summary>
		/// Grid
		/// </summary>
		private IPrescriptionGrid _grid = new VarietyLocatorGrid();

		/// <summary>
		/// Minimum longitude
		/// </summary>
		private VariableNumber _minLongitude;
		/// <summary>
		/// Maximum longitude
		/// </summary>
		private VariableNumber _maxLongitude;
		/// <summary>
		/// Minimum latitude
		/// </summary>
		private VariableNumber _minLatitude;
		/// <summary>
		/// Maximum latitude
		/// </summary>
		private VariableNumber _maxLatitude;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="field">field</param>
		/// <param name="crop">crop</param>
		/// <param name="season">season</param>
		public VarietyLocator(Field field,Crop crop,int season)
		{
			if (field == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Field));
			if (crop == null) ExceptionManager.Throw(new ArgumentNullException("Crop"));
			this._field = field;
			this._crop = crop;
			// Season has no range check here or in its setter.
			this._season = season;
		}
		public Type GetBucketType()
		{
			return GetType();
		}

		/// <summary>
		/// grid
		/// </summary>
		public IPrescriptionGrid Grid
		{
			get
			{
				return _grid;
			}
			// A null grid is refused; a new grid also brings its own block and cell size.
			set
			{
				if (value == null) ExceptionManager.Throw(new ArgumentNullException("Grid"));
				_grid = value;
			}
		}
		/// <summary>
		/// Field that this VarietyLocator is for.
		/// </summary>
		private Field _field;
		public Field Field
		{
			get{ return _field; }
			set
			{ 
				if (value == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Field));
				_field = value;
			}
		}

		/// <summary>
		/// Crop that this VarietyLocator is for
		/// </summary>
		private Crop _crop;
		public Crop Crop
		{
			get{ return _crop; }
			set
			{ 
				if (value == null) 
				{
					ExceptionManager.Throw(new ArgumentNullException("Crop"));
				}
				this._crop = value;
			}
		}

		
		/// <summary>
		/// season
		/// </summary>
		private int _season;
		public int Season
		{
			get{ return _season; }
			set { _season = value; }
		}

		/// <summary>
		/// Minimum Latitide
		/// </summary>
		public VariableNumber MinLatitude
		{
			get { return _minLatitude; }
			set
			{
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Strings.minLatitude));
				}
				if (string.Compare(value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new ArgumentException(Strings.minLatRep));
				}
				_minLatitude = value;
			}
		}

		/// <summary>
		/// Maximum latitude
		/// </summary>
		public VariableNumber MaxLatitude
		{
			get { return _maxLatitude; }
			set
			{
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Strings.maxLatitude));
				}
				if (string.Compare(value.Representation.DomainID, "vrLatitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new ArgumentException(Strings.maxLatRep));
				}
				_maxLatitude = value;
			}
		}

		/// <summary>
		/// Minimum longitude
		/// </summary>
		public VariableNumber MinLongitude
		{
			get { return _minLongitude; }
			set 
			{ 
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Strings.minLongitude));
				}
				if (string.Compare(value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new ArgumentException(Strings.minLonRep));
				}
				_minLongitude = value; 
			}
		}

		/// <summary>
		/// Maximum longitude
		/// </summary>
		public VariableNumber MaxLongitude
		{
			get { return _maxLongitude; }
			set 
			{ 
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Strings.maxLongitude));
				}
				if (string.Compare(value.Representation.DomainID, "vrLongitude", true, CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new ArgumentException(Strings.maxLonRep));
				}
				_maxLongitude = value; 
			}
		}

		/// <summary>
		/// block size
		/// </summary>
		public int BlockSize
		{
			get
			{
				return _grid.BlockSize;
			}
		}

		/// <summary>
		/// cell size
		/// </summary>
		public BaseNumber CellSize
		{
			get
			{
				return _grid.CellSize;
			}
		}

		/// <summary>
		/// Adds a variety to the collection of varieties
		/// </summary>
		/// <param name="variety"></param>
		public void AddVariety(int variety)
		{
			// At most 250 varieties; the 251st add throws and duplicates count toward the limit.
			if (_varieties.Count >= 250)
			{
				ExceptionManager.Throw(new ApplicationException(Strings.TooManyVarieties));
			}
			_varieties.Add(variety);
		}

		/// <summary>
		/// Array of varieties added
		/// </summary>
		/// <returns></returns>
		public int[] Varieties
		{
			get
			{
				// A fresh copy each call; editing it leaves the stored varieties unchanged.
				return this._varieties.ToArray(typeof(int)) as int[];
			}
		}

		/// <summary>
		/// Number of blocks horizontally
		/// </summary>
		public int HorizontalBlockCount
		{
			get 
			{
				return _grid.BlockColumnCount;
			}

			set 
			{  
				// Zero or negative counts are refused before they reach the grid's resize.
				if (value <= 0) ExceptionManager.Throw(new ArgumentOutOfRangeException("HorizontalBlockCount",value,"The value must be greater than 0"));
				_grid.BlockColumnCount = value;
			}
		}

		/// <summary>
		/// Number of blocks vertically
		/// </summary>
		public int VerticalBlockCount
		{
			get 
			{
				return _grid.BlockRowCount;
			}

			set 
			{ 
				if (value <= 0) ExceptionManager.Throw(new ArgumentOutOfRangeException("VerticalBlockCount",value,"The value must be greater than 0"));
				_grid.BlockRowCount = value;
			}
		}
		private ArrayList _varieties = new ArrayList();
	}
}
