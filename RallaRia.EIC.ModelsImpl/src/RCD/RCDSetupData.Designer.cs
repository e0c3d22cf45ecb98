#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
#if OLDER_COPY // older copy of EquipmentPositionType (newer: DataModels/…/Common/EquipmentPositionType.cs); kept out of the build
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
#endif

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

#if OLDER_COPY // older copy of ProductMixTypeMaterialClassification (newer: DataModels/…/Common/ProductMixTypeMaterialClassification.cs); kept out of the build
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
#endif

#if OLDER_COPY // older copy of JobTypeStatus (newer: DataModels/…/Common/JobTypeStatus.cs); kept out of the build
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
#endif

#if OLDER_COPY // older copy of JobTypeNonLogTimeTimeRecordType (newer: DataModels/…/Common/JobTypeNonLogTimeTimeRecordType.cs); kept out of the build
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
#endif

#if OLDER_COPY // older copy of JobFieldRefTypeStatus (newer: DataModels/…/Common/JobFieldRefTypeStatus.cs); kept out of the build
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
#endif

#if OLDER_COPY // older copy of Item1ChoiceType (newer: DataModels/…/Common/Item1ChoiceType.cs); kept out of the build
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
#endif
}

#pragma warning restore 1591
