namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainDesignType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchDataType))]
    public abstract class ElevationDataType : SpatialItem {
        [System.Xml.Serialization.XmlElementAttribute("ElevationColumn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationColumn _ElevationColumn;

        [System.Xml.Serialization.XmlElementAttribute("SignalTypeColumn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DefinedTypeRepresentationColumn _SignalTypeColumn;

        protected ElevationDataType() {
            
        }
        protected ElevationDataType(string cardPath, RallaRia.EIC.Models.DisplayInfo displayInfo, System.Guid id, System.Guid hostID, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures) :
            base(cardPath, displayInfo, id, hostID, licensedFeatures) {
        }
    }
}
