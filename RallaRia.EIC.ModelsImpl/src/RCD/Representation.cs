namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsVariableRepresentation {
        
        [System.Xml.Serialization.XmlElementAttribute("UnitOfMeasureDefault", typeof(RepresentationSystemRepresentationsVariableRepresentationUnitOfMeasureDefault))]
        [System.Xml.Serialization.XmlElementAttribute("UnitOfMeasurePreference", typeof(RepresentationSystemRepresentationsVariableRepresentationUnitOfMeasurePreference))]
        public UnitOfMeasurePreferenceType[] _Items;
        
        [System.Xml.Serialization.XmlElementAttribute("PresentationRange")]
        public RepresentationSystemRepresentationsVariableRepresentationPresentationRange _PresentationRange;
        
        [System.Xml.Serialization.XmlElementAttribute("UnitTypeRef")]
        public RepresentationSystemRepresentationsVariableRepresentationUnitTypeRef _UnitTypeRef;
        
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public RepresentationSystemRepresentationsVariableRepresentationName[] _Name;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName domainID;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName domainIDShort;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long domainTag;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useThousandSeparators;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool useThousandSeparatorsSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short digits;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short @decimal;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unitOfMeasure;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RepresentationSystemRepresentationsVariableRepresentationValueMergeMode valueMergeMode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valueMergeModeSpecified;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsVariableRepresentationUnitOfMeasureDefault : UnitOfMeasurePreferenceType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class UnitOfMeasurePreferenceTypePresentationRange {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double minValue;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double maxValue;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsVariableRepresentationUnitOfMeasurePreference : UnitOfMeasurePreferenceType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsVariableRepresentationPresentationRange {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double minValue;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double maxValue;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsVariableRepresentationUnitTypeRef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unitType;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsVariableRepresentationName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locale;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string prefix;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string postfix;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string alternateLabel;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string _Value;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsDefinedTypeRepresentation {
        
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public RepresentationSystemRepresentationsDefinedTypeRepresentationName[] _Name;
        
        [System.Xml.Serialization.XmlElementAttribute("DefinedTypeInstance", typeof(RepresentationSystemRepresentationsDefinedTypeRepresentationDefinedTypeInstance))]
        [System.Xml.Serialization.XmlElementAttribute("DefinedTypeRepresentationRef", typeof(RepresentationSystemRepresentationsDefinedTypeRepresentationDefinedTypeRepresentationRef))]
        public object[] _Items;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName domainID;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName domainIDShort;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long domainTag;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int attributeID;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool attributeIDSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RepresentationSystemRepresentationsDefinedTypeRepresentationValueMergeMode valueMergeMode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valueMergeModeSpecified;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsDefinedTypeRepresentationName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locale;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string _Value;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsDefinedTypeRepresentationDefinedTypeInstance {
        
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public RepresentationSystemRepresentationsDefinedTypeRepresentationDefinedTypeInstanceName[] _Name;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName domainID;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long domainTag;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int refID;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refIDSpecified;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsDefinedTypeRepresentationDefinedTypeInstanceName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locale;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string _Value;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    public class RepresentationSystemRepresentationsDefinedTypeRepresentationDefinedTypeRepresentationRef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName definedTypeRepresentationID;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:Representation", IsNullable=false)]
    public class Number {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double value;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int sourceUOM;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:Representation")]
    public class VariableRepresentationType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sourceUOM;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName variableRepresentation;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:Representation", IsNullable=false)]
    public class VariableRepresentation : VariableRepresentationType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:Representation", IsNullable=false)]
    public class DefinedTypeRepresentation {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.Xml.XmlQualifiedName definedTypeRepresentation;
    }
}
