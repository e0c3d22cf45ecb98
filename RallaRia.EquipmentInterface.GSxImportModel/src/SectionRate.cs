using System;
using System.Globalization;
using RallaRia.Diagnostics;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
  ///<summary>
  ///Describes section rates. SectionRates are referenced by EquipmentModel.Operation objects.  
  ///</summary>
  ///<remarks>
  ///Although a section rate reference is not included in <see cref="EquipmentModel.Operation"/> in the quantity provider
  ///schema, it was deemed to be appropriate here in this case.  This API references SectionRate objects from
  ///the Operation class to keep their lifespans in control of an Operation rather than that of a task.
  ///</remarks>
  // ReSharper disable InconsistentNaming
  public class SectionRate : HeirarchicalEntity
  // ReSharper restore InconsistentNaming
  {
    private ISpatialValueNumber _svRate;
    private VariableRepresentation _rateRepresentation;
    private int _rateID;
    private Section section;
    private RateType _rateType;
    private bool _rateTypeSpecified;
    private int _meterID;
    private int _calibration;
    private bool _calibrationSpecified;
    private VariableNumber _delay;
    private ISpatialValueDefinedType _svSensorStatus;
    private int _dataType = 999;
    private string _columnName = string.Empty;
    private string _sensorStatusColumnName = string.Empty;
    private VariableNumber _turnout;
    private FixRate _fixRate;
    private bool _fixRateSpecified;
    private UnitOfMeasure _targetUnitOfMeasure;

    /// <summary>
    /// A spatial rate value and a sensor-status value are registered on the region's spatial layer
    /// on every construction. A non-null cascade links both new values to the cascade's own values,
    /// which is how Clone and Copy carry data from another rate.
    /// </summary>
    public SectionRate(TaskRegion taskRegion, UnitOfMeasure sourceUnitOfMeasure, VariableRepresentation representation,
              RateType rateType, int rateID, int meterID, SectionRate sectionRateCascade)
    {
      if (sourceUnitOfMeasure == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.SourceUnitOfMeasure));
      }
      if (taskRegion == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.TaskRegion));
      }
      if (representation == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.Representation));
      }
      // An undefined RateType is rejected here, although the exception raised is
      // ArgumentNullException.
      if (!System.Enum.IsDefined(typeof(RateType), rateType))
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.RateType));
      }
      // During construction _svRate is still null, so this reads the field set earlier through the
      // setter. If no target unit was set, or its domain differs from the source's, the source
      // unit becomes the target so that the conversion is always within one domain.
      if ((TargetUnitOfMeasure == null) || (TargetUnitOfMeasure.UnitType.DomainID != sourceUnitOfMeasure.UnitType.DomainID))
      {
        TargetUnitOfMeasure = sourceUnitOfMeasure;
      }
      // Once _svRate is assigned, TargetUnitOfMeasure becomes read-only and reads come from the
      // spatial value.
      _svRate = taskRegion.SpatialLayer.AddSpatialValue(sourceUnitOfMeasure, TargetUnitOfMeasure, (sectionRateCascade != null) ? sectionRateCascade._svRate : null);
      _svSensorStatus = taskRegion.SpatialLayer.AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtSensorStatus"] as DefinedRepresentation, (sectionRateCascade != null) ? sectionRateCascade._svSensorStatus : null);
      // _delay is always null at this point in the constructor, so a delay reaches the wrapper
      // only through the Delay setter.
      if ((_delay != null) && (_svRate is RallaRia.EquipmentDynamics.WrapperSpatialValueDataBase))
      {
        ((RallaRia.EquipmentDynamics.WrapperSpatialValueDataBase)_svRate).Delay = _delay;
      }
      _rateRepresentation = representation;
      _rateType = rateType;
      _rateID = rateID;
      _meterID = meterID;
    }

    #region ColumnName - GS3_2 Only, not part of GSx output
    /// <summary>
    /// Core field name
    /// </summary>
    public string ColumnName {
      get { return _columnName; }
      set { _columnName = value; }
    }
    #endregion

    #region SensorStatusColumnName - GS3_2 Only, not part of GSx output
    /// <summary>
    /// Core field name
    /// </summary>
    public string SensorStatusColumnName {
      get { return _sensorStatusColumnName; }
      set { _sensorStatusColumnName = value; }
    }
    #endregion

    #region RateID
    /// <summary>
    /// The datarecord id of this section rate
    /// </summary>
    public int RateId {
      get { return _rateID; }
      set { _rateID = value; }
    }
    #endregion

    #region LogRate
    /// <summary>
    /// Rate value measured by the sectional rate sensor, in units specified by Representation. 
    /// <br/><br/>
    /// Null if SensorStatus != 0 or if that value does not exist. 
    /// <br/>
    /// Throws NotSupportedException if an attempt is made to get or set a value before the Representation 
    /// has been initialized.
    /// </summary>
    public BaseNumber LogRate {
      get {
        if (_svRate == null)
        {
          ExceptionManager.Throw(new NotSupportedException(RallaRia.EquipmentInterface.GSxImportModel.Strings.MustInitializeRate));
        }
        return _svRate.Value;
      }
      set {
        if (_svRate == null)
        {
          ExceptionManager.Throw(new NotSupportedException(RallaRia.EquipmentInterface.GSxImportModel.Strings.MustInitializeRate));
        }
        // A null or IsNull number marks the spatial value invalid rather than storing a null.
        if (value == null || value.IsNull) {
          SetLogRateNull();
        } else {
          _svRate.Value = value;
        }
      }
    }
    #endregion

    #region SpatialValueLogRate
    /// <summary>
    /// The spatial value for Section Rate
    /// </summary>
    public ISpatialValueNumber SpatialValueLogRate
    {
      get {
        if (_svRate == null)
        {
          RallaRia.Exceptions.ExceptionManager.Throw(new System.NotSupportedException(RallaRia.EquipmentInterface.GSxImportModel.Strings.MustInitializeRate));
        }
        return _svRate;
      }
    }
    #endregion

    #region Representation
    /// <summary>
    /// The representation of the numeric value.
    /// </summary>
    public VariableRepresentation Representation
    {
      get { return _rateRepresentation; }
      set {
        if (value == null)
        {
          RallaRia.Exceptions.ExceptionManager.Throw(new System.ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.Representation));
        }
        _rateRepresentation = value;
      }
    }
    #endregion

    #region SourceUnitOfMeasure
    /// <summary>
    /// The representation's original unit of measure of LogRate.
    /// </summary>
    public UnitOfMeasure SourceUnitOfMeasure
    {
      get {
        if (_svRate == null)
        {
          RallaRia.Exceptions.ExceptionManager.Throw(new System.NotSupportedException(RallaRia.EquipmentInterface.GSxImportModel.Strings.MustInitializeRate));
        }
        return _svRate.SourceUnitOfMeasure;
      }
    }
    #endregion

    #region TargetUnitOfMeasure
    /// <summary>
    /// The target unit of measure of LogRate.
    /// </summary>
    /// <remarks>
    /// The TargetUnitOfMeasure can be changed before the representation has been initialized to
    /// this section rate. But once a LogRate has been established, this will be readonly property.
    /// </remarks>
    public UnitOfMeasure TargetUnitOfMeasure
    {
      get {
        // Before the rate is initialized this returns the pending value. After that it returns the
        // value held by the spatial value.
        return _svRate != null ? _svRate.TargetUnitOfMeasure : _targetUnitOfMeasure;
      }
      set {
        if (_svRate == null)
        {
          _targetUnitOfMeasure = value;
        } else {
          // Changing the target unit after the spatial value exists would leave the stored
          // conversion stale, so it is refused.
          RallaRia.Exceptions.ExceptionManager.Throw(new System.NotSupportedException(RallaRia.EquipmentInterface.GSxImportModel.Strings.CantChangeOnceInitialized));
        }
      }
    }
    #endregion

    #region Section
    public Section Section {
      get { return section; }
      set { section = value; }
    }
    #endregion

    #region RateType
    /// <summary>
    /// The type of sectional rate sensor.
    /// Values: RateTypeSpecified, RateType.Application, RateType.Seed, RateType.Yield
    /// </summary>
    public RateType RateType
    {
      get { return _rateType; }
      set {
        // The setter always sets the Specified flag, even when the value equals the default. The
        // constructor writes the field directly, so the flag stays false until this setter is
        // used.
        _rateType = value;
        _rateTypeSpecified = true;
      }
    }
    public bool RateTypeSpecified
    {
      get { return _rateTypeSpecified; }
    }
    #endregion

    #region Turnout
    /// <summary>
    /// Identifies the path down which seeds or yield are moving through the harvest meter.
    /// </summary>
    public VariableNumber Turnout
    {
      get { return _turnout; }
      set { _turnout = value; }
    }
    #endregion

    #region MeterID
    /// <summary>
    /// The ID of the meter whose rate measurement parameters were used to interpret measurements and convert them to a valid rate.
    /// </summary>
    public int MeterID
    {
      get { return _meterID; }
      set { _meterID = value; }
    }
    #endregion

    #region DataType - GS3_2 Only, not part of GSx output
    /// <summary> 
    /// Data Type
    /// </summary>
    public int DataType
    {
      get { return _dataType; }
      set { _dataType = value; }
    }
    #endregion

    #region Calibration
    /// <summary>
    /// The rate record calibration used to interpret measurements and convert them to a valid rate.
    /// <br/>
    /// Values: CalibrationSpecified, [0,1,2,1000,1001,1002]
    /// </summary>
    public int Calibration
    {
      get { return _calibration; }
      set {
        _calibration = value;
        _calibrationSpecified = true;
      }
    }
    public bool CalibrationSpecified
    {
      get { return _calibrationSpecified; }
    }
    #endregion

    #region Delay
    /// <summary>
    /// The amount of time delay computed between the measurement and the recording and time tagging of the rate.
    /// </summary>
    public VariableNumber Delay
    {
      get { return _delay; }
      // The wrapper is updated first so that rates already being logged use the new delay. The
      // field keeps the value for clones, which read it back through this property.
      set {
        // delay is also set in the wrapper so that it applies to Log Rates
        var svRateAsWrapper = _svRate as RallaRia.EquipmentDynamics.WrapperSpatialValueDataBase;
        if (svRateAsWrapper != null)
          svRateAsWrapper.Delay = value;
        _delay = value;
      }
    }
    #endregion

    #region SensorStatus
    /// <summary>
    /// Indicates the incremental status of the meter, as determined by logic handal by the provider.
    /// <br/>
    /// SensorStatus == 0 indicates that the sensor is healthy and reporting valid data.
    /// This is a defined type.
    /// </summary>
    public DefinedTypeValue SensorStatus
    {
      get {
        // A null is returned whenever the status value is invalid, not only when none was ever
        // set.
        return IsSensorStatusNull() ? null : _svSensorStatus.Value;
      }
      set {
        if (value == null)
          SetSensorStatusNull();
        else {
          // Only values from the dtSensorStatus domain are accepted, compared without regard to
          // case. A value from another domain would corrupt the shared defined-type spatial value.
          if (string.Compare(value.Representation.DomainID, "dtSensorStatus", true,
                             CultureInfo.InvariantCulture) != 0)
          {
            ExceptionManager.Throw(new ArgumentException(RallaRia.EquipmentInterface.GSxImportModel.Strings.UnexpectedSensorStatusRepresentation));
          }
          _svSensorStatus.Value = value;
        }
      }
    }

    public ISpatialValueDefinedType SpatialValueSensorStatus
    {
      get {
        return _svSensorStatus;
      }
    }
    #endregion

    #region FixRate
    /// <summary>
    /// This flag indicates if section is using map-based rate
    /// target (Section.TargetSource = 1 or 2) or fix rate (Section.TargetSource = 0)
    /// </summary>
    public FixRate FixRate {
      get { return _fixRate; }
      set {
        _fixRate = value;
        _fixRateSpecified = true;
      }
    }
    public bool FixRateSpecified {
      get { return _fixRateSpecified; }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Use this method to set the LogRate to null.
    /// The Representation must have been initialized with the AddSectionRate method before calling this method.
    /// </summary>
    public void SetLogRateNull()
    {
      if (_svRate == null)
      {
        ExceptionManager.Throw(new NotSupportedException(RallaRia.EquipmentInterface.GSxImportModel.Strings.MustInitializeRate));
      }
      _svRate.SetInvalid();
    }
    //-----------------------------------------
    /// <summary>
    /// Use this method to check if the LogRate is null.
    /// The Representation must have been initialized with the AddSectionRate method before calling this method.
    /// </summary>
    public bool IsLogRateNull()
    {
      if (_svRate == null)
      {
        ExceptionManager.Throw(new NotSupportedException(RallaRia.EquipmentInterface.GSxImportModel.Strings.MustInitializeRate));
      }
      return (!_svRate.IsValid());
    }
    /// <summary>
    /// Unlike the LogRate checks, this has no initialization guard. The constructor always creates
    /// the status value, so it is never null after construction.
    /// </summary>
    public bool IsSensorStatusNull()
    {
      return (!_svSensorStatus.IsValid());
    }
    public void SetSensorStatusNull()
    {
      _svSensorStatus.SetInvalid();
    }
    #endregion
    #region Clone, Copy
    /// <summary>
    /// Passes this rate as the cascade, so the new spatial values follow this one's values. RateId
    /// and MeterID are kept, and the new rate is registered on targetOperation.
    /// </summary>
    public SectionRate Clone(Operation targetOperation, TaskRegion targetTaskRegion)
    {
      var sectionRate = new SectionRate(targetTaskRegion, SourceUnitOfMeasure, Representation, RateType, RateId, MeterID, this);
      // Calibration is copied only when it was set, so an unset source does not mark the clone as
      // specified. FixRate, by contrast, is always assigned, so the clone's FixRateSpecified is
      // always true.
      if (_calibrationSpecified) sectionRate.Calibration = Calibration;
      sectionRate.DataType = DataType;
      sectionRate.Delay = Delay;
      sectionRate.FixRate = this.FixRate;
      if (Section != null)
        sectionRate.Section = Section.Clone(targetTaskRegion);
      sectionRate.Turnout = Turnout;
      targetOperation.AddSectionRate(sectionRate);
      return sectionRate;
    }
    /// <summary>
    /// Same as Clone, but the caller supplies new IDs and its own cascade. This can be null to
    /// create independent spatial values. A rateID already used by another rate in targetOperation
    /// makes AddSectionRate throw.
    /// </summary>
    public SectionRate Copy(int rateID, int meterID, Operation targetOperation, TaskRegion targetTaskRegion, SectionRate sectionRateCascade)
    {
      var sectionRate = new SectionRate(targetTaskRegion, SourceUnitOfMeasure, Representation, RateType, rateID, meterID, sectionRateCascade);
      if (_calibrationSpecified) sectionRate.Calibration = Calibration;
      sectionRate.DataType = DataType;
      sectionRate.Delay = Delay;
      sectionRate.FixRate = this.FixRate;
      if (Section != null)
        sectionRate.Section = Section.Clone(targetTaskRegion);
      sectionRate.Turnout = Turnout;
      targetOperation.AddSectionRate(sectionRate);
      return sectionRate;
    }
    #endregion
  }
}
