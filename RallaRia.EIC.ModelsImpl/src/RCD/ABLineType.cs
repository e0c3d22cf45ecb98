using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;

using RallaRia.RepresentationSystem;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [Serializable]
  [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
  [DesignerCategory("code")]
  [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [GeneratedCode("xsd", "2.0.50727.42")]
  public class ABLineType :
    EntityReplicationNamedStateType,
    IEntity <Guid>,
    ITargetStreamProcessor,
    INamedEntity <Guid>,
    INamedStateEntity <Guid>,
    IABLine
  {
    const int _headingRepTag = 3;
    const int _eastShiftComponentRepTag = 127;
    const int _northShiftComponentRepTag = 128;
    const int _saveMethodRepTag = 1005;

    #region CACHEDMEMBERS

    [XmlElement("APoint")] public ABLineTypeAPoint _APoint;

    [XmlElement("BPoint")] public ABLineTypeBPoint _BPoint;

    [XmlElement] public VariableRepresentationValueType vrABLineHeading;

    [XmlElement] public DefinedTypeRepresentationValue dtABLineSaveMethod;

    [XmlElement] public VariableRepresentationValueType vrABLineEastShiftComponent;

    [XmlElement] public VariableRepresentationValueType vrABLineNorthShiftComponent;

    [XmlElement("TramLineAttributes")] public TramLineAttributeType _TramLineAttributes;

    [XmlElement("SpatialProjection")] public ABLineTypeSpatialProjection _SpatialProjection;

    private ITramLineAttribute _tramLineAttributes;

    #endregion

    public ABLineType()
    {}

    public ABLineType(Guid id, Guid hostID, LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures)
    {}

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public ITramLineAttribute TramLineAttribute
    {
      get { return _tramLineAttributes; }
      set
      {
        ModelUtil.VerifyNotNull(value, "TramLineAttribute");
        _TramLineAttributes = value as TramLineAttributeType ?? ModelUtil.CreateShallowCopy<TramLineAttributeType>(value);
        _tramLineAttributes = value;
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IABLineSpatialProjection SpatialProjection
    {
      get { return _SpatialProjection; }
      set
      {
        _SpatialProjection = (value == null) ? null : ABLineTypeSpatialProjection.Create(value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IAPoint APoint
    {
      get {
        return this._APoint;
      }

      set {
        ModelUtil.VerifyNotNull(value, "APoint");
        this._APoint = ABLineTypeAPoint.Create(value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IBPoint BPoint
    {
      get {
        return this._BPoint;
      }

      set {
        ModelUtil.VerifyNotNull(value, "BPoint");
        this._BPoint = ABLineTypeBPoint.Create(value);
        SignalChange();
      }
    }

    [XmlIgnore]
    public DefinedTypeValue SaveMethod
    {
      get {
        return ModelUtil.CreateDefinedTypeVal(this.dtABLineSaveMethod);
      }

      set {
        ModelUtil.VerifyNotNull(value, "SaveMethod");
        ModelUtil.VerifyRepresentation(value, _saveMethodRepTag, "SaveMethod");
        ModelUtil.SetType(ref this.dtABLineSaveMethod, value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public VariableNumber Heading
    {
      get {
        return ModelUtil.CreateVariableNum(this.vrABLineHeading);
      }

      set {
        ModelUtil.VerifyNotNull(value, "Heading");
        ModelUtil.VerifyRepresentation(value, _headingRepTag, "Heading");
        ModelUtil.SetType(ref this.vrABLineHeading, value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public VariableNumber EastShiftComponent
    {
      get {
        return ModelUtil.CreateVariableNum(this.vrABLineEastShiftComponent);
      }

      set {
        ModelUtil.VerifyNotNull(value, "EastShiftComponent");
        ModelUtil.VerifyRepresentation(value, _eastShiftComponentRepTag, "EastShiftComponent");
        ModelUtil.SetType(ref this.vrABLineEastShiftComponent, value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public VariableNumber NorthShiftComponent
    {
      get {
        return ModelUtil.CreateVariableNum(this.vrABLineNorthShiftComponent);
      }

      set {
        ModelUtil.VerifyNotNull(value, "NorthShiftComponent");
        ModelUtil.VerifyRepresentation(value, _northShiftComponentRepTag, "NorthShiftComponent");
        ModelUtil.SetType(ref this.vrABLineNorthShiftComponent, value);
        SignalChange();
      }
    }

    internal static void Set(ABLineType toSet, ABLineType toCopy)
    {
      ModelUtil.CopyFields<EntityReplicationNamedStateType>(toSet, toCopy);
      toSet.APoint = toCopy.APoint;
      toSet.BPoint = toCopy.BPoint;
      toSet.dtABLineSaveMethod = toCopy.dtABLineSaveMethod;
      toSet.vrABLineEastShiftComponent = toCopy.vrABLineEastShiftComponent;
      toSet.vrABLineHeading = toCopy.vrABLineHeading;
      toSet.vrABLineNorthShiftComponent = toCopy.vrABLineNorthShiftComponent;
      toSet._TramLineAttributes = toCopy._TramLineAttributes;
      toSet._tramLineAttributes = toCopy._tramLineAttributes;
    }

    internal static ABLineType Create(IABLine toCopy)
    {
      var retVal = new ABLineType();
      Set(retVal, (ABLineType)toCopy);
      return retVal;
    }

    public override void SetReferences()
    {
      base.SetReferences();
      ModelUtil.ChangeDomainId(_eastShiftComponentRepTag, this.vrABLineEastShiftComponent);
      _APoint.SetReferences();
      _BPoint.SetReferences();
      ModelUtil.ClearNamespace(this.dtABLineSaveMethod);
      ModelUtil.ClearNamespace(this.vrABLineEastShiftComponent);
      ModelUtil.ClearNamespace(this.vrABLineHeading);
      ModelUtil.ClearNamespace(this.vrABLineNorthShiftComponent);
      if (_TramLineAttributes != null)
      {
        _tramLineAttributes = _TramLineAttributes;
      }
    }

    public override bool ValidateReferences(ICollection <string> errors)
    {
      if (!base.ValidateReferences(errors))
        return false;

      if (dtABLineSaveMethod == null)
      {
        errors.Add(ModelUtil.FormValidationError("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt,
          "SaveMethod")));
        return false;
      }

      if (vrABLineEastShiftComponent == null)
      {
        errors.Add(ModelUtil.FormValidationError("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt,
          "EastShiftComponent")));
        return false;
      }

      if (vrABLineNorthShiftComponent == null)
      {
        errors.Add(ModelUtil.FormValidationError("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt,
          "NorthShiftComponent")));
        return false;
      }

      if (vrABLineHeading == null)
      {
        errors.Add(ModelUtil.FormValidationError("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt, "Heading")));
        return false;
      }

      if (!ModelUtil.RepresentationMatches(this.SaveMethod, _saveMethodRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("IABLine.SaveMethod", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.SaveMethod),
          ModelUtil.GetRepDomainId(_saveMethodRepTag))));
        return false;
      }

      if (!ModelUtil.RepresentationMatches(this.EastShiftComponent, _eastShiftComponentRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("IABLine.EastShiftComponent", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.EastShiftComponent),
          ModelUtil.GetRepDomainId(_eastShiftComponentRepTag))));
        return false;
      }

      if (!ModelUtil.RepresentationMatches(this.NorthShiftComponent, _northShiftComponentRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("IABLine.NorthShiftComponent", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.NorthShiftComponent),
          ModelUtil.GetRepDomainId(_northShiftComponentRepTag))));
        return false;
      }

      if (!ModelUtil.RepresentationMatches(this.Heading, _headingRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("IABLine.Heading", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.Heading),
          ModelUtil.GetRepDomainId(_headingRepTag))));
        return false;
      }
      return true;
    }
  }
}
