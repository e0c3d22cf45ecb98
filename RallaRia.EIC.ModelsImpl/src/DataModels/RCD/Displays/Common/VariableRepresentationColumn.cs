#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:Representation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VariableRepresentationColumn {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string columnID;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sourceUOM;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string variableRepresentation;
    }
}

#pragma warning restore 1591
