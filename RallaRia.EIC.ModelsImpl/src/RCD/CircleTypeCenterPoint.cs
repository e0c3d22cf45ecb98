using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    public class CircleTypeCenterPoint
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public double latitude;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public double longitude;
    }
}
