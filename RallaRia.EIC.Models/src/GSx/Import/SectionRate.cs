using System;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.SpatialTools.Dynamics;

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Define any actual application rate used in the task, exluding any
	/// raw sensor status spatial elements.  This will tie into the actual 
	/// bit definitions used in the sensor status logged value that will define 
	/// whether a particular rate was actually in use in a particular area.
	/// </summary>
	public class SectionRate : HeirarchicalEntity
	{
		#region Constructors
		/// <summary>
		/// Constructs a SectionRate with the given rateID, records if specific rate was
		/// used in a particular geographic area
		/// throws ArgumentNullException if sourceUnitOfMeasure, taskRegion or representation is null or rateType is not defined
		/// </summary>
		/// <param name="sectionRateCascade">
		/// When a cascade is passed the constructor will use the cascade to initiliaze its spatial values
		/// </param>
		public SectionRate(TaskRegion taskRegion, UnitOfMeasure sourceUnitOfMeasure, VariableRepresentation representation, RateType rateType, int rateID, int meterID, SectionRate sectionRateCascade)
		{
			#region parameter validation

			// All four checks run before any spatial value is created, so a bad argument leaves
			// nothing added to the task region's spatial layer.
			if (sourceUnitOfMeasure == null)
			{
				throw new ArgumentNullException(Models.SourceUnitOfMeasure);
			}
			if (taskRegion == null)
			{
				throw new ArgumentNullException(Models.TaskRegion);
			}
			if (representation == null)
			{
				throw new ArgumentNullException(Models.Representation);
			}
			// An undefined RateType is reported as ArgumentNullException rather than
			// ArgumentOutOfRangeException, so callers catching by type must catch that.
			if (!Enum.IsDefined(typeof(RateType), rateType) )
			{
				throw new ArgumentNullException(Models.RateType);
			}
			#endregion

			// _svRate is still null here, so TargetUnitOfMeasure reads the pending field. A target
			// set earlier is kept only if it shares the source's unit domain, otherwise the source
			// unit is used and no cross-domain conversion is attempted.
			if (TargetUnitOfMeasure == null || TargetUnitOfMeasure.UnitType.DomainID != sourceUnitOfMeasure.UnitType.DomainID)
			{
				TargetUnitOfMeasure = sourceUnitOfMeasure;
			}

			// A cascade shares its existing spatial value chain with the new one. Passing null
			// starts a fresh one.
			_svRate = taskRegion.SpatialLayer.AddSpatialValue(sourceUnitOfMeasure, TargetUnitOfMeasure, (sectionRateCascade != null) ? sectionRateCascade._svRate : null);
			// The sensor status value always uses the "dtSensorStatus" representation, whatever
			// rate representation is given.
			_svSensorStatus = taskRegion.SpatialLayer.AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtSensorStatus"] as DefinedRepresentation, (sectionRateCascade != null) ? sectionRateCascade._svSensorStatus : null);

			// set the delay on the spatial value
			if (_delay != null && _svRate is WrapperSpatialValueDataBase)
				((WrapperSpatialValueDataBase)_svRate).Delay = _delay;

			_rateRepresentation = representation;
			_rateType = rateType;
			_rateID = rateID;
			_meterID = meterID;
		}
		#endregion


		#region Properties

		public string ColumnName
		{
			get { return _columnName; }
			set { _columnName = value; }
		}

		public string SensorStatusColumnName
		{
			get { return _sensorStatusColumnName; }
			set { _sensorStatusColumnName = value; }
		}

		/// <summary>
		/// value of the Section vs time align context attribute
		/// </summary>
		public int RateId
		{
			get { return _rateID; }
			set { _rateID = value; }
		}

		/// <summary>
		/// returns the actual rate value recorded in the unit of measure: SourceUnitOfMeasure
		/// throws NotSupportedException if accessed on non-initialized SectionRate
		/// </summary>
		public BaseNumber LogRate
		{
			get
			{
				if (_svRate == null)
				{
					#region error checking
					throw new NotSupportedException(Models.MustInitializeRate);
					#endregion
				}
				return _svRate.Value;
			}
			// A null or IsNull value marks the spatial value invalid instead of storing it, so
			// IsLogRateNull becomes true.
			set
			{
				if (_svRate == null)
				{
					#region error checking
					throw new NotSupportedException(Models.MustInitializeRate);
					#endregion
				}

				// treat null values as a invalid set
				if (value == null || value.IsNull)
				{
					SetLogRateNull();
				}
				else
					_svRate.Value = value;
			}
		}

		/// <summary>
		/// returns the SpatialValue for CROPQUANTITY
		/// </summary>
		public ISpatialValueNumber SpatialValueLogRate
		{
			get
			{
				if (_svRate == null)
				{
					#region error checking
					throw new NotSupportedException(Models.MustInitializeRate);
					#endregion
				}
				return _svRate;
			}
		}


		/// <summary>
		/// Representation defines the meaning of the LogRate
		/// (e.g., CropQuantity, Application Rate, Moisture Content...).
		/// Allows for managing unit conversion based on how value is needed 
		/// by application file, external consumer, export xml...
		/// Retrieved from RepresentationManager.Representations NodeType=rateType for all Rate Representations
		/// </summary>
		public VariableRepresentation Representation
		{
			get { return _rateRepresentation; }
			set
			{
				if (value == null)
				{
					#region error checking
					throw new ArgumentNullException(Models.Representation);
					#endregion
				}
				_rateRepresentation = value;
			}
		}
		
		/// <summary>
		/// Retrieved from the Unitsystem.UOMSystem.Default.UnitsOfMeasure, CommandID=rateType, PrimaryType=Nominator and Type=Denominator
		/// Management Class using CDB information / UomTGL and UomDefaults
		/// Allows for UomConverter to convert values over to desired metric
		/// </summary>
		public UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				if (_svRate == null)
				{
					#region error checking
					throw new NotSupportedException(Models.MustInitializeRate);
					#endregion
				}
				return _svRate.SourceUnitOfMeasure;
			}
		}

		/// <summary>
		/// returns the target unit of measure
		/// </summary>
		public UnitOfMeasure TargetUnitOfMeasure
		{
			get
			{
				if (_svRate == null)
				{
					return _targetUnitOfMeasure;
				}
				return _svRate.TargetUnitOfMeasure;
			}

			// The target unit can only be set before the spatial value exists, which in practice
			// means never once construction has finished.
			set
			{
				if (_svRate == null)
				{
					_targetUnitOfMeasure = value;
				}
				else
				{
					throw new NotSupportedException(Models.CantChangeOnceInitialized);
				}
			}
		}

		/// <summary>
		/// Geographical portion of the Section 
		/// </summary>
		public Section Section
		{
			get { return _section; }
			set { _section = value; }
		}

		/// <summary>
		/// The method in which the value was collected
		///  (e.g., product meter, ground drive, radar...).
		/// </summary>
		public RateType RateType 
		{ 
			get { return _rateType; }
			// Setting any value, including the enum default, marks RateType as specified. The
			// constructor assigns the field directly, so it does not.
			set
			{
				_rateType = value;
				_rateTypeSpecified = true;
			}
		}

		/// <summary>
		/// True if RateType property has been assigned a value
		/// </summary>
		public bool RateTypeSpecified
		{
			get { return _rateTypeSpecified; }
		}

		/// <summary>
		/// Turnout You can set or get turnout values for each section. The turnout value determines how much 
		/// product a page turnout adds to applied static or liquid products. This adjustment depends on 
		/// whether the product is fertilizer, seed, and so on. Turnout units include: 
		/// •Barrels per hour 
		/// •Bushels per hour 
		/// •Fluid ounces 
		/// •Gallons per hour 
		/// •Gallons per minute 
		/// •Kilograms per hour 
		/// •Liters per hour 
		/// •Pounds per hour 
		/// •Tons per hour 
		/// •Tonnes per hour 
		/// •Ounces per hour 
		/// </summary>
		public VariableNumber Turnout
		{
			get { return _turnout; }
			set { _turnout = value; }
		}

		/// <summary>
		/// Meter that was used for the product. 
		/// </summary>
		public int MeterID
		{
			get { return _meterID; }
			set { _meterID = value; }
		}

		/// <summary>
		/// ISO data type for the row 
		/// </summary>
		public int DataType
		{
			get { return _dataType; }
			set { _dataType = value; }
		}

		/// <summary>
		/// Calibration used to determine the rate that was logged 
		/// </summary>
		public int Calibration
		{
			get { return _calibration; }
			set 
			{ 
				_calibration = value;
				_calibrationSpecified = true;
			}
		}

		/// <summary>
		/// True if the Calibration property has been assigned a value.
		/// </summary>
		public bool CalibrationSpecified
		{
			get { return _calibrationSpecified; }
		}

		/// <summary>
		/// Time delay between vr application and when clutches must activate 
		/// </summary>
		public VariableNumber Delay
		{
			get { return _delay; }
			// The delay is stored on the wrapper spatial value for processing and also kept here,
			// because it is still written out with the section.
			set 
			{ 
				// if we have a spatial value then set the delay on it
				WrapperSpatialValueDataBase spatialValue = _svRate as WrapperSpatialValueDataBase;
				if (spatialValue != null)
					spatialValue.Delay = value;

				// hold on to it as well since it will still be writen to the Section Node
				// in the GSX and we don't want to lose the value
				_delay = value;
			}
		}
		
		/// <summary>
		/// returns the sensor status 
		/// </summary>
		public DefinedTypeValue SensorStatus 
		{ 
			get 
			{
				// Reading SensorStatus returns null, rather than throwing, when no valid value is
				// set.
				if (IsSensorStatusNull())
					return null;

				return _svSensorStatus.Value; 
			}
			set 
			{ 
				if (value == null) {
					SetSensorStatusNull();
				} else {
					// The domain comparison ignores case and uses the invariant culture, so
					// "DTSENSORSTATUS" is accepted.
					if (string.Compare(value.Representation.DomainID, "dtSensorStatus", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
					{
						throw new ArgumentException(Models.UnexpectedSensorStatusRepresentation);
					}

					_svSensorStatus.Value = value; 
				}
			}
		}

		/// <summary>
		/// returns the SpatialValue for the sensor status
		/// </summary>
		public ISpatialValueDefinedType SpatialValueSensorStatus
		{
			get { return _svSensorStatus; }
		}
		
		/// <summary>
		/// Fixed Rate Command. gsx.xml and gsx.xsd specifies Enumeration types, which requires
		/// that values must be predefined in set.  This enum is the list of different fixed rate types
		/// </summary>
		public FixRate FixRate 
		{ 
			get { return _fixRate; }
			set 
			{ 
				_fixRate = value;
				_fixRateSpecified= true;
			}
		}

		/// <summary>
		/// True if the FixedRate property has been assigned a value.
		/// </summary>
		public bool FixRateSpecified
		{
			get { return _fixRateSpecified; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Resets the log rate spatial value back to its null state, to trigger initiliazation
		/// </summary>
		public void SetLogRateNull()
		{
			if (_svRate == null)
			{
				#region error checking
				throw new NotSupportedException(Models.MustInitializeRate);
				#endregion
			}
			// The value is marked invalid instead of being removed, so the spatial value itself
			// stays registered.
			_svRate.SetInvalid();
		}

		/// <summary>
		/// returns true if the log rate's source spatial value is null(has no value)
		/// </summary>
		public bool IsLogRateNull()
		{
			if (_svRate == null)
			{
				#region error checking
				throw new NotSupportedException(Models.MustInitializeRate);
				#endregion
			}
			return !_svRate.IsValid();
		}

		/// <summary>
		/// returns true if the sensor status's source spatial value is null(has no value)
		/// </summary>
		public bool IsSensorStatusNull()
		{
			// Unlike the log rate methods, these do not check for null. _svSensorStatus is always
			// assigned in the constructor.
			return !_svSensorStatus.IsValid();
		}

		/// <summary>
		/// Resets the sensor status spatial value back to its null state, to trigger initiliazation
		/// </summary>
		public void SetSensorStatusNull()
		{
			_svSensorStatus.SetInvalid();
		}
		#endregion

		#region Clone

		/// <summary>
		/// Creates a copy of the SectionRate and its
		/// SpatialValue's using new underlying spatial 
		/// value objects
		/// </summary>
		/// <param name="targetOperation">the operation we are cloning into</param>
		/// <param name="targetTaskRegion">the task region we are cloning into</param>
		public SectionRate Clone(Operation targetOperation, TaskRegion targetTaskRegion)
		{
			// Passing this as the cascade makes the clone share this rate's spatial value chains
			// in the target region.
			SectionRate sr = new SectionRate(targetTaskRegion, this.SourceUnitOfMeasure, this.Representation, this.RateType, this.RateId, this.MeterID, this);

			// Calibration is copied only if it was set, so CalibrationSpecified keeps its state.
			// FixRate, by contrast, is always assigned, so the copy always reports
			// FixRateSpecified as true.
			if (_calibrationSpecified)
			{
				sr.Calibration = Calibration;
			}
			sr.DataType = DataType;
			sr.Delay = Delay;
			sr.FixRate = FixRate;

			if (Section != null)
				sr.Section = Section.Clone(targetTaskRegion);

			// Delay and Turnout are copied by reference.
			sr.Turnout = Turnout;
			// Registering the copy under the same RateId throws ApplicationException if the target
			// operation already holds a different rate with that id.
			targetOperation.AddSectionRate(sr);
			return sr;
		}

		/// <summary>
		/// Creates a copy of the SectionRate with the given rate and meter ids
		/// </summary>
		public SectionRate Copy(int rateID, int meterID, Operation targetOperation, TaskRegion targetTaskRegion, SectionRate sectionRateCascade)
		{
			// Unlike Clone, the caller picks the ids and the cascade. A null cascade starts new
			// spatial values.
			SectionRate sr = new SectionRate(targetTaskRegion, this.SourceUnitOfMeasure, Representation, RateType, rateID, meterID, sectionRateCascade);

			if (_calibrationSpecified)
			{
				sr.Calibration = Calibration;
			}

			sr.DataType = DataType;
			sr.Delay = Delay;
			sr.FixRate = FixRate;
			if (Section != null)
				sr.Section = Section.Clone(targetTaskRegion);
			sr.Turnout = Turnout;
			targetOperation.AddSectionRate(sr);
			return sr;
		}
		#endregion

		#region Fields

		/// <summary>
		/// 999 is the DataType value until it is assigned.
		/// </summary>
		private int _dataType = 999;
		private ISpatialValueNumber _svRate = null;
		private VariableRepresentation _rateRepresentation;
		private int _rateID;
		private Section _section = null;

		private RateType _rateType;
		private bool _rateTypeSpecified;
		private int _meterID;
		private int _calibration;
		private bool _calibrationSpecified;
		private VariableNumber _delay = null;
		private ISpatialValueDefinedType _svSensorStatus;
		private VariableNumber _turnout = null;

		private FixRate _fixRate;
		private bool _fixRateSpecified;

		private string _columnName = System.String.Empty;
		private string _sensorStatusColumnName = System.String.Empty;
		private UnitOfMeasure _targetUnitOfMeasure = null;
		#endregion
	}
}
