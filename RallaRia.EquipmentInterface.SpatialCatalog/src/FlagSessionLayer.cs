using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.GISGeneral;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// An instance of a FlagSessionLayer is a spatially referenced collection of features that represent a
    /// flag type within a processor session.
    /// </summary>
    public class FlagSessionLayer : SpatialItem, ICustomSerializable
    {
        #region Public read-write properties

        /// <summary>
        /// Gets or sets the flag activity status.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// Gets or sets whether the Flag Session Layer was created in the field ("createdInField").
        /// </summary>
        public bool CreatedInField
        {
            get { return _createdInField; }
            set { _createdInField = value; }
        }

        /// <summary>
        /// Gets or sets a reference to the flag type of the Flag Session Layer
        /// </summary>
        public Guid FlagTypeRef
        {
            get { return _flagTypeRef; }
            set { _flagTypeRef = value; }
        }

        /// <summary>
        /// Gets or sets the Flag Type of the Flag Session Layer (ISOAuditFlag. ISOProductivityFlag, ISOInformationFlag)
        /// </summary>
        public FlagType FlagType
        {
            get { return _flagType; }
            set { _flagType = value; }
        }

        /// <summary>
        /// Gets or sets the session reference, holds the identifier of the session of this object in the spatial catalog. 
        /// </summary>
        public Guid Session
        {
            get { return _session; }
            set { _session = value; }
        }

        /// <summary>
        /// Gets or sets the flag mode.
        /// </summary>
        public FlagMode FlagMode
        {
            get { return _flagMode; }
            set { _flagMode = value; }
        }

        /// <summary>
        /// Gets or sets the width data plane identifier.
        /// </summary>
        public string WidthDataPlaneID
        {
            get { return _widthDataPlaneID; }
            set { _widthDataPlaneID = value; }
        }

        /// <summary>
        /// Gets or sets the width spatial value.
        /// </summary>
        /// <value>The width.</value>
        public ISpatialValueNumber Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Gets or sets the shape layer.
        /// </summary>
        /// <value>The shape layer.</value>
        public ISpatialShapeLayer ShapeLayer
        {
            get { return _shapeLayer; }
            set { _shapeLayer = value; }
        }

        #endregion Public read-write properties

        #region Private member variables

        /// <summary>
        /// A new layer counts as created in the field and active. DeSerialize keeps these defaults
        /// when the attributes are absent.
        /// </summary>
        private bool _createdInField = true;
        private bool _isActive = true;

        private FlagType _flagType;
        private Guid _session = Guid.Empty;
        private FlagMode _flagMode;
        private string _widthDataPlaneID = string.Empty;
        private Guid _flagTypeRef = Guid.Empty;
        private ISpatialShapeLayer _shapeLayer;
        private ISpatialValueNumber _width;

        #endregion

        #region Public constructor and methods

        /// <summary>
        /// Initializes a new instance of the <see cref="FlagSessionLayer"/> class.
        /// </summary>
        public FlagSessionLayer()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlagSessionLayer"/> class.
        /// </summary>
        /// <param name="lastModified">The last modified date.</param>
        /// <param name="sourceNode">The source node.</param>
        /// <param name="geometryType">Type of the geometry.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="mbr">The MBR values (bounding box).</param>
        public FlagSessionLayer(DateTime lastModified, Guid sourceNode, GeometryType geometryType, string fileName, MBR mbr)
            : base(lastModified, sourceNode, geometryType, fileName, mbr)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlagSessionLayer"/> class.
        /// </summary>
        /// <param name="erid">The ERID.</param>
        /// <param name="lastModified">The last modified.</param>
        /// <param name="sourceNode">The source node.</param>
        /// <param name="geometryType">Type of the geometry.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="mbr">The MBR values (bounding box).</param>
        public FlagSessionLayer(Guid erid, DateTime lastModified, Guid sourceNode, GeometryType geometryType, string fileName, MBR mbr)
            : base(erid, lastModified, sourceNode, geometryType, fileName, mbr)
        {
        }

        /// <summary>
        /// Fills the dataplanes of this object from shapefiles at the indicated path
        /// </summary>
        /// <param name="path"></param>
        public void Fill(string path)
        {
            DataPlaneDefinition[] widthDefinition;

            ISpatialValueDouble spatialValueDouble = null;
            // A width data plane is read only in Point mode, and only when a width plane ID is
            // set. In every other case the import gets a null definition.
            if (_widthDataPlaneID.Length != 0 && _flagMode == FlagMode.Point)
            {
                widthDefinition = new DataPlaneDefinition[1];
                widthDefinition[0] =
                    new DataPlaneDefinitionNumber(_widthDataPlaneID, UnitSystemManager.Instance.UnitOfMeasures["m"],
                                                  UnitSystemManager.Instance.UnitOfMeasures["m"]);
            }
            else
            {
                widthDefinition = null;
            }
            // Line and point flags are both imported as a point layer. Only Point mode takes
            // its width from the imported data plane.
            if (_flagMode == FlagMode.Line || _flagMode == FlagMode.Point)
            {
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(path), widthDefinition,
                                                                      SpatialShapeLayerType.Point, false,
                                                                      ref spatialValueDouble);
                if (widthDefinition != null && _flagMode == FlagMode.Point)
                {
                    // The importer fills the definition's spatial value, and it is read back here
                    // after the call returns.
                    _width = widthDefinition[0].SpatialValue as ISpatialValueNumber;
                    //Note: since we only have one dataplane we use the first one only
                }
            }
            else if (_flagMode == FlagMode.Area)
            {
                // Area layers use the polygon layer type. No width definition
                // is ever built for this mode.
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(path), widthDefinition,
                                                                      SpatialShapeLayerType.Polygon, true,
                                                                      ref spatialValueDouble);
            }
        }

        /// <summary>
        /// Store the Shape and dataPlainfile to the directory under the given path
        /// </summary>
        /// <param name="cardPath"></param>
        public void Store(string cardPath)
        {
            ISpatialValueDouble spatialValueDouble = null;
            DataPlaneDefinition[] widthDefinition = null;
            if (_flagMode == FlagMode.Line || _flagMode == FlagMode.Point)
            {
                // Width is written only when a plane ID is set and a width value exists. Otherwise
                // the layer is exported without a data plane.
                if (_widthDataPlaneID.Length > 0 && _width != null && _flagMode == FlagMode.Point)
                {
                    widthDefinition = new DataPlaneDefinition[1];
                    DataPlaneDefinitionNumber dataPlaneDefinition =
                        new DataPlaneDefinitionNumber(_widthDataPlaneID,
                                                      UnitSystemManager.Instance.UnitOfMeasures["m"],
                                                      UnitSystemManager.Instance.UnitOfMeasures["m"]);
                    dataPlaneDefinition.SpatialValue = _width;
                    widthDefinition.SetValue(dataPlaneDefinition, 0);
                    //Note: since we only have one dataplane we use the first one only
                }
                // Any mode other than Line, Point or Area exports nothing.
                RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(cardPath), ShapeLayer, widthDefinition,
                                                         SpatialShapeLayerType.Point, false, ref spatialValueDouble);
            }
            else if (_flagMode == FlagMode.Area)
            {
                RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(cardPath), ShapeLayer, widthDefinition,
                                                         SpatialShapeLayerType.Polygon, false,
                                                         ref spatialValueDouble);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// prepares the path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        private string PreparePath(string path)
        {
            string resultPath = path;

            // A path that already ends with the file name is kept as it is, so this method can
            // also be given a full file path.
            if (!resultPath.EndsWith(@"\" + FileName))
            {
                resultPath += (@"\" + FileName);
            }

            // The folder that holds the file is created, not a folder named after the file.
            PrepareCard(Path.GetDirectoryName(resultPath));
            return resultPath;
        }

        /// <summary>
        /// Prepares the card.
        /// </summary>
        /// <param name="dirPath">The dir path.</param>
        private static void PrepareCard(string dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        #endregion

        #region ICustomSerializable Members

        /// <summary>
        /// Serializes the specified XML writer.
        /// </summary>
        /// <param name="xmlWriter">The XML writer.</param>
        /// <param name="versionInfo">The version info.</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("FlagSessionLayer", string.Empty);

            // Guids are written in braced form using the invariant culture. XmlConvert.ToGuid in
            // DeSerialize reads them back.
            RcdSerialize.WriteAttribute(xmlWriter, "eridFlagTypeRef", FlagTypeRef.ToString("B", CultureInfo.InvariantCulture));
            RcdSerialize.WriteAttribute(xmlWriter, "session", Session.ToString("B", CultureInfo.InvariantCulture));
            // The mode name is written in lower case. DeSerialize parses it without regard to
            // case, so the two match.
            RcdSerialize.WriteAttribute(xmlWriter, "flagMode", FlagMode.ToString().ToLower());
            RcdSerialize.WriteAttribute(xmlWriter, "widthDataPlaneID", WidthDataPlaneID);
            RcdSerialize.WriteAttribute(xmlWriter, "createdInField", CreatedInField.ToString(CultureInfo.InvariantCulture).ToLower());
            RcdSerialize.WriteAttribute(xmlWriter, "active", IsActive.ToString(CultureInfo.InvariantCulture).ToLower());

            // The base attributes are written inside this element and after this class's
            // attributes, so the end element must come last.
            base.Serialize(xmlWriter, versionInfo);

            xmlWriter.WriteEndElement();
        }

        #endregion ICustomSerializable Members

        #region ICustomDeserializable Members

        /// <summary>
        /// Deserializes the specified XPath navigator.
        /// </summary>
        /// <param name="xpathNavigator">The XPath navigator.</param>
        /// <param name="versionInfo">The version info.</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            // These attributes are required. If one is missing, GetAttribute returns an empty
            // string, and both ToGuid and Enum.Parse throw on an empty string.
            FlagTypeRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridFlagTypeRef", string.Empty));
            Session = XmlConvert.ToGuid(xpathNavigator.GetAttribute("session", string.Empty));
            FlagMode = (FlagMode) Enum.Parse(typeof (FlagMode), xpathNavigator.GetAttribute("flagMode", string.Empty), true);
            WidthDataPlaneID = xpathNavigator.GetAttribute("widthDataPlaneID", string.Empty);
            string createdInFieldString = xpathNavigator.GetAttribute("createdInField", string.Empty);
            string isActiveString = xpathNavigator.GetAttribute("active", string.Empty);

            // An absent or empty attribute keeps the current value, which for a new instance is
            // true.
            if (!string.IsNullOrEmpty(isActiveString))
            {
                IsActive = XmlConvert.ToBoolean(isActiveString);
            }
            if (!string.IsNullOrEmpty(createdInFieldString))
            {
                CreatedInField = XmlConvert.ToBoolean(createdInFieldString);
            }
        }

        #endregion
    }

}
