namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System.Xml.Serialization;
    using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:UnitSystem", IsNullable=false)]
    public class UnitSystem {
        
        [System.Xml.Serialization.XmlElementAttribute("SchemaVersion")]
        public UnitSystemSchemaVersion _SchemaVersion;
        
        [System.Xml.Serialization.XmlElementAttribute("ContentVersion")]
        public UnitSystemContentVersion _ContentVersion;
        
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("Language", IsNullable=false)]
        public string[] _SupportedLanguages;
        
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("UnitType", IsNullable=false)]
        public UnitSystemUnitType[] _UnitTypes;
        
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("UnitOfMeasureSystem", IsNullable=false)]
        public UnitSystemUnitOfMeasureSystem[] _UnitOfMeasureSystems;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemSchemaVersion {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int major;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int minor;
        
        public UnitSystemSchemaVersion() {
            this.major = 1;
            this.minor = 3;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemContentVersion {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int major;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int minor;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitType {
        
        [System.Xml.Serialization.XmlElementAttribute("UnitTypeRepresentation", typeof(UnitSystemUnitTypeUnitTypeRepresentation))]
        [System.Xml.Serialization.XmlElementAttribute("CompositeUnitTypeRepresentation", typeof(UnitSystemUnitTypeCompositeUnitTypeRepresentation))]
        public object[] _Items;
        
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public UnitSystemUnitTypeName[] _Name;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string domainID;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitTypeCompositeUnitTypeRepresentation {
        
        [System.Xml.Serialization.XmlElementAttribute("UnitTypeRef")]
        public UnitSystemUnitTypeCompositeUnitTypeRepresentationUnitTypeRef[] _UnitTypeRef;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string domainID;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double baseOffset;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitTypeCompositeUnitTypeRepresentationUnitTypeRef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unitTypeRef;
        
        [System.ComponentModel.DefaultValueAttribute(1)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double power = 1;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string display;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string baseUnitOfMeasureRef;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitTypeUnitTypeRepresentation {
        
        [System.Xml.Serialization.XmlElementAttribute("UnitOfMeasure")]
        public UnitSystemUnitTypeUnitTypeRepresentationUnitOfMeasure[] _UnitOfMeasure;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string domainID;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitTypeUnitTypeRepresentationUnitOfMeasureName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locale;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string label;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string plural;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string _Value;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitTypeName {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitOfMeasureSystem {
        
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public UnitSystemUnitOfMeasureSystemName[] _Name;
        
        [System.Xml.Serialization.XmlElementAttribute("UnitOfMeasureRef")]
        public UnitSystemUnitOfMeasureSystemUnitOfMeasureRef[] _UnitOfMeasureRef;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string domainID;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitOfMeasureSystemName {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string locale;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string label;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string _Value;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:UnitSystem")]
    public class UnitSystemUnitOfMeasureSystemUnitOfMeasureRef {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string unitOfMeasureRef;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog")]
    public class SpatialCatalogSpatialItems4 {
        
        [System.Xml.Serialization.XmlElementAttribute("ABLine")]
        public ABLineType[] _ABLine;
        
        [System.Xml.Serialization.XmlElementAttribute("CurvedTrackLine")]
        public CurvedTrackLineType[] _CurvedTrackLine;
        
        [System.Xml.Serialization.XmlElementAttribute("CircleTrack")]
        public CircleType[] _CircleTrack;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
    public class SpatialCatalogSpatialItems5 {
        
        [System.Xml.Serialization.XmlElementAttribute("ABLine", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ABLineType[] _ABLine;
        
        [System.Xml.Serialization.XmlElementAttribute("CurvedTrackLine", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CurvedTrackLineType[] _CurvedTrackLine;
        
        [System.Xml.Serialization.XmlElementAttribute("HeadLand", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SpatialCatalogSpatialItemsHeadLand[] _HeadLand;
        
        [System.Xml.Serialization.XmlElementAttribute("Boundary", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SpatialCatalogSpatialItemsBoundary _Boundary;
        
        [System.Xml.Serialization.XmlElementAttribute("CircleTrack", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CircleType[] _CircleTrack;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string eridFieldRef;
    }
}
