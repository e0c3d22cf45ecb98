using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [Serializable, DesignerCategory("code"), XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class SpatialCatalogSpatialItemsFlagSessionLayer : SpatialItem, IFlagSessionLayer
    {
        [XmlAttribute]
        public string                                        eridFlagTypeRef; 
        [XmlAttribute]
        public string                                        session; 
        [XmlAttribute]
        public SpatialCatalogSpatialItemsFlagSessionLayerFlagMode flagMode;
        [XmlAttribute]
        public string                                        widthDataPlaneID;

        private ISpatialValueNumber                          _width;
        private IFlag                                        _namedFlagType;

        public SpatialCatalogSpatialItemsFlagSessionLayer() {}

        public SpatialCatalogSpatialItemsFlagSessionLayer( string cardPath,
                                                           DisplayInfo displayInfo,
                                                           Guid id,
                                                           Guid hostId,
                                                           Guid fieldId,
                                                           IMBR mbr,
                                                           LicensedFeatures licensedFeatures )
            : base( cardPath, displayInfo, id, hostId, string.Empty, mbr, licensedFeatures )
        {
            FileName = CreateFileName( ID );
            FieldID = fieldId;
        }

        #region IFlagSessionLayer Members

        [XmlIgnore, TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public IFlag NamedFlag
        {
            get { return _namedFlagType; }

            set
            {
                ModelUtil.VerifyNotNull( value, "NamedFlag" );
                _namedFlagType = value;
                eridFlagTypeRef = ModelUtil.ConvertGuid( _namedFlagType.ID );
                SignalChange();
            }
        }
        
        [XmlIgnore]
        public Guid Session
        {
            get { return String.IsNullOrEmpty( session ) ? Guid.Empty : new Guid( session ); }

            set
            {
                session = ModelUtil.ConvertGuid( value );
                SignalChange();
            }
        }

        [XmlIgnore]
        public RallaRia.EIC.Models.RCD.Enums.FlagType FlagType
        {
            get { return GetFlagType( flagMode ); }

            set
            {
                switch ( value )
                {
                    case Models.RCD.Enums.FlagType.Point: flagMode = SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.point; break;
                    case Models.RCD.Enums.FlagType.Area: flagMode = SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.area; break;
                    case Models.RCD.Enums.FlagType.Line: flagMode = SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.line; break;
                    default: throw new NotSupportedException();
                }
                SignalChange();
            }
        }

        [XmlIgnore]
        public string WidthDataPlaneID
        {
            get { return widthDataPlaneID; }

            set
            {
                widthDataPlaneID = value;
                SignalChange();
            }
        }

        [XmlIgnore, TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public ISpatialValueNumber Width
        {
            get { return _width; }

            set
            {
                ModelUtil.VerifyNotNull( value, "Width" );
                _width = value;
                SignalChange();
            }
        }

        [XmlIgnore, TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public ISpatialShapeLayer ShapeLayer
        {
            get { return SpatialLayer as ISpatialShapeLayer; }

            set
            {
                ModelUtil.VerifyNotNull( value, "ShapeLayer" );
                SpatialLayer = value;
            }
        }

        public override void ImportSpatialLayer()
        {
            string  spatialFilePath = GetSpatialFilePath();
            string  shapeFilePath = spatialFilePath + ShapeFileExtension;

            if ( !IsValidSpatialFile( shapeFilePath ) )
                return;

            DataPlaneDefinition[] dataPlanes = null;

            if ( FlagType == Models.RCD.Enums.FlagType.Area && !string.IsNullOrEmpty( widthDataPlaneID ) )
            {
                dataPlanes =  new DataPlaneDefinition[1];
                dataPlanes[0] = new DataPlaneDefinitionNumber( widthDataPlaneID,
                                                               UnitSystemManager.Instance.UnitOfMeasures["m"],
                                                               UnitSystemManager.Instance.UnitOfMeasures["m"] );
            }

            ISpatialValueDouble slope = null;

            if ( FlagType == Models.RCD.Enums.FlagType.Line || FlagType == Models.RCD.Enums.FlagType.Area )
            {
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer( spatialFilePath, dataPlanes, SpatialShapeLayerType.Polyline, false, ref slope );
                if ( dataPlanes != null && dataPlanes.Length > 0 && FlagType == Models.RCD.Enums.FlagType.Area )
                    _width = dataPlanes[0].SpatialValue as ISpatialValueNumber;
            }
            else
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer( spatialFilePath, dataPlanes, SpatialShapeLayerType.Point, true, ref slope );
        }

        public override void ExportSpatialLayer()
        {
            string spatialFilePath = GetSpatialFilePath();
            if ( !IsValidSpatialDir( spatialFilePath ) )
                return;

            DataPlaneDefinition[] dataPlaneDefinitions = null;
            ISpatialValueDouble   slope = null;

            switch ( FlagType )
            {
                case Models.RCD.Enums.FlagType.Line:
                case Models.RCD.Enums.FlagType.Area:
                    ExportAreaOrLineFlag( spatialFilePath, dataPlaneDefinitions, slope );
                    break;
                case Models.RCD.Enums.FlagType.Point:
                    RCDSpatialLayerExporter.ExportShapeAsPoints( spatialFilePath, ShapeLayer, ref slope, dataPlaneDefinitions, LayerExportMethod.SingleShapeSinglePartMultiPoints );
                    break;
                default:
                    break;
            }
        }

        private void ExportAreaOrLineFlag( string spatialFilePath, DataPlaneDefinition[] dataPlaneDefinitions, ISpatialValueDouble slope )
        {
            if ( !string.IsNullOrEmpty( widthDataPlaneID ) && _width != null && FlagType == Models.RCD.Enums.FlagType.Area )
            {
                dataPlaneDefinitions = new DataPlaneDefinition[1];
                DataPlaneDefinitionNumber widthDefinition = new DataPlaneDefinitionNumber( widthDataPlaneID,
                                                                                           UnitSystemManager.Instance.UnitOfMeasures["m"],
                                                                                           UnitSystemManager.Instance.UnitOfMeasures["m"] );
                widthDefinition.SpatialValue = _width;
                dataPlaneDefinitions[0] = widthDefinition;
            }

            RCDSpatialLayerExporter.ExportShapeLayer( spatialFilePath, ShapeLayer, dataPlaneDefinitions, SpatialShapeLayerType.Polyline, false, ref slope );
        }

        #endregion

        #region ISpatialItem Members

        public void SetReferences( IFieldFlagStream stream, SetupType setup )
        {
            //parent
            SetReferences( stream as TargetStream );

            //inner
            if ( stream.Field != null )
                FieldID = stream.Field.ID;
            _namedFlagType = setup.FindFlag( new Guid( eridFlagTypeRef ) );
        }

        public override bool ValidateReferences( ICollection<string> errors )
        {
            //parent
            base.ValidateReferences( errors );

            //inner
            if ( FieldIdIsSet && FieldID == Guid.Empty )
                errors.Add( ModelUtil.FormValidationError( ID.ToString(), "IFlagSessionLayer", "Missing field." ) );
            if ( _namedFlagType == null )
                errors.Add( ModelUtil.FormValidationError( ID.ToString(), "IFlagSessionLayer", string.Format( Strings.ParamIsNullErrorFmt, "NamedFlag" ) ) );
            if ( ShapeLayer == null )
                errors.Add( ModelUtil.FormValidationError( ID.ToString(), "IFlagSessionLayer", string.Format( Strings.ParamIsNullErrorFmt, "ShapeLayer" ) ) );

            return errors.Count == 0;
        }

        #endregion

        #region Static Methods and base to custom

        internal static SpatialCatalogSpatialItemsFlagSessionLayer Create( IFlagSessionLayer layer )
        {
            if ( layer is SpatialCatalogSpatialItemsFlagSessionLayer )
                return (SpatialCatalogSpatialItemsFlagSessionLayer)( (SpatialCatalogSpatialItemsFlagSessionLayer)layer ).MemberwiseClone();

            return ModelUtil.CreateShallowCopy<SpatialCatalogSpatialItemsFlagSessionLayer>( layer );
        }

        private static string CreateFileName( Guid fieldId )
        {
            string dataPlaneIdString = ModelUtil.ConvertGuid( fieldId, true );
            return string.Format( CultureInfo.InvariantCulture, "Flag{0}", dataPlaneIdString );
        }

        public override FileInfo[] GetAssociatedFiles()
        {
            if ( FlagType != Models.RCD.Enums.FlagType.Area )
                return new FileInfo[] { base.GetAssociatedFiles()[1] };
            else
                return base.GetAssociatedFiles();
        }

        private static RallaRia.EIC.Models.RCD.Enums.FlagType GetFlagType( SpatialCatalogSpatialItemsFlagSessionLayerFlagMode mode )
        {
            switch ( mode )
            {
                case SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.area: return Models.RCD.Enums.FlagType.Area;
                case SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.line: return Models.RCD.Enums.FlagType.Line;
                case SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.point: return Models.RCD.Enums.FlagType.Point;
                default: throw new NotSupportedException( mode.ToString() );
            }
        }

        #endregion

        internal void ValidateShapeLayer()
        {
            ISpatialShapeLayer shapeLayer = ShapeLayer;
            if ( shapeLayer != null )
            {
                bool bHasRecordedOrCommandedFlag = false;
                shapeLayer.ResetShapeCursor();
                while ( shapeLayer.MoveToNextShape() )
                {
                    IShape currentShape = shapeLayer.CurrentShape;
                    currentShape.ResetPartCursor();
                    while ( currentShape.MoveToNextPart() )
                    {
                        IPart currentPart = currentShape.CurrentPart;
                        if ( currentPart.Count > 0 )
                        {
                            bHasRecordedOrCommandedFlag = true;
                            break;
                        }
                    }
                }
                if ( !bHasRecordedOrCommandedFlag )
                    throw new TargetStreamException( Strings.ShapeLayerWithoutPoints, new System.IO.InvalidDataException( Strings.ShapeLayerWithoutPoints ) );
            }
        }
    }
}
