using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [Serializable]
  [XmlType(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [TypeConverter(typeof (ExpandableObjectWithoutDisplayConverter))]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [XmlInclude(typeof (JobFieldRefType))]
  public class EntityReplicationRefType
  {
    [XmlAttribute]
    public string eridRef;

    public static Guid ExtractID(EntityReplicationRefType type)
    {
      return type == null || type.eridRef == null ? Guid.Empty : new Guid(type.eridRef);
    }

    internal static void Set(ref EntityReplicationRefType toSet, EntityReplicationType toCopy)
    {
      if (toCopy != null)
      {
        if (toSet == null)
        {
          toSet = new EntityReplicationRefType();
        }
        toSet.eridRef = toCopy.erid;
      }
      else
      {
        toSet = null;
      }
    }
    internal static EntityReplicationRefType Create(INamedEntity<Guid> entity)
    {
      return new EntityReplicationRefType{eridRef = ModelUtil.ConvertGuid(entity.ID)};
    }
  }
}
