#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public enum RepresentationSystemRepresentationsDefinedTypeRepresentationValueMergeMode {
        
        /// <remarks/>
        RandomSample,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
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

#pragma warning restore 1591
