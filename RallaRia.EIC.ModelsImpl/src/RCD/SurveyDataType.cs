using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [TypeConverterAttribute(
      typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    public class SurveyDataType
      : SpatialItem
      , ISurveyData
    {
        [XmlElement("ElevationQualityValueColumn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SurveyDataTypeElevationQualityValueColumn _ElevationQualityValueColumn;

        private ISpatialValueByte _elevationQualitySpatialValue;
        private ISpatialValueRepresentationNumber _elevationSpatialValue;
        private Guid _fieldID;
        private ISpatialValueByte _elevationQualityValue;

        public SurveyDataType()
        {
        }

        public SurveyDataType(string cardPath, Guid id, Guid hostID)
          : base(cardPath, id, hostID)
        {
            this.FileName = this.MakeFileName();
        }

        #region ISurveyData Members

        [TypeConverterAttribute(
          typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
        [DisplayName(@"Shape Layer")]
        [XmlIgnore]
        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return base.SpatialLayer as ISpatialShapeLayer;
            }

            set
            {
                ModelUtil.CheckForNull(value, "ShapeLayer");
                base.SpatialLayer = value;
            }
        }

        [DisplayName("Elevation Quality Value Column Name")]
        [XmlIgnore]
        public string ElevationQualityValueColumnName
        {
            get
            {
                if (_ElevationQualityValueColumn == null)
                    return String.Empty;

                return _ElevationQualityValueColumn.columnID;
            }

            set
            {
                ModelUtil.CheckForNull(value, "ElevationQualityColumnID");

                if (_ElevationQualityValueColumn == null)
                    _ElevationQualityValueColumn = new SurveyDataTypeElevationQualityValueColumn();

                _ElevationQualityValueColumn.columnID = value;
                SignalChange();
            }
        }

        [XmlIgnore]
        [DisplayName("Elevation Quality Spatial Value")]
        public ISpatialValueByte ElevationQualitySpatialValue
        {
            get
            {
                return _elevationQualityValue;
            }

            set
            {
                _elevationQualityValue = value;
                SignalChange();
            }
        }

        [TypeConverterAttribute(
          typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialValueRepresentationNumber ElevationSpatialValue
        {
            get
            {
                return _elevationSpatialValue;
            }

            set
            {
                _elevationSpatialValue = value;
            }
        }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        internal Guid FieldID
        {
            get
            {
                return _fieldID;
            }
            set
            {
                _fieldID = value;
            }
        }

        public override void ImportSpatialLayer()
        {
            var dataRepaymentFile = GetSpatialFilePath();
            var shapeFile = dataRepaymentFile + base.ShapeFileExtension;
            if (!IsValidSpatialFile(shapeFile))
                return;

            var definitions = new List<DataPlaneDefinition>();
            definitions.Add(new DataPlaneDefinitionByte(this.ElevationQualityValueColumnName));

            ISpatialValueByteArray valueByteArry = null;

            ISpatialShapeLayer spatialShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(
              dataRepaymentFile,
              definitions.ToArray(),
              SpatialShapeLayerType.Point,
              false,
              true,
              ref valueByteArry);

            ISpatialValueByte sourceQualitySpatialValue = (ISpatialValueByte)definitions[0].SpatialValue;

            this.ShapeLayer = new DefPointShapeLayer(
              ((DefLineShapeLayer)spatialShapeLayer).SourceUnitOfMeasure,
              ((DefLineShapeLayer)spatialShapeLayer).SourceUnitOfMeasure);
            this._elevationQualityValue = ((DefPointShapeLayer)this.ShapeLayer).AddSpatialValueByte();

            var columnData = new RallaRia.RepresentationSystem.VariableRepresentationColumn("Elevation", "m", "vrElevation");
            this._elevationSpatialValue = ((DefPointShapeLayer)this.ShapeLayer).AddSpatialValueRepresentationNumber(columnData.VariableRepresentation, columnData.SourceUnitOfMeasure, columnData.SourceUnitOfMeasure);

            spatialShapeLayer.ResetShapeCursor();

            while (spatialShapeLayer.MoveToNextShape())
            {
                var line = spatialShapeLayer.CurrentShape;
                line.ResetPartCursor();

                var br = new System.IO.BinaryReader(new MemoryStream(valueByteArry.Value));

                while (line.MoveToNextPart())
                {
                    var part = line.CurrentPart;

                    part.ResetPointCursor();

                    while (part.MoveToNextPoint())
                    {
                        var pt = this.ShapeLayer.NewShape().NewPart().NewPoint();
                        pt.SetXY(part.CurrentPoint.X.SourceValue, part.CurrentPoint.Y.SourceValue);

                        _elevationSpatialValue.Value =
                          new VariableNumber(columnData.VariableRepresentation, columnData.SourceUnitOfMeasure, br.ReadSingle());

                        _elevationQualityValue.Value = sourceQualitySpatialValue.Value;
                    }
                }
            }
        }

        public override void ExportSpatialLayer()
        {
            ISpatialValueByte qualityValue = null;
            ISpatialValueByteArray valueByteArry = null;
            var dict = GetViewData();
            DefLineShapeLayer spatialShapeLayer = CreatePointSpatialShapeLayerFromDictionary(out qualityValue, out valueByteArry, dict);

            var definitions = new List<DataPlaneDefinition>();
            var b = new DataPlaneDefinitionByte(this.ElevationQualityValueColumnName);
            b.SpatialValue = qualityValue;
            definitions.Add(b);

            RCDSpatialLayerExporter.ExportShapeLayer(
              this.GetSpatialFilePath(),
              spatialShapeLayer,
              definitions.ToArray(),
              SpatialShapeLayerType.Point,
              true,
              ref valueByteArry);
        }

        public void SetReferences(ISurfaceWaterManagementStream stream)
        {
            base.SetReferences(stream);

            if (stream.Field != null)
                _fieldID = stream.Field.ID;
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
                return false;

            if (_fieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.ObjectErrMsgFmt(ID.ToString(), "ISurveyData", "Missing field ID."));
                return false;
            }

            if (this.ShapeLayer == null)
            {
                errors.Add(ModelUtil.ObjectErrMsgFmt(ID.ToString(), "ISurveyData", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
                return false;
            }

            return true;
        }

        #endregion

        protected override string GetSpatialFilePath()
        {
            return Path.Combine(CardPath, Path.Combine(ModelUtil.GetDirectoryNameFromID(_fieldID, true), FileName));
        }

        private Dictionary<byte, List<PointValue>> GetViewData()
        {
            Dictionary<byte, List<PointValue>> surveyDataRepaymentFile = new Dictionary<byte, List<PointValue>>();

            List<PointValue> points;

            ShapeLayer.ResetShapeCursor();

            UnitOfMeasure outputUnit = UnitSystemManager.Instance.UnitOfMeasures["m"];

            while (ShapeLayer.MoveToNextShape())
            {
                IShape line = ShapeLayer.CurrentShape;

                line.ResetPartCursor();

                while (line.MoveToNextPart())
                {
                    IPart part = line.CurrentPart;

                    part.ResetPointCursor();

                    while (part.MoveToNextPoint())
                    {
                        byte id;
                        if (_elevationQualityValue != null)
                            id = _elevationQualityValue.Value;
                        else
                            id = 254;

                        surveyDataRepaymentFile.TryGetValue(id, out points);

                        if (points == null)
                        {
                            points = new List<PointValue>();
                            surveyDataRepaymentFile.Add(id, points);
                        }

                        if (_elevationSpatialValue != null)
                        {
                            VariableNumber t = _elevationSpatialValue.Value;
                            t.TargetUnitOfMeasure = outputUnit;

                            points.Add(new PointValue(
                              part.CurrentPoint.X.SourceValue,
                              part.CurrentPoint.Y.SourceValue,
                              t.TargetValue));
                        }
                    }
                }
            }

            return surveyDataRepaymentFile;
        }

        private DefLineShapeLayer CreatePointSpatialShapeLayerFromDictionary(
          out ISpatialValueByte qualityValue,
          out ISpatialValueByteArray valueByteArry,
          Dictionary<byte, List<PointValue>> points)
        {
            DefLineShapeLayer line = new DefLineShapeLayer(((ISpatialLayer)this.ShapeLayer).TargetUnitOfMeasure, ((ISpatialLayer)this.ShapeLayer).TargetUnitOfMeasure);
            valueByteArry = ((DefShapeLayerBase)line).AddSpatialvalueByteArray();
            qualityValue = ((DefShapeLayerBase)line).AddSpatialValueByte();

            foreach (var item in points)
            {
                var points2 = item.Value;
                MemoryStream ms = new MemoryStream(points2.Count * 4);
                BinaryWriter bw = new BinaryWriter(ms);
                IShape shape = ((DefShapeLayerBase)line).NewShape();
                IPart part = shape.NewPart();

                foreach (PointValue value in points2)
                {
                    IPoint pt = part.NewPoint();
                    pt.SetXY(value.X, value.Y);
                    bw.Write((Single)value.Value);
                }

                byte[] valueArray = new byte[ms.Length];

                Array.Copy(ms.GetBuffer(), valueArray, ms.Length);

                bw.Close();

                qualityValue.Value = (byte)item.Key;
                valueByteArry.Value = valueArray;
            }

            return line;
        }

        private string MakeFileName()
        {
            return string.Format("SurveyData{0}", ModelUtil.GetDirectoryNameFromID(this.ID));
        }

        internal static void Set(SurveyDataType toSet, SurveyDataType toCopy)
        {
            SpatialItem.Set(toSet, toCopy);

            toSet._fieldID = toCopy._fieldID;

            toSet._ElevationQualityValueColumn = toCopy._ElevationQualityValueColumn;
            toSet._elevationQualitySpatialValue = toCopy._elevationQualitySpatialValue;
            toSet._elevationSpatialValue = toCopy._elevationSpatialValue;
            toSet._elevationQualityValue = toCopy._elevationQualityValue;
        }

        internal static SurveyDataType Create(ISurveyData toCopy)
        {
            SurveyDataType newSurveyData = new SurveyDataType();
            Set(newSurveyData, (SurveyDataType)toCopy);
            return newSurveyData;
        }

        struct PointValue
        {
            public PointValue(double x, double y, double value)
            {
                X = x;
                Y = y;
                Value = value;
            }

            public double X;
            public double Y;
            public double Value;
        }
    }
}
