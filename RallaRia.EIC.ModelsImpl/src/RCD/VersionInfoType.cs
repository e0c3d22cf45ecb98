using RallaRia.EIC.Models.RCD;
using System.ComponentModel;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(SourceAppVersionInfoType))]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
  [TypeConverter(typeof(DataModels.ExpandableObjectWithoutDisplayConverter))]
  public class VersionInfoType : BasicVersionInfoType, IBuildVersionInfo
  {

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int build;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int revision;
    public VersionInfoType()
      : base() { }

    public VersionInfoType(int major, int minor, int buildVersion, int rev)
      : base(major, minor)
    {
      build = buildVersion;
      revision = rev;
    }
    #region VersionInfoType Members

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public int Build
    {
      get { return this.build; }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public int Revision
    {
      get { return this.revision; }
    }
    #endregion
  }
}
