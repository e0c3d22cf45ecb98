/*
 * Wraps one drainage map spatial item: a shape layer plus a signal type. Store writes the layer to
 * disk as a line layer through RCDSpatialLayerExporter, after PreparePath has turned the given
 * location into a file path and created its folder. Serialize writes a DrainageMap XML element
 * holding the inherited SpatialItem content and the signal type.
 */
namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    using System;
    using System.Xml;
    using System.IO;
    using RallaRia.Utilities;
    using RallaRia.RepresentationSystem;
    using RallaRia.EquipmentInterface.RCD.Common;
    using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
    using RallaRia.GISGeneral.Interfaces;
    public class DrainageMap : SpatialItem
    {
        #region Variables
        ISpatialShapeLayer _shapeLayer;
        /// <summary>
        /// Stays null until SignalType is first read or set; the getter then fills in a default.
        /// </summary>
        DefinedTypeValue _dtSignalType;
        /// <summary>
        /// Holds the file path most recently built by PreparePath, which every Store call rewrites.
        /// </summary>
        String _fullPath;
        #endregion
        #region Properties

        public DefinedTypeValue SignalType
        {
            get
            {
                // On the first read with no value set, builds a value from the "dtSignalType"
                // representation at its "dtiSignalTypeUnknown" member and caches it, so later
                // reads return the same instance; setting null brings this default back on the
                // next read.
                if (_dtSignalType == null)
                {
                    DefinedRepresentation dt =
                        (DefinedRepresentation)
                        RepresentationManager.Instance.Representations[@"dtSignalType"];
                    _dtSignalType = new DefinedTypeValue(dt, dt.EnumerationMembers[@"dtiSignalTypeUnknown"]);
                }
                return _dtSignalType;
            }
            set { _dtSignalType = value; }
        }

        public ISpatialShapeLayer ShapeLayer
        {
            get { return _shapeLayer; }
            set { _shapeLayer = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports ShapeLayer as a Line layer into FileName under the given location.
        /// </summary>
        internal void Store(String _itemPath)
        {

            // Passed by ref as null; the exporter may assign it, but Store does not read it
            // afterwards.
            ISpatialValueDouble exportedFeaturesToExportCount = null;
            RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(_itemPath), ShapeLayer, null, SpatialShapeLayerType.Line, false, ref exportedFeaturesToExportCount);

        } //End method "Store"
        /// <summary>
        /// Serializes an Drainage map object to a drainage map xml file
        /// </summary>
        /// <param name="xmlWriter">The xml writer.</param>
        /// <param name="versionInfo">The version info.</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // Start the element for the DrainageMap
            xmlWriter.WriteStartElement("DrainageMap");
            // Serialize the SpatialItem attributes/elements
            base.Serialize(xmlWriter, versionInfo);

            // Goes through the property rather than the field, so an unset signal type is written
            // as the Unknown default.
            RcdSerialize.WriteDTElement(xmlWriter, "spatial:dtSignalType", SignalType);

            // End the element for the DrainageMap
            xmlWriter.WriteEndElement();
        }
        private string PreparePath(String path)
        {
            this._fullPath = path;
            // With path "C:\data" and FileName "drain.shp" this gives "C:\data\drain.shp"; a path
            // that already ends in "\drain.shp" is kept as is. The ending test is case-sensitive.
            if (!this._fullPath.EndsWith(@"\" +FileName))
            {
                this._fullPath = this._fullPath + @"\" + FileName;
            }
            // The folder that will hold the target file is created first, so the exporter has
            // somewhere to write.
            PrepareCard(System.IO.Path.GetDirectoryName(this._fullPath));
            return _fullPath;
        }
        private static void PrepareCard(String dirPath)
        {
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }
        #endregion
    }
}
