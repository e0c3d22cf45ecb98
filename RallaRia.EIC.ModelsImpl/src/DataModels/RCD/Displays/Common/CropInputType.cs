using System;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using System.ComponentModel;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [System.Serializable]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputComponentType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductMixType))]
  [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
  [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
  public abstract class CropInputType : EntityReplicationNamedStateType
  {
    protected CropInputType()
      : base()
    { }

    protected CropInputType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
      : base(id, hostID, licensedFeatures)
    { }
  }
}
