using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:Representation")]
    public class VariableRepresentationColumn
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string columnID;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string sourceUOM;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public XmlQualifiedName variableRepresentation;
    }
}
