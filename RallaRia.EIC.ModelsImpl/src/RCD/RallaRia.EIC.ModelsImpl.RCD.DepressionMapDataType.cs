using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;

using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using System.Collections.Generic;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [Serializable]
    [GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class DepressionMapDataType : SpatialItem, IDepressionMap
    {
        private string _depressionClassColumnName = "Class";
        private ISpatialValueInt32 _class;
        private Guid _fieldID;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DepressionMapDataType()
        {
        }

        /// <summary>
        /// Construct a map with a given id
        /// </summary>
        /// <param name="cardPath">The local machine path to the raster data</param>
        /// <param name="id">The id of this map</param>
        /// <param name="hostID">The guid of the object referring to this one</param>
        public DepressionMapDataType(string cardPath, Guid id, Guid hostID):base(cardPath, id, hostID)
        {
            FileName = createDefaultFileName();
        }

        #region IDepressionMap Interface

        /// <summary>
        /// Gets or sets the shape Layer Field by Field 
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Shape Layer")]
        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return SpatialLayer as ISpatialShapeLayer;
            }
            set
            {
                ModelUtil.AssertNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }

        /// <summary>
        /// Gets or sets the depression class values.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueInt32 DepressionClass
        {
            get { return _class; }
            set
            {
                _class = value;
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the Class Column name to be used when performing import/export spatial file operations.
        /// Called by ImportSpatial() and ExportSpatial()
        /// </summary>
        [XmlIgnore]
        [DisplayName("Class Column Name")]
        public string DepressionClassColumnName
        {
            get
            {
                return (_ClassColumn == null) ? "" : _ClassColumn.columnID;                
            }
            set
            {
                ModelUtil.AssertNotNull(value, "ClassColumnName");
                _ClassColumn = new DepressionMapDataTypeClassColumn();
                _ClassColumn.columnID = value;
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the ClassColumn type class Column.
        /// Class columns are of type xsd:token and get wrappers with specific methods e.g. for navigation
        /// </summary>
        [XmlElement("ClassColumn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DepressionMapDataTypeClassColumn _ClassColumn;

        /// <summary>
        /// Gets or sets the FieldID; Referencing to the Field with this tiss data
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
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

        #endregion

        #region ISpatialItem Members

        /// <summary>
        /// Calls the spatial file import stuctures to read the spatial files into .NET memory structures 
        /// merges StGISLayer (shape file data) 
        /// Column Data
        /// 
        /// </summary>
        public override void ImportSpatialLayer()
        {
            string path = GetSpatialFilePath();
            string shapeFile = path + ShapeFileExtension;

            if (SpatialItem.IsValidSpatialFile(shapeFile))
            {
                // shape file...
                ISpatialValueDouble valueNT = null;
                List<DataPlaneDefinition> requestedCols = new List<DataPlaneDefinition>();
                DataPlaneDefinitionInt32 datCol_int = new DataPlaneDefinitionInt32(DepressionClassColumnName);
                datCol_int.SpatialValue = _class;
                requestedCols.Add(datCol_int);
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(path, requestedCols.ToArray(), SpatialShapeLayerType.Unknown, false, ref valueNT);//signal change is in the setter of shape layer
            }
        }

        /// <summary>
        /// Calls the spatial file export stuctures to write the in memory ShapeLayer to files in the ShpeFile format 
        /// depposed . 
        /// </summary>
        public override void ExportSpatialLayer()
        {
            List<DataPlaneDefinition> requestedCols = new List<DataPlaneDefinition>();
            DataPlaneDefinitionInt32 datCol_int = new DataPlaneDefinitionInt32(DepressionClassColumnName);
            datCol_int.SpatialValue = DepressionClass;
            requestedCols.Add(datCol_int);
            ISpatialValueDouble valueNT = null;
            RCDSpatialLayerExporter.ExportShapeLayer(GetSpatialFilePath(), ShapeLayer, requestedCols.ToArray(), SpatialShapeLayerType.NewTaskData_All, false, ref valueNT);
        }

        /// <summary>
        /// Call this method to set the references. Only perform this at creation time
        /// and never again - because if we overwrite the existing values then we lose
        /// the ability to know what changed.
        /// </summary>
        /// <param name="stream">The object that will "own" this one (parent in database).</param>
        public void SetReferences(ISurfaceWaterManagementStream stream)
        {
            base.SetReferences(stream);
            if (stream.Field != null)
            {
                _fieldID = stream.Field.ID;
            }
        }

        /// <summary>
        /// Makes sure this item is referenced by a field and has a shape layer
        /// </summary>
        /// <param name="errors">Errors detected</param>
        /// <returns>True if valid, false otherwise</returns>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (_fieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.CreateErrorString(ID.ToString(), "IDepressionMap", "Missing field ID."));
                return false;
            }

            if (ShapeLayer == null)
            {
                errors.Add(ModelUtil.CreateErrorString(ID.ToString(), "IDepressionMap", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
                return false;
            }
            return true;
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// Return the path to this spatial item.
        /// </summary>
        /// <returns>Path to this item.</returns>
        override protected string GetSpatialFilePath()
        {
            return Path.Combine(CardPath, Path.Combine(ModelUtil.GuidToFolder(_fieldID, true),
                FileName));
        }

        //method for performant serialisation.. 
        internal static void Set(DepressionMapDataType target, DepressionMapDataType source)
        {
            SpatialItem.Set(target, source);
            target._fieldID = source._fieldID;
            target._class = source._class;
            target._ClassColumn = source._ClassColumn;
            target._depressionClassColumnName = source._depressionClassColumnName;
        }

        internal static DepressionMapDataType Convert(IDepressionMap map)
        {
            DepressionMapDataType ret = new DepressionMapDataType();
            Set(ret, (DepressionMapDataType)map);
            return ret;
        }

        private string createDefaultFileName()
        {
            return string.Format("DepressionMap{0}", ModelUtil.GuidToStr(ID));
        }

        #endregion

    }
}
