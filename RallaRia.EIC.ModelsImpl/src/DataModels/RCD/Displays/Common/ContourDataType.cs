using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class ContourDataType : SpatialItem, IContourData
	{
		
		private RallaRia.GISGeneral.Interfaces.ISpatialValueRepresentationNumber _elevationSpatialValue;
		
		[System.Xml.Serialization.XmlElementAttribute("ElevationColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationColumn _ElevationColumn;

        public ContourDataType(){}

        public ContourDataType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, LicensedFeatures licensedFeatures)
            :base(cardPath, displayInfo, id, hostId, licensedFeatures)
        {
            FileName = CreateFileName("ContourData");
        }

#region Interface Implementation

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialShapeLayer ShapeLayer
        {
            get { return SpatialLayer as ISpatialShapeLayer; }
            set { ModelUtil.VerifyNotNull(value, "ShapeLayer"); SpatialLayer = value; }
        }
        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableRepresentationColumn ElevationColumn
        {
            get { return ModelUtil.CreateVariableCol(_ElevationColumn); }
            set
            {
                ModelUtil.VerifyNotNull(value, "ElevationColumn");
                ModelUtil.SetType(ref _ElevationColumn, value);
                SignalChange();
            }
        }


        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueRepresentationNumber ElevationSpatialValue
        {
            get { return _elevationSpatialValue; }
            set { _elevationSpatialValue = value; }
        }

        public override void ImportSpatialLayer()
        {
            string basePath = GetSpatialFilePath();
            if (IsValidSpatialFile(basePath + ShapeFileExtension))
            {
                ISpatialValueDouble noSlope = null;
                DataPlaneDefinitionVariableRepresentation elevation = new DataPlaneDefinitionVariableRepresentation(ElevationColumn.ColumnId, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.VariableRepresentation);
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(basePath, new DataPlaneDefinition[] { elevation }, SpatialShapeLayerType.Line, false, ref noSlope);
                ElevationSpatialValue = elevation.SpatialValue as ISpatialValueRepresentationNumber;
            }
        }

        public override void ExportSpatialLayer()
        {
            string basePath = GetSpatialFilePath();
            if (!IsValidSpatialDir(basePath))
            {
                return;
            }



            ISpatialValueDouble controlZonesSpValueDouble = null;

            List<DataPlaneDefinition> dataPlaneDefinitions = new List<DataPlaneDefinition>();
            DataPlaneDefinitionVariableRepresentation shapeStandElevation = new DataPlaneDefinitionVariableRepresentation(ElevationColumn.ColumnId, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.VariableRepresentation);
            shapeStandElevation.SpatialValue = ElevationSpatialValue;
            dataPlaneDefinitions.Add(shapeStandElevation);

            RCDSpatialLayerExporter.ExportShapeLayer(basePath, ShapeLayer, dataPlaneDefinitions.ToArray(), SpatialShapeLayerType.Line, false, ref controlZonesSpValueDouble);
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
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (FieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IContourData", "Missing field ID."));
                return false;
            }

            if (ElevationSpatialValue == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IContourData", string.Format(Strings.ParamIsNullErrorFmt, "ElevationSpatialValue")));
                return false;
            }


            if (ShapeLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IContourData", string.Format(Strings.ParamIsNullErrorFmt, "ShapeLayer")));
                return false;
            }

            return true;
        }

#endregion

        internal static ContourDataType Create(IContourData entity)
        {
            ContourDataType newContourData = null;
            if (!(entity is ContourDataType))
            {
                newContourData = ModelUtil.CreateShallowCopy<ContourDataType>(entity);
            }
            else
            {
                newContourData = (ContourDataType)((ContourDataType)entity).MemberwiseClone();
            }

            return newContourData;
        }

	}

}
