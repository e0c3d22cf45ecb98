using System;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [Serializable]
  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [XmlInclude(typeof(EntityDefinedNamedType))]
  [XmlInclude(typeof(EntityDefinedNamedStateType))]
  public class EntityDefinedType : EntityVersionType
  {
    [XmlAttribute]
    public int id;
  }

}
