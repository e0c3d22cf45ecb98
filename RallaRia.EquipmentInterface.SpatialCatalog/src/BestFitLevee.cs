/*
 * A spatial item that keeps a point shape layer and one elevation column, describing the column in
 * XML and the points in a shape file on disk. Serialize and DeSerialize carry the base item and
 * the column description. Store and Fill each build a one-plane data definition from that column
 * and send it, with the path from PreparePath, to the layer exporter or importer. _elevationColumn
 * must be set, by DeSerialize or the ElevationColumn property, before Fill or Store runs, because
 * both read its members straight away.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    public class BestFitLevee : SpatialItem, ICustomSerializable
    {
        #region ISerializable Members

        /// <summary>
        /// The base content is written after the start element, so it lands inside the BestFitLevee
        /// element and comes before ElevationColumn.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("BestFitLevee");
            base.Serialize(xmlWriter, versionInfo);
            RcdSerialize.WriteVariableRepresentationColumn(xmlWriter, "ElevationColumn", _elevationColumn);
            xmlWriter.WriteEndElement();
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // The base class reads from the same navigator position first. Then each child is
            // matched by local name, and any name other than ElevationColumn is skipped.
            base.DeSerialize(xpathNavigator, versionInfo);
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "ElevationColumn":
                            _elevationColumn = RcdSerialize.ReadVariableRepresentationColumn(xpathNavigator, versionInfo);
                            break;
                    }

                } while (xpathNavigator.MoveToNext());
                // Returns the navigator to the element it started on, so the caller's position is
                // unchanged. When there are no children the navigator never moved.
                xpathNavigator.MoveToParent();
            }
        }

        #endregion

        #region private members
        private VariableRepresentationColumn _elevationColumn;
        private ISpatialValueRepresentationNumber _elevationValue;
        private ISpatialShapeLayer _shapeLayer;
        /// <summary>
        /// Holds the path most recently built by PreparePath, whichever of Fill or Store called it.
        /// </summary>
        private string _fullPath;
        #endregion

        #region public members

        public ISpatialShapeLayer ShapeLayer
        {
            get { return _shapeLayer; }
            set { _shapeLayer = value; }
        }

        public VariableRepresentationColumn ElevationColumn
        {
            get { return _elevationColumn; }
            set { _elevationColumn = value; }
        }
        public ISpatialValueRepresentationNumber Elevation
        {
            get { return _elevationValue; }
            set { _elevationValue = value; }
        }
        #endregion

        #region private functions
        /// <summary>
        /// Appends the file name unless the path already ends with it, so calling twice does not
        /// add it twice, then creates the folder that holds the file if needed.
        /// </summary>
        private string PreparePath(string path)
        {
            _fullPath = path;

            if (!_fullPath.EndsWith("\\" + FileName))
            {
                _fullPath += "\\" + FileName;
            }
            // The folder comes from the full file path, so for "C:\data\levee" the file goes
            // inside "C:\data\levee" and that folder is the one created.
            PrepareCard(Path.GetDirectoryName(_fullPath));
            return _fullPath;
        }

        //builds the directory structure if necessary
        private static void PrepareCard(string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                // Directory.CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(dirPath);
            }
        }
        #endregion
        #region internal functions
        /// <summary>
        /// Reads the point file and its elevation column back, the reverse of Store.
        /// </summary>
        internal void Fill(string _itemPath)
        {
            ISpatialValueDouble ecmValues = null;
            // The column's source unit of measure is passed for both unit arguments, and Store
            // builds the same definition, so a stored file reads back against the same column.
            DataPlaneDefinition elevation = new DataPlaneDefinitionVariableRepresentation(_elevationColumn.ColumnId
                , _elevationColumn.SourceUnitOfMeasure
                , _elevationColumn.SourceUnitOfMeasure
                , _elevationColumn.VariableRepresentation);
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(_itemPath)
                , new DataPlaneDefinition[] { elevation }
                , SpatialShapeLayerType.Point
                , false
                , ref ecmValues);
            // The values are taken from the definition after the import. The explicit cast throws
            // InvalidCastException if SpatialValue holds a type that is not
            // ISpatialValueRepresentationNumber.
            Elevation = (ISpatialValueRepresentationNumber)elevation.SpatialValue;
        }

        /// <summary>
        /// This function will store the to disk.
        /// </summary>
        internal void Store(string _itemPath)
        {
            ISpatialValueDouble ecmValues = null;

            List<DataPlaneDefinition> elevationProfile = new List<DataPlaneDefinition>();
            DataPlaneDefinitionVariableRepresentation targetRates = new DataPlaneDefinitionVariableRepresentation(_elevationColumn.ColumnId
                , _elevationColumn.SourceUnitOfMeasure
                , _elevationColumn.SourceUnitOfMeasure
                , _elevationColumn.VariableRepresentation);
            // Elevation is attached to the plane so the exporter writes it next to the ShapeLayer
            // points.
            targetRates.SpatialValue = Elevation;
            elevationProfile.Add(targetRates);

            // ecmValues is passed by ref but is not read afterwards.
            RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(_itemPath)
                , ShapeLayer
                , elevationProfile.ToArray()
                , SpatialShapeLayerType.Point
                , false
                , ref ecmValues); 
        }
        #endregion

        /// <summary>
        /// Leaves every field null. ElevationColumn must be assigned before Fill or Store.
        /// </summary>
        public BestFitLevee()
        {
        }
    }
}
