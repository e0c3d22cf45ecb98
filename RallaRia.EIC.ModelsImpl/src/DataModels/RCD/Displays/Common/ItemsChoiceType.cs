using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Serializable()]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vrLinearFitDrainOffset")]
        vrLinearFitDrainOffset,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vrLinearFitDrainSlope")]
        vrLinearFitDrainSlope,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vrMaxBestFitDrainCutDepth")]
        vrMaxBestFitDrainCutDepth,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vrMaxBestFitDrainSlope")]
        vrMaxBestFitDrainSlope,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vrMinBestFitDrainCutDepth")]
        vrMinBestFitDrainCutDepth,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("vrMinBestFitDrainSlope")]
        vrMinBestFitDrainSlope,
    }
}
