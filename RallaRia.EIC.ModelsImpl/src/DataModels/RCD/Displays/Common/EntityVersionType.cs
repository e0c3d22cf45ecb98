#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System.Xml.Serialization;
    using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputComponentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElevationDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainDesignType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowDirectionDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContourDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeveeTrackType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchTrackType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABCurveType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CurvedTrackLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpatialDataLayerReferenceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JobNoteType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityReplicationNamedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SequenceDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhoneType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LandUnitType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubFieldType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JobType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityReplicationNamedStateType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductDetails))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDefinedBaseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ParticipantType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperatorType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlagType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EquipmentType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityDefinedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductMixType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BenchmarkDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CircleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityDefinedNamedType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityDefinedNamedStateType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityReplicationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransportTicketType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpatialDataLayerReferenceType1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SeedLotType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TankFillCalculatorMixType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SectionDefinitionType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpatialItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepressionMapDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainageMapDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SurveyDataType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes")]
    
    public class EntityVersionType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime lastModified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sourceNode;
    }
}

#pragma warning restore 1591
