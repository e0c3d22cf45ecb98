namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(TypeName="LogDataBlockType", Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
    public class LogDataBlockType1
    {
        [XmlAnyElement()]
        public System.Xml.XmlElement _Any;
        [XmlAttribute]
        public string logDataProcessor;
    }

    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class RCDTransportLogFileRCDTransportLogBlockLogDataBlock : LogDataBlockType1 {
    }
}
