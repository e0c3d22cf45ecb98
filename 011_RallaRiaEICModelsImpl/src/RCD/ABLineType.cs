using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.Tools.UI.Converters;

using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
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

    #endregion

    public ABLineType()
    {}

    public ABLineType(Guid hostID) : base(hostID)
    {}

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public IAPoint APoint
    {
      get {
        return this._APoint;
      }

      set {
        ModelUtil.CheckNullVariable(value, "APoint");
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
        ModelUtil.CheckNullVariable(value, "BPoint");
        this._BPoint = ABLineTypeBPoint.Create(value);
        SignalChange();
      }
    }

    [XmlIgnore]
    public DefinedTypeValue SaveMethod
    {
      get {
        return ModelUtil.GetDefinedTypeValue(this.dtABLineSaveMethod);
      }

      set {
        ModelUtil.CheckNullVariable(value, "SaveMethod");
        ModelUtil.CheckRepTagValidity(value, _saveMethodRepTag, "SaveMethod");
        ModelUtil.SetDefinedTypeValue(ref this.dtABLineSaveMethod, value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public VariableNumber Heading
    {
      get {
        return ModelUtil.GetVariableNumber(this.vrABLineHeading);
      }

      set {
        ModelUtil.CheckNullVariable(value, "Heading");
        ModelUtil.CheckRepTagValidity(value, _headingRepTag, "Heading");
        ModelUtil.SetVariableNumber(ref this.vrABLineHeading, value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public VariableNumber EastShiftComponent
    {
      get {
        return ModelUtil.GetVariableNumber(this.vrABLineEastShiftComponent);
      }

      set {
        ModelUtil.CheckNullVariable(value, "EastShiftComponent");
        ModelUtil.CheckRepTagValidity(value, _eastShiftComponentRepTag, "EastShiftComponent");
        ModelUtil.SetVariableNumber(ref this.vrABLineEastShiftComponent, value);
        SignalChange();
      }
    }

    [XmlIgnore]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public VariableNumber NorthShiftComponent
    {
      get {
        return ModelUtil.GetVariableNumber(this.vrABLineNorthShiftComponent);
      }

      set {
        ModelUtil.CheckNullVariable(value, "NorthShiftComponent");
        ModelUtil.CheckRepTagValidity(value, _northShiftComponentRepTag, "NorthShiftComponent");
        ModelUtil.SetVariableNumber(ref this.vrABLineNorthShiftComponent, value);
        SignalChange();
      }
    }

    internal static void Set(ABLineType toSet, ABLineType toCopy)
    {
      EntityReplicationNamedStateType.Set(toSet, toCopy);
      toSet.APoint = toCopy.APoint;
      toSet.BPoint = toCopy.BPoint;
      toSet.dtABLineSaveMethod = toCopy.dtABLineSaveMethod;
      toSet.vrABLineEastShiftComponent = toCopy.vrABLineEastShiftComponent;
      toSet.vrABLineHeading = toCopy.vrABLineHeading;
      toSet.vrABLineNorthShiftComponent = toCopy.vrABLineNorthShiftComponent;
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
      ModelUtil.GetANSIRefences(_eastShiftComponentRepTag, this.vrABLineEastShiftComponent);
      _APoint.SetReferences();
      _BPoint.SetReferences();
      ModelUtil.GetDefRefences(this.dtABLineSaveMethod);
      ModelUtil.GetVarRefences(this.vrABLineEastShiftComponent);
      ModelUtil.GetVarRefences(this.vrABLineHeading);
      ModelUtil.GetVarRefences(this.vrABLineNorthShiftComponent);
    }

    public override bool ValidateReferences(ICollection <string> errors)
    {
      if (!base.ValidateReferences(errors))
        return false;

      if (dtABLineSaveMethod == null)
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt,
          "SaveMethod")));
        return false;
      }

      if (vrABLineEastShiftComponent == null)
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt,
          "EastShiftComponent")));
        return false;
      }

      if (vrABLineNorthShiftComponent == null)
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt,
          "NorthShiftComponent")));
        return false;
      }

      if (vrABLineHeading == null)
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine", String.Format(ModelsImpl.ParamIsNullErrorFmt, "Heading")));
        return false;
      }

      if (!ModelUtil.IsInDomain(this.SaveMethod, _saveMethodRepTag))
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine.SaveMethod", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepValue(this.SaveMethod),
          ModelUtil.GetRepTagValue(_saveMethodRepTag))));
        return false;
      }

      if (!ModelUtil.IsInDomain(this.EastShiftComponent, _eastShiftComponentRepTag))
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine.EastShiftComponent", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepValue(this.EastShiftComponent),
          ModelUtil.GetRepTagValue(_eastShiftComponentRepTag))));
        return false;
      }

      if (!ModelUtil.IsInDomain(this.NorthShiftComponent, _northShiftComponentRepTag))
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine.NorthShiftComponent", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepValue(this.NorthShiftComponent),
          ModelUtil.GetRepTagValue(_northShiftComponentRepTag))));
        return false;
      }

      if (!ModelUtil.IsInDomain(this.Heading, _headingRepTag))
      {
        errors.Add(ModelUtil.FormatErrorMessage("IABLine.Heading", String.Format(
          ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepValue(this.Heading),
          ModelUtil.GetRepTagValue(_headingRepTag))));
        return false;
      }
      return true;
    }
  }
}
