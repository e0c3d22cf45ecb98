using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using RallaRia.Diagnostics;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.EquipmentInterface.SpatialLibrary;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
  /// <summary>
  /// Describes an operation, which is an "action" taken in the field. 
  /// Operation objects reference section rates and implement objects.
  /// Described by a type and interpreted according to that operation type.  
  /// </summary>
  public class Operation : HeirarchicalEntity
  {
    private int _operID;
    private OperType _operType;
    private Product _product;
    private string _rxFileName;
    private VariableNumber _quantityLoaded;
    private int _carrier;
    private bool _carrierSpecified;
    private int _masterOperID;
    private ISpatialValueDefinedType _svOperationStatus;
    private ISpatialValueRepresentationNumber _svDepth;
    private string _depthColumnName = string.Empty;
    private readonly List<Implement> _implements = new List<Implement>();
    private readonly List<Pests> _pestsList = new List<Pests>();
    private readonly Dictionary<int, SectionRate> _sectionRateHashTable = new Dictionary<int, SectionRate>(16);
    private RallaRia.EquipmentDynamics.StatusTransitionFilter _statusTransitionFilter;

    /// <summary>
    /// The constructor registers itself with the parent region through AddOperation, so callers
    /// must not add it again.
    /// </summary>
    public Operation(int operID, OperType operType, TaskRegion parent, UnitOfMeasure uomDepth, Operation operationCascade)
    {
      if (parent == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.TaskRegion));
      }
      if (uomDepth == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.DepthUnitOfMeasure));
      }

      _operID = operID;
      _operType = operType;

      _svOperationStatus = parent.SpatialLayer.AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtRecordingStatus"] as DefinedRepresentation, (operationCascade != null) ? operationCascade._svOperationStatus : null);
      // With a cascade, the cascade's OperType overrides the operType argument, and the status
      // transition filter is shared with the cascade. The depth representation chosen below
      // follows the overridden type.
      if (operationCascade != null)
      {
          _operType = operationCascade.OperType;
          _statusTransitionFilter = operationCascade._statusTransitionFilter;
      }

      VariableRepresentation representation;
      // Seeding and Tillage get their own depth targets. Guidance and every other type fall back
      // to vrAppHeightTarget.
      if (_operType == OperType.Guidance)
        representation = RepresentationManager.Instance.Representations["vrAppHeightTarget"] as VariableRepresentation;
      else if (_operType == OperType.Seeding)
        representation = RepresentationManager.Instance.Representations["vrSeedDepthTarget"] as VariableRepresentation;
      else if (_operType == OperType.Tillage)
        representation = RepresentationManager.Instance.Representations["vrTillageDepthTarget"] as VariableRepresentation;
      else
        representation = RepresentationManager.Instance.Representations["vrAppHeightTarget"] as VariableRepresentation;

      // Depth uses the same unit for source and target, so no unit conversion happens.
      _svDepth = parent.SpatialLayer.AddSpatialICValueRepresentationNumber(representation, uomDepth, uomDepth, (operationCascade != null) ? operationCascade._svDepth : null);
      parent.AddOperation(this);
    }
    #region OperType
    /// <summary>
    /// The type of operation that is being described by this object.
    /// <br/>
    /// Values:Construction, Guidance, NULL, Seeding, Tillage, UnIdentifiedApplication, UnIdentifiedHarvest, UnIdentifiedOperation, VRApplication, VRHarvest
    /// </summary>
    public OperType OperType
    {
      get { return _operType; }
    }
    #endregion

    #region OperId
    /// <summary>
    /// The id of the operation being described by this object.
    /// <br/>
    /// Derived from a constant or from a value in the datarecord that the provider was processing.  
    /// </summary>
    public int OperId
    {
      get { return (_operID); }
    }
    #endregion

    //******************************************** RX FILE OUTPUT
    #region RxFileName - GS3_2 Only, not part of GSx output
    /// <summary>
    /// The VR-RX file used to support Prescription Application
    /// Deprecated - see Task.RxFileName
    /// </summary>
    public string RxFileName
    {
      get { return _rxFileName; }
      set { _rxFileName = value; }
    }
    #endregion

    #region Quantity Loaded
    /// <summary>
    /// For operation which includes a quantity of material applied or seeded, quantity loaded
    /// represents a total amount of material remained on the applicator or seeder at the end of
    /// the operation.
    /// </summary>
    public VariableNumber QuantityLoaded
    {
      get { return _quantityLoaded; }
      set { _quantityLoaded = value; }
    }
    #endregion

    #region Carrier
    /// <summary>
    /// For application and tillage activities, this universal identifier indicates what tank, row
    ///unit, or depth unit has performed this activity. Specifies a permanent, unique, userassigned
    /// identifier used by other administrative subsystems.
    /// </summary>
    public int Carrier
    {
      get { return _carrier; }
      set {
        _carrier = value;
        _carrierSpecified = true;
      }
    }
    public bool CarrierSpecified
    {
      get { return _carrierSpecified; }
    }
    #endregion

    #region Product
    /// <summary>
    /// This is an optional class which can be bound to datarecords to indicate product type.
    /// Normally, the product will be factored into zone calculation only when using this product type or when using <see cref="Recipe"/> product type.
    /// Note that product specified here is also applicable for implements wherein product is not attached to implement. 
    /// </summary>
    public Product Product
    {
      get { return _product; }
      set { _product = value; }
    }
    #endregion
    //---------------------------------------------------------
    #region Depth
    /// <summary>
    /// The depth target of the operation. 
    /// <br/>
    /// Null if StatusSpecified = false or if that value does not exist. 
    /// <br/>
    /// Implementers must also pay attention to the unit of measure.
    /// </summary>
    public VariableNumber Depth
    {
      get {
        return IsDepthNull() ? null : _svDepth.Value;
      }
      set {
        if ((value == null) || value.IsNull)
          SetDepthNull();
        else
          _svDepth.Value = value;
      }
    }
    #endregion

    #region DepthColumnName - GS3_2 Only, not part of GSx output
    /// <summary>
    /// Core field name
    /// </summary>
    public string DepthColumnName {
      get { return _depthColumnName; }
      set { _depthColumnName = value; }
    }
    #endregion

    #region SpatialValue Depth
    public ISpatialValueRepresentationNumber SpatialValueDepth {
      get {
        return _svDepth;
      }
    }
    #endregion

    #region OperationStatus
    /// <summary>
    /// Indicates the working state of the operation. 
    /// <br/>
    /// Value is null if StatusSpecified = false or if that value does not exist. 
    /// <br/>
    /// This is a defined type.
    /// </summary>
    public DefinedTypeValue Status
    {
      get {
        return IsStatusNull() ? null : _svOperationStatus.Value;
      }
      set {
        if (value == null)
          SetStatusNull();
        else {
          if (string.Compare(value.Representation.DomainID, "dtRecordingStatus", true,
                             CultureInfo.InvariantCulture) != 0)
          {
            ExceptionManager.Throw(new ArgumentException(RallaRia.EquipmentInterface.GSxImportModel.Strings.UnexpectedStatusRepresentation));
          }
          // SVs retain the Representation, and our SV is reusable.  Since we're setting the value
          // (rather than say, a new value) we should COPY the DefinedTypeValue
          _svOperationStatus.Value = (DefinedTypeValue)value.Clone();
        }
      }
    }

    public ISpatialValueDefinedType SpatialValueStatus {
      get { return _svOperationStatus; }
    }
    #endregion

    #region MasterOperID
    /// <summary>
    /// For carrier vehicles only, this specifies what its Operation ID is. Specifies a permanent,
    /// unique, user-assigned identifier used by other administrative subsystems.
    /// </summary>
    public int MasterOperID
    {
      get { return _masterOperID; }
      set { _masterOperID = value; }
    }
    #endregion

    #region implements
    public List<Implement> Implements
    {
      get { return _implements; }
    }
    #endregion

    #region SectionRate
    /// <summary>
    /// A list of section rates which are related to this operation.
    /// </summary>
    public List<SectionRate> SectionRate
    {
      // Each call returns a new list. Adding to it does not register a rate; use AddSectionRate.
      // Order follows the dictionary and is not guaranteed.
      get { return new List<SectionRate>(_sectionRateHashTable.Values); }
    }
    #endregion

    #region pests
    public List<Pests> Pests
    {
      get { return _pestsList; }
    }
    #endregion

    #region Methods
    public bool IsDepthNull()
    {
      return (!_svDepth.IsValid());
    }

    public void SetDepthNull()
    {
      _svDepth.SetInvalid();
    }

    public bool IsStatusNull()
    {
      return (!_svOperationStatus.IsValid());
    }

    public void SetStatusNull()
    {
      _svOperationStatus.SetInvalid();
    }

    /// <summary>
    /// Only harvest operation types get filters. A second call for an operation that already has a
    /// filter only logs a warning, but the harvest data filter is still created again for
    /// HarvestRecord.
    /// </summary>
    public void CreateOperTypeFilters(Parameters parameters)
    {
      if ((OperType == OperType.HarvestRecord) ||
          (OperType == OperType.VariableHarvest))
      {
        if (_statusTransitionFilter == null)
        {
          ((TaskRegion)Parent).SpatialLayer.CreateStatusTransitionFilter(this, parameters);
        }
        else
        {
          Instrumentation.Log(TraceLevel.Warning, string.Format(CultureInfo.CurrentCulture, Strings.AlreadyCreatedStatusTransitionFilter, OperId));
        }
        if (_operType == OperType.HarvestRecord)
          ((TaskRegion)Parent).SpatialLayer.CreateHarvestDataFilter(this, ((TaskRegion)Parent).Width);
      }
    }

    /// <summary>
    /// Section rates removed here keep their parent reference to this operation.
    /// </summary>
    public void Clear()
    {
      Implements.Clear();
      Pests.Clear();
      _sectionRateHashTable.Clear();
    }

    ///<summary>
    ///This method adds the desired implement to the operation.
    ///</summary>
    public void AddImplement(Implement implement)
    {
      if (implement == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.Implement));
      }

      // Duplicate references are ignored, so adding the same implement twice is harmless.
      if (_implements.Contains(implement) == false)
      {
        _implements.Add(implement);
      }
    }

    ///<summary>
    ///This method adds the desired section rate to the hash table.
    ///Throws ApplicationException if two SectionRate objects with the same RateId but different references are added.
    ///</summary>
    public void AddSectionRate(SectionRate sectionRate)
    {
      if (sectionRate == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.SectionRate));
      }
      // Re-adding the same instance is allowed and idempotent. A different instance with an
      // existing RateId throws instead of replacing the existing rate.
      if (_sectionRateHashTable.ContainsKey(sectionRate.RateId) && !ReferenceEquals(_sectionRateHashTable[sectionRate.RateId], sectionRate))
        ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, RallaRia.EquipmentInterface.GSxImportModel.Strings.SectionRateAlreadyExists,
            sectionRate.Representation, OperId, OperType)));
      _sectionRateHashTable[sectionRate.RateId] = sectionRate;
      sectionRate.SetParent(this);
    }

    /// <summary>
    /// Clears SectionRates belonging to this Operation
    /// </summary>
    public void ClearSectionRates()
    {
      _sectionRateHashTable.Clear();
    }

    /// <summary>
    /// Retrieves a SectionRate belonging to this Operation, using the property RateId as the key
    /// </summary>
    /// <param name="rateId"></param>
    /// <returns></returns>
    public SectionRate GetSectionRate(int rateId)
    {
      return _sectionRateHashTable.ContainsKey(rateId) ? _sectionRateHashTable[rateId] : null;
    }

    ///<summary>
    ///This method adds the desired Pests on the operation.
    ///</summary>
    public void AddPests(Pests pest)
    {
      if (pest == null)
      {
        ExceptionManager.Throw(new ArgumentNullException(RallaRia.EquipmentInterface.GSxImportModel.Strings.Pest));
      }

      // Pests are not checked for duplicates, unlike implements.
      _pestsList.Add(pest);
    }
    #endregion

    #region Clone
    public Operation Clone(TaskRegion targetTaskRegion)
    {
      // Passing this as the cascade links the new status and depth values to these ones, and the
      // constructor adds the clone to targetTaskRegion.
      var oper = new Operation(OperId, OperType, targetTaskRegion,
                               SpatialValueDepth.SourceUnitOfMeasure, this);
      if (CarrierSpecified) oper.Carrier = Carrier;
      oper.MasterOperID = MasterOperID;
      oper.QuantityLoaded = QuantityLoaded;
      foreach (var p in Pests)
      {
        oper.AddPests(p.Clone());
      }
      if (Product != null)
        oper.Product = Product.Clone();
      oper.RxFileName = RxFileName;
      foreach (var imp in Implements)
      {
        // Implements are shared by reference, not cloned, so the clone and the source hold the
        // same Implement objects.
        oper.AddImplement(imp);
      }
      foreach (var rate in _sectionRateHashTable)
      {
        // Each rate's Clone adds itself to oper, so the return value is not needed here.
        rate.Value.Clone(oper, targetTaskRegion);
      }
      return oper;
    }
    #endregion
  }
}
