using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;

using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [Serializable]
  [XmlType(Namespace = "urn:schemas-rallaria-com:SpatialTypes")]
  [GeneratedCode("xsd", "2.0.50727.42")]
  [DesignerCategory("code")]
  public abstract class SpatialItemDataPlane :
    ISpatialDataPlane,
    ITargetStreamProcessor
  {
    #region CACHEDMEMBERS

    private ISpatialValue _value;

    #endregion

    /// <remarks/>
    [XmlAttribute]
    public string dataPlaneID;

    protected SpatialItemDataPlane()
    {}

    protected SpatialItemDataPlane(string planeID)
    {
      this.dataPlaneID = planeID;
    }

    #region ISpatialDataLayer Implementation &

    [XmlIgnore]
    [DisplayName("Data Plane ID")]
    public string DataPlaneID
    {
      get {
        return this.dataPlaneID;
      }

      set {
        ModelUtil.VerifyNotNull(value, "DataPlaneID");
        if (String.IsNullOrEmpty(value))
          throw new ArgumentException("DataPlaneID");
        this.dataPlaneID = value;
      }
    }

    #endregion

    #region ISpatialDataPlane Implmentation

    [XmlIgnore]
    [DisplayName("Spatial Value")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public ISpatialValue SpatialValue
    {
      get {
        return this._value;
      }

      set {
        this._value = value;
      }
    }

    // No references so far in contained classes - can be overriden by derived classes.
    public virtual void SetReferences()
    {}
    #endregion

    #region IValidate Implementation

    /// <summary>
    /// Checks that all required features are set.
    /// </summary>
    /// <returns>True if valid; if False, inspect error collection to see
    /// what is wrong.</returns>
    public virtual bool ValidateReferences(ICollection <string> errors)
    {
      if (this._value == null)
      {
        errors.Add(ModelUtil.FormValidationError("ISpatialDataPlane", String.Format(ModelsImpl.ParamIsNullErrorFmt,
          "SpatialValue")));
        return false;
      }

      if (String.IsNullOrEmpty(this.dataPlaneID))
      {
        errors.Add(ModelUtil.FormValidationError("ISpatialDataPlane", String.Format(
          ModelsImpl.ParamIsNullOrEmptyErrorFmt, "DataPlaneID")));
        return false;
      }

      return true;
    }

    #endregion

    protected static void Set(SpatialItemDataPlane toSet, SpatialItemDataPlane toCopy)
    {
      toSet.dataPlaneID = toCopy.dataPlaneID;
      toSet._value = toCopy._value;
    }
  }
}
