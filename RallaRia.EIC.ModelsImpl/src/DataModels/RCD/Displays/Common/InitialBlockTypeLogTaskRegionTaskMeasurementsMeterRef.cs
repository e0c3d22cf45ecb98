namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class InitialBlockTypeLogTaskRegionTaskMeasurementsMeterRef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int idRef;
    }
}
