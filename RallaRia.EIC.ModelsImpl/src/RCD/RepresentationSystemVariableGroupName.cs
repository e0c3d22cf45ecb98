namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RepresentationSystemVariableGroupName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locale;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string _Value;
    }

}
