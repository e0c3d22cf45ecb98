/*
 * Holds a polygon depression map: a shape layer, an integer class value per spatial point, the
 * name of the column that stores that class, and a signal type. Store turns the class values into
 * a single Int32 column and exports the shape layer as polygons. The target is a file path built
 * by PreparePath, which creates the folder and keeps the file name inside it. Serialize records
 * only the element, the base data and the class column name, not the shapes themselves.
 */
using System;
using System.Collections.Generic;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.GISGeneral;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    public class DepressionMap : SpatialItem
    {
        private ISpatialShapeLayer _shapeLayer;
        private DefinedTypeValue _dtSignalType;
        private ISpatialValueInt32 _depressionClass;
        private string _fullPath;
        /// <summary>
        /// Store uses this as the exported column's name and Serialize writes it as columnID, so
        /// one value serves both.
        /// </summary>
        private string _depressionClassColumnName = "Class";

        /// <summary>
        /// Property to get the signal type of this DepressionMap
        /// </summary>
        public DefinedTypeValue SignalType
        {
            get
            {
                // Lazily defaults to the unknown member of the dtSignalType representation;
                // assigning null makes the next read rebuild that default.
                if (_dtSignalType == null)
                {
                    DefinedRepresentation definedRepresentation = (DefinedRepresentation)RepresentationManager.Instance.Representations["dtSignalType"];
                    _dtSignalType = new DefinedTypeValue(definedRepresentation, definedRepresentation.EnumerationMembers["dtiSignalTypeUnknown"]);
                }

                return _dtSignalType;
            }
            set { _dtSignalType = value; }
        }

        /// <summary>
        /// The column name for the depression Class in the GIS Tile
        /// </summary>
        public string DepressionClassColumnName
        {
            get { return _depressionClassColumnName; }
            set { _depressionClassColumnName = value; }
        }

        /// <summary>
        /// The class of Spatial Values for all Spatial Points in the DepressionMap.
        /// </summary>
        public ISpatialValueInt32 DepressionClass
        {
            get { return _depressionClass; }
            set { _depressionClass = value; }
        }

        /// <summary>
        /// The Shape Layer for the DepressionMap.
        /// </summary>
        public ISpatialShapeLayer ShapeLayer
        {
            get { return _shapeLayer; }
            set { _shapeLayer = value; }
        }

        /// <summary>
        /// Stores the DepressionMap Shape at the designated location.
        /// </summary>
        /// <param name="_itemPath">Base Path for the DepressionMap Shape.</param>
        internal void Store(string _itemPath)
        {
            List<DataPlaneDefinition> columns = new List<DataPlaneDefinition>();
            
            // This is the only exported column: it takes its name from the class column name and
            // its values from DepressionClass.
            RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport.DataPlaneDefinitionInt32 classColumn
                = new DataPlaneDefinitionInt32(_depressionClassColumnName);
            classColumn.SpatialValue = _depressionClass;
            columns.Add(classColumn);

            // No elevation data is passed; the exporter takes this argument by reference, so a
            // local variable is needed.
            ISpatialValueDouble elevation = null;
            RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(_itemPath), ShapeLayer, columns.ToArray(),
                SpatialShapeLayerType.Polygon, false, ref elevation);
        }

        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("DepressionMap");
            
            base.Serialize(xmlWriter, versionInfo);

            xmlWriter.WriteStartElement("ClassColumn");

            RcdSerialize.WriteAttribute(xmlWriter, "columnID", _depressionClassColumnName);

            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Prepare the path where the DepressionMap Shape will be stored.
        /// </summary>
        private string PreparePath(string path)
        {
            _fullPath = path;
            // If the path already ends with a backslash and FileName, the directory is the path
            // minus that suffix: C:\Cards\Depr.shp with FileName Depr.shp gives C:\Cards, and the
            // extra 1 removes the backslash. Otherwise the path itself is the directory.
            string dirPath = _fullPath.EndsWith("\\" + FileName)
                ? _fullPath.Substring(0, _fullPath.Length - FileName.Length - 1)
                : _fullPath;
            // The directory is created before the containment check, so it exists even if that
            // check then throws.
            PrepareCard(dirPath);

            // Only a bare directory path gets FileName appended; _fullPath keeps the raw path if
            // EnsureWithinFolder throws.
            if (!_fullPath.EndsWith("\\" + FileName))
            {
                string combined = _fullPath + "\\" + FileName;
                EnsureWithinFolder(_fullPath, combined);
                _fullPath = combined;
            }
            return _fullPath;
        }

        private static void EnsureWithinFolder(string dirPath, string filePath)
        {
            // Both paths are normalized and the root ends in one backslash, so a FileName such as
            // ..\x.shp fails and a sibling folder like C:\CardsOld cannot pass as C:\Cards by
            // prefix; case is ignored.
            string root = System.IO.Path.GetFullPath(dirPath).TrimEnd('\\', '/') + "\\";
            string full = System.IO.Path.GetFullPath(filePath);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name must refer to a file inside the card folder.", "FileName");
            }
        }

        /// <summary>
        /// Prepare directory for where the DepressionMap Shape will be stored.
        /// </summary>
        private static void PrepareCard(string dirPath)
        {
            // CreateDirectory also creates any missing parent folders.
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
        }
    }
}
