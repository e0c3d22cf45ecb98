#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public enum EquipmentPositionType {
        
        /// <remarks/>
        front,
        
        /// <remarks/>
        rear,
        
        /// <remarks/>
        middle,
        
        /// <remarks/>
        top,
        
        /// <remarks/>
        left,
        
        /// <remarks/>
        right,
        
        /// <remarks/>
        other,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public enum ProductTypeMaterialClassification {
        
        /// <remarks/>
        Liquid,
        
        /// <remarks/>
        Dry,
        
        /// <remarks/>
        Gas,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public enum ProductMixTypeMaterialClassification {
        
        /// <remarks/>
        Liquid,
        
        /// <remarks/>
        Dry,
        
        /// <remarks/>
        Gas,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public enum JobTypeStatus {
        
        /// <remarks/>
        Planned,
        
        /// <remarks/>
        Started,
        
        /// <remarks/>
        Interrupted,
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        Canceled,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public enum JobTypeNonLogTimeTimeRecordType {
        
        /// <remarks/>
        Preparation,
        
        /// <remarks/>
        Travel,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public enum JobFieldRefTypeStatus {
        
        /// <remarks/>
        Planned,
        
        /// <remarks/>
        Started,
        
        /// <remarks/>
        Interrupted,
        
        /// <remarks/>
        Completed,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup", IncludeInSchema=false)]
    public enum Item1ChoiceType {
        
        /// <remarks/>
        vrFunctionActivationDistance,
        
        /// <remarks/>
        vrFunctionActivationTime,
    }
}

#pragma warning restore 1591
