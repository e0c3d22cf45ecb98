/*
 * Base of the serialized entity hierarchy, holding a modification time and a source node string
 * that are written as XML attributes. The XmlInclude list names the derived types that a
 * serializer built for EntityVersionType has to know. XmlSerializer cannot write or read a
 * subclass through a base-typed reference unless that subclass is listed here.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    // A new derived type that is serialized through an EntityVersionType reference needs its own
    // XmlInclude entry in this list.
    [ Serializable ]
    [ XmlInclude( typeof( EntityDefinedType ) ) ]
    [ XmlInclude( typeof( EntityDefinedNamedType ) ) ]
    [ XmlInclude( typeof( EntityDefinedNamedStateType ) ) ]
    [XmlInclude(typeof(EntityReplicationNamedStateType))]
    [ XmlInclude( typeof( EntityReplicationType ) ) ]
    [XmlInclude(typeof(EntityReplicationNamedType))]
    [ XmlInclude( typeof( DepressionMapDataType ) ) ]
    [ XmlInclude( typeof( DrainageMapDataType ) ) ]
    [ XmlInclude( typeof( ElevationDataType ) ) ]
    [ XmlInclude( typeof( BenchmarkDataType ) ) ]
    [ XmlInclude( typeof( DitchDataType ) ) ]
    [ XmlInclude( typeof( DrainDesignType ) ) ]
    [ XmlInclude( typeof( FlowDirectionDataType ) ) ]
    [ XmlInclude( typeof( ContourDataType ) ) ]
    [ XmlInclude( typeof( LeveeTrackType ) ) ]
    [ XmlInclude( typeof( DitchTrackType ) ) ]
    [ XmlInclude( typeof( ABCurveType ) ) ]
    [ XmlInclude( typeof( CircleType ) ) ]
    [ XmlInclude( typeof( ABLineType ) ) ]
    [ XmlInclude( typeof( CurvedTrackLineType ) ) ]
    [ XmlInclude( typeof( SpatialItem ) ) ]
    [ XmlInclude( typeof( SpatialDataLayerReferenceType ) ) ]
    [ XmlInclude( typeof( SpatialDataLayerReferenceType1 ) ) ]
    [ XmlInclude( typeof(SurveyDataType))]
    [ XmlInclude( typeof( UserDefinedBaseType ) ) ]
    [ XmlInclude( typeof( AddressType ) ) ]
    [ XmlInclude( typeof( SeedLotType ) ) ]
    [ XmlInclude( typeof( PhoneType ) ) ]
    [ XmlInclude( typeof( OperatorType ) ) ]
    [ XmlInclude( typeof( ParticipantType ) ) ]
    [ XmlInclude( typeof( TaskBaseType ) ) ]
    [ XmlInclude( typeof( JobType ) ) ]
    [ XmlInclude( typeof( SectionDefinitionType ) ) ]
    [ XmlInclude( typeof( FlagType ) ) ]
    [ XmlInclude( typeof( CropInputType ) ) ]
    [ XmlInclude( typeof( FertilizerType ) ) ]
    [ XmlInclude( typeof( ProductType ) ) ]
    [ XmlInclude( typeof( ChemicalType ) ) ]
    [ XmlInclude( typeof( ProductMixType ) ) ]
    [ XmlInclude( typeof( FieldType ) ) ]
    [ XmlInclude( typeof( LandUnitType ) ) ]
    [ XmlInclude( typeof( SubFieldType ) ) ]
    [ XmlInclude( typeof( EquipmentType ) ) ]
    [ XmlInclude( typeof( SequenceDefinition ) ) ]
    [ XmlInclude( typeof( CropVarietyType ) ) ]
    [ XmlInclude( typeof( CropInputComponentType ) ) ]
    [ XmlType( Namespace = "urn:schemas-rallaria-com:BasicTypes" )]
    [ GeneratedCode( "xsd", "2.0.50727.42" ) ]
    [ DesignerCategory( "code" ) ]
    public class EntityVersionType
    {
        // EntityDefinedNamedType.SignalChange sets this to DateTime.Now, which is local time,
        // whenever its ID, Name or LastModified changes and when it is constructed.
        [ XmlAttribute ]
        public DateTime lastModified;

        // EntityDefinedNamedType stores its host GUID here as a string and parses it back with new
        // Guid on the first HostID read. Null or empty becomes Guid.Empty, and text that is not a
        // GUID makes that parse throw.
        [ XmlAttribute ]
        public string sourceNode;
    }
}
