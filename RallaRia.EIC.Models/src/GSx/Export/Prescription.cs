/*
 * Holds one prescription for export: the field, product and operation, a variable representation
 * whose domain every rate must share, geographic bounds, and a grid of integer cell values. The
 * cell values live in a nested PrescriptionGrid. It is laid out in square blocks of cells and is
 * read or written through a cursor: call Reset, then MoveNext before each GetCellValue or
 * SetCellValue. Setting HorizontalBlockCount or VerticalBlockCount resizes that grid and keeps
 * existing values where they still fit. ApplicationId, ProductType and ProductId are worked out on
 * each read from the current settings and product.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.Common;
using StringValidation = RallaRia.Utilities.StringValidation;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Export
{
	/// <summary>
	/// Class containing the 'Prescription' data
	/// </summary>
	public class Prescription : IBucketItem
	{
		/// <summary>
		/// Only RateType.mapped is accepted by the setter, so this stays mapped; its integer value
		/// is the last part of ApplicationId.
		/// </summary>
		private RateType _rateType					= RateType.mapped;
		/// <summary>
		/// Its integer value is the first part of ApplicationId.
		/// </summary>
		private OperType _operationType				= OperType.Seeding;
		private string _fileName					= String.Empty;

		/// <summary>
		/// Both units start from the same representation default, but only the target unit has a
		/// setter, so the source unit stays as the constructor set it.
		/// </summary>
		private UnitOfMeasure _sourceUnitOfMeasure;
		private UnitOfMeasure _targetUnitOfMeasure;

		private string _name;
		private VariableNumber _defaultRate;

		/// <summary>
		/// Untyped list that only receives VariableNumber entries through AddRate.
		/// </summary>
		private ArrayList _rates					= new ArrayList();      

		/// <summary>
		/// BlockSize, CellSize and both block counts are read from whichever grid is currently
		/// assigned here.
		/// </summary>
		private IPrescriptionGrid _grid = new PrescriptionGrid();

		private Product _product;
		private VariableNumber _minLongitude;
		private VariableNumber _maxLongitude;
		private VariableNumber _minLatitude;
		private VariableNumber _maxLatitude;
		private VariableRepresentation _representation;
		private Field _field;


		/// <summary>
		/// A constructor setting required parameters
		/// </summary>
		/// <param name="field"></param>
		/// <param name="representation"></param>
		public Prescription(Field field, VariableRepresentation representation)
		{
			if (field == null)
			{
				throw new ArgumentNullException(Models.Field);
			}
			if (representation == null)
			{
				throw new ArgumentNullException("Representation");
			}
			this._field = field;
			this._representation = representation;

			// Takes the representation's default unit under the metric unit system, so source and
			// target start out equal.
			this._sourceUnitOfMeasure = representation.UnitOfMeasureDefaults[UnitSystemManager.Instance.UnitOfMeasureSystems["umsMetric"]].UnitOfMeasure;
			this._targetUnitOfMeasure = representation.UnitOfMeasureDefaults[UnitSystemManager.Instance.UnitOfMeasureSystems["umsMetric"]].UnitOfMeasure;
		}

		public Type GetBucketType()
		{
			return this.GetType();
		}

		/// <summary>
		/// File name
		/// </summary>
		public string FileName
		{
			set
			{
				// Empty text is rejected like null. The legacy-string conversion runs first, so
				// the 255-character limit applies to its result; for example, a 300-character
				// result keeps its first 255 characters.
				if ((value == null) || (value == String.Empty))
				{
					throw new ArgumentNullException("FileName");
				}
				this._fileName = StringValidation.MakeValidLegacyString(value);
				
				if (this._fileName.Length > 255)
				{
					this._fileName = this._fileName.Substring(0,255);
				}
			}
			get
			{
				return this._fileName;
			}
		}

		/// <summary>
		///  Size of one side of the square making up one block.
		/// </summary>
		public int BlockSize
		{
			get { return Grid.BlockSize; }
		}

		/// <summary>
		/// Size of one side of a cell
		/// </summary>
		public BaseNumber CellSize
		{
			get { return Grid.CellSize; }
		}

		/// <summary>
		/// Get or set the prescription's grid.
		/// </summary>
		public IPrescriptionGrid Grid
		{
			// Assigning a new grid replaces the cell values and block counts with those of the new
			// grid.
			get { return this._grid; }
			set
			{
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
		/// Prescription name
		/// </summary>
		public string Name
		{
			set
			{
				// Only null is rejected, so an empty string still goes through the legacy-name
				// conversion; Name stays null until it is set.
				if (value==null)
				{
					throw new ArgumentNullException("PrescriptionName");
				}
				this._name = StringValidation.MakeValidLegacyName(value);
			}
			get
			{
				return this._name;
			}
		}

		/// <summary>
		/// Target unit of measure object
		/// </summary>
		public UnitOfMeasure TargetUnitOfMeasure
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("TargetUnitOfMeasure");
				}
				this._targetUnitOfMeasure = value;
			}
			get
			{
				return this._targetUnitOfMeasure;
			}
		}

		/// <summary>
		/// source unit of measure object
		/// </summary>
		public UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return this._sourceUnitOfMeasure;
			}
		}


		/// <summary>
		/// Variable representation object
		/// </summary>
		public VariableRepresentation Representation
		{
			get
			{
				return this._representation;
			}
		}

		/// <summary>
		/// Default rate
		/// </summary>
		public VariableNumber DefaultRate
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("DefaultRate");
				}
				this._defaultRate = value;
			}
			get
			{
				return this._defaultRate;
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
				// The domain comparison ignores case, so a DomainID that differs from vrLatitude
				// only in letter case is accepted.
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
		/// Add a variable number type rate
		/// </summary>
		/// <param name="vn"></param>
		public void AddRate(VariableNumber vn)
		{
			if (vn == null)
			{
				throw new ArgumentNullException("VariableNumber");
			}
			// Unlike the bound checks, this comparison is exact and case-sensitive. Rates must
			// share the prescription's own representation domain, and duplicates are kept in
			// insertion order.
			if (vn.Representation.DomainID != this._representation.DomainID)
			{
				throw new ArgumentException(Models.rateRep);
			}
			this._rates.Add(vn);
		}

		/// <summary>
		/// Array of rates
		/// </summary>
		public VariableNumber[] Rates
		{
			get
			{
				// Builds a new array on each read, so changes to the returned array do not reach
				// the stored list.
				return this._rates.ToArray(typeof(VariableNumber)) as VariableNumber[];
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
				// Zero and negative counts are stopped here, because the grid's own setter does no
				// check before resizing.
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
		/// Product object
		/// </summary>
		public Product Product
		{
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(Models.Product);
				}
				this._product = value;
			}
			get
			{
				return this._product;
			}
		}
		
		/// <summary>
		/// Application id built from operation type, rate unit and rate type
		/// </summary>
		public int ApplicationId
		{
			get
			{
				// Joins the decimal text of the three codes and parses it back; for example, codes
				// 1, 2 and 0 give "120" and so 120. The rate unit comes from the fixed source
				// unit, and text beyond the Int32 range makes Convert.ToInt32 throw.
				string id = String.Format("{0}{1}{2}",(Int32)this._operationType, (Int32)GSxUtilities.RateUnitFromSourceUnitOfMeasure(this.SourceUnitOfMeasure),(Int32)this._rateType);
				return Convert.ToInt32(id);
			}
		}

		/// <summary>
		/// Rate type
		/// </summary>
		public RateType RateType
		{
			set 
			{
				// Any other value throws, so the field keeps its mapped default.
				if(value != RateType.mapped)
				{
					throw new ArgumentOutOfRangeException("RateType", value, "Only mapped rate types are supported for prescriptions");
				}
				this._rateType = value;
			}
			get 
			{
				return this._rateType;
			}			
		}

		/// <summary>
		/// Operation Type
		/// </summary>
		public OperType OperationType
		{
			set
			{
				this._operationType = value;
			}
			get
			{
				return this._operationType;
			}
		}

		/// <summary>
		/// category of the product associated with this prescription
		/// </summary>
		public ProductCategory ProductCategory 
		{
			get
			{
				// A null product matches none of the type tests and yields Unknown; a crop variety
				// maps to CropNone.
				if(this._product is Fertilizer) 
				{
					return ProductCategory.Fertilizer;
				}
				else if(this._product is Pesticide) 
				{
					return ProductCategory.Pesticide;
				}
				else if(this._product is TankMix) 
				{
					return ProductCategory.TankMix;
				}
				else if(this._product is CropVariety) 
				{
					return ProductCategory.CropNone;
				}
				return ProductCategory.Unknown;				
			}
		}

		/// <summary>
		/// A numeric value corresponding to the type of product being applied
		/// </summary>
		public int ProductType 
		{
			get 
			{
				// Returns the tag of the crop, fertilizer type or pesticide type; a tank mix, any
				// other product or a null product gives 0.
				if(this._product is CropVariety) 
				{
					return ((CropVariety) this._product).Crop.Tag;
				}
				else if(this._product is Fertilizer) 
				{
					return ((Fertilizer) this._product).FertilizerType.Tag;
				}
				else if(this._product is Pesticide) 
				{
					return ((Pesticide) this._product).PesticideType.Tag;
				}
				return 0;
			}
		}

		/// <summary>
		/// Tag of the product
		/// </summary>
		public int ProductId 
		{
			get 
			{
				// Product must be set before this is read, because the tag is taken from it
				// directly.
				return this._product.Tag;
			}
		}

		/// <summary>
		/// Class containing the prescription's grid
		/// </summary>
		public class PrescriptionGrid : IPrescriptionGrid
		{
			// Number of cells in a block in each dimension
			private static readonly int _blockSize = 10;

			// Size of each cell in the rate grid.
			private static readonly BaseNumber _cellSize = new BaseNumber(80, UnitSystemManager.Instance.UnitOfMeasures["dm"]);

			/// <summary>
			/// Block counts along each axis; each axis of the grid then holds BlockSize times this
			/// many cells.
			/// </summary>
			private int _blockRowCount;
			private int _blockColumnCount;
			/// <summary>
			/// The cursor is a cell row and column inside the current block plus that block's row
			/// and column.
			/// </summary>
			private int _currentCellRow;
			private int _currentBlockRow;
			private int _currentBlockColumn;
			/// <summary>
			/// Starting at -1 makes the first MoveNext land on cell column 0 of the first block, so
			/// MoveNext must run before the first cell access.
			/// </summary>
			private int _currentCellColumn = -1;
			/// <summary>
			/// The outer index is the global cell column and the inner index the global cell row;
			/// the array stays empty until a block count is set.
			/// </summary>
			private int[][] _grid = new Int32[][] {};

			
			
			/// <summary>
			/// Moves the cursor back before the first cell without clearing any stored values.
			/// </summary>
			public void Reset()
			{
				this._currentCellRow = 0;
				this._currentCellColumn = -1;
				this._currentBlockRow = 0;
				this._currentBlockColumn = 0;
			}

			/// <summary>
			/// Does nothing, and the cursor is left where it is.
			/// </summary>
			public void End()
			{
			}

			/// <summary>
			/// Steps across a cell row, then down the rows of the block, then to the next block on
			/// the right, and finally to the next block row. With BlockSize 10 and two block
			/// columns, call 100 reaches cell (9,9) of block (0,0), call 101 reaches global column
			/// 10 at row 0, and call 201 wraps to block row 1.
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
				// False once the cursor passes the last block row, and on the first call when no
				// block rows are set.
				return this._currentBlockRow < this._blockRowCount;
			}

			public void SetCellValue(int value)
			{
				// MoveNext wraps the cell row and column, so those checks do not trip after it;
				// once MoveNext has returned false, the block row check throws.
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

				// Global position is the cell offset plus the block index times BlockSize; for
				// example, cell column 3 in block column 2 is global column 23.
				int column = this._currentCellColumn + (this._currentBlockColumn * this.BlockSize);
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
				// 80 dm per cell, so a block of 10 cells spans 800 dm on a side.
				get { return _cellSize; }
			}

			public int BlockRowCount
			{
				get { return this._blockRowCount; }
				set
				{
					// Every count change rebuilds the arrays at once, so setting both counts
					// resizes twice.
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
				// Keeps a reference to the previous arrays so their contents can be copied across.
				int[][] newGrid = this._grid;
				// Allocates BlockSize times the block column count column arrays, each BlockSize
				// times the block row count long; new cells start at 0.
				this._grid = new Int32[this.BlockSize * this._blockColumnCount][];
				for (int row = 0; row < (this.BlockSize * this._blockColumnCount); row++)
				{
					this._grid[row] = new Int32[this.BlockSize * this._blockRowCount];
					// Columns that already existed keep their values from row 0 up to the smaller
					// of the old and new heights, and columns beyond the new width are dropped.
					if (row < newGrid.GetLength(0))
					{
						Array.Copy(newGrid[row], 0, this._grid[row], 0, Math.Min(newGrid[row].Length, (this.BlockSize * this._blockRowCount)));
					}
				}
			}
		} // PrescriptionGrid
	} // Prescription
}
