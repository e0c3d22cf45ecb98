#pragma warning disable 1591
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SurveyDataTypeElevationQualityValueColumn {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string columnID;
    }
}
#pragma warning restore 1591
