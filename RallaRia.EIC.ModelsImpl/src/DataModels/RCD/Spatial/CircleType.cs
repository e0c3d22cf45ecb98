using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
using RallaRia.RepresentationSystem;
using RallaRia.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial
{
  [Serializable]
  [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
  [DesignerCategoryAttribute("code")]
  [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
  public class CircleType : EntityReplicationNamedStateType, ICircleTrack
  {
    private const int SaveMethodRepTag = 1017;
    private const int RadiusOffsetRepTag = 138;
    private const int RadialHeadingRepTag = 139;
    private const int RadiusShiftRepTag = 140;
    private const int CircleEdgeRadiusRepresentationTag = 365;

    private ITramLineAttribute _tramLineAttributes;

    public DefinedTypeRepresentationValue dtCircleSaveMethod;

    [XmlElement("CenterPoint")]
    public CircleTypeCenterPoint _CenterPoint;

    public VariableRepresentationValueType vrRadiusOffset;

    public VariableRepresentationValueType vrRadialHeading;

    public VariableRepresentationValueType vrRadialShift;

    [XmlElement("TramLineAttributes")]
    public TramLineAttributeType _TramLineAttributes;

    public VariableRepresentationValueType vrOriginalDistanceToCenter;

    public VariableRepresentationValueType vrCircleEdgeRadius;

    public CircleType() : base() { }

    public CircleType(Guid id, Guid hostID, LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures) { }

    [System.Xml.Serialization.XmlIgnore]
    public IPoint CenterPoint
    {
      get
      {
        if (_CenterPoint != null)
        {
          return new RallaRia.Spatial.Point(_CenterPoint.longitude, _CenterPoint.latitude);
        }
        return null;
      }
      set
      {
        ModelUtil.VerifyNotNull(value, "CenterPoint");
        _CenterPoint = new CircleTypeCenterPoint() { latitude = value.Latitude, longitude = value.Longitude };
        this.SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public DefinedTypeValue SaveMethod
    {
      get { return ModelUtil.CreateDefinedTypeVal(dtCircleSaveMethod); }
      set
      {
        ModelUtil.VerifyNotNull(value, "SaveMethod");
        ModelUtil.VerifyRepresentation(value, SaveMethodRepTag, "SaveMethod");
        ModelUtil.SetType(ref dtCircleSaveMethod, value);
        this.SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public VariableNumber RadiusOffset
    {
      get { return ModelUtil.CreateVariableNum(vrRadiusOffset); }
      set
      {
        ModelUtil.VerifyNotNull(value, "RadiusOffset");
        ModelUtil.VerifyRepresentation(value, RadiusOffsetRepTag, "RadiusOffset");
        ModelUtil.SetType(ref vrRadiusOffset, value);
        this.SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public VariableNumber RadialHeading
    {
      get { return ModelUtil.CreateVariableNum(vrRadialHeading); }
      set
      {
        ModelUtil.VerifyNotNull(value, "RadialHeading");
        ModelUtil.VerifyRepresentation(value, RadialHeadingRepTag, "RadialHeading");
        ModelUtil.SetType(ref vrRadialHeading, value);
        this.SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public VariableNumber RadialShift
    {
      get { return ModelUtil.CreateVariableNum(vrRadialShift); }
      set
      {
        ModelUtil.VerifyNotNull(value, "RadialShift");
        ModelUtil.VerifyRepresentation(value, RadiusShiftRepTag, "RadialShift");
        ModelUtil.SetType(ref vrRadialShift, value);
        this.SignalChange();
      }
    }

    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlIgnore]
    public ITramLineAttribute TramLineAttribute
    {
      get { return _tramLineAttributes; }
      set {
        ModelUtil.VerifyNotNull(value, "TramLineAttribte");
        _tramLineAttributes = value;
        _TramLineAttributes = value as TramLineAttributeType ?? ModelUtil.CreateShallowCopy<TramLineAttributeType>(value);
        this.SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnore]
    public VariableNumber CircleEdgeRadius
    {
      get { return ModelUtil.CreateVariableNum(vrCircleEdgeRadius); }
      set {
        ModelUtil.VerifyNotNull(value, "CircleEdgeRadius");
        ModelUtil.VerifyRepresentation(value, CircleEdgeRadiusRepresentationTag, "CircleEdgeRadius");
        ModelUtil.SetType(ref vrCircleEdgeRadius, value);
        SignalChange();
      }
    }

    internal static CircleType Create(ICircleTrack entity)
    {
      if (entity is CircleType)
        return (CircleType)((CircleType)entity).MemberwiseClone();
      else
        return ModelUtil.CreateShallowCopy<CircleType>(entity);
    }

    public override void SetReferences()
    {
      base.SetReferences();

      // Clear namespaces      
      ModelUtil.ClearNamespace(this.dtCircleSaveMethod);
      ModelUtil.ClearNamespace(vrRadialHeading);
      ModelUtil.ClearNamespace(vrRadialShift);
      ModelUtil.ClearNamespace(vrRadiusOffset);

      if (_TramLineAttributes != null)
      {
        _tramLineAttributes = _TramLineAttributes;
      }
    }

    public override bool ValidateReferences(ICollection<string> errors)
    {
      if (!base.ValidateReferences(errors))
      {
        return false;
      }

      if (dtCircleSaveMethod == null)
        errors.Add(ModelUtil.FormValidationError("ICircleTrack", string.Format(Strings.ParamIsNullErrorFmt, "SaveMethod")));
      if (vrRadiusOffset == null)
        errors.Add(ModelUtil.FormValidationError("ICircleTrack", string.Format(Strings.ParamIsNullErrorFmt, "RadiusOffset")));
      if (vrRadialHeading == null)
        errors.Add(ModelUtil.FormValidationError("ICircleTrack", string.Format(Strings.ParamIsNullErrorFmt, "RadialHeading")));
      if (vrRadialShift == null)
        errors.Add(ModelUtil.FormValidationError("ICircleTrack", string.Format(Strings.ParamIsNullErrorFmt, "RadialShift")));

      if (!ModelUtil.RepresentationMatches(SaveMethod, SaveMethodRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("ICircleTrack.SaveMethod", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(SaveMethod), ModelUtil.GetRepDomainId(SaveMethodRepTag))));
      }

      if (!ModelUtil.RepresentationMatches(RadiusOffset, RadiusOffsetRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("ICircleTrack.RadiusOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(RadiusOffset), ModelUtil.GetRepDomainId(RadiusOffsetRepTag))));
      }

      if (!ModelUtil.RepresentationMatches(RadialHeading, RadialHeadingRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("ICircleTrack.RadialHeading", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(RadialHeading), ModelUtil.GetRepDomainId(RadialHeadingRepTag))));
      }

      if (!ModelUtil.RepresentationMatches(RadialShift, RadiusShiftRepTag))
      {
        errors.Add(ModelUtil.FormValidationError("ICircleTrack.RadialShift", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(RadialShift), ModelUtil.GetRepDomainId(RadiusShiftRepTag))));
      }

      return (0 == errors.Count);
    }
  }
}
