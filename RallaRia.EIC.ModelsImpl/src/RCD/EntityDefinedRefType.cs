using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:BasicTypes")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EntityDefinedRefType
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public int idRef;
    }
}
