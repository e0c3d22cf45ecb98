using System;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [Serializable]
  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [TypeConverter(typeof (ExpandableObjectWithoutDisplayConverter))]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public abstract class EntityDefinedNamedStateType : EntityDefinedNamedType
  {
    public EntityDefinedNamedStateType() : base()
    {
      active = true;
    }
    /// <summary>
    /// Constructs a fully initialized object.
    /// </summary>
    /// <param name="id">the object ID</param>
    /// <param name="hostID">The host that this object came from</param>
    /// <param name="licensedFeatures">The features allowed for this object</param>
    protected EntityDefinedNamedStateType(int id, Guid hostID, LicensedFeatures licensedFeatures): base(id, hostID, licensedFeatures) {
      active = true;
    }

    ///<summary>
    ///  Tells whether or not item is enabled.
    ///</summary>
    [DefaultValue(true)]
    [XmlAttribute]
    public bool active;

    [XmlIgnore()]
    public bool Active
    {
      get { return active; }
      set
      {
        active = value;
        SignalChange();
      }
    }
  }
}
