/*
 * Builds a contour layer for one spatial item. DeSerialize reads the item's base fields and its
 * ElevationColumn child from the catalog XML. Fill then turns that column into a single data plane
 * definition and imports a line shape layer from the item's file. PreparePath resolves that file
 * from a folder path and FileName, creating the folder if needed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    #region ContourData
    /// <summary>
    /// Contour lines with one elevation column; settings are only read, since Serialize writes
    /// nothing.
    /// </summary>
    public class ContourData : SpatialItem, ICustomSerializable
    {
        VariableRepresentationColumn _elevationColumn;

        /// <summary>
        /// Writes nothing, not even an element, so contour settings are not saved back.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
           
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // The base class reads from this element first, and the child loop below starts from
            // that same element.
            base.DeSerialize(xpathNavigator, versionInfo);

            // If the element has no children, _elevationColumn keeps whatever it held before this
            // call.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        // Other child names are skipped, and if ElevationColumn repeats, the last
                        // one wins.
                        case "ElevationColumn":
                            _elevationColumn = RcdSerialize.ReadVariableRepresentationColumn(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());

                // Moves back to the item element so the caller's own sibling loop carries on from
                // the right place.
                xpathNavigator.MoveToParent();
            }
        }

        /// <summary>
        /// The elevation column must have been loaded by DeSerialize first or this throws on null.
        /// </summary>
        public void Fill(string itemPath)
        {
            ISpatialValueDouble prompt = null;
            
            List<DataPlaneDefinition> newDataPlaneDefinitions = new List<DataPlaneDefinition>();
            // Only one data plane is requested, built from the elevation column, with its source
            // unit of measure passed for both unit arguments.
            newDataPlaneDefinitions.Add(new DataPlaneDefinitionVariableRepresentation(_elevationColumn.ColumnId, _elevationColumn.SourceUnitOfMeasure, _elevationColumn.SourceUnitOfMeasure, _elevationColumn.VariableRepresentation));

            DataPlaneDefinition[] dataPlaneDefinitions = newDataPlaneDefinitions.ToArray();

            // The path is resolved first, so the item's folder exists before the line layer is
            // imported.
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(itemPath), dataPlaneDefinitions, SpatialShapeLayerType.Line, false, ref prompt);
        }


        #region Private Methodds

        /// <summary>
        /// Creates the folder if needed and appends the file name unless already present.
        /// </summary>
        private string PreparePath(string path)
        {
            _fullPath = path;

            // Example: "C:\card" with FileName "contours.rcd" gives "C:\card\contours.rcd". A path
            // that already ends in the file name is not doubled.
            if (!_fullPath.EndsWith(@"\" + FileName))
            {
                _fullPath = _fullPath + @"\" + FileName;
            }

            // The directory is taken after the name is appended, so the folder created is the one
            // that holds the file.
            PrepareCard(System.IO.Path.GetDirectoryName(_fullPath));

            return _fullPath;
        }

        private static void PrepareCard(string dirPath)
        {
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
        }

        #endregion

        #region Public Properties
        ISpatialShapeLayer _shapeLayer;

        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return _shapeLayer;
            }

            set
            {
                _shapeLayer = value;
            }
        }
        #endregion

        public VariableRepresentationColumn ElevationColumn
        {
            get { return _elevationColumn; }
        }


        /// <summary>
        /// Set only by PreparePath, so this stays null until Fill runs.
        /// </summary>
        string _fullPath;
    }
    #endregion
}
