namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:Representation", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RepresentationSystem {
        
        [System.Xml.Serialization.XmlElementAttribute("SchemaVersion")]
        public RepresentationSystemSchemaVersion _SchemaVersion;
        
        [System.Xml.Serialization.XmlElementAttribute("ContentVersion")]
        public RepresentationSystemContentVersion _ContentVersion;
        
        [System.Xml.Serialization.XmlArrayAttribute("VariableGroups")]
        [System.Xml.Serialization.XmlArrayItemAttribute("VariableGroup", IsNullable=false)]
        public RepresentationSystemVariableGroup[] _VariableGroups;
        
        [System.Xml.Serialization.XmlElementAttribute("Representations")]
        public RepresentationSystemRepresentations _Representations;
    }

}
