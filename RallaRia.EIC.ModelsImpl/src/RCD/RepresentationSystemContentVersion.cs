using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RepresentationSystemContentVersion {

        [XmlAttribute]
        public int major;

        [XmlAttribute]
        public int minor;
    }

}
