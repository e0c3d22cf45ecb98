#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:SpatialTypes")]
    public enum SpatialItemSpatialGeometryType {
        
        /// <remarks/>
        point,
        
        /// <remarks/>
        polygon,
        
        /// <remarks/>
        line,
        
        /// <remarks/>
        rasterGrid,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags")]
    public enum SpatialCatalogSpatialItemsFlagSessionLayerFlagMode {
        
        /// <remarks/>
        point,
        
        /// <remarks/>
        line,
        
        /// <remarks/>
        area,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":vrLinearFitDrainOffset")]
        vrLinearFitDrainOffset,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":vrLinearFitDrainSlope")]
        vrLinearFitDrainSlope,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":vrMaxBestFitDrainCutDepth")]
        vrMaxBestFitDrainCutDepth,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":vrMaxBestFitDrainSlope")]
        vrMaxBestFitDrainSlope,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":vrMinBestFitDrainCutDepth")]
        vrMinBestFitDrainCutDepth,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute(":vrMinBestFitDrainSlope")]
        vrMinBestFitDrainSlope,
    }
}

#pragma warning restore 1591
