namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Loads")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LoadIdentityType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string erid;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loadNameRef;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string loadDestinationRef;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int loadNumber;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int cropYear;
    }

}
