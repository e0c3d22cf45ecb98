namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class TaskBaseTypeTransport {
        
        [System.Xml.Serialization.XmlElementAttribute("OtherTransport", typeof(TransportOtherTransportType))]
        [System.Xml.Serialization.XmlElementAttribute("ProductTransport", typeof(TransportProductTransportType))]
        public RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.TransportBaseType _Item;
    }
}
