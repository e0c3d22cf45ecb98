using System;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VersionInfoType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SourceAppVersionInfoType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BasicVersionInfoType : IVersionInfo
    {
        [XmlAttribute]
        public int major;
        [XmlAttribute]
        public int minor;

        public BasicVersionInfoType()
        {
        }

        public BasicVersionInfoType(int majorVersion, int minorVersion)
        {
            major = majorVersion;
            minor = minorVersion;
        }

        [XmlIgnore]
        public int Major
        {
            get
            {
                return major;
            }
        }

        [XmlIgnore]
        public int Minor
        {
            get
            {
                return minor;
            }
        }
    }
}
