#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.ModelsImpl;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.EIC.SpatialTools;
    using RallaRia.EIC.SpatialTools.ImportExport.RCD;
    using RallaRia.GISGeneral.Interfaces;
    using Strings = RallaRia.EIC.ModelsImpl.Strings;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.SpatialII.DefaultImplementation;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SurveyDataType : SpatialItem, ISurveyData
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ElevationQualityValueColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SurveyDataTypeElevationQualityValueColumn _ElevationQualityValueColumn;

        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return this.SpatialLayer as ISpatialShapeLayer;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }
        
        /// <summary>
        /// Name with which to associate quality data with the elevation.  This is needed to form a
        /// connection between elevation data and ElevationQualityValue column in the entity's attribute file.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string ElevationQualityValueColumnName
        { 
            get 
            { 
                if (_ElevationQualityValueColumn == null)
                {
                    return string.Empty;
                }
                else
                {
                    return _ElevationQualityValueColumn.columnID; 
                }
            }
            set 
            {
                ModelUtil.VerifyNotNull(value, "ElevationQualityColumnID");
                if (_ElevationQualityValueColumn == null)
                {
                    _ElevationQualityValueColumn = new SurveyDataTypeElevationQualityValueColumn();
                }
                _ElevationQualityValueColumn.columnID = value; 
                SignalChange();
            } 
        }

        /// <summary>
        /// Values that need to be written to an external spatial file
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ISpatialValueByte ElevationQualitySpatialValue
        {
            get { return _elevationQualitySpatialValue; }
            set
            {
                _elevationQualitySpatialValue = value;
                SignalChange();
            }
        }
        
        // Values that need to be written to an external spatial file
        private ISpatialValueByte _elevationQualitySpatialValue;

        // In-memory quality value
        private ISpatialValueByte _elevationQualityValue;
        
        /// <summary>
        /// Values that need to be written to an external spatial file
        /// </summary>
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ISpatialValueRepresentationNumber ElevationSpatialValue
        {
            get { return _elevationSpatialValue; }
            set
            {
                _elevationSpatialValue = value;
            }
        }
        
        // Values that need to be written to an external spatial file
        private ISpatialValueRepresentationNumber _elevationSpatialValue;
        
        public override void ImportSpatialLayer()
        {
            // get the main spatial file path
            string filePath = GetSpatialFilePath();
            string spatialFilePath = filePath + ShapeFileExtension;

            // Only populate this entity if the spatial file exists
            if (SpatialItem.IsValidSpatialFile(spatialFilePath) == true)
            {
                // now that the file is valid, get the file name for the attribute
                List<DataPlaneDefinition> dataPlaneDefinitions = new List<DataPlaneDefinition>()
                {
                    new DataPlaneDefinitionByte(ElevationQualityValueColumnName),
                };
                ISpatialValueByteArray dataPlaneValue = null;

                ISpatialShapeLayer internalShapeLayer = 
                    RCDSpatialLayerImporter.ImportShapeLayer(filePath, 
                                                             dataPlaneDefinitions.ToArray(), 
                                                             SpatialShapeLayerType.eCSList, 
                                                             false, 
                                                             true, 
                                                             ref dataPlaneValue);

                ISpatialValueByte qualityLayer = (ISpatialValueByte)dataPlaneDefinitions[0].SpatialValue;
                ShapeLayer = new DefPointShapeLayer(((DefLineShapeLayer)internalShapeLayer).SourceUnitOfMeasure, ((DefLineShapeLayer)internalShapeLayer).SourceUnitOfMeasure);

                // spatial layer is now made
                _elevationQualityValue = ((DefPointShapeLayer)ShapeLayer).AddSpatialValueByte();
                RallaRia.RepresentationSystem.VariableRepresentationColumn vrColumn = new RallaRia.RepresentationSystem.VariableRepresentationColumn("Elevation", "m", "vrElevation");
                _elevationSpatialValue = ((DefPointShapeLayer)ShapeLayer).AddSpatialValueRepresentationNumber(
                        vrColumn.VariableRepresentation, 
                        vrColumn.SourceUnitOfMeasure, 
                        vrColumn.SourceUnitOfMeasure);

                // read in points from the CS List
                internalShapeLayer.ResetShapeCursor();
                while (internalShapeLayer.MoveToNextShape())
                {
                    IShape srcShape = internalShapeLayer.CurrentShape;
                    srcShape.ResetPartCursor();
                    BinaryReader br = new BinaryReader(new MemoryStream(dataPlaneValue.Value));
                    while (srcShape.MoveToNextPart())
                    {
                        IPart srcPart = srcShape.CurrentPart;
                        srcPart.ResetPointCursor();
                        while (srcPart.MoveToNextPoint())
                        {
                            IShape shape = ShapeLayer.NewShape();
                            IPart part = shape.NewPart();
                            IPoint pt = part.NewPoint();
                            pt.SetXY(srcPart.CurrentPoint.X.SourceValue, srcPart.CurrentPoint.Y.SourceValue);

                            // set dataplane values
                            _elevationSpatialValue.Value = new VariableNumber(vrColumn.VariableRepresentation, vrColumn.SourceUnitOfMeasure, br.ReadSingle());
                            _elevationQualityValue.Value = qualityLayer.Value;
                        }        
                    }
                }
            }
        }

        private struct SurveyPoint
        {
            public readonly double X;
            public readonly double Y;
            public readonly double Z;

            public SurveyPoint(double x, double y, double z)
            {
                X = x;
                Y = y;
                Z = z;
            }
        }

        // group survey points based on data quality values in the underlying file.  This is necessary because survey points group based
        // on their quality value. So, we have to do the same when writing this out to disk.
        private Dictionary<byte, List<SurveyPoint>> GroupSurveyPointsByQuality()
        {
            Dictionary<byte, List<SurveyPoint>> surveyPoints = new Dictionary<byte, List<SurveyPoint>>();

            ShapeLayer.ResetShapeCursor();

            UnitOfMeasure sourceElevationUnits = UnitSystemManager.Instance.UnitOfMeasures["m"];

            while (ShapeLayer.MoveToNextShape())
            {
                IShape shape = ShapeLayer.CurrentShape;
                shape.ResetPartCursor();
                while (shape.MoveToNextPart())
                {
                    IPart part = shape.CurrentPart;
                    part.ResetPointCursor();
                    while (part.MoveToNextPoint())
                    {
                        // what's the current elevation quality value?
                        byte currentQualityValue = _elevationQualityValue != null ? _elevationQualityValue.Value : (byte)254;

                        // check the dictionary to see if there's already an entry for this quality value or if we have to make a new one.
                        List<SurveyPoint> sPoints;
                        surveyPoints.TryGetValue(currentQualityValue, out sPoints);
                        if (sPoints == null)
                        {
                            sPoints = new List<SurveyPoint>();
                            surveyPoints.Add(currentQualityValue, sPoints);
                        }

                        // splice the point
                        if (_elevationSpatialValue != null)
                        {
                            VariableNumber elevValue = _elevationSpatialValue.Value;
                            elevValue.TargetUnitOfMeasure = sourceElevationUnits;
                            sPoints.Add(new SurveyPoint(part.CurrentPoint.X.SourceValue, part.CurrentPoint.Y.SourceValue, elevValue.TargetValue));
                        }
                    }
                }
            }

            return surveyPoints;
        }

        /// <summary>
        /// Created an internally used DefLineShapeLayer so that multiple DocumentValues can be recorded into it.
        /// In general, a single document in the RCD Spatial Catalog pertains to a specific quality value.
        /// </summary>
        /// <param name="surveyPoints">Point list to use when populating the spatial layer.</param>
        /// <param name="dataQuality">A set of data quality values to associate with this spatial layer's values.</param>
        /// <param name="elevation">Byte array where elevation data is to be written to.</param>
        private DefLineShapeLayer CreateInternalSpatialStructure(out ISpatialValueByte dataQuality, 
                                                                        out ISpatialValueByteArray elevation,
                                                                        Dictionary<byte, List<SurveyPoint>> surveyPoints)
        {
            DefLineShapeLayer lineLayer = new DefLineShapeLayer(ShapeLayer.TargetUnitOfMeasure, ShapeLayer.TargetUnitOfMeasure);
            elevation = lineLayer.AddSpatialvalueByteArray();
            dataQuality = lineLayer.AddSpatialValueByte();

            // group points together based on their quality.
            foreach(KeyValuePair<byte, List<SurveyPoint>> kvPair in surveyPoints)
            {
                // create a new stream that is corresponding to this quality value.
                List<SurveyPoint> values = kvPair.Value;
                MemoryStream ms = new MemoryStream(values.Count * 4);
                BinaryWriter bw = new BinaryWriter(ms);

                // add the shape
                IShape srcShape = lineLayer.NewShape();
                IPart srcPart = srcShape.NewPart();

                // add points and their elevation
                foreach(SurveyPoint surveyPoint in values)
                {
                    IPoint pt = srcPart.NewPoint();
                    pt.SetXY(surveyPoint.X, surveyPoint.Y);
                    bw.Write((Single)surveyPoint.Z);
                }

                byte[] streamData = new byte[ms.Length];
                Array.Copy(ms.GetBuffer(), streamData, ms.Length);
                bw.Close();

                // set the values in the dataplane
                dataQuality.Value = kvPair.Key;
                elevation.Value = streamData;
            }

            return lineLayer;
        }

        public override void ExportSpatialLayer()
        {
            // get the output file path
            string filePath = GetSpatialFilePath();
            if (!IsValidSpatialDir(filePath))
            {
                return;
            }

            // group survey points based on their elevation quality
            Dictionary<byte, List<SurveyPoint>> surveyPoints = GroupSurveyPointsByQuality();

            // separates points into different data stores based on their quality.
            ISpatialValueByte dataQuality;
            ISpatialValueByteArray elevation;
            DefLineShapeLayer lineLayer = CreateInternalSpatialStructure(out dataQuality, out elevation, surveyPoints);

            // and export the spatial layer
            List<DataPlaneDefinition> dataPlane = new List<DataPlaneDefinition>();
            DataPlaneDefinitionByte qualityDataPlane = new DataPlaneDefinitionByte(ElevationQualityValueColumnName);
            qualityDataPlane.SpatialValue = dataQuality;
            dataPlane.Add(qualityDataPlane);
            RCDSpatialLayerExporter.ExportShapeLayer(filePath, lineLayer, dataPlane.ToArray(), 
                SpatialShapeLayerType.eCSList, true, ref elevation);
        }

        public SurveyDataType()
            : base()
        {
            
        }
        
        public SurveyDataType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, LicensedFeatures licensedFeatures)
            : base(cardPath, displayInfo, id, hostId, licensedFeatures)
        {
            FileName = CreateFileName("SurveyData");
        }

        public void SetReferences(ISurfaceWaterManagementStream stream)
        {
            base.SetReferences(stream as TargetStream);
            if (stream.Field != null)
            {
                FieldID = stream.Field.ID;
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);
            if (FieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(),
                                                    "ISurveyData", "Missing field ID."));
            }
            if (ShapeLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(),
                                                    "ISurveyData", 
                                                    string.Format(Strings.ParamIsNullErrorFmt, "ShapeLayer")));
            }

            return errors.Count == 0;
        }

        internal static SurveyDataType Create(ISurveyData entity)
        {
            if (!(entity is SurveyDataType))
            {
                return ModelUtil.CreateShallowCopy<SurveyDataType>(entity);
            }
            else
            {
                return (SurveyDataType)((SurveyDataType)entity).MemberwiseClone();
            }
        }
    }
}

#pragma warning restore 1591
