using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Tools.GSx.FileParser;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	public class GSDReader : MarshalByRefObject, IReader, IFileParserProcessor
	{
		/// <summary>
		/// See FileName.
		/// </summary>
		private string m_fileName;
		/// <summary>
		/// Enumerator used by Read.
		/// </summary>
		private IEnumerator m_entityEnumerator;
		/// <summary>
		/// See CurrentEntity.
		/// </summary>
		private object m_currentEntity;
		/// <summary>
		/// See NextTaskRegionID.
		/// </summary>
		private int m_nextTaskRegionID = 1;
		/// <summary>
		/// File parser.
		/// </summary>
		private Parser m_parser = new Parser();
		/// <summary>
		/// True indicates ASCII blocks haven't been parsed.
		/// </summary>
		private bool m_inFirstAsciiBlock = true;
		/// <summary>
		/// See Parameters.
		/// </summary>
		private Parameters m_parameters;
		/// <summary>
		/// Tells which set of models to use when assigning various attribute values.
		/// </summary>
		private string m_nameSpace = String.Empty;
		/// <summary>
		/// See PointsAssignedToTaskRegion.
		/// </summary>
		private bool m_pointsAssignedToTaskRegion;
		/// <summary>
		/// See RootModelObjects.
		/// </summary>
		private GsxImportModelRoot m_gsxImportModelRoot;
		/// <summary>
		/// Client of the current file.
		/// </summary>
		private Client m_client;
		/// <summary>
		/// See Farm.
		/// </summary>
		private Farm m_farm;
		/// <summary>
		/// See Field.
		/// </summary>
		private Field m_field;
		/// <summary>
		/// See ProcSeason.
		/// </summary>
		private ProcSeason m_procSeason;
		/// <summary>
		/// See Crop.
		/// </summary>
		private Crop m_crop;
		/// <summary>
		/// See Task.
		/// </summary>
		private Task m_task;
		/// <summary>
		/// See ActiveTaskRegion.
		/// </summary>
		private TaskRegion m_taskRegion;
		/// <summary>
		/// See MachineType.
		/// </summary>
		private MachineType m_machineType;
		/// <summary>
		/// See Machine.
		/// </summary>
		private Machine m_machine;
		/// <summary>
		/// See ActiveRFBlock.
		/// </summary>
		private RFBlock m_activeRFBlock;
		/// <summary>
		/// See InfrequentlyChangingDataMap.
		/// </summary>
		private ICDataMap m_infrequentlyChangingDataMap;
		/// <summary>
		/// See FlagLayerMap.
		/// </summary>
		private FlagLayerMap m_flagLayerMap;
		/// <summary>
		/// Column used to get the x location of each log point.
		/// </summary>
		private BinaryColumn m_binaryColumnEasting;
		/// <summary>
		/// Column used to get the y location of each log point.
		/// </summary>
		private BinaryColumn m_binaryColumnNorthing;
		/// <summary>
		/// Column used to get the elevation of each log point.
		/// </summary>
		private BinaryColumn m_binaryColumnShipHeight;
		/// <summary>
		/// True if the elevation column holds cm rather than dm.
		/// </summary>
		private bool m_useCmForElevation = false;
		/// <summary>
		/// Column used to get the distance along the track of each log point.
		/// </summary>
		private BinaryColumn m_binaryColumnTrackDistance;
		/// <summary>
		/// Column used to get the heading of each log point.
		/// </summary>
		private BinaryColumn m_binaryColumnHeading;
		/// <summary>
		/// The relative time (in milliseconds) between the start time and the first data record in the log file.
		/// </summary>
		private long m_fileAbsoluteTime = 0;
		/// <summary>
		/// Parameters of the current file.
		/// </summary>
		/// <summary>
		/// True indicates a Crop Tracer option parameter value is being stored.
		/// </summary>
		private bool m_cropTracerOn = false;
		/// <summary>
		/// Logging interval;
		/// </summary>
		private long m_logInterval = 1000;
		/// <summary>
		/// See BaseYear.
		/// </summary>
		private DateTime m_baseYear = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
		/// <summary>
		/// See BaseRFDateYear.
		/// </summary>
		private DateTime m_baseRFDateYear = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
		/// <summary>
		/// See TurnoutKeywordExists.
		/// </summary>
		private bool m_turnoutKeywordExists;
		/// <summary>
		/// See GetCFFTId.
		/// </summary>
		private CFFTEntity m_cfftEntity;
		/// <summary>
		/// Raw yield value of the low control point.
		/// </summary>
		private BaseNumber m_rawLowYieldControlPoint;
		/// <summary>
		/// Delay of the low control point.
		/// </summary>
		private BaseNumber m_rawLowYieldDelay;
		/// <summary>
		/// Raw yield value of the high control point.
		/// </summary>
		private BaseNumber m_rawHighYieldControlPoint;
		/// <summary>
		/// Delay of the high control point.
		/// </summary>
		private BaseNumber m_rawHighYieldDelay;
		/// <summary>
		/// Control point the linear transform starts from.
		/// </summary>
		private BaseNumber m_yieldControlPointOffset;
		/// <summary>
		/// Delay the linear transform starts from.
		/// </summary>
		private BaseNumber m_yieldDelayOffset;
		/// <summary>
		/// Change of delay per gram of the linear transform.
		/// </summary>
		private double m_delaySlope;
		/// <summary>
		/// True if the yield delays are derived from the linear transform.
		/// </summary>
		private bool m_useLinearTransform;
		private readonly UnitOfMeasure m_msUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ms"];
		private readonly UnitOfMeasure m_cmUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["cm"];
		private readonly UnitOfMeasure m_dmUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["dm"];
		private readonly UnitOfMeasure m_degreesArcUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
		private readonly UnitOfMeasure m_secUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["sec"];
		private readonly UnitOfMeasure m_gUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["g"];
		private readonly VariableRepresentation m_headingVariableRepresentation = RepresentationManager.Instance.Representations["vrHeading"] as VariableRepresentation;
		private readonly VariableRepresentation m_elevationVariableRepresentation = RepresentationManager.Instance.Representations["vrElevation"] as VariableRepresentation;
		private readonly VariableRepresentation m_deltaTimeVariableRepresentation = RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;
		private readonly VariableRepresentation m_distanceTraveledVariableRepresentation = RepresentationManager.Instance.Representations["vrDistanceTraveled"] as VariableRepresentation;
		private readonly VariableRepresentation m_latencyVariableRepresentation = RepresentationManager.Instance.Representations["vrLatency"] as VariableRepresentation;

		#region Constructors/Destructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parameters">Used to set parameters.</param>
		/// <param name="nameSpace">Tells which set of models to use when assigning various attribute values.</param>
		public GSDReader(Parameters parameters, string nameSpace)
		{
			if (parameters == null)
				ExceptionManager.Throw(new ArgumentNullException("parameters"));

			// Save the parameters
			m_parameters = parameters;

			// Save the namespace for the models
			m_nameSpace = nameSpace;
			
			// Store the linear transform parameters
			if (null != Parameters["LowYieldControlPoint"])
			{
				// Values are read as grams and seconds, and the target unit is set to the same
				// unit, so TargetValue gives the raw number in that unit.
				m_rawLowYieldControlPoint = new BaseNumber(Convert.ToDouble(Parameters["LowYieldControlPoint"].Value), m_gUnitOfMeasure);
				m_rawLowYieldControlPoint.TargetUnitOfMeasure = m_gUnitOfMeasure;
			}

			if (null != Parameters["HighYieldControlPoint"])
			{
				m_rawHighYieldControlPoint = new BaseNumber(Convert.ToDouble(Parameters["HighYieldControlPoint"].Value), m_gUnitOfMeasure);
				m_rawHighYieldControlPoint.TargetUnitOfMeasure = m_gUnitOfMeasure;
			}

			if (null != Parameters["LowYieldDelay"])
			{
				m_rawLowYieldDelay = new BaseNumber(Convert.ToDouble(Parameters["LowYieldDelay"].Value), m_secUnitOfMeasure);
				m_rawLowYieldDelay.TargetUnitOfMeasure = m_secUnitOfMeasure;
			}

			if (null != Parameters["HighYieldDelay"])
			{
				m_rawHighYieldDelay = new BaseNumber(Convert.ToDouble(Parameters["HighYieldDelay"].Value), m_secUnitOfMeasure);
				m_rawHighYieldDelay.TargetUnitOfMeasure = m_secUnitOfMeasure;
			}

			// The transform needs all four parameters. If any one is missing, m_useLinearTransform
			// keeps its default of false.
			if (null != m_rawLowYieldControlPoint && null != m_rawLowYieldDelay && null != m_rawHighYieldControlPoint && null != m_rawHighYieldDelay)
			{
				m_yieldDelayOffset = m_rawLowYieldDelay;
				m_yieldControlPointOffset = m_rawLowYieldControlPoint;

				// Equal control points would divide by zero, so the transform is left off and the
				// delays are not derived from rates.
				if (m_rawHighYieldControlPoint.TargetValue - m_rawLowYieldControlPoint.TargetValue == 0.0)
				{
					m_useLinearTransform = false;
				}
				else
				{
					// This is the change of delay per gram between the two control points. For
					// example, (14 s - 10 s) / (300 g - 100 g) = 0.02 s/g. The low point and its
					// delay are the offsets the line starts from.
					m_delaySlope = (m_rawHighYieldDelay.TargetValue - m_rawLowYieldDelay.TargetValue) / (m_rawHighYieldControlPoint.TargetValue - m_rawLowYieldControlPoint.TargetValue);
					m_useLinearTransform = true;
				}
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Path of the data file specified in the call to Open.
		/// </summary>
		internal string FileName
		{
			get 
			{
				return m_fileName;
			}
		}

		/// <summary>
		/// Returns a reference to the Farm for the current GSD file.
		/// </summary>
		internal Farm Farm
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_farm;
			}
		}

		/// <summary>
		/// Returns a reference to the Field for the current GSD file.
		/// </summary>
		internal Field Field
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_field;
			}
		}

		/// <summary>
		/// Returns a reference to the ProcSeason for the current GSD file.
		/// </summary>
		internal ProcSeason ProcSeason
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_procSeason;
			}
		}

		/// <summary>
		/// Returns a reference to the Crop for the current GSD file.
		/// </summary>
		internal Crop Crop
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_crop;
			}
		}

		/// <summary>
		/// Returns a reference to the Task for the current GSD file.
		/// </summary>
		internal Task Task
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_task;
			}
		}

		/// <summary>
		/// Returns a reference to the MachineType for the current GSD file.
		/// </summary>
		internal MachineType MachineType
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_machineType;
			}
		}

		/// <summary>
		/// Returns a reference to the Machine for the current GSD file.
		/// </summary>
		internal Machine Machine
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_machine;
			}
		}

		/// <summary>
		/// Returns a reference to the InfrequentlyChangingDataMap for the current GSD file.
		/// </summary>
		internal ICDataMap InfrequentlyChangingDataMap
		{
			get 
			{
				return m_infrequentlyChangingDataMap;
			}
		}

		/// <summary>
		/// Returns a reference to the FlagLayerMap for the current GSD file.
		/// </summary>
		internal FlagLayerMap FlagLayerMap
		{
			get 
			{
				return m_flagLayerMap;
			}
		}

		/// <summary>
		/// Returns a reference the current Parameters.
		/// </summary>
		public Parameters Parameters
		{
			get 
			{
				return m_parameters;
			}
		}

		/// <summary>
		/// Returns the root of the imported model objects.
		/// </summary>
		public GsxImportModelRoot RootModelObjects
		{
			get 
			{
				return m_gsxImportModelRoot;
			}
		}

		/// <summary>
		/// True if a turnout keyword was found in the file.
		/// </summary>
		public bool TurnoutKeywordExists
		{
			get
			{
				return m_turnoutKeywordExists;
			}
			set
			{
				m_turnoutKeywordExists = value;
			}
		}

		/// <summary>
		/// Returns true once a data row has been assigned to the active task region.
		/// </summary>
		internal bool PointsAssignedToTaskRegion
		{
			get 
			{
				return m_pointsAssignedToTaskRegion;
			}
		}

		/// <summary>
		/// Returns true while parsing ASCII lines in the first ASCII block in the file.
		/// </summary>
		internal bool InFirstAsciiBlock
		{
			get 
			{
				return m_inFirstAsciiBlock;
			}
		}

		/// <summary>
		/// Stores the base time for logged points.
		/// </summary>
		internal DateTime BaseYear
		{
			get
			{
				return m_baseYear;
			}

			set
			{
				m_baseYear = value;
			}
		}

		/// <summary>
		/// Stores the base time for rate flags.
		/// </summary>
		internal DateTime BaseRFDateYear
		{
			get
			{
				return m_baseRFDateYear;
			}

			set
			{
				m_baseRFDateYear = value;
			}
		}
		

		/// <summary>
		/// The relative time (in milliseconds) between the start time and the first data record in the log file.
		/// </summary>
		internal long FileAbsoluteTime
		{
			get
			{
				return m_fileAbsoluteTime;
			}

			set
			{
				m_fileAbsoluteTime = value;
			}
		}


		/// <summary>
		/// True if Crop tracer option being turned on.
		/// </summary>
		internal bool CropTracerOn
		{
			get
			{
				return m_cropTracerOn;
			}
			set
			{
				m_cropTracerOn = value;
			}
		}

		/// <summary>
		/// Logging interval;
		/// </summary>
		internal long LogInterval
		{
			get
			{
				return m_logInterval;
			}
			set
			{
				m_logInterval = value;
				// Setting this also pushes the interval to the active region. The region must
				// exist, so this can only be set after Open has created the model.
				m_taskRegion.SpatialLayer.SetLogInterval(new BaseNumber(m_logInterval, UnitSystemManager.Instance.UnitOfMeasures["ms"]));
			}
		}
		
		

		/// <summary>
		/// Gets the next unique task region identifier.
		/// </summary>
		internal int NextTaskRegionID
		{
			get 
			{
				// Every read returns the current id and advances it, so each read gives a new id.
				return m_nextTaskRegionID++;
			}
		}

		/// <summary>
		/// Returns a reference to the active TaskRegion.
		/// </summary>
		internal TaskRegion ActiveTaskRegion
		{
			get 
			{
				if (m_gsxImportModelRoot == null)
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));
				return m_taskRegion;
			}
		}

		/// <summary>
		/// Returns a reference to the active RFBlock.
		/// </summary>
		internal RFBlock ActiveRFBlock
		{
			get 
			{
				return m_activeRFBlock;
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Creates a new GSD TaskRegion.
		/// </summary>
		internal void CreateTaskRegion()
		{
			// The new region is cloned from the active one under a fresh id. It must exist
			// already, which CreateModelRoot ensures. The flag is cleared so that no points are
			// counted for the new region yet.
			m_taskRegion = (TaskRegion)m_taskRegion.Clone(NextTaskRegionID);

			// This splits the running millisecond count into seconds and milliseconds for
			// TimeSpan. For example, 65 250 ms gives 65 s and 250 ms. The region start is that
			// offset added to BaseYear, so BaseYear has to be set before regions are created.
			TimeSpan timeSpan = new TimeSpan(0, 0, 0, (int)(m_fileAbsoluteTime / 1000), (int)(m_fileAbsoluteTime % 1000));
			DateTime dateTime = m_baseYear + timeSpan;
			m_taskRegion.StartTime = dateTime;
			m_pointsAssignedToTaskRegion = false;
		}

		/// <summary>
		/// Creates a new GSD RFBlock.
		/// </summary>
		/// <param name="data">A Rate Flag record in raw format.</param>
		internal void CreateRFBlock(string data)
		{
			// Rate flag blocks need a harvest load. Any other load on the region is replaced
			// before the block is added.
			if (ActiveTaskRegion.Load is HarvestLoad == false)
				ActiveTaskRegion.Load = new HarvestLoad();

			m_activeRFBlock = new RFBlock(data);
			((HarvestLoad)ActiveTaskRegion.Load).AddRFBlock(m_activeRFBlock);
		}

		/// <summary>
		/// Converts a RateUnit to a UnitOfMeasure.
		/// </summary>
		/// <param name="rateUnit">The source RateUnit to be converted.</param>
		/// <param name="operType">The source OperType to be converted.</param>
		/// <param name="productCategory">The source ProductCategory to be converted.</param>
		/// <returns>The UnitOfMeasure corresponding to the given values.</returns>
		internal static UnitOfMeasure SourceUnitOfMeasureFromRateUnit(RateUnit rateUnit, OperType operType, ProductCategory productCategory)
		{
			if (operType == OperType.Harvest)
			{
				// Harvest mass rates are given in kg or g with no per-second unit, because
				// ProcessRate has already scaled them to one log interval.
				if (rateUnit == RateUnit.KilogramPerSecond)
				{
					return UnitSystemManager.Instance.UnitOfMeasures["kg"];
				}

				if (rateUnit == RateUnit.GramPerSecond)
				{
					return UnitSystemManager.Instance.UnitOfMeasures["g"];
				}

				if (rateUnit == RateUnit.MilliLiterPerSecond)
				{
					if (productCategory == ProductCategory.Fuel)
					{
						return UnitSystemManager.Instance.UnitOfMeasures["ml1hr-1"];
					}

					if (productCategory == ProductCategory.Inoculant)
					{
						return UnitSystemManager.Instance.UnitOfMeasures["ml1t-1"];
					}
				}
			}

			// All other rates use the general mapping from GSxUtilities.
			return GSxUtilities.SourceUnitOfMeasureFromRateUnit(rateUnit);
		}

		/// <summary>
		/// Converts a raw value for a rate represented as an int to its equivalent RateType enum.
		/// </summary>
		/// <param name="rateID">Raw value for a rate retrieved from a file.</param>
		/// <returns>Returns the converted RateType enum equivalent.</returns>
		internal RateType GetRateType(int rateID)
		{
			BinaryColumn column = m_parser.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);

			if (column == null)
			{
				ExceptionManager.Throw(new ApplicationException(String.Format(ModelsImpl.NotEnoughRatesForRateID, rateID)));
			}

			switch (column.RateType)
			{
				case BinaryColumn.RateTypes.Measured:
				{
					return RateType.Measured;
				}
				case BinaryColumn.RateTypes.Control:
				{
					return RateType.Control;
				}
				case BinaryColumn.RateTypes.Target:
				{
					return RateType.Target;
				}
				case BinaryColumn.RateTypes.Metered:
				{
					return RateType.Metered;
				}
				case BinaryColumn.RateTypes.Prescription:
				{
					return RateType.Prescription;
				}
			}

			// Rate types not listed here count as Target.
			return RateType.Target;
		}

		/// <summary>
		/// Determines if a rate exists with the given id.
		/// </summary>
		/// <param name="rateID">Raw value for a rate retrieved from a file.</param>
		/// <returns>True if exists otherwise, false.</returns>
		internal bool RateExistsForRateId(int rateID)
		{
			BinaryColumn rateColumn = m_parser.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);

			if (rateColumn == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Converts a raw units value for a rate represented as an int to its equivalent RateUnit enum.
		/// </summary>
		/// <param name="rateID">Raw value for a rate retrieved from a file.</param>
		/// <returns>The converted RateUnit enum equivalent.</returns>
		internal RateUnit GetRateUnit(int rateID)
		{
			BinaryColumn rateColumn = m_parser.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);

			if (rateColumn == null)
			{
				ExceptionManager.Throw(new ApplicationException(String.Format(ModelsImpl.NotEnoughRatesForRateID, rateID)));
			}

			return (RateUnit)rateColumn.Units;
		}


		/// <summary>
		/// Gets the approprite short name for a given rate representation.
		/// </summary>
		/// <param name="rateType"></param>
		/// <param name="rateUnit"></param>
		/// <param name="operType"></param>
		/// <param name="productCategory"></param>
		/// <param name="isForageRepresentation"></param>
		/// <param name="isPlanningRepresentation"></param>
		/// <returns>The representation short name.</returns>
		internal static string GetVariableRepresentationShortName(RateType rateType, RateUnit rateUnit, OperType operType, ProductCategory productCategory, Boolean isForageRepresentation, Boolean isPlanningRepresentation)
		{
			//  Assign the quantifyer value.
			string quantifyer = String.Empty;
			switch (rateType)
			{
				case RateType.Control:
				{
					quantifyer = "Control";
					break;
				}
				case RateType.Measured:
				{
					quantifyer = "Measured";
					break;
				}
				case RateType.Metered:
				{
					quantifyer = "Metered";
					break;
				}
				// Prescription rates use the same Target name as target rates.
				case RateType.Target:
				case RateType.Prescription:
				{
					quantifyer = "Target";
					break;
				}
			}
			
			//  Assign the volumeOrMass value
			string volumeOrMass = String.Empty;
			bool isVolume = false;
			bool isLength = false;
			switch (rateUnit)
			{
				case RateUnit.Seeds:
				{
					volumeOrMass = "Seeds";
					break;
				}
				case RateUnit.GramPerSecond:
				case RateUnit.KilogramPerSecond:
				{
					volumeOrMass = "Mass";
					break;
				}
				case RateUnit.LiterPerSecond:
				case RateUnit.MilliLiterPerSecond:
				{
					volumeOrMass = "Volume";
					isVolume = true;
					break;
				}
				case RateUnit.Percent:
				{
					volumeOrMass = "Percent";
					break;
				}
				case RateUnit.Millimeter:
				{
					volumeOrMass = "Length";
					isLength = true;
					break;
				}
			}

			// Length rates are always the length of cut.
			if (isLength)
			{
				return "vrLengthOfCut";
			}

			// Assign the operType value
			switch (operType)     
			{
				case OperType.Planting:
				{
					return "vrSeedRate" + volumeOrMass + quantifyer;
				}
				case OperType.ApplicationHeight:
				{
					return "vrAppHeightTarget";
				}
				case OperType.Tillage:
				{
					return "vrTillageDepthTarget";
				}
				case OperType.Application:
				{
					return "vrAppRate" + volumeOrMass + quantifyer;
				}
				case OperType.Harvest:
				{
					if (isVolume && productCategory == ProductCategory.Fuel)
					{
						return "vrFuelRatePerHour";
					}

					if (isVolume && productCategory == ProductCategory.Inoculant)
					{
						return "vrInoculantDosing";
					}

					// Harvest mass rates give "vrYieldWetMass", and volume rates get "PerArea"
					// added. Forage adds "Forage". Fuel and inoculant volume rates have names of
					// their own.
					string shortName = "vrYieldWet" + volumeOrMass + (isVolume ? "PerArea" : String.Empty);
					if (isForageRepresentation)
					{
						shortName += "Forage";
					}
					return shortName;
				}
				case OperType.HarvestMoisture:
				{
					return "vrHarvestMoisture";
				}
			}

			// Operation types not listed here get an empty name.
			return String.Empty;
		}
  
		/// <summary>
		/// Converts a raw value for a productCategory represented as an int to its equivalent ProductCategory enum.
		/// </summary>
		/// <param name="rateID">Raw value for a productCategory retrieved from a file.</param>
		/// <returns>Returns the converted ProductCategory enum equivalent.</returns>
		internal ProductCategory GetProductCategory(int rateID)
		{
			BinaryColumn column = m_parser.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);

			if (column == null)
			{
				ExceptionManager.Throw(new ApplicationException(String.Format(ModelsImpl.NotEnoughRatesForRateID, rateID)));
			}
			
			switch (column.ValueName)
			{
				case BinaryColumn.ValueNames.DryRate:
				{
					return ProductCategory.Granular;
				}
				case BinaryColumn.ValueNames.LiquidRate:
				{
					return ProductCategory.Liquid;
				}
				case BinaryColumn.ValueNames.SeedRate:
				{
					return ProductCategory.Seed;
				}
			}

			return ProductCategory.Unspecified;

		}

		/// <summary>
		/// Gets the operation type from a valueName based on the rate id.
		/// </summary>
		/// <param name="rateID">rate id</param>
		/// <param name="nameSpace">which namespace to use</param>
		/// <returns>The OperType associated with the value</returns>
		internal OperType GetOperType(int rateID, int nameSpace)
		{
			BinaryColumn column = m_parser.ABinaryParser.BinaryRecord.BinaryColumns.GetColumnFromRateId(rateID);

			if (column == null)
			{
				ExceptionManager.Throw(new ApplicationException(String.Format(ModelsImpl.NotEnoughRatesForRateID, rateID)));
			}

			switch (column.ValueName)
			{
				case BinaryColumn.ValueNames.YieldRate:
				{
					return OperType.Harvest;
				}
				case BinaryColumn.ValueNames.MoistureRate:
				{
					return OperType.HarvestMoisture;
				}
				case BinaryColumn.ValueNames.SeedRate:
				{
					return OperType.Planting;
				}
				case BinaryColumn.ValueNames.DryRate:
				case BinaryColumn.ValueNames.LiquidRate:
				case BinaryColumn.ValueNames.ApplicationRate:
				{
					return OperType.Application;
				}
				case BinaryColumn.ValueNames.HeightControl:
				{
					return OperType.ApplicationHeight;
				}
				case BinaryColumn.ValueNames.TillageDepth:
				{
					return OperType.Tillage;
				}
				case BinaryColumn.ValueNames.HarvestRate:
				{
					// For a harvest rate column, namespace 1 gives moisture and any other value
					// gives yield.
					if (nameSpace == 1)
					{
						return OperType.HarvestMoisture;
					}
					else
					{
						return OperType.Harvest;
					}
				}
			}

			// Value names not listed here fall back to ApplicationHeight.
			return OperType.ApplicationHeight;
		}

		/// <summary>
		/// Retrieves the Geoset representation of this entity.
		/// </summary>
		public CFFTEntity GetCFFTId 
		{ 
			get { return m_cfftEntity; }
		}

		/// <summary>
		/// The entity last returned by Read.
		/// </summary>
		public object CurrentEntity
		{
			get { return m_currentEntity; }
		}

		/// <summary>
		/// Moves to the next entity of the model.
		/// </summary>
		/// <returns>True if an entity was read.</returns>
		public bool Read()
		{
			// The enumerator is created on the first Read after each Open, which clears it so
			// that the new root is enumerated.
			if (m_entityEnumerator == null)
				m_entityEnumerator = m_gsxImportModelRoot.GetEnumerator();

			if (m_entityEnumerator.MoveNext())
			{
				m_currentEntity = m_entityEnumerator.Current;
				return true;
			}

			return false;
		}


		#region IReader Members

		/// <summary>
		/// Open the file and parse it.
		/// </summary>
		/// <param name="stream">File to open and parse.</param>
		public void Open(GSxStream stream)
		{
			if (stream == null)
				ExceptionManager.Throw(new ArgumentNullException(ModelsImpl.InvalidArgument, "stream"));

			// Create the model hierarchy that will hold the imported data.
			CreateModelRoot(stream);

			m_parser.NameSpace = m_nameSpace;
			// Parsing happens only if the parser initializes and the file opens. Otherwise the
			// model keeps its empty hierarchy, and the names and CFFT entity are not set.
			if (m_parser.Initialize(Assembly.GetExecutingAssembly(), this) && m_parser.OpenFile(m_fileName))
			{
				m_parser.Parse();
				CheckForMissingCrop();
				// Queued data is flushed only after the whole file has been parsed and checked for
				// a missing crop.
				m_taskRegion.CompleteQueuing();

				// Build the setup data path from the file's folders, skipping the pfdata and client folders.
				string setupPath = String.Empty;
				string[] folders = Path.GetDirectoryName(FileName).Split(new char[] { Path.DirectorySeparatorChar });
				foreach (string folder in folders)
				{
					if (String.Compare(folder, "pfdata", true, CultureInfo.InvariantCulture) == 0)
						continue;

					// Folders named "CL" plus six characters are treated as client folders and are
					// dropped together with "pfdata". The remaining folders form the setup path.
					// The first one gets a trailing separator so that a drive root combines
					// correctly.
					if (folder.StartsWith("CL") && folder.Length == 8)
						continue;

					if (setupPath.Length == 0)
						setupPath = folder + Path.DirectorySeparatorChar;
					else
						setupPath = Path.Combine(setupPath, folder);
				}

				// Look up the names of the client, farm and field in the setup data.
				SetupDataLocator locator = new SetupDataLocator(setupPath);
				// Each lookup depends on the one before it. A farm is searched only under a found
				// client, and a field only under a found farm. Names that are not found stay
				// unchanged.
				ClientEntity clientEntity = locator.LocateClient(m_parser.Signature.ClientId);
				if (clientEntity != null)
				{
					m_client.Name = clientEntity.Name;
					// Farm and field tags must convert to Int32, or Convert throws here.
					FarmEntity farmEntity = locator.LocateFarm(Convert.ToInt32(m_farm.Tag), clientEntity);
					if (farmEntity != null)
					{
						m_farm.Name = farmEntity.Name;
						FieldEntity fieldEntity = locator.LocateField(Convert.ToInt32(m_field.Tag), farmEntity);
						if (fieldEntity != null)
						{
							m_field.Name = fieldEntity.Name;
						}
					}
				}

				m_client.Tag = m_parser.Signature.ClientId;
				m_cfftEntity = new CFFTEntity(m_parser.Signature.ClientId, m_parser.Signature.FarmId, m_parser.Signature.FieldId, m_task.TaskID, m_client.Name, m_farm.Name, m_field.Name, m_task.Name);
			}
		}

		/// <summary>
		/// Closes the file.
		/// </summary>
		public void Close()
		{
			m_parser.Close();
		}

		/// <summary>
		/// Creates the model hierarchy for the given stream.
		/// </summary>
		/// <param name="stream">File to open and parse.</param>
		private void CreateModelRoot(GSxStream stream)
		{
			// Create the top-level model object
			m_gsxImportModelRoot = new GsxImportModelRoot(stream.ProviderName, stream.ProviderID, stream.ProviderVersion);

			// Save the file name associated with the stream.
			m_fileName = stream.FilePath;

			// Reset the task region id.
			m_nextTaskRegionID = 1;

			// No points processed yet
			m_pointsAssignedToTaskRegion = false;

			// We are reading the first block
			m_inFirstAsciiBlock = true;

			// We start at time zero
			m_fileAbsoluteTime = 0;

			// Not using CropTracer yet
			m_cropTracerOn = false;

			// Elevation is read in dm until the columns say otherwise
			m_useCmForElevation = false;

			// Read starts enumerating the new root
			m_entityEnumerator = null;

			// Create the flag map and the ICDataMap map
			m_infrequentlyChangingDataMap = new ICDataMap();
			m_flagLayerMap = new FlagLayerMap();
			
			//  Set the BaseYear value according to the current date
			m_baseYear = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);

			// Create the root of the heirarchy that will be used to store the imported data.
			m_client = new Client(m_gsxImportModelRoot);
			m_gsxImportModelRoot.AddClient(m_client);
			m_farm = new Farm();
			m_client.AddFarm(m_farm);
			m_field = new Field();
			m_farm.AddField(m_field);
			m_procSeason = new ProcSeason();
			m_field.AddProcSeason(m_procSeason);
			m_crop = new Crop();
			m_procSeason.AddCrop(m_crop);
			m_task = new Task();
			m_crop.AddTask(m_task);

			// Determine whether the null latency engine is requested.
			bool isValid = false;
			// The option accepts "true" in any case or any non-zero integer. Text that is not a
			// number, or is out of range, counts as off.
			if (Parameters["UseNullLatencyEngine"] != null)
			{
				if (String.Compare(Parameters["UseNullLatencyEngine"].Value.ToString(), "true", true, CultureInfo.InvariantCulture) == 0)
				{
					isValid = true;
				}
				else
				{
					try
					{
						isValid = (Convert.ToInt32(Parameters["UseNullLatencyEngine"].Value) != 0);
					}
					catch (FormatException)
					{
						isValid = false;
					}
					catch (OverflowException)
					{
						isValid = false;
					}
				}
			}

			//  Create the taskRegion.
			m_taskRegion = new TaskRegion(new FileInfo(m_fileName).Name, NextTaskRegionID, isValid, (m_useCmForElevation ? m_cmUnitOfMeasure : m_dmUnitOfMeasure), m_cmUnitOfMeasure, null);
			m_nextTaskRegionID++;
			m_task.AddTaskRegion(m_taskRegion);

			// Create and save machine type and machine.
			m_machineType = new MachineType();
			m_machine = new Machine();
			m_gsxImportModelRoot.AddMachineType(m_machineType);
			m_machineType.AddMachine(m_machine);
			m_taskRegion.Machine = m_machine;
		}

		/// <summary>
		/// Appends the position of a record to a task region.
		/// </summary>
		/// <param name="taskRegion">Task region to append to.</param>
		/// <param name="binaryRecord">Record to process.</param>
		private void CreateAppendTaskRegion(TaskRegion taskRegion, BinaryRecord binaryRecord)
		{
			TaskRegion.TaskRegionSpatialLayer taskRegionSpatialLayer = taskRegion.SpatialLayer;

			double latValue = binaryRecord.Values[m_binaryColumnNorthing.ValueIndex];
			double longValue = binaryRecord.Values[m_binaryColumnEasting.ValueIndex];


			// This adds to the active region rather than the one passed in. The two are the same
			// for the only caller shown.
			m_taskRegion.SpatialLayer.AddXY(longValue, latValue);

			// Calculate the delta time value.	
			TimeSpan forDeltaTimeCalculation = new TimeSpan(0, 0, 0, (int)(m_fileAbsoluteTime / 1000), (int)(m_fileAbsoluteTime % 1000));
			DateTime forDeltaTime = m_baseYear + forDeltaTimeCalculation;

			// DeltaTime is the point's time measured from its region's start. A region starting at
			// 60 000 ms, with a point at 65 250 ms, gets 5 250 ms.
			TimeSpan deltaTime = forDeltaTime - taskRegion.StartTime;
			taskRegion.SpatialLayer.DeltaTime = new VariableNumber(m_deltaTimeVariableRepresentation, new BaseNumber(deltaTime.TotalMilliseconds, m_msUnitOfMeasure));		

			// Store the point time so the flag processing knows this DataRowComplete call is for a real point.
			taskRegion.SpatialLayer.SetPointTime = m_fileAbsoluteTime;

			// The elevation, distance and heading columns are optional and are skipped when the
			// header lacks them. Northing and easting have no such check, so they must be present.
			if (m_binaryColumnShipHeight != null)
			{
				VariableRepresentation variableRepresentation = m_elevationVariableRepresentation;
				double value = binaryRecord.Values[m_binaryColumnShipHeight.ValueIndex];
				UnitOfMeasure unitOfMeasure = m_useCmForElevation ? UnitSystemManager.Instance.UnitOfMeasures["cm"] : UnitSystemManager.Instance.UnitOfMeasures["dm"] ;
				taskRegionSpatialLayer.Elevation = new VariableNumber(variableRepresentation, new BaseNumber(value, unitOfMeasure));
			}
			
			if (m_binaryColumnTrackDistance != null)
			{
				taskRegion.SpatialLayer.Distance = (new VariableNumber(m_distanceTraveledVariableRepresentation, new BaseNumber(binaryRecord.Values[m_binaryColumnTrackDistance.ValueIndex], m_cmUnitOfMeasure)));
			}

			if (m_binaryColumnHeading != null)
			{
				taskRegion.SpatialLayer.Heading = new VariableNumber(m_headingVariableRepresentation, new BaseNumber(binaryRecord.Values[m_binaryColumnHeading.ValueIndex], m_degreesArcUnitOfMeasure));
			}

			// Store the point type and other flag fields.
			m_flagLayerMap.ProcessFlags
			(
				longValue, 
				latValue, 
				taskRegion.Width, 
				taskRegion.StartTime, 
				(long)deltaTime.TotalMilliseconds
			);
		}

		/// <summary>
		/// Stores the rates of a record in the section rates of the active task region.
		/// </summary>
		/// <param name="binaryRecord">Record to process.</param>
		private void ProcessRates(BinaryRecord binaryRecord)
		{
			foreach (Operation operation in m_taskRegion.Operation)
			{
				foreach (SectionRate sectionRate in operation.SectionRate)
				{
					BinaryColumn column = binaryRecord.BinaryColumns.GetColumnFromRateId(sectionRate.RateId);
					if (column == null)
					{
						ExceptionManager.Throw(new ApplicationException(String.Format(ModelsImpl.NotEnoughRatesForRateID, sectionRate.RateId)));
					}

					BaseNumber logRate = ProcessRate(operation, binaryRecord.Values[column.ValueIndex], (RateUnit)column.Units);
					sectionRate.LogRate = logRate;

					// Only harvest operations follow the transform, and only when all four control
					// parameters were given with two different control points. Every other rate
					// keeps its delay as it is.
					if (m_useLinearTransform == false || operation.OperType != OperType.Harvest)
						continue;

					// Derive the delay belonging to this rate from the linear transform.
					BaseNumber controlPoint = logRate - m_yieldControlPointOffset;
					controlPoint.TargetUnitOfMeasure = m_gUnitOfMeasure;
					// The delay is a straight line through the two control points: delay =
					// lowDelay + (rate - lowPoint) * slope, in seconds. For example, points 100 g
					// and 300 g with delays 10 s and 14 s give a slope of 0.02 s/g, so a 200 g
					// rate gets 10 + 100 * 0.02 = 12 s.
					BaseNumber delay = new BaseNumber(controlPoint.TargetValue * m_delaySlope, m_secUnitOfMeasure) + m_yieldDelayOffset;
					BaseNumber difference = delay - sectionRate.Delay;
					difference.TargetUnitOfMeasure = m_secUnitOfMeasure;
					BaseNumber oneSecond = new BaseNumber(1.0, m_secUnitOfMeasure);

					// Move the delay at most one second per record.
					if (difference > oneSecond * 1.0)
					{
						sectionRate.Delay.AddInPlace(oneSecond);
					}
					else if (difference < oneSecond * -1.0)
					{
						sectionRate.Delay.SubtractInPlace(oneSecond);
					}
					else
					{
						sectionRate.Delay = new VariableNumber(m_latencyVariableRepresentation, delay);
					}
				}
			}
		}

		private BaseNumber ProcessRate(Operation operation, double value, RateUnit rateUnit)
		{
			// A negative rate is stored as zero, so the log rate and any delay derived from it
			// never start from a negative value.
			if (value < 0.0)
			{
				value = 0.0;
			}

			// Make sure we take in account the log rate, whatever it is........
			if ((rateUnit == RateUnit.KilogramPerSecond || rateUnit == RateUnit.GramPerSecond) && operation.OperType == OperType.Harvest)
			{
				// A harvest mass rate per second becomes mass per logged point by scaling with the
				// log interval. At 1000 ms the value is unchanged, and at 2000 ms a 3 g/s reading
				// becomes 6 g.
				value *= m_logInterval / 1000.0;
			}

			// Convert into a base number that will exist in the file
			BaseNumber baseNumber = new BaseNumber(value, SourceUnitOfMeasureFromRateUnit(rateUnit, operation.OperType, operation.Product.ProductCategory));
			return baseNumber;
		}

		/// <summary>
		/// Reports a missing crop for operations that need one.
		/// </summary>
		private void CheckForMissingCrop()
		{
			// Only a crop id of 0 or 150 counts as missing. Any other crop passes without looking
			// at the operations.
			if (Crop.CropId != 0 && Crop.CropId != 150)
				return;

			bool cropNeeded = false;
			OperType operType = OperType.Unspecified;

			if (Crop.Task.Count > 0)
			{
				Task firstTask = Crop.Task[0];
				if (firstTask.TaskRegion.Count > 0)
				{
					// Get the task region from the taskregion list.
					TaskRegion taskRegion = firstTask.TaskRegion[0];

					foreach (Operation operation in taskRegion.Operation)
					{
						// Harvest, planting and moisture operations in the first region of the
						// first task need a crop. The first one found is named in the error.
						if (operation.OperType == OperType.Harvest || operation.OperType == OperType.Planting || operation.OperType == OperType.HarvestMoisture)
						{
							cropNeeded = true;
							operType = operation.OperType;
							break;
						}
					}
				}
			}

			if (cropNeeded)
			{
				ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingCrop, operType)));
			}
		}

		/// <summary>
		/// Determines if one of the first rates is a length of cut rate.
		/// </summary>
		/// <param name="operType">Operation type of the rates.</param>
		/// <param name="productCategory">Product category of the rates.</param>
		/// <returns>True if a length of cut rate exists.</returns>
		private bool HasLengthOfCutRate(OperType operType, ProductCategory productCategory)
		{
			// Rate ids from 1 to 9 are checked in order, and the search stops at the first id that
			// has no column. Rates after a gap are never looked at.
			for (int rateId = 1; rateId < 10; rateId++)
			{
				if (RateExistsForRateId(rateId) == false)
					return false;

				RateType rateType = GetRateType(rateId);
				RateUnit rateUnit = GetRateUnit(rateId);
				string name = GSDReader.GetVariableRepresentationShortName(rateType, rateUnit, operType, productCategory, false, true);

				if (String.Compare("vrLengthOfCut", name, true, CultureInfo.InvariantCulture) == 0)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Called to process every binary record after it has been parsed.
		/// </summary>
		/// <param name="binaryRecord">Record to process.</param>
		public void ProcessBinaryRecord(BinaryRecord binaryRecord)
		{
			// A null record, or a region set to take no points, skips all storage and leaves the
			// clock unchanged.
			if (null != binaryRecord && m_taskRegion.NoPoints == false)
			{
				// The first record fixes the column layout: the elevation unit, the filters and
				// any override delays. The flag is cleared after every call, even when no point
				// was taken, so this setup runs at most once.
				if (m_inFirstAsciiBlock)
				{
					// Get the columns from the binaryRecord.
					BinaryColumns columns = binaryRecord.BinaryColumns; 

					m_binaryColumnTrackDistance = columns.GetColumnFromValueName(BinaryColumn.ValueNames.TrackDistance);
					m_binaryColumnShipHeight = columns.GetColumnFromValueName(BinaryColumn.ValueNames.ShipHeight);
					// If the plain height column is missing, the convert column is used and
					// elevation is read in cm instead of dm. The region's elevation unit is
					// changed to match before any point is added.
					if (m_binaryColumnShipHeight == null)
					{
						m_binaryColumnShipHeight = columns.GetColumnFromValueName(BinaryColumn.ValueNames.ShipHeightConvert);
						m_useCmForElevation = true;
					}

					UnitOfMeasure uom = (m_useCmForElevation ? m_cmUnitOfMeasure : m_dmUnitOfMeasure);
					m_taskRegion.ChangeElevationSourceUOM(uom);

					m_binaryColumnHeading = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Heading);
					m_binaryColumnNorthing = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Northing);
					m_binaryColumnEasting = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Easting);

					// The first record is always appended before the operation and filter setup
					// below it. The point is in the region before the per-operation delays are
					// applied.
					Task.HookUpMissingAttributes();
				}

				// Save off independent variables such as ships coordinates, heading, etc.
				CreateAppendTaskRegion(m_taskRegion, binaryRecord);

				if (m_inFirstAsciiBlock)
				{
					foreach (Operation operation in m_taskRegion.Operation)
					{
						bool overrideDelay = false;
						double delay = 0.0;

						if (operation.OperType == OperType.Harvest)
						{
							bool isForage = IsForageFile(operation);
							// The domain tag comes from the first section rate, so every harvest
							// or moisture operation needs at least one section rate here.
							int domainTag = operation.SectionRate[0].Representation.DomainTag;
							if (null != Parameters["OverrideYieldDelay"] && GSxUtilities.ApplyOverrideDelay(m_crop.CropId, domainTag, isForage))
							{
								delay = Convert.ToDouble(Parameters["OverrideYieldDelay"].Value);
								overrideDelay = true;
							}
						}
						else if (operation.OperType == OperType.HarvestMoisture)
						{
							bool isForage = IsForageFile(operation);
							int domainTag = operation.SectionRate[0].Representation.DomainTag;
							if (null != Parameters["OverrideMoistureDelay"] && GSxUtilities.ApplyOverrideDelay(m_crop.CropId, domainTag, isForage))
							{
								delay = Convert.ToDouble(Parameters["OverrideMoistureDelay"].Value);
								overrideDelay = true;
							}
						}

						foreach (SectionRate sectionRate in operation.SectionRate)
						{
							if (overrideDelay)
							{
								// An override delay replaces the delay of every section rate in
								// the operation. This happens only when the parameter is present
								// and GSxUtilities allows it for this crop, domain and forage
								// state.
								sectionRate.Delay = new VariableNumber("vrLatency", m_secUnitOfMeasure, delay);
							}

							// Create all of the filters, according the given delay.
							operation.CreateOperTypeFilters(Parameters);
						}
					}
				}

				// Determine if any iso regions reside at this position.
				m_infrequentlyChangingDataMap.ProcessICSpatialValues(m_taskRegion);

				// Store the rates contained in the binary record.
				ProcessRates(binaryRecord);

				// Tell the task region that a data row was processed.
				m_taskRegion.DataRowComplete();
				m_pointsAssignedToTaskRegion = true;

				// Each processed row moves the file clock forward by one log interval.
				// Time-stamped positions depend on LogInterval being set before the rows it
				// applies to.
				m_fileAbsoluteTime += m_logInterval;
			}

			m_inFirstAsciiBlock = false;
		}

		/// <summary>
		/// Called on every checksum verified line that is a keyword.
		/// This method gives us the ability to verify checksums without storing data.
		/// This method only stores keyword data into the models.
		/// </summary>
		/// <param name="keyword"></param>
		public void ProcessKeyword(IKeyword keyword)
		{
			// Keywords that are not GSD keywords are ignored. GSD keywords store their own values
			// through this reader.
			if (keyword is GSDKeyword == false)
				return;

			// We are only interested in a small subset of the keywords.  We filter these keywords out first in a static factory
			// method and store the values associated with a keyword here.
			GSDKeyword allowedKeyword = keyword as GSDKeyword;
			// Storing goes through the reader, so keyword values reach the model only through its
			// properties and methods.
			allowedKeyword.Store(this);
		}

		/// <summary>
		/// Reads the entire data model.
		/// </summary>
		/// <returns>The data model.</returns>
		public EicDataModelRoot ReadAll()
		{
			if (m_gsxImportModelRoot == null)
				ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSDReaderNotInitialized));

			// Return the model.
			return m_gsxImportModelRoot;
		}

		/// <summary>
		/// Used to determine the section rate to select when creating the streaming family of variables.
		/// </summary>
		/// <param name="operation">Operation entity.</param>
		/// <returns>True if we can select the forage family of streaming variables.</returns>
		public bool IsForageFile(Operation operation)
		{
			bool result = false;
			if (this.HasLengthOfCutRate(operation.OperType, operation.Product.ProductCategory))
			{
				result = true;
			}
			else if (m_parser.Signature.KeyCode <= 781 && MachineType.Tag == 42)
			{
				bool excludedCrop;
				if (m_crop.CropId == 48)
				{
					excludedCrop = true;
				}
				else if (m_crop.CropId == 0)
				{
					excludedCrop = (operation.Product.ProductType == 48);
				}
				else
				{
					excludedCrop = false;
				}

				if (excludedCrop == false)
				{
					result = true;
				}
			}

			return result;
		}

		#endregion

		#endregion
	}
}
