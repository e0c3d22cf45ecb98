using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
  [XmlInclude(typeof(DitchTrackType))]
  [XmlInclude(typeof(FlowDirectionDataType))]
  [XmlInclude(typeof(ABCurveType))]
  [XmlInclude(typeof(CurvedTrackLineType))]
  [XmlInclude(typeof(ContourDataType))]
  [XmlInclude(typeof(LeveeTrackType))]
  [XmlInclude(typeof(SpatialDataLayerReferenceType))]
  [XmlInclude(typeof(SpatialDataLayerReferenceType1))]
  [XmlInclude(typeof(DepressionMapDataType))]
  [XmlInclude(typeof(DrainageMapDataType))]
  [XmlInclude(typeof(SurveyDataType))]
  [XmlInclude(typeof(ElevationDataType))]
  [XmlInclude(typeof(DitchDataType))]
  [XmlInclude(typeof(DrainDesignType))]
  [XmlInclude(typeof(CropInputComponentType))]
  [XmlInclude(typeof(CropVarietyType))]
  [XmlInclude(typeof(ProductType))]
  [XmlInclude(typeof(FertilizerType))]
  [XmlInclude(typeof(ChemicalType))]
  [XmlInclude(typeof(ProductMixType))]
  [XmlInclude(typeof(BenchmarkDataType))]
  [XmlInclude(typeof(OperatorType))]
  [XmlInclude(typeof(UserDefinedBaseType))]
  [XmlInclude(typeof(FlagType))]
  [XmlInclude(typeof(EquipmentType))]
  [XmlInclude(typeof(SeedLotType))]
  [XmlInclude(typeof(CropInputType))]
  [XmlInclude(typeof(CircleType))]
  [XmlInclude(typeof(ABLineType))]
  [XmlInclude(typeof(EntityReplicationNamedType))]
  [XmlInclude(typeof(EntityReplicationNamedStateType))]
  [XmlInclude(typeof(SequenceDefinition))]
  [XmlInclude(typeof(PhoneType))]
  [XmlInclude(typeof(LandUnitType))]
  [XmlInclude(typeof(SubFieldType))]
  [XmlInclude(typeof(FieldType))]
  [XmlInclude(typeof(TaskBaseType))]
  [XmlInclude(typeof(JobType))]
  [XmlInclude(typeof(ParticipantType))]
  [XmlInclude(typeof(AddressType))]
  [XmlInclude(typeof(SectionDefinitionType))]
  [XmlInclude(typeof(SpatialItem))]
  [Serializable]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [GeneratedCode("xsd", "2.0.50727.42")]
  [DesignerCategory("code")]
  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  public abstract class EntityReplicationType :
    EntityVersionType,
    IEntity <Guid>,
    ITargetStreamProcessor
  {
    bool _cachedVariablesInitialized = false;

    #region CACHEDMEMBERS

    [XmlAttribute]
    public string erid;

    #endregion

    [XmlIgnore]
    public Guid ID
    {
      get {
        if (!_cachedVariablesInitialized)
          InitializeCachedVariables();

        return this._id;
      }

      set {
        this._id = value;
        this.erid = ModelUtil.ConvertToStringFormat(value);
      }
    }

    Guid _id = Guid.Empty;
    Guid _hostID = Guid.Empty;

    protected EntityReplicationType()
    {
      SignalChange();
    }

    protected EntityReplicationType(Guid hostID) : this(Guid.NewGuid(), hostID)
    {}

    protected EntityReplicationType(Guid id, Guid hostID)
    {
      this.erid = ModelUtil.ConvertToStringFormat(id);
      this.sourceNode = ModelUtil.ConvertToStringFormat(hostID);
      InitializeCachedVariables();
      SignalChange();
    }

#region IHost Members

    [XmlIgnore]
    [System.ComponentModel.DisplayName("Host ID")]
    public Guid HostID
    {
      get {
        if (!_cachedVariablesInitialized)
          InitializeCachedVariables();

        return this._hostID;
      }

      set {
        this._hostID = value;
        this.sourceNode = ModelUtil.ConvertToStringFormat(value);
      }
    }

#endregion

#region IEntity Members

    public virtual void SetReferences()
    {
      InitializeCachedVariables();
    }

    public virtual bool ValidateReferences(ICollection <string> errors)
    {
      return true;
    }
    [XmlIgnore]
    [System.ComponentModel.DisplayName("Last Modified")]
    public DateTime LastModified
    {
      get {
        return this.lastModified;
      }

      set {
        this.lastModified = value;
      }
    }

#endregion

    protected static void Set(EntityReplicationType toSet, EntityReplicationType toCopy)
    {
      toSet._cachedVariablesInitialized = toCopy._cachedVariablesInitialized;
      toSet._hostID = toCopy._hostID;
      toSet._id = toCopy._id;
      toSet.erid = toCopy.erid;
      toSet.sourceNode = toCopy.sourceNode;
      toSet.lastModified = toCopy.lastModified;
    }

    protected void SignalChange()
    {
      this.lastModified = DateTime.Now;
    }

    void InitializeCachedVariables()
    {
      this._id = !String.IsNullOrEmpty(this.erid) ? new Guid(this.erid) : Guid.Empty;
      this._hostID = !String.IsNullOrEmpty(this.sourceNode) ? new Guid(this.sourceNode) : Guid.Empty;
      this._cachedVariablesInitialized = true;
    }
  }

  [XmlInclude(typeof(FlagType))]
  [XmlInclude(typeof(CircleType))]
  [XmlInclude(typeof(ABLineType))]
  [XmlInclude(typeof(OperatorType))]
  [XmlInclude(typeof(UserDefinedBaseType))]
  [XmlInclude(typeof(EquipmentType))]
  [XmlInclude(typeof(AddressType))]
  [XmlInclude(typeof(EntityReplicationNamedStateType))]
  [XmlInclude(typeof(CropInputType))]
  [XmlInclude(typeof(CropInputComponentType))]
  [XmlInclude(typeof(CropVarietyType))]
  [XmlInclude(typeof(ProductType))]
  [XmlInclude(typeof(FertilizerType))]
  [XmlInclude(typeof(ChemicalType))]
  [XmlInclude(typeof(ProductMixType))]
  [XmlInclude(typeof(BenchmarkDataType))]
  [XmlInclude(typeof(SequenceDefinition))]
  [XmlInclude(typeof(PhoneType))]
  [XmlInclude(typeof(LandUnitType))]
  [XmlInclude(typeof(SubFieldType))]
  [XmlInclude(typeof(FieldType))]
  [XmlInclude(typeof(TaskBaseType))]
  [XmlInclude(typeof(JobType))]
  [XmlInclude(typeof(ParticipantType))]
  [Serializable]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [GeneratedCode("xsd", "2.0.50727.42")]
  [DesignerCategory("code")]
  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  public abstract class EntityReplicationNamedType :
    EntityReplicationType,
    IEntity <Guid>,
    ITargetStreamProcessor,
    INamedEntity <Guid>
  {

#region INamedEntity Members

    [XmlIgnore]
    public string Name
    {
      get {
        return this.name;
      }

      set {
        ModelUtil.CheckNameVariable(value);
        this.name = value;
        SignalChange();
      }
    }

#endregion

    [XmlAttribute]
    public string name;

    protected EntityReplicationNamedType() {}

    protected EntityReplicationNamedType(Guid hostID) : base(hostID) {}

    protected EntityReplicationNamedType(Guid id, Guid hostID) : base(id, hostID) {}

    protected static void Set(EntityReplicationNamedType toSet, EntityReplicationNamedType toCopy)
    {
      EntityReplicationType.Set(toSet, toCopy);
      toSet.name = toCopy.name;
    }
  }

  [XmlInclude(typeof(ParticipantType))]
  [XmlInclude(typeof(FlagType))]
  [XmlInclude(typeof(CircleType))]
  [XmlInclude(typeof(ABLineType))]
  [XmlInclude(typeof(OperatorType))]
  [XmlInclude(typeof(UserDefinedBaseType))]
  [XmlInclude(typeof(EquipmentType))]
  [XmlInclude(typeof(CropInputType))]
  [XmlInclude(typeof(CropInputComponentType))]
  [XmlInclude(typeof(CropVarietyType))]
  [XmlInclude(typeof(ProductType))]
  [XmlInclude(typeof(FertilizerType))]
  [XmlInclude(typeof(ChemicalType))]
  [XmlInclude(typeof(ProductMixType))]
  [XmlInclude(typeof(BenchmarkDataType))]
  [Serializable]
  [GeneratedCode("xsd", "2.0.50727.42")]
  [DesignerCategory("code")]
  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  public abstract class EntityReplicationNamedStateType :
    EntityReplicationNamedType,
    IEntity <Guid>,
    ITargetStreamProcessor,
    INamedEntity <Guid>,
    INamedStateEntity <Guid>
  {
    [XmlAttribute]
    [System.ComponentModel.DefaultValue(true)]
    public bool active;

    public EntityReplicationNamedStateType()
    {
      this.active = true;
    }

    protected EntityReplicationNamedStateType(Guid hostID) : base(hostID)
    {
      this.active = true;
    }

    protected EntityReplicationNamedStateType(Guid id, Guid hostID) : base(id, hostID)
    {
      this.active = true;
    }

    [XmlIgnore]
    public bool Active
    {
      get {
        return this.active;
      }

      set {
        this.active = value;
        SignalChange();
      }
    }

    protected static void Set(EntityReplicationNamedStateType toSet, EntityReplicationNamedStateType toCopy)
    {
      EntityReplicationNamedType.Set(toSet, toCopy);
      toSet.active = toCopy.active;
    }
  }
}
