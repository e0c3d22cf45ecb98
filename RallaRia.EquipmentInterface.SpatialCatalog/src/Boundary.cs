using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Define the boundary class. This contains methods for serialization and deserialization for GUI objects consisting of the boundary. 
    /// </summary>
    public class Boundary : SpatialItem, ICustomSerializable
    {
        #region Private Variables

        /// <summary>
        /// Field boundary for a data card. Names, version 1.4 flags and headland links are kept in
        /// the XML catalog. Polygon geometry and per-shape integer columns are kept in the .rcd
        /// file, matched by column ID.
        /// </summary>
        private ISpatialShapeLayer _boundaryLayer;
        private ISpatialValueInt32 _boundaryType;                             // Create a _boundaryType Variable
        private ISpatialValueInt32 _boundaryNameId;                        // Create a _boundaryNameID Variable

        private ISpatialValueInt32 _parentBoundaryId;
        private ISpatialValueInt32 _headlandLookupId;
        private ISpatialValueInt32 _signalType;
        /// <summary>
        /// The collections start out empty rather than null, so Serialize can loop over them before
        /// anything has been loaded.
        /// </summary>
        private HeadlandCollection _headland = new HeadlandCollection();

        /// <summary>
        /// Holds DataPlaneDefinition items added by CreateDataPlaneDefinitions. Fill and Store
        /// match each item by ColumnID, so the columns must be defined before either one runs.
        /// </summary>
        private ArrayList _dataPlaneDefinitions = new ArrayList();
        private Dictionary<int, BoundaryAttributes> _nameIdPair = new Dictionary<int, BoundaryAttributes>(); // Create Name ID Pair dictionary

        /// <summary>
        /// Maps a headland lookup ID to the erid of a headland. It is written only for version 1.4.
        /// </summary>
        private Dictionary<int, System.Guid> _headlandLookup = new Dictionary<int, System.Guid>();

        #endregion

        /// <summary>
        /// Constructor.  Required for the <see cref="Store"/> and <see cref="Fill"/> methods.
        /// </summary>
        public Boundary() : base() { }

        /// <summary>
        /// Constructor. Creates a new instance of the Boundary (used for output)
        /// </summary>
        /// <param name="lastModified">DateTime the boundary was last modified</param>
        /// <param name="sourceNode">Source node</param>
        /// <param name="geometryType">Geometry type</param>
        /// <param name="fileName">File name</param>
        /// <param name="mbr">Minimum bounding rectangle</param>
        public Boundary(System.DateTime lastModified, System.Guid sourceNode,
                        GeometryType geometryType, string fileName, MBR mbr)
            : base(lastModified, sourceNode, geometryType, fileName, mbr)
        {

        }

        /// <summary>
        /// Constructor. Creates a new instance of the boundary (used for output)
        /// </summary>
        /// <param name="erid"><see cref="System.Guid"/> for the boundary</param>
        /// <param name="lastModified">DateTime the boundary was last modified</param>
        /// <param name="sourceNode">Source node</param>
        /// <param name="geometryType">Geometry type</param>
        /// <param name="fileName">File name</param>
        /// <param name="mbr">Minimum bounding rectangle</param>
        public Boundary(System.Guid erid, System.DateTime lastModified, System.Guid sourceNode,
                        GeometryType geometryType, string fileName, MBR mbr)
            : base(erid, lastModified, sourceNode, geometryType, fileName, mbr)
        {

        }

        #region Properties
        /// <summary>
        /// Gets or sets the ISpatialShapeLayer for the boundary
        /// </summary>
        public ISpatialShapeLayer BoundaryLayer
        {
            get { return _boundaryLayer; }
            set { _boundaryLayer = value; }
        }

        /// <summary>
        /// Gets or sets the boundary type for the boundary
        /// </summary>
        public ISpatialValueInt32 BoundaryType
        {
            get { return _boundaryType; }
            set { _boundaryType = value; }
        }

        /// <summary>
        /// Gets or sets the boundary nameID for the boundary
        /// </summary>
        public ISpatialValueInt32 BoundaryNameId
        {
            get { return _boundaryNameId; }
            set { _boundaryNameId = value; }
        }

        /// <summary>
        /// Gets the _headlandLookup(ver 4) of the boundary
        /// </summary>
        public Dictionary<int, System.Guid> HeadlandLookup
        {
            get { return _headlandLookup; }
        }

        /// <summary>
        /// Gets or sets the headland collection of the boundary
        /// </summary>
        public HeadlandCollection Headlands
        {
            get { return _headland; }
            set { _headland = value; }
        }

        /// <summary>
        /// Gets or sets Name ID pair dictionary for boundary
        /// </summary>
        public Dictionary<int, BoundaryAttributes> NameIdPairs
        {
            get { return _nameIdPair; }
            set { _nameIdPair = value; }
        }

        /// <summary>
        /// Gets or sets parentBoundaryID(Ver 4) for the boundary
        /// </summary>
        public ISpatialValueInt32 ParentBoundaryId
        {
            get { return _parentBoundaryId; }
            set { _parentBoundaryId = value; }
        }

        /// <summary>
        /// Gets or sets headlandLookupID(Ver 4) for boundary
        /// </summary>           
        public ISpatialValueInt32 HeadlandLookupId
        {
            get { return _headlandLookupId; }
            set { _headlandLookupId = value; }
        }

        /// <summary>
        /// Gets or sets the signalType(Ver 4) for boundary
        /// </summary>
        public ISpatialValueInt32 SignalType
        {
            get { return _signalType; }
            set { _signalType = value; }
        }

        #endregion 

        #region Serialization

        /// <summary>
        /// Serializes a <see cref="Boundary"/>
        /// </summary>
        /// <param name="xmlWriter">XML output stream</param>
        /// <param name="versionInfo">Contains the Major/Minor release of the serialization standard to be used</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("Boundary", string.Empty);

            base.Serialize(xmlWriter, versionInfo);

            // Pairs are written in the dictionary's enumeration order. ID is written as the int
            // key, and Name is written as stored.
            foreach (KeyValuePair<int, BoundaryAttributes> item in NameIdPairs)
            {
                xmlWriter.WriteStartElement("NameIDPair", string.Empty);
                RcdSerialize.WriteAttribute(xmlWriter, "ID", item.Key.ToString());

                BoundaryAttributes attributes = item.Value;

                RcdSerialize.WriteAttribute(xmlWriter, "Name", attributes.Name);

                // The passable and useDrivenHeadland attributes exist only in version 1.4. ToLower
                // turns "True" into "true", which is the xs:boolean form that XmlConvert.ToBoolean
                // reads back.
                if (versionInfo.Major == 1 && versionInfo.Minor == 4)
                {
                    RcdSerialize.WriteAttribute(xmlWriter, "passable", attributes.Passable.ToString().ToLower());
                    RcdSerialize.WriteAttribute(xmlWriter, "useDrivenHeadland", attributes.UseDrivenHeadLand.ToString().ToLower());
                }
                xmlWriter.WriteEndElement();
            }

            // Headland links are written only for version 1.4. Format "B" writes the Guid in
            // braces, for example "{00000000-0000-0000-0000-000000000000}".
            if (versionInfo.Major == 1 && versionInfo.Minor == 4)
            {
                foreach (KeyValuePair<int, System.Guid> item in _headlandLookup)
                {
                    xmlWriter.WriteStartElement("HeadlandLookup", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
                    RcdSerialize.WriteAttribute(xmlWriter, "ID", item.Key.ToString());
                    RcdSerialize.WriteAttribute(xmlWriter, "eridRef", item.Value.ToString("B"));
                    xmlWriter.WriteEndElement();
                }
            }

            // Rebuilds the column definitions for this version on every call. The list is
            // cleared first.
            CreateDataPlaneDefinitions(versionInfo);

            xmlWriter.WriteEndElement(); // Boundary            
        }

        /// <summary>
        /// Deserializes a <see cref="Boundary"/>
        /// </summary>
        /// <param name="xpathNavigator">XPath iterator for the XML stream for the loading boundary</param>
        /// <param name="versionInfo">Contains the Major/Minor release of the serialization standard to be used</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "NameIDPair":
                            string name = xpathNavigator.GetAttribute("Name", string.Empty);
                            // A missing or non-numeric ID makes XmlConvert.ToInt32 throw
                            // FormatException. A repeated ID makes Dictionary.Add below throw
                            // ArgumentException.
                            int id = XmlConvert.ToInt32(xpathNavigator.GetAttribute("ID", string.Empty));

                            bool passable = false;
                            bool driveHeadland = false;
                            // If the version is not 1.4, or the attribute is missing or empty, the
                            // flag stays false.
                            if (versionInfo.Major == 1 && versionInfo.Minor == 4)
                            {
                                if (xpathNavigator.GetAttribute("passable", string.Empty) != string.Empty)
                                    passable = XmlConvert.ToBoolean(xpathNavigator.GetAttribute("passable", string.Empty));

                                if (xpathNavigator.GetAttribute("useDrivenHeadland", string.Empty) != string.Empty)
                                    driveHeadland = XmlConvert.ToBoolean(xpathNavigator.GetAttribute("useDrivenHeadland", string.Empty));
                            }

                            BoundaryAttributes boundaryAttributes = new BoundaryAttributes();
                            boundaryAttributes.Id = id;
                            boundaryAttributes.Name = name;
                            boundaryAttributes.Passable = passable;
                            boundaryAttributes.UseDrivenHeadLand = driveHeadland;

                            _nameIdPair.Add(id, boundaryAttributes);
                            break;

                        case "HeadlandLookup":
                            // Read in any version, even though Serialize writes it only for 1.4. A
                            // repeated ID throws from Dictionary.Add, and a missing or badly
                            // formed eridRef throws FormatException.
                            int Id = XmlConvert.ToInt32(xpathNavigator.GetAttribute("ID", string.Empty));
                            System.Guid eridRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridRef", string.Empty));

                            _headlandLookup.Add(Id, eridRef);
                            break;
                    }
                }
                while (xpathNavigator.MoveToNext());
                // Moves the navigator back to the Boundary element so the caller's sibling loop
                // continues correctly.
                xpathNavigator.MoveToParent();
            }

            // Builds the column list after the catalog entry is read. DeSerialize must run before
            // Fill, or Fill asks for no columns and leaves every value null.
            CreateDataPlaneDefinitions(versionInfo);
        }
        #endregion

        #region Fill/Store
        /// <summary>
        /// Start filling the boundary object from file
        /// </summary>
        /// <param name="path">Path to the root directory of the rcd file</param>
        public void Fill(string path)
        {
            ISpatialValueDouble slope = null;
            // Boundaries carry no slope, so false is passed and slope stays unused. The importer
            // fills each definition's SpatialValue, which the loop below then reads.
            _boundaryLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(path),
                (DataPlaneDefinition[])_dataPlaneDefinitions.ToArray(typeof(DataPlaneDefinition)),
                SpatialShapeLayerType.Polygon, false,
                ref slope);

            // Copies each imported column into its property by ColumnID. Each cast assumes the
            // importer produced an ISpatialValueInt32 for that column.
            foreach (DataPlaneDefinition definition in _dataPlaneDefinitions)
            {
                switch (definition.ColumnID)
                {
                    case "BoundaryType":
                        _boundaryType = (ISpatialValueInt32)definition.SpatialValue;
                        break;
                    case "BoundaryNameID":
                        _boundaryNameId = (ISpatialValueInt32)definition.SpatialValue;
                        break;
                    case "ParentBoundaryID":
                        _parentBoundaryId = (ISpatialValueInt32)definition.SpatialValue;
                        break;
                    case "HeadlandLookupID":
                        _headlandLookupId = (ISpatialValueInt32)definition.SpatialValue;
                        break;
                    case "SignalType":
                        _signalType = (ISpatialValueInt32)definition.SpatialValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Start storing the <see cref="Boundary"/> object out to file
        /// </summary>
        /// <param name="path">Path to the root directory of the rcd file</param>
        public void Store(string path)
        {
            ISpatialValueDouble slope = null;
            // Pushes the current property values into the column definitions before exporting.
            // Columns not defined for the version are never written, even if their property is
            // set.
            foreach (DataPlaneDefinition definition in _dataPlaneDefinitions)
            {
                switch (definition.ColumnID)
                {
                    case "BoundaryType":
                        definition.SpatialValue = _boundaryType;
                        break;
                    case "BoundaryNameID":
                        definition.SpatialValue = _boundaryNameId;
                        break;
                    case "ParentBoundaryID":
                        definition.SpatialValue = _parentBoundaryId;
                        break;
                    case "HeadlandLookupID":
                        definition.SpatialValue = _headlandLookupId;
                        break;
                    case "SignalType":
                        definition.SpatialValue = _signalType;
                        break;
                }
            }

            RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(path), BoundaryLayer,
                (DataPlaneDefinition[])_dataPlaneDefinitions.ToArray(typeof(DataPlaneDefinition)),
                SpatialShapeLayerType.Polygon, false, ref slope);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Same path rule as in CurvedTrackLine, but the result is not kept. The file name is
        /// appended only if it is missing, and the directory that holds the file is created.
        /// </summary>
        private string PreparePath(string path)
        {
            string fullPath = path;
            if (!fullPath.EndsWith("\\" + FileName))
                fullPath += "\\" + FileName;
            PrepareCard(Path.GetDirectoryName(fullPath));
            return fullPath;
        }

        private static void PrepareCard(string dirPath)
        {
            if (!Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);
        }

        //Add dataPlaneDefinition to structure
        private void CreateDataPlaneDefinitions(VersionInfo versionInfo)
        {
            _dataPlaneDefinitions.Clear();
            // Versions 1.0 to 1.3 get two columns, and 1.4 gets five. Any other version adds no
            // columns, so Fill and Store handle geometry only.
            if (versionInfo.Major == 1 && versionInfo.Minor < 4)
            {
                _dataPlaneDefinitions.Add(new DataPlaneDefinitionInt32("BoundaryType"));
                _dataPlaneDefinitions.Add(new DataPlaneDefinitionInt32("BoundaryNameID"));
            }
            else if (versionInfo.Major == 1 && versionInfo.Minor == 4)
            {
                _dataPlaneDefinitions.Add(new DataPlaneDefinitionInt32("BoundaryType"));
                _dataPlaneDefinitions.Add(new DataPlaneDefinitionInt32("BoundaryNameID"));
                _dataPlaneDefinitions.Add(new DataPlaneDefinitionInt32("ParentBoundaryID"));
                _dataPlaneDefinitions.Add(new DataPlaneDefinitionInt32("HeadlandLookupID"));
                // SignalType is defined with the Int64 definition type, while the other four
                // columns use Int32.
                _dataPlaneDefinitions.Add(new DataPlaneDefinitionInt64("SignalType"));
            }
        }
        #endregion

    }  // Class: Boundary    
}
