using System;
using System.Collections;
using System.Globalization;
using RallaRia.EquipmentInterface.DomainModel;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// Variable Rate Prescription Information
	/// </summary>
	public class Prescription : IBucketItem
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="field">field</param>
		/// <param name="representation">rate representation</param>
		public Prescription(Field field, VariableRepresentation representation)
		{
			if (field == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Field));
			if (representation == null) ExceptionManager.Throw(new ArgumentNullException("Representation"));
			_field = field;
			_representation = representation;
			// Source and target units both start as the metric default of the representation; only
			// the target can be changed later.
			_sourceUnitOfMeasure = representation.UnitOfMeasureDefaults[UnitSystemManager.Instance.UnitOfMeasureSystems["umsMetric"]].UnitOfMeasure;
			_targetUnitOfMeasure = representation.UnitOfMeasureDefaults[UnitSystemManager.Instance.UnitOfMeasureSystems["umsMetric"]].UnitOfMeasure;
		}

		public Type GetBucketType()
		{
			return GetType();
		}

        /// <summary>
        /// fileName for prescription
        /// </summary>
        private String _fileName = string.Empty;

        /// <summary>
        /// gets/sets fileName for prescription.  Adheres to the bucket FileName limits
        /// with respect to length (max 255 character) and legal characters.
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                // An empty name is rejected as if it were null, since no usable file name is left.
                if (value == null
                    || value == string.Empty)
                {
                    ExceptionManager.Throw(
                        new ArgumentNullException("FileName"));
                }
                // if there's any illegal characters in the file name,then crazy
                // bad behavior will result on the display side.  
                // Make sure that this is a valid legacy file name 
                // (bucket doesn't make this guarantee at the API level)
                _fileName = StringValidation.MakeValidLegacyString(value);
                // trim it down to 255 characters if it breaks this limit.
                // This is the limit listed in the ExportModel SDD.
                if (_fileName.Length > 255)
                {
                    // Keeps the first 255 characters; a cleaned name of 300 characters loses its
                    // last 45.
                    _fileName = _fileName.Substring(0, 255);
                }
            }
        }

		/// <summary>
		/// block size
		/// </summary>
		public int BlockSize
		{
			get
			{
				// Block and cell size come from the grid, so replacing Grid changes both.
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
		/// grid
		/// </summary>
		public IPrescriptionGrid Grid
		{
			get
			{
				return _grid;
			}
			set
			{
				// A null grid is refused, so the properties that read the grid can rely on it.
				if (value == null) ExceptionManager.Throw(new ArgumentNullException("Grid"));
				_grid = value;
			}
		}

		//_grid must be implemented because the array cannot have empty elements.
		private IPrescriptionGrid _grid = new PrescriptionGrid();

		/// <summary>
		/// Field that this prescription is for.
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
        /// Prescription name
        /// </summary>
        /// 
        private string _name;
        public string Name
        {
            get { return _name; }                

            // name must only contain valid legacy name characters.  Will throw if not
            set
            {
                if (value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException("PrescriptionName"));
                }
                // Cleaned the same way as file names; unlike FileName, an empty string is accepted
                // here.
                _name = StringValidation.MakeValidLegacyName(value);
            }
        }

        /// <summary>
        /// Sizing system desired by the user
        /// </summary>
        private UnitOfMeasure _targetUnitOfMeasure;
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get{ return _targetUnitOfMeasure; }
            set
            {
                if (value == null) ExceptionManager.Throw(new ArgumentNullException("TargetUnitOfMeasure"));
                _targetUnitOfMeasure = value;
            }
        }

		/// <summary>
		/// Sizing system chosen the applicator
		/// </summary>
        private UnitOfMeasure _sourceUnitOfMeasure;
		public UnitOfMeasure SourceUnitOfMeasure
		{
			get{ return _sourceUnitOfMeasure; }
		}

		/// <summary>
		/// Variable rate representation
		/// </summary>
        private VariableRepresentation _representation;
		public VariableRepresentation Representation
		{
			get{ return _representation; }
		}
		
		/// <summary>
		/// Default rate for the prescription
		/// </summary>
        private VariableNumber _defaultRate;
		public VariableNumber DefaultRate
		{
			get{ return _defaultRate; }
			set
			{
				if (value == null) ExceptionManager.Throw(new ArgumentNullException("DefaultRate"));
				_defaultRate = value;
			}
		}

        /// <summary>
        /// Minimum latitude
        /// </summary>
        private VariableNumber _minLatitude;
        public VariableNumber MinLatitude
        {
            get { return _minLatitude; }
            set
            {
                if (value == null)
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.minLatitude));
                }
                // The domain match ignores case and culture, so "VRLATITUDE" also passes.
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
        private VariableNumber _maxLatitude;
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
		private VariableNumber _minLongitude;
		public VariableNumber MinLongitude
		{
			get { return _minLongitude; }
			set 
			{ 
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Strings.minLongitude));
				}
				// Longitude bounds must carry the longitude domain; a latitude value is rejected
				// even if its number looks right.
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
		private VariableNumber _maxLongitude;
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
		/// Adds a rate to the collection of rates.
		/// When added, the first order of business is to ensure that its 
		/// VariableNumber's Representation.DomainID is the same as the
		/// prescription's VariableRepresentation.DomainID.
		/// </summary>
		/// <param name="vn"></param>
		public void AddRate(VariableNumber vn)
		{
			if (vn == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("VariableNumber"));
			}
			// The rate check is case-sensitive, unlike the bounds checks, and has no upper limit
			// on the number of rates.
			if (vn.Representation.DomainID != this._representation.DomainID)
			{
				ExceptionManager.Throw(new ArgumentException(Strings.rateRep));
			}
			_rates.Add(vn);
		}

		/// <summary>
		/// Array of current prescription rates added.
		/// </summary>
		/// <returns></returns>
		public VariableNumber[] Rates
		{
			get
			{
				// Returns a new array each call; changing it leaves the stored rates untouched.
				return this._rates.ToArray(typeof(VariableNumber)) as VariableNumber[];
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
				// Zero is refused, so a grid always has at least one block each way once set
				// through here.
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

		/// <summary>
		/// prescription product
		/// </summary>
		private Product _product;
		public Product Product
		{
			get{ return _product; }
			set 
			{ 
				if (value == null) ExceptionManager.Throw(new ArgumentNullException(Strings.Product));
				_product = value;
			}
		}

		/// <summary>
		/// Application type Id
		/// </summary>
		public int ApplicationId
		{
			get
			{
				// The three codes are written side by side as decimal digits and then parsed;
				// operation 1, unit 2 and rate 0 give 120. A multi-digit code shifts the others,
				// and a result beyond int range makes Convert throw.
				string myVal = string.Format("{0}{1}{2}",
					(int)OperationType,
					(int)GSxUtilities.RateUnitFromSourceUnitOfMeasure(SourceUnitOfMeasure),
					(int)RateType);

				return Convert.ToInt32(myVal);

			}
		}

		/// <summary>
		/// Type of rate
		/// </summary>
		private RateType _rateType = RateType.Mapped;
		public RateType RateType
		{
			get { return _rateType; }
			set 
			{ 
				// Only Mapped is accepted, so it is the only rate type that can reach
				// ApplicationId.
				if (value != RateType.Mapped)
				{
					ExceptionManager.Throw(new ArgumentOutOfRangeException("RateType",value,"Only mapped rate types are supported for prescriptions"));
				}
				_rateType = value; 
			}
		}

		/// <summary>
		/// Type of operation
		/// </summary>
		private OperType _operationType = OperType.Variable;
		public OperType OperationType
		{
			get { return _operationType; }
			set { _operationType = value; }
		}

		/// <summary>
		/// Product rate category
		/// </summary>
		public ProductCategory ProductCategory
		{
			get
			{
				// Checked in this order; the first matching product class wins, and a null product
				// gives None.
				if (Product is Fertilizer)
				{
					return ProductCategory.Fertilizer;
				}
				if (Product is Pesticide)
				{
					return ProductCategory.Pesticide;
				}
				if (Product is TankMix)
				{
					return ProductCategory.TankMix;
				}
				if (Product is CropVariety)
				{
					return ProductCategory.Hybrid;
				}

				return ProductCategory.None;
			}
		}	

		/// <summary>
		/// Product type
		/// </summary>
		public int ProductType
		{
			get
			{
				// A variety reports its crop tag, fertilizers and pesticides their type tag; other
				// products, tank mixes included, give 0.
				if (Product is CropVariety)
				{
					return ((CropVariety)Product).Crop.Tag;
				}
				if (Product is Fertilizer)
				{
					return ((Fertilizer)Product).FertilizerType.Tag;
				}
				if (Product is Pesticide)
				{
					return ((Pesticide)Product).PesticideType.Tag;
				}

				return 0;
			}
		}

		/// <summary>
		/// Product Id
		/// </summary>
		public int ProductId
		{
			get 
			{
				// Throws when no product has been set.
				return Product.Tag; 
			}
		}

		private ArrayList _rates = new ArrayList();

		
		#region [ class PrescriptionGrid ]

		/// <summary>
		/// grid with which to show under the geometry tab
		/// </summary>
        public class PrescriptionGrid : IPrescriptionGrid
        {
            /// <summary>
            /// block size in cell count
            /// </summary>
            private static readonly int _blockSize = 10;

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
            /// Every cell is 80 dm, which is 8 m, so one 10-cell block spans 80 m each way.
            /// </summary>
            private static readonly BaseNumber _cellSize = new BaseNumber(80, UnitSystemManager.Instance.UnitOfMeasures["dm"]); 

            /// <summary>
            /// Starts empty so ResizeGrid has a zero-length old grid to copy from.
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
                // The outer index is the column and the inner one the row; 3 block columns and 2
                // block rows give 30 arrays of 20 cells.
                _grid = new int[BlockSize * _blockColumnCount][];
                for (int index = 0;
                    index < (BlockSize * _blockColumnCount);
                    index++)
                {
                    _grid[index] = new int[
                            BlockSize * _blockRowCount];
                    // Existing cells keep their values where both sizes overlap; new cells start
                    // at 0 and cells beyond the new size are dropped.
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
            public PrescriptionGrid()
            { }

            /// <summary>
            /// reset all values for the move operations.
            /// </summary>
            public void Reset()
            {
                _currentCellRow = 0;
                // Back to -1, so the next MoveNext lands on the first cell.
                _currentCellColumn = -1;
                _currentBlockRow = 0;
                _currentBlockColumn = 0;
            }

            /// <summary>
            /// End gets called at the end of a grid guide
            /// (right after the final call to MoveNext)
            /// </summary>
            public void End()
            { }

            /// <summary>
            /// Move to next cell position
            /// </summary>
            /// <returns></returns>
            public bool MoveNext()
            {
                // Walks cells column by column within a row of a block, then rows of the block,
                // then blocks left to right, then down a block row.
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
                // Reports false once past the last block row; with zero block rows even the first
                // call returns false.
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
                // Block-relative cell positions become absolute grid indexes; cell column 3 in
                // block column 2 is column 23.
                int columnNumber = _currentCellColumn + _currentBlockColumn * BlockSize;
                int rowNumber = _currentCellRow + _currentBlockRow * BlockSize;

                // Called before the first MoveNext, the column is still -1 and the array access
                // throws.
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

                // Reads the cell MoveNext last reached; it holds 0 until set.
                return _grid[columnNumber][rowNumber];
            }

            #endregion
        }
		#endregion
	}


}
