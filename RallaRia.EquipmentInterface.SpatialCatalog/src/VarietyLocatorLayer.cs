#region Using

using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

#endregion

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Spatial item for a crop-variety location layer. The XML form holds the base item data plus
    /// one variety data plane, while the raster grid itself lives in a folder on the card and is
    /// moved by Fill and Store.
    /// </summary>
    public class VarietyLocatorLayer : SpatialItem, ICustomSerializable
    {
        #region Attributes
        private VarietyDataValue _varietyDataValue;
        private ISpatialRasterLayer _varietyLayer;
        #endregion

        #region Constructors
        /// <summary>
        /// If someone else is trying to construct one of these, it means they 
        /// are a backdoor to this Class, and had better know what they're doing.
        /// </summary>
        public VarietyLocatorLayer()
        {
            // empty Constructor...
        }

        /// <summary>
        /// Constructor that allows micro-control of content.
        /// </summary>
        public VarietyLocatorLayer(
            DateTime lastModified,
            Guid sourceNode,
            GeometryType geometryType,
            string fileName,
            MBR mbr,
            VarietyDataValue varietyDataValue)
            : base(
            lastModified,
            sourceNode,
            geometryType,
            fileName,
            mbr)
        {
            this.VarietyDataValue = varietyDataValue;
        }

        /// <summary>
        /// Constructor that allows micro-control of content including ERID
        /// Only use this version if you're already setting an ERID, otherwise
        /// the above constructor is fine.
        /// </summary>
        public VarietyLocatorLayer(
            Guid erid,
            DateTime lastModified,
            Guid sourceNode,
            GeometryType geometryType,
            string fileName,
            MBR mbr,
            VarietyDataValue varietyDataValue)
            : base(
            erid,
            lastModified,
            sourceNode,
            geometryType,
            fileName,
            mbr)
        {
            this.VarietyDataValue = varietyDataValue;
        }
        #endregion

        #region Properties
        public VarietyDataValue VarietyDataValue
        {
            get
            {
                return _varietyDataValue;
            }
            set
            {
                _varietyDataValue = value;
            }
        }
        public ISpatialRasterLayer VarietyRasterLayer
        {
            get
            {
                return _varietyLayer;
            }
            set
            {
                _varietyLayer = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Serialize this VarietyLocatorLayer into XML
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("VarietyLocatorLayer");
            base.Serialize(xmlWriter, versionInfo);
            // Throws if VarietyDataValue was never set, so both writing constructors and Serialize
            // expect it assigned first.
            _varietyDataValue.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Create this VarietyLocatorLayer from Xml
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // The base reads its own fields first, then this loop scans the same node's children
            // for the variety plane.
            base.DeSerialize(xpathNavigator, versionInfo);

            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        // Only this element name is handled here. Other children are skipped, and
                        // if it is absent the existing value stays unchanged.
                        case "VarietyDataPlane":
                            this._varietyDataValue = new VarietyDataValue();
                            this._varietyDataValue.DeSerialize(xpathNavigator, versionInfo);
                            break;
                    }
                }
                while (xpathNavigator.MoveToNext());
                // Returns the navigator to the layer node, so the caller's position matches where
                // DeSerialize started.
                xpathNavigator.MoveToParent();
            }
        }

        /// <summary>
        /// Appends FileName unless the path already ends with it, then makes sure the folder of
        /// the file exists. For example, "E:\\data" with FileName "v1" gives "E:\\data\\v1".
        /// </summary>
        private string PreparePath(string path)
        {
            string Output = path;
            if (!Output.EndsWith("\\" + FileName))
            {
                Output += "\\" + FileName;
            }
            // Only the folder of the file is created, not the file path itself.
            PrepareCard(Path.GetDirectoryName(Output));
            return Output;
        }

        private static void PrepareCard(string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        /// <summary>
        /// Replaces VarietyRasterLayer with the raster read from the card folder.
        /// </summary>
        public void Fill(string path)
        {
            this.VarietyRasterLayer = RCDSpatialLayerImporter.ImportRasterLayer(PreparePath(path), null);
        }

        public void Store(string path)
        {
            // The export takes exactly one data plane, built from the variety value's spatial
            // value and plane ID.
            DataPlaneDefinition[] Def = new DataPlaneDefinition[1];
            Def[0] = SpatialCatalog.LayerImportExport.DataPlaneDefinition.CreateDataPlane(VarietyDataValue.SpatialValue, VarietyDataValue.DataPlaneID);
            RCDSpatialLayerExporter.ExportRasterLayer(PreparePath(path), this.VarietyRasterLayer, Def);
        }
        #endregion
    }
}
