namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public enum RepresentationSystemRepresentationsVariableRepresentationValueMergeMode {
        
        /// <remarks/>
        Minimum,
        
        /// <remarks/>
        Maximum,
        
        /// <remarks/>
        RandomSample,
        
        /// <remarks/>
        Average,
        
        /// <remarks/>
        Total,
    }
}
