namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LogDataBlockType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement _Any;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName logDataProcessor;
        
        public LogDataBlockType() {
        }
    }
}
