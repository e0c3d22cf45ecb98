namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.Xml.Serialization;
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    [System.SerializableAttribute()]
    public class SetupTypeParticipant {
        
        [System.Xml.Serialization.XmlElementAttribute("Operator", typeof(OperatorType))]
        [System.Xml.Serialization.XmlElementAttribute("Client", typeof(ParticipantType))]
        public ParticipantType _Item;
    }
}
