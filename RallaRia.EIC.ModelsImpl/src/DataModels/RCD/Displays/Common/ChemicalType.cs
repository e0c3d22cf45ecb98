using System;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using System.ComponentModel;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [System.Serializable]
  [System.Xml.Serialization.XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
  public abstract class ChemicalType : ProductType
  {
    [XmlAttribute]
    [DefaultValue(false)]
    public bool restrictedUse;

    [System.Xml.Serialization.XmlAttribute]
    public string chemicalTypeRef;

    protected ChemicalType(Guid id, Guid hostID, IProductType prodType, LicensedFeatures licensedFeatures)
      : base(id, hostID, prodType, licensedFeatures)
    { }

    [XmlIgnore]
    [DisplayName("Restricted Use")]
    public bool RestrictedUse
    {
      get
      {
        return this.restrictedUse;
      }
      set
      {
        this.restrictedUse = value;
        this.SignalChange();
      }
    }

    public ChemicalType()
      : base()
    {
      restrictedUse = false;
    }
  }
}
