using System;
using System.ComponentModel;
using System.Collections.Generic;

using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class DrainageMapDataType : SpatialItem, IDrainageMap
	{
		private ISpatialValueByteArray _slope;

        public DrainageMapDataType()
        {
        }

        public DrainageMapDataType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, LicensedFeatures licensedFeatures)
            : base(cardPath, displayInfo, id, hostId, licensedFeatures)
        {
            FileName = CreateFileName("DrainageMap");
        }

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialShapeLayer ShapeLayer
        {
            get { return this.SpatialLayer as ISpatialShapeLayer; }
            set
            {
                ModelUtil.VerifyNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueByteArray Slope
        {
            get
            { 
                return _slope; 
            }
            set
            { 
                _slope = value; 
            }
        }

        public override void ImportSpatialLayer()
        {
            string spatialFilePathBase = GetSpatialFilePath();
            string spatialFilePath = spatialFilePathBase + ShapeFileExtension;

            if (IsValidSpatialFile(spatialFilePath))
            {
                DataPlaneDefinition[] attributeDefinitions = null;
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(spatialFilePathBase, attributeDefinitions, SpatialShapeLayerType.Polygon, true, true, ref _slope);
            }
        }

        public override void ExportSpatialLayer()
        {
            string spatialFilePathBase = GetSpatialFilePath();

            if (!IsValidSpatialDir(spatialFilePathBase))
            {
                return;
            }

            bool addSlopeDataPlaneAttribute = false;
            RCDSpatialLayerExporter.ExportShapeLayer(spatialFilePathBase, ShapeLayer, null, SpatialShapeLayerType.Polygon, addSlopeDataPlaneAttribute, ref _slope);
        }

        public override System.IO.FileInfo[] GetAssociatedFiles()
        {
            return new System.IO.FileInfo[] { base.GetAssociatedFiles()[1] };
        }

		public void SetReferences(ISurfaceWaterManagementStream stream)
		{
			base.SetReferences(stream as TargetStream);

			if (stream.Field != null)
				FieldID = stream.Field.ID;
		}

		public override bool ValidateReferences(ICollection<string> errors)
		{
			if (!base.ValidateReferences(errors))
				return false;
			if (this.FieldID == Guid.Empty)
			{
				errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IDrainageMap", "Missing field ID."));
				return false;
			}
			if (this.ShapeLayer == null)
			{
				errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IDrainageMap",
					String.Format(Strings.ParamIsNullErrorFmt, "ShapeLayer")));
				return false;
			}
			return true;
		}

		internal static DrainageMapDataType Create(IDrainageMap entity)
		{
			if (!(entity is DrainageMapDataType))
				return ModelUtil.CreateShallowCopy<DrainageMapDataType>(entity);
			return (DrainageMapDataType)((DrainageMapDataType)entity).MemberwiseClone();
		}
	}
}
