namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public enum ItemChoiceType1 {
        
        /// <remarks/>
        CustomLocation,
        
        /// <remarks/>
        FieldRef,
        
        /// <remarks/>
        LoadDestinationRef,
    }
}
