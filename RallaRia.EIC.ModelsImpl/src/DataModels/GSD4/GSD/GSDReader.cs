using System;
using System.Reflection;
using System.IO;
using System.Globalization;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Enums;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
	/// <summary>
	/// Summary description for GSDReader.
	/// </summary>
	public class GSDReader : MarshalByRefObject, IReader, IFileParserProcessor
	{
		private Parser _gsdFile = new Parser();
		private string _fileName = null;
		private int _nextTaskRegionID = 1;
		private bool _firstAscii = true;
		private System.Collections.IEnumerator _enumerator = null;
		private object currentObject = null;
		
		private DateTime _dtYearBase = new DateTime(DateTime.Now.Year,1,1,0,0,0,0);
		private DateTime _dtRFDateYearBase = new DateTime(DateTime.Now.Year,1,1,0,0,0,0);
		private GsxImportModelRoot _root = null;
		private Client _client = null;
		private Farm _farm = null;
		private Field _field = null;
		private ProcSeason _procSeason = null;
		private Crop _crop = null;
		private Task _task = null;
		private TaskRegion _taskRegion = null;
		private MachineType _machineType = null;
		private Machine _machine = null;
		private RFBlock _rfBlock = null;
		// Keep a reference to our infrequently changing data map so we can setup links at GSD close time
		private ICDataMap _icDataMap;
		// Keep a reference to our flag layer map so we can setup links at GSD close time
		private FlagLayerMap _flagLayerMap;
		// This is the next time to be used for our INumber points, pointTime
		private long _logInterval = 1000L;
		// Columns
		private BinaryColumn _latitudeColumn;
		private BinaryColumn _longitudeColumn;
		private BinaryColumn _elevationColumn;
		private bool _elevationCM = false;
		private BinaryColumn _distanceColumn;
		private BinaryColumn _headingColumn;
		private long _time=0;
		// default units
		private readonly UnitOfMeasure _uomMs = UnitSystemManager.Instance.UnitOfMeasures["ms"];
		private readonly UnitOfMeasure _uomCm = UnitSystemManager.Instance.UnitOfMeasures["cm"];
		private readonly UnitOfMeasure _uomDm = UnitSystemManager.Instance.UnitOfMeasures["dm"];
		private readonly UnitOfMeasure _uomArcDeg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
		private readonly UnitOfMeasure _uomSec = UnitSystemManager.Instance.UnitOfMeasures["sec"];
		private readonly UnitOfMeasure _uomGrams = UnitSystemManager.Instance.UnitOfMeasures["g"];
		// default data domains 
		private readonly VariableRepresentation _vrHeading = RepresentationManager.Instance.Representations["vrHeading"] as VariableRepresentation;
		private readonly VariableRepresentation _vrElevation = RepresentationManager.Instance.Representations["vrElevation"] as VariableRepresentation;
		private readonly VariableRepresentation _vrDeltaTime = RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;
		private readonly VariableRepresentation _vrDistanceTraveled = RepresentationManager.Instance.Representations["vrDistanceTraveled"] as VariableRepresentation;
		private readonly VariableRepresentation _vrLatency = RepresentationManager.Instance.Representations["vrLatency"] as VariableRepresentation;
		// Parameters handling
		private Parameters _parameters;
		private bool _pointsAssignedToTaskRegion=false;
		private bool _cropTracerOn = false;
		private string _nameSpace = String.Empty;
		// variable yield flow delay levels
		private double _delaySlope;
		private BaseNumber _baseFlow;
		private BaseNumber _baseDelay;
		private BaseNumber _lowYieldControlPoint;
		private BaseNumber _lowYieldDelay;
		private BaseNumber _highYieldControlPoint;
		private BaseNumber _highYieldDelay;
		private bool _useVariableYieldFlowDelay;
      private bool _turnoutKeywordExists;

		public Parameters Parameters
		{
			get
			{
				return _parameters;
			}
		}

      public GsxImportModelRoot RootModelObjects
      {
         get
         {
            return this._root;
         }
      }

      public bool TurnoutKeywordExists
      {
         get
         {
            return this._turnoutKeywordExists;
         }
         set
         {
            this._turnoutKeywordExists = value;
         }
      }

		public GSDReader(Parameters parameters, string nameSpace)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			else
			{
				this._parameters = parameters;
				this._nameSpace = nameSpace;
				// for variable yield flow delay if the user has defined these parameters in the Gsd_Exception.xml, then initialize the required class variables
				if( null != Parameters["LowYieldControlPoint"] )
				{
					// Control points are held in grams and delays in seconds, so the slope is
					// worked out in seconds per gram.
					_lowYieldControlPoint = new BaseNumber(Convert.ToDouble(Parameters["LowYieldControlPoint"].Value), _uomGrams);
					_lowYieldControlPoint.TargetUnitOfMeasure = _uomGrams;
				}
				if( null != Parameters["HighYieldControlPoint"] )
				{
					_highYieldControlPoint = new BaseNumber(Convert.ToDouble(Parameters["HighYieldControlPoint"].Value), _uomGrams);
					_highYieldControlPoint.TargetUnitOfMeasure = _uomGrams;
				}
				if( null != Parameters["LowYieldDelay"] )
				{
					_lowYieldDelay = new BaseNumber(Convert.ToDouble(Parameters["LowYieldDelay"].Value), _uomSec);
					_lowYieldDelay.TargetUnitOfMeasure = _uomSec;
				}
				if( null != Parameters["HighYieldDelay"] )
				{
					_highYieldDelay = new BaseNumber(Convert.ToDouble(Parameters["HighYieldDelay"].Value), _uomSec);
					_highYieldDelay.TargetUnitOfMeasure = _uomSec;
				}
				// if the user has defined these parameters in the Gsd_Exception.xml, then calculate the slope
				// Calculate the slope with the four initialized variables
				// If all of these parameters are initialized to zero then skip this calculation those should be ignored
				if ( null != _lowYieldControlPoint && null != _lowYieldDelay && null != _highYieldControlPoint && null != _highYieldDelay )
				{
					_baseDelay = _lowYieldDelay;
					_baseFlow = _lowYieldControlPoint;
					if( (_highYieldControlPoint.TargetValue - _lowYieldControlPoint.TargetValue) != 0)
					{
						_delaySlope = (_highYieldDelay.TargetValue - _lowYieldDelay.TargetValue)/(_highYieldControlPoint.TargetValue - _lowYieldControlPoint.TargetValue);
						_useVariableYieldFlowDelay = true;
					}
					else
					{
						_useVariableYieldFlowDelay = false;
					}
				}
			}
		}


		/// <summary>
		/// Get the file name
		/// </summary>
		internal string FileName
		{
			get
			{
				return _fileName;				
			}
		}
		/// <summary>
		/// Get the farm we are using
		/// </summary>
		internal Farm Farm
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);				
				}
				else
				{
					return _farm;
				}
			}
		}
		/// <summary>
		/// Get the field we are using
		/// </summary>
		internal Field Field
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);				
				}
				else
				{
					return _field;
				}
			}
		}
		/// <summary>
		/// Get the ProcSeason we are using
		/// </summary>
		internal ProcSeason ProcSeason
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);				
				}
				else
				{
					return _procSeason;
				}
			}
		}
		/// <summary>
		/// Get the Crop we are using
		/// </summary>
		internal Crop Crop
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);				
				}
				else
				{
					return _crop;
				}
			}
		}
		/// <summary>
		/// Get the Task we are using
		/// </summary>
		internal Task Task
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);				
				}
				else
				{
					return _task;
				}
			}
		}
		/// <summary>
		/// Get the MachineType we are using
		/// </summary>
		internal MachineType MachineType
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);				
				}
				else
				{
					return _machineType;
				}
			}
		}
		/// <summary>
		/// Get the Machine we are using
		/// </summary>
		internal Machine Machine
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);				
				}
				else
				{
					return _machine;
				}
			}
		}
		/// <summary>
		/// Get our infrequently changing data map
		/// </summary>
		internal ICDataMap InfrequentlyChangingDataMap
		{
			get
			{
				return _icDataMap;
			}
		}
		/// <summary>
		/// Get our flag layer map
		/// </summary>
		internal FlagLayerMap FlagLayerMap
		{
			get
			{
				return _flagLayerMap;
			}
		}
		/// <summary>
		/// Check if we have assigned any points to a task region or not
		/// </summary>
		internal bool PointsAssignedToTaskRegion
		{
			get
			{
				return _pointsAssignedToTaskRegion;
			}
		}
		/// <summary>
		/// Know in which block we started, ascii or binary
		/// </summary>
		internal bool InFirstAsciiBlock
		{
			get
			{
				return _firstAscii;
			}
		}

		internal DateTime BaseYear
		{
			get
			{
				return _dtYearBase;  // this is normally known from the asciiGsd
			}
			set
			{
				this._dtYearBase = value;
			}
		}

		internal DateTime BaseRFDateYear
		{
			get
			{
				return _dtRFDateYearBase;
			}
			set
			{
				this._dtRFDateYearBase = value;
			}
		}
		/// <summary>
		/// This is the absolute time from the file in ms.  Adjust this for any log interval change
		/// Initialized to 0
		/// </summary>
		internal long FileAbsoluteTime
		{
			get
			{
				return _time;
			}
			set
			{
				_time = value;
			}
		}

		internal bool CropTracerOn
		{
			get
			{
				return _cropTracerOn;
			}
			set
			{
				_cropTracerOn = value;
			}
		}
		/// <summary>
		/// Log period in ms,
		/// defaults to 1000
		/// </summary>
		internal long LogInterval
		{
			get
			{
				return _logInterval;
			}
			set
			{
				_logInterval = value;
				// Setting the interval needs an active task region and pushes the new period into
				// its spatial layer. Records already timed keep their old spacing.
				_taskRegion.SpatialLayer.SetLogInterval(new BaseNumber(_logInterval,UnitSystemManager.Instance.UnitOfMeasures["ms"]));
			}
		}

		/// <summary>
		/// Gets and increments the next TaskRegionID
		/// </summary>
		internal int NextTaskRegionID
		{
			get
			{
				// The current value is returned and the counter then advances, so each read hands
				// out a distinct ID.
				int next = _nextTaskRegionID;
				_nextTaskRegionID++;
				return next;
			}
		}

		internal TaskRegion ActiveTaskRegion
		{
			get
			{
				if (null == _root)
				{
					throw new ApplicationException(Strings.GSDReaderNotInitialized);
				}
				else
				{
					return _taskRegion;
				}
			}
		}

		internal RFBlock ActiveRFBlock
		{
			get
			{
				return _rfBlock;
			}
		}

		/// <summary>
		/// Clone our task region to create a new task region. this should be done  for turnout changes and crop tracers changes
		/// </summary>
		internal void CloneTaskRegion()
		{
			// The clone gets a fresh ID and starts at the current file time. The points flag is
			// cleared, so this region has no points until the next binary record arrives.
			_taskRegion = (TaskRegion)_taskRegion.Clone(NextTaskRegionID);
			// Calculate our current time
			TimeSpan elapsed = new TimeSpan(0,0,0,(int)(_time/1000), (int)(_time%1000));
			DateTime currentTime = BaseYear + elapsed;
			// set our start time
			_taskRegion.StartTime = currentTime;
			_pointsAssignedToTaskRegion = false;
		}


		/// <summary>
		/// Create a new RFBlock and attach it to our taskRegion.
		/// </summary>
		/// <param name="newRFID"></param>
		internal void CreateNewRFBlock(string newRFID)
		{
			// make sure we are a havest load
			if (!(ActiveTaskRegion.Load is HarvestLoad))
			{
				// Any non-harvest load on the active region is replaced, so any earlier load and
				// its blocks are dropped from it.
				ActiveTaskRegion.Load = new HarvestLoad();
			}
			// Create a new rf block to be safe
			_rfBlock = new RFBlock(newRFID);
			// Add it to our taskregion
			((HarvestLoad)ActiveTaskRegion.Load).AddRFBlock(_rfBlock);
		}

		internal static UnitOfMeasure GetSourceUnitOfMeasure(RateUnit rateUnit, OperType operType, ProductCategory productCategory)
		{
			if (OperType.Product == operType)
			{
				if (rateUnit == RateUnit.Kilograms)
				{
					return UnitSystemManager.Instance.UnitOfMeasures["kg"];
				}
				else if (rateUnit == RateUnit.Grams)
				{
					return UnitSystemManager.Instance.UnitOfMeasures["g"];
				}
				else if (rateUnit == RateUnit.Milliliters)
				{
					// Millilitres map to a per-hour unit for Other products and a per-tonne unit
					// for Inoculant. All other cases fall through to the shared mapping.
					if (productCategory == ProductCategory.Other)
					{
						return UnitSystemManager.Instance.UnitOfMeasures["ml1hr-1"];
					}
					else if (productCategory == ProductCategory.Inoculant)
					{
						return UnitSystemManager.Instance.UnitOfMeasures["ml1t-1"];
					}
				}
			}
			return GSxUtilities.SourceUnitOfMeasureFromRateUnit(rateUnit);
		}

		internal RateType GetRateTypeForRateID(int rateID)
		{
			BinaryColumn binaryColumn = _gsdFile.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);
			if (null == binaryColumn)
			{
				throw new ApplicationException(String.Format(Strings.NotEnoughRatesForRateID, rateID));
			}
			BinaryColumn.RateTypes type = binaryColumn.RateType;
			// Default to Target
			RateType rateType = RateType.Target;
			switch (type)
			{
				case BinaryColumn.RateTypes.Control:
					rateType = RateType.Control;
					break;
				case BinaryColumn.RateTypes.Measured:
					rateType = RateType.Measured;
					break;
				case BinaryColumn.RateTypes.Metered:
					rateType = RateType.Metered;
					break;
				case BinaryColumn.RateTypes.Target:
					rateType = RateType.Target;
					break;
				case BinaryColumn.RateTypes.TargetCapable:
					rateType = RateType.TargetCapable;
					break;
			}
			return rateType;
		}
		internal bool IsValidRateId(int rateID)
		{
			BinaryColumn binaryColumn = _gsdFile.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);
			if (null == binaryColumn)
			{
				return false;
			}
			return true;
		}

		internal RateUnit GetRateUnitForRate(int rateID)
		{
			BinaryColumn binaryColumn = _gsdFile.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);
			if (null == binaryColumn)
			{
				throw new ApplicationException(String.Format(Strings.NotEnoughRatesForRateID, rateID));
			}
			return (RateUnit)binaryColumn.Units;
		}

		internal static string GetRepresentationDomainID(RateType rateType, RateUnit legacyUnits,OperType operationType, ProductCategory productCategory, bool isForageFile, bool supressDebugStatement)
		{
			string rateMod = String.Empty;
			if (rateType == RateType.Control)
			{
				rateMod = "Control";
			}
			else if (rateType == RateType.Measured)
			{
				rateMod = "Measured";
			}
			else if (rateType == RateType.Metered)
			{
				rateMod = "Metered";
			}
			else if (rateType == RateType.Target || rateType == RateType.TargetCapable)
			{
				rateMod = "Target";
			}

			string suffix = String.Empty;
			bool isVolume = false;
			bool isLength = false;
			if (legacyUnits == RateUnit.Seed)
			{
				suffix = "Seeds";
			}
			else if (legacyUnits == RateUnit.Grams || legacyUnits == RateUnit.Kilograms)
			{
				suffix = "Mass";
			}
			else if (legacyUnits == RateUnit.Milliliters || legacyUnits == RateUnit.Liters)
			{
				suffix = "Volume";
				isVolume = true;
			}
			else if (legacyUnits == RateUnit.Percent)
			{
				suffix = "Percent";
			}
			else if (legacyUnits == RateUnit.Inches)
			{
				suffix = "Length";
				isLength = true;
			}
			string controlType = String.Empty;

			// Length of cut ignores the operation type and rate modifier entirely.
			if (isLength)
			{
				controlType = "vrLengthOfCut";
			}
			else
			{
				switch (operationType)
				{
					case OperType.AppliedRate:
						controlType = "vrAppRate" + suffix + rateMod;
						break;
					case OperType.Product:
						if (isVolume && productCategory == ProductCategory.Other)
						{
							controlType = "vrFuelRatePerHour";
						}
						else if (isVolume && productCategory == ProductCategory.Inoculant)
						{
							controlType = "vrInoculantDosing";
						}
						else
						{
							controlType = "vrYieldWet" + suffix + (isVolume?"PerArea":"");
							if (isForageFile)
							{
								controlType += "Forage";
							}
						}
						break;
					case OperType.Moisture:
						controlType = "vrHarvestMoisture";
						break;
					case OperType.Height:
						controlType = "vrAppHeightTarget";
						break;
					case OperType.Singulation:
						controlType = "vrSeedRate" + suffix + rateMod;
						break;
					case OperType.Depth:
						controlType = "vrTillageDepthTarget";
						break;
				}
			}
			return controlType;
		}
		
		internal ProductCategory GetProductCategory(int rateID)
		{
			BinaryColumn binaryColumn = _gsdFile.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);
			if (null == binaryColumn)
			{
				throw new ApplicationException(String.Format(Strings.NotEnoughRatesForRateID, rateID));
			}
			// Value names other than liquid, dry and singulation give -1, which is not a named
			// category. Callers compare it only against named values.
			ProductCategory productCategory = (ProductCategory)(-1);
			if (BinaryColumn.ValueNames.LiquidProduct == binaryColumn.ValueName)
			{
				productCategory = ProductCategory.Liquid;
			}
			else if (BinaryColumn.ValueNames.DryProduct == binaryColumn.ValueName)
			{
				productCategory = ProductCategory.Dry;
			}
			else if (BinaryColumn.ValueNames.Singulation == binaryColumn.ValueName)
			{
				productCategory = ProductCategory.Seed;
			}
			return productCategory;
		}

		internal OperType GetOperType(int rateID, int dataType)
		{
			BinaryColumn binaryColumn = _gsdFile.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);
			if (null == binaryColumn)
			{
				throw new ApplicationException(String.Format(Strings.NotEnoughRatesForRateID, rateID));
			}
			BinaryColumn.ValueNames type = binaryColumn.ValueName;
			// Height is the default for any value name the switch does not list.
			OperType operType = OperType.Height;
			switch (type)
			{
				case BinaryColumn.ValueNames.Singulation:
					operType = OperType.Singulation;
					break;
				case BinaryColumn.ValueNames.Product:
					operType = OperType.Product;
					break;
				case BinaryColumn.ValueNames.Moisture:
					operType = OperType.Moisture;
					break;
				case BinaryColumn.ValueNames.LiquidProduct:
				case BinaryColumn.ValueNames.DryProduct:
				case BinaryColumn.ValueNames.AppliedRate:
					operType = OperType.AppliedRate;
					break;
				case BinaryColumn.ValueNames.Depth:
					operType = OperType.Depth;
					break;
				case BinaryColumn.ValueNames.Height:
					operType = OperType.Height;
					break;
				case BinaryColumn.ValueNames.ProductOrMoisture:
					// A shared product/moisture column is treated as moisture only when dataType
					// is 1. Any other dataType means product.
					operType = dataType == 1 ? OperType.Moisture : OperType.Product;
					break;
			}
			return operType;
		}
		#region IReader Members
		public object CurrentEntity
		{
			get
			{
				return currentObject;
			}
		}

		/// <summary>
		/// Used to hold our CFFT ID after the Open method is called
		/// </summary>
		private CFFTEntity _cfftEntity;
		/// <summary>
		/// Used to expose the retrieved CFFT Id.  This value is meaningless until after the Open method is called.
		/// </summary>
		public CFFTEntity GetCFFTId
		{
			get
			{
				return _cfftEntity; 			
			}
		}

		public bool Read()
		{
			if (_enumerator == null)
			{
				// Enumeration starts from the root on the first Read after each Open, which clears
				// it so that the new root is enumerated.
				_enumerator = _root.GetEnumerator();
			}
			if (_enumerator.MoveNext())
			{
				currentObject = _enumerator.Current;
				return true; 
			}
			else
			{
				return false;
			}
		}

		public void Open(GSxStream stream)
		{
			if (stream == null)
			{
                throw new ArgumentNullException("stream", Strings.InvalidArgument);
			}
			    Initialize(stream);
			    
                //Initialize our parser with our name space read in from the model.xml
			    
                this._gsdFile.NameSpace = this._nameSpace;
			    // If the parser fails to initialize or open the file, Open returns without error
			    // and GetCFFTId stays null.
			    if (_gsdFile.Initialize(Assembly.GetExecutingAssembly(), this) && _gsdFile.OpenFile(_fileName))
			    {
				    _gsdFile.Parse();
				    // Validate our model before continuing
				    ValidateModel();
				    // Tell our task region we are complete
				    _taskRegion.CompleteQueuing();
                    string parentDir = string.Empty;
                    //remove last directory CLxxxxxx and pfdata in the dir path to get to the setup directory
                    string[] dirParts = Path.GetDirectoryName(this.FileName).Split(Path.DirectorySeparatorChar);
                    // The setup directory is the file's own path with any "pfData" part (any case)
                    // and any eight-character part starting with "CL" removed.
                    foreach (string item in dirParts)
                    {
                        if (string.Compare(item, "pfData", true, CultureInfo.InvariantCulture) != 0)
                        {
                            if (!((item.StartsWith("CL")) && (item.Length == "CL123456".Length)))
                            {
                                parentDir = parentDir.Length == 0 ? item + System.IO.Path.DirectorySeparatorChar : Path.Combine(parentDir, item);
                            }
                        }
                    }
                    SetupDataLocator sdl = new SetupDataLocator(parentDir);
                    ClientEntity clientEntity = sdl.LocateClient(_gsdFile.Signature.ClientId);
                    if (null != clientEntity)
                    {
                        _client.Name = clientEntity.Name;
                        // The farm and field tags must convert to Int32, or this throws. Names are
                        // looked up in turn, and each step runs only if the one before it found a
                        // match.
                        FarmEntity farmEntity = sdl.LocateFarm(System.Convert.ToInt32(_farm.Tag), clientEntity);
                        if (null != farmEntity)
                        {
                            _farm.Name = farmEntity.Name;
                            FieldEntity fieldEntity = sdl.LocateField(System.Convert.ToInt32(_field.Tag), farmEntity);
                            if (null != fieldEntity)
                            {
                                _field.Name = fieldEntity.Name;
                            }
                        }
                    }
                    _client.Tag = _gsdFile.Signature.ClientId;
                    this._cfftEntity = new CFFTEntity(_gsdFile.Signature.ClientId, _gsdFile.Signature.FarmId, _gsdFile.Signature.FieldId, _task.TaskID, _client.Name, _farm.Name, _field.Name, _task.Name);
			    }
		    
        }

		public void Close()
		{
			_gsdFile.Close();            
		}
		
		
		/// <summary>
		/// Initialize all of our transfer entities and this class
		/// </summary>
		private void Initialize(GSxStream stream)
		{
			_root = new GsxImportModelRoot(stream.ProviderName, stream.ProviderID, stream.ProviderVersion);
			_enumerator = null;
			this._fileName = stream.FilePath;
			_nextTaskRegionID = 1;
			_pointsAssignedToTaskRegion = false;
			_firstAscii = true;
			_time = 0;
			_cropTracerOn = false;
			_elevationCM = false;
			_icDataMap = new ICDataMap();
			_flagLayerMap = new FlagLayerMap();
			_dtYearBase = new DateTime(DateTime.Now.Year,1,1,0,0,0,0);
			// Setup our _client
			_client = new Client(_root);
			_root.AddClient(_client);
			// Setup our _farm
			_farm = new Farm();
			_client.AddFarm(_farm);
			// Setup our _field
			_field = new Field();
			_farm.AddField(_field);
			// setup our _procSeason
			_procSeason = new ProcSeason();
			_field.AddProcSeason(_procSeason);
			// setup our _crop
			_crop = new Crop();
			_procSeason.AddCrop(_crop);
			// setup our _task
			_task = new Task();
			_crop.AddTask(_task);
			bool nullLatencyEngine = false;
			// If we found a parameter, then used it
			if (null != Parameters["UseNullLatencyEngine"])
			{
				// "true" in any case turns this on. Otherwise any non-zero integer turns it on.
				// Text that is not a number, or that overflows Int32, leaves it off.
				if (string.Compare(Parameters["UseNullLatencyEngine"].Value.ToString(),"true",true, CultureInfo.InvariantCulture) == 0)
				{
					nullLatencyEngine = true;
				}
				else
				{
					try
					{
						if (Convert.ToInt32(Parameters["UseNullLatencyEngine"].Value) != 0)
						{
							nullLatencyEngine = true;
						}
					}
					catch (FormatException)
					{
						nullLatencyEngine = false;
					}
					catch (OverflowException)
					{
						nullLatencyEngine = false;
					}
				}
			}
			// Setup our _taskRegion
			FileInfo fi = new FileInfo(_fileName);
			// The first region takes ID 1, then the counter moves on, so clones start at 2. This
			// runs before any record is read, so elevation is in dm until the columns say otherwise.
			_taskRegion = new TaskRegion(fi.Name, NextTaskRegionID, nullLatencyEngine, _elevationCM ? _uomCm : _uomDm, _uomCm, null);
			_nextTaskRegionID ++;
			_task.AddTaskRegion(_taskRegion);
			// Setup our MachineType
			_machineType = new MachineType();
			// Setup out machine
			_machine = new Machine();
			// add the machine to our machineType
			_root.AddMachineType(_machineType);
			_machineType.AddMachine(_machine);
			// Set our _taskRegions machine
			_taskRegion.Machine = _machine;
		}

		private void SetTaskRegionPoint(TaskRegion activeTaskRegion, BinaryRecord binaryRecord)
		{
			// Add our X and Y coordinate.  Uses _latitude, _longitude column indexes
			double latitude = binaryRecord.Values[_latitudeColumn.ValueIndex];
			double longitude = binaryRecord.Values[_longitudeColumn.ValueIndex];
			_taskRegion.SpatialLayer.AddXY(longitude, latitude);
			// Calculate our current time
			TimeSpan elapsed = new TimeSpan(0,0,0,(int)(_time/1000), (int)(_time%1000));
			DateTime currentTime = BaseYear + elapsed;
			TimeSpan deltaTime = currentTime - activeTaskRegion.StartTime;
			activeTaskRegion.SpatialLayer.DeltaTime = new VariableNumber(_vrDeltaTime, new BaseNumber(deltaTime.TotalMilliseconds, _uomMs));
			activeTaskRegion.SpatialLayer.SetPointTime = _time;
			// While we have _elevation defined, always add the representation and data
			if (null != _elevationColumn)
			{
				activeTaskRegion.SpatialLayer.Elevation = new VariableNumber(_vrElevation, new BaseNumber(binaryRecord.Values[_elevationColumn.ValueIndex], _elevationCM ? _uomCm : _uomDm));
			}
			// While we have _distance defined, always add the representation and data
			if (null != _distanceColumn)
			{
				activeTaskRegion.SpatialLayer.Distance = new VariableNumber(_vrDistanceTraveled, new BaseNumber(binaryRecord.Values[_distanceColumn.ValueIndex], _uomCm));
			}
			// While we have _heading defined, always add the representation and data
			if (null != _headingColumn)
			{
				activeTaskRegion.SpatialLayer.Heading = new VariableNumber(_vrHeading, new BaseNumber(binaryRecord.Values[_headingColumn.ValueIndex], _uomArcDeg));
			}
			// Flags are processed per point, with the time measured from the active region's
			// start.
			_flagLayerMap.ProcessFlags(longitude, latitude, activeTaskRegion.Width, activeTaskRegion.StartTime, (long) deltaTime.TotalMilliseconds);
		}

		private void SetSectionRates(BinaryRecord binaryRecord)
		{
			foreach (Operation operation in _taskRegion.Operation)
			{
				foreach (SectionRate sectionRate in operation.SectionRate)
				{
					BinaryColumn binaryColumn = binaryRecord.BinaryColumns.GetColumnFromRateId(sectionRate.RateId);
					if ( null == binaryColumn )
					{
						throw new ApplicationException(String.Format(Strings.NotEnoughRatesForRateID, sectionRate.RateId));
					}
					BaseNumber rate = CreateRate(operation, binaryRecord.Values[binaryColumn.ValueIndex], (RateUnit)binaryColumn.Units);
					sectionRate.LogRate = rate;
					if(_useVariableYieldFlowDelay && operation.OperType == OperType.Product)
					{
						// Variable yield flow delay: the target delay is baseDelay + slope * (rate
						// - baseFlow), all in grams and seconds. With low point 1000 g at 10 s and
						// high point 3000 g at 14 s the slope is 0.002 s/g, so a rate of 2000 g
						// targets 12 s.
						BaseNumber flowDelta = rate - (INumber)_baseFlow;
						flowDelta.TargetUnitOfMeasure = _uomGrams;
						BaseNumber theoreticalDelay = new BaseNumber(flowDelta.TargetValue * _delaySlope, _uomSec) + (INumber)_baseDelay;
						BaseNumber deltaDelay = theoreticalDelay - (INumber)sectionRate.Delay;
						deltaDelay.TargetUnitOfMeasure = _uomSec;
						BaseNumber delayLimiter = new BaseNumber(1.0, _uomSec);
						// The delay moves at most one second per record. If the target is 12 s and
						// the current delay is 9 s, it becomes 10 s on this record, then 11 s and
						// 12 s on the next ones. Only a gap within one second is applied directly.
						if(deltaDelay > (INumber)(delayLimiter * 1))
						{
							sectionRate.Delay.AddInPlace(delayLimiter);
						}
						else if(deltaDelay < (INumber)(delayLimiter * (-1.0)))
						{
							sectionRate.Delay.SubtractInPlace(delayLimiter);
						}
						else
						{
							sectionRate.Delay = new VariableNumber(_vrLatency, theoreticalDelay);
						}
					}
				}
			}
		}

		private BaseNumber CreateRate(Operation operation, double rate, RateUnit rateUnit)
		{
			// Negative rates are clamped to zero before any unit conversion or delay calculation.
			if (rate < 0)
			{
				rate = 0;
			}
			if (rateUnit == RateUnit.Kilograms || rateUnit == RateUnit.Grams)
			{
				if (OperType.Product == operation.OperType)
				{
					// Mass rates from a Product operation are scaled by the log period in seconds,
					// so a 500 ms interval halves the logged value and a 2000 ms interval doubles
					// it. This must use the interval in force when the record is read.
					rate = rate * ((double)_logInterval / (double)1000);
				}
			}
			return new BaseNumber(rate, GetSourceUnitOfMeasure(rateUnit, operation.OperType, operation.Product.ProductCategory));
		}

		private void ValidateModel()
		{
			// Do special processing for harvest if we had a crop id of 0
			if (0 == Crop.CropId || this.Crop.CropId == 150)
			{
				bool throwException = false;
				OperType operationType = default(OperType);
				if (0 < Crop.Task.Count)
				{
					Task task = Crop.Task[0];
					if (0 < task.TaskRegion.Count)
					{
						TaskRegion taskRegion = task.TaskRegion[0];
						foreach (Operation operation in taskRegion.Operation)
						{
							if (operation.OperType == OperType.Product || operation.OperType == OperType.Singulation || operation.OperType == OperType.Moisture)
							{
								throwException = true;
								operationType = operation.OperType;
								break;
							}
						}
					}
				}
				if (throwException)
				{
					throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingCrop, operationType));
				}
			}
		}

		private bool IsLengthOfCutExists(OperType operationType, ProductCategory productCategory)
		{
			bool lengthOfCutExists = false;
			// Rate IDs are probed from 1 upward and the loop stops at the first missing ID, so a
			// gap hides any higher IDs. At most 9 IDs are checked.
			for (int rateID = 1; rateID > 0 && rateID < 10; rateID++)
			{
				if (!IsValidRateId(rateID))
				{
					break;
				}
				RateType rateType = GetRateTypeForRateID(rateID);
				RateUnit rateUnit = GetRateUnitForRate(rateID);
				string controlType = GSDReader.GetRepresentationDomainID(rateType, rateUnit, operationType, productCategory, false, true);
				if(String.Compare("vrLengthOfCut", controlType, true, CultureInfo.InvariantCulture) == 0)
				{
					lengthOfCutExists = true;
					break;
				}
			}
			return lengthOfCutExists;
		}
		#endregion

		
		#region IFileParserProcessor Members
		
		
		/// <summary>
		/// Process our parsed binary record and add our points and section rates to our current taskRegion
		/// </summary>
		/// <param name="binaryRecord"></param>
		public void ProcessBinaryRecord(BinaryRecord binaryRecord)
		{
			if (null != binaryRecord  && !_taskRegion.NoPoints)
			{
				// Columns are resolved once, from the first binary record. Later records are read
				// with these cached value indexes, so every record is assumed to share the first
				// record's column layout.
				if (_firstAscii)
				{
                    BinaryColumns cols = binaryRecord.BinaryColumns;
					_distanceColumn = cols.GetColumnFromValueName(BinaryColumn.ValueNames.distance);
                    _elevationColumn = cols.GetColumnFromValueName(BinaryColumn.ValueNames.elevation);
                    // With no elevation column, general purpose column 10 is read as elevation in
                    // centimetres. Otherwise elevation is in decimetres. The task region's
                    // elevation unit is switched to match before any point is added.
                    if (null == _elevationColumn)
                    {
                        _elevationColumn = cols.GetColumnFromValueName(BinaryColumn.ValueNames.GeneralPurpose10);
                        _elevationCM = true;
                    }
                    _taskRegion.ChangeElevationSourceUOM(_elevationCM ? _uomCm : _uomDm);
                    _headingColumn = cols.GetColumnFromValueName(BinaryColumn.ValueNames.heading);
                    _latitudeColumn = cols.GetColumnFromValueName(BinaryColumn.ValueNames.latitude);
                    _longitudeColumn = cols.GetColumnFromValueName(BinaryColumn.ValueNames.longitude);
					Task.HookUpMissingAttributes();
				}
				// The point and its time must be set before the section rates and DataRowComplete,
				// and _time only advances afterwards. The first record therefore sits at time 0.
				SetTaskRegionPoint(_taskRegion, binaryRecord);
				if (_firstAscii)
				{
                    foreach (Operation operation in _taskRegion.Operation)
                    {
                        bool bOverrideDelay = false;
                        double overrideDelayTime = 0;
                        if (operation.OperType == OperType.Product)
                        {
                            bool isForageFile = IsForageFile(operation);
                            // Only the first section rate's domain tag decides whether the
                            // override applies to the whole operation. An operation with no
                            // section rates would fail here.
                            int domainTag = operation.SectionRate[0].Representation.DomainTag;
                            if (null != Parameters["OverrideYieldDelay"] && GSxUtilities.ApplyOverrideDelay(this._crop.CropId, domainTag, isForageFile))
                            {
                                overrideDelayTime = Convert.ToDouble(Parameters["OverrideYieldDelay"].Value);
                                bOverrideDelay = true;
                            }
                        }
                        else if (operation.OperType == OperType.Moisture)
                        {
                            bool isForageFile = IsForageFile(operation);
                            int domainTag = operation.SectionRate[0].Representation.DomainTag;
                            if (null != Parameters["OverrideMoistureDelay"] && GSxUtilities.ApplyOverrideDelay(this._crop.CropId, domainTag, isForageFile))
                            {
                                overrideDelayTime = Convert.ToDouble(Parameters["OverrideMoistureDelay"].Value);
                                bOverrideDelay = true;
                            }
                        }
                        foreach (SectionRate sectionRate in operation.SectionRate)
                        {
                            if (bOverrideDelay)
                            {
                                // An override replaces the configured delay for every section of
                                // the operation, before the first rate is set. Variable yield flow
                                // delay can still move it on later records.
                                sectionRate.Delay = new VariableNumber("vrLatency", _uomSec, overrideDelayTime);
                            }
                            // This is called once per section rate, not once per operation, so the
                            // operation's filters are rebuilt for every section.
                            operation.CreateOperTypeFilters(this.Parameters);
                        }
                    }
                }
				_icDataMap.ProcessICSpatialValues(_taskRegion);
				SetSectionRates(binaryRecord);
				_taskRegion.DataRowComplete();
				_pointsAssignedToTaskRegion = true;
				// Each record advances file time by one log interval. With the default 1000 ms,
				// record n is n seconds after BaseYear.
				_time += _logInterval;
			}
			// This runs even when the record is null or the region takes no points, so column
			// lookup and delay overrides happen at most once per reader, on the first binary
			// record.
			_firstAscii = false;
		}
		
		/// <summary>
		/// Process the keyword passed in
		/// </summary>
		/// <param name="keyword"></param>
		public void ProcessKeyword(IKeyword keyword)
		{
			if (keyword is GSDKeyword)
			{
				GSDKeyword gsdKeyword = keyword as GSDKeyword;
				gsdKeyword.Store(this);
			}
		}

		public EicDataModelRoot ReadAll()
		{
			if (null == _root)
			{
				throw new ApplicationException(Strings.GSDReaderNotInitialized);
			}
			else
			{
				return _root;
			}
		}
		#endregion

		/// <summary>
		/// When IsForageFile is true, the Product KW gets mapped to GSx type YieldMassDryForage.
		/// A Product KW is considered Forage in one of two scenarios:
		/// a) if the Length of Cut rate is seen in the Control KW, Actual KW, or through Negotiation
		/// in legacy binary formats.  Note that this condition, when fulfilled, makes the assumption
		/// that this logic is be executed on a TaskRegion that has "Injector" as one of the Product
		/// kw products.  This should always be the case since clone operations were recently 
		/// implemented.So, it may not be necessary  to test it in this method.
		/// 
		/// b) If the machine is a feed cart and if the keycodeVersion is a legacy format.  In the
		/// legacy formats, the Actual KW contains a Product KW that maps to "Fed Pct In Bunk"
		/// which requires special mapping logic.
		/// </summary>
		/// <param name="operation"></param>
		/// <returns></returns>
		public bool IsForageFile(Operation operation)
		{
			bool isForageFile = false;
			if (IsLengthOfCutExists(operation.OperType,operation.Product.ProductCategory))
			{
				isForageFile = true;
			}
			else
			{
				// check if it's a binary format with a machine type of feed_cart and
				// the product type says Fed Pct In Bunk, or if the Crop type says Fed Pct In Bunk, otherwise
				// it's a forage file.
				if (this._gsdFile.Signature.KeyCode <= 781 &&
					this.MachineType.Tag == 42)
				{
					bool isFedPctInBunk = (this._crop.CropId == 48)
						|| (this._crop.CropId == 0
						&& operation.Product.ProductType == 48);
		
					if (!isFedPctInBunk)
					{
						isForageFile = true;
					}
				}
			}
			
			return	isForageFile;
		}

	}
}
