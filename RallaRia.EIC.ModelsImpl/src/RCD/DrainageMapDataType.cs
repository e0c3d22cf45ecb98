using System;
using System.IO;
using System.Xml.Serialization;

using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsRemoter.RCD_WrapCode;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;

namespace RallaRia.EIC.ModelsImpl.RCD
{
	[Serializable]
	[XmlType(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategory("code")]
	public class DrainageMapDataType : SpatialItem, IDrainageMap
	{
		private ISpatialValueByteArray _slope;
		private System.Guid _fieldID;

		#region Construction

		public DrainageMapDataType() {}

		public DrainageMapDataType(string cardPath, System.Guid id, System.Guid hostID) : base(cardPath, id, hostID)
		{
			FileName = GetSpatialFileName();
		}

		#endregion


		#region Exposed properties

		[XmlIgnore]
		[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		public ISpatialShapeLayer ShapeLayer
		{
			get {return SpatialLayer as ISpatialShapeLayer;}
			set {ModelUtil.CheckNull(value, "ShapeLayer"); SpatialLayer = value;}
		}

		[XmlIgnore]
		[System.ComponentModel.TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueByteArray Slope {get {return _slope;} set {_slope = value;}}

		#endregion

		/// <summary>
		/// Gets or sets the field ID.
		/// </summary>
		/// <value>The field ID.</value>
		[XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		internal System.Guid FieldID
		{
			get {return _fieldID;}
			set {_fieldID = value;}
		}


		#region SpatialItem implementation

		public override void ImportSpatialLayer()
		{
			string spatialFilePath = GetSpatialFilePath(); 
			if (IsValidSpatialFile(spatialFilePath + ShapeFileExtension))
			{
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(spatialFilePath, null, SpatialShapeLayerType.Point, true, true, ref _slope);
			}
		}

		public override void ExportSpatialLayer()
		{
			ISpatialValueDouble slope = null;
			RCDSpatialLayerExporter.ExportShapeLayer(GetSpatialFilePath(), ShapeLayer, null, SpatialShapeLayerType.Point, false, ref slope);
		}

		public override FileInfo[] GetAssociatedFiles()
		{
			FileInfo[] retVal = new FileInfo[1];
			retVal[0] = base.GetAssociatedFiles()[1]; // SHP file
			return retVal;
		}

		#endregion


		#region IReferenceHolder implementation

		public void SetReferences(ISurfaceWaterManagementStream stream)
		{
			base.SetReferences(stream);
			if (stream.Field != null) _fieldID = stream.Field.ID;
		}

		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			// Check parent IModelObject references

			if (!base.ValidateReferences(errors)) return false;

			// Check required references

			if (_fieldID == System.Guid.Empty)
			{
				errors.Add(ModelUtil.GetErrorMsg(ID.ToString(), "IDrainageMap", "Missing field ID."));
				return false;
			}

			if (ShapeLayer == null)
			{
				errors.Add(ModelUtil.GetErrorMsg(ID.ToString(), "IDrainageMap", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
				return false;
			}

			return true;
		}

		#endregion


		protected override string GetSpatialFilePath()
		{
			return Path.Combine(CardPath, Path.Combine(ModelUtil.GetResourceDir(_fieldID, true), FileName));
		}


		#region Helper methods

		internal static void Set(DrainageMapDataType target, DrainageMapDataType source)
		{
			SpatialItem.Set(target, source);

			target._fieldID = source._fieldID;
			target._slope = source._slope;
		}

		internal static DrainageMapDataType GetCopy(IDrainageMap source)
		{
			DrainageMapDataType retVal = new DrainageMapDataType();
			DrainageMapDataType.Set(retVal, (DrainageMapDataType)source);
			return retVal;
		}

		private string GetSpatialFileName()
		{
			return string.Format("DrainageMap{0}", ModelUtil.GetGuidDisplayText(ID));
		}

		#endregion
	}
}
