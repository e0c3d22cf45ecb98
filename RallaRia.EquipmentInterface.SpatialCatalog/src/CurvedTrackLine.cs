using System.Xml;
using System.Xml.XPath;
using System.IO;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Define the curvedTrackLine Class
    /// </summary>
    public class CurvedTrackLine : SpatialItem, ICustomSerializable
    {
        /// <summary>
        /// Curved guidance line for a data card: four shift and reference values kept in the XML
        /// catalog, plus a shape layer and slope kept in the line's own .rcd file.
        /// </summary>
        private VariableNumber _eastShiftComponent;
        private VariableNumber _northShiftComponent;
        private VariableNumber _referenceLatitude;
        private VariableNumber _referenceLongitude;
        private string _fullPath = string.Empty;
        private ISpatialShapeLayer _shapeLayer;
        private ISpatialValueDouble _slope;

        /// <summary>
        /// Eastward component describing in part the shift of a Curved Tracked Line
        /// </summary>
        public VariableNumber EastShiftComponent
        {
            get { return _eastShiftComponent; }
            set { _eastShiftComponent = value; }
        }

        /// <summary>
        /// Northward component describing in part the shift of a Curved Tracked Line
        /// </summary>
        public VariableNumber NorthShiftComponent
        {
            get { return _northShiftComponent; }
            set { _northShiftComponent = value; }
        }

        /// <summary>
        /// Latitude value for positioning a Curved Tracked Line
        /// </summary>
        public VariableNumber ReferenceLatitude
        {
            get { return _referenceLatitude; }
            set { _referenceLatitude = value; }
        }

        /// <summary>
        /// Longitude value for positioning a Curved Tracked Line
        /// </summary>
        public VariableNumber ReferenceLongitude
        {
            get { return _referenceLongitude; }
            set { _referenceLongitude = value; }
        }
        /// <summary>
        /// Object containing the geometry for a Curved Tracked Line
        /// </summary>
        public ISpatialShapeLayer ShapeLayer
        {
            get { return _shapeLayer; }
            set { _shapeLayer = value; }
        }
        /// <summary>
        /// Object containing the slope at each point sample for a Curved Tracked Line
        /// </summary>
        public ISpatialValueDouble Slope
        {
            get { return _slope; }
            set { _slope = value; }
        }
        /// <summary>
        /// FullPath associated with the Curved Tracked Line Map File
        /// </summary>
        public string FullPath
        {
            get { return _fullPath; }
        }

        /// <summary>
        /// Needed so a catalog can create an empty instance and then call DeSerialize. All four
        /// values stay null until DeSerialize or the setters fill them.
        /// </summary>
        public CurvedTrackLine() { }  // Necessitating this just so we can instantiate SpatialCatalog to call Deserialize


        /// <summary>
        /// Create a new <see cref="CurvedTrackLine"/> instance.
        /// </summary>
        /// <param name="eastShiftComponent">Eastward component describing in part the shift of a Curved Tracked Line</param>
        /// <param name="northShiftComponent">Northward component describing in part the shift of a Curved Tracked Line</param>
        /// <param name="referenceLatitude">Latitude value for positioning a Curved Tracked Line</param>
        /// <param name="referenceLongitude">Longitude value for positioning a Curved Tracked Line</param>
        public CurvedTrackLine(VariableNumber eastShiftComponent,
                                VariableNumber northShiftComponent,
                                VariableNumber referenceLatitude,
                                VariableNumber referenceLongitude)
        {
            EastShiftComponent = eastShiftComponent;
            NorthShiftComponent = northShiftComponent;
            ReferenceLatitude = referenceLatitude;
            ReferenceLongitude = referenceLongitude;
        }

        /// <summary>
        /// Create a new <see cref="CurvedTrackLine"/> instance.
        /// </summary>
        /// <param name="lastModified">Last modified file date associated with the Curved Tracked Line</param>
        /// <param name="sourceNode">Identifying GUID for the SCSpotMap</param>
        /// <param name="geometryType">Drawing guide type for the point set associated with the Curved Tracked Line</param> 
        /// <param name="fileName">Name of the RCD Point Samples File</param>
        /// <param name="mbr">Max/min/range values for x,y,z source of geometry</param>
        /// <param name="eastShiftComponent">Eastward component describing in part the shift of a Curved Tracked Line</param>
        /// <param name="northShiftComponent">Northward component describing in part the shift of a Curved Tracked Line</param>
        /// <param name="referenceLatitude">Latitude value for positioning a Curved Tracked Line</param>
        /// <param name="referenceLongitude">Longitude value for positioning a Curved Tracked Line</param>
        public CurvedTrackLine(System.DateTime lastModified, System.Guid sourceNode,
                                GeometryType geometryType, string fileName, MBR mbr,
                                VariableNumber eastShiftComponent,
                                VariableNumber northShiftComponent,
                                VariableNumber referenceLatitude,
                                VariableNumber referenceLongitude)
            : base(lastModified, sourceNode, geometryType, fileName, mbr)
        {
            EastShiftComponent = eastShiftComponent;
            NorthShiftComponent = northShiftComponent;
            ReferenceLatitude = referenceLatitude;
            ReferenceLongitude = referenceLongitude;
        }

        /// <summary>
        /// Create a new <see cref="CurvedTrackLine"/> instance.
        /// </summary>
        /// <param name="erid">Erid (GUID) that is unique for the Curved Tracked Line</param>
        /// <param name="lastModified">Last modified file date associated with the Curved Tracked Line</param>
        /// <param name="sourceNode">Identifying GUID for the SCSpotMap</param>
        /// <param name="geometryType">Drawing guide type for the point set associated with the Curved Tracked Line</param> 
        /// <param name="fileName">Name of the RCD Point Samples File</param>
        /// <param name="mbr">Max/min/range values for x,y,z source of geometry</param>
        /// <param name="eastShiftComponent">Eastward component describing in part the shift of a Curved Tracked Line</param>
        /// <param name="northShiftComponent">Northward component describing in part the shift of a Curved Tracked Line</param>
        /// <param name="referenceLatitude">Latitude value for positioning a Curved Tracked Line</param>
        /// <param name="referenceLongitude">Longitude value for positioning a Curved Tracked Line</param>
        public CurvedTrackLine(System.Guid erid, System.DateTime lastModified, System.Guid sourceNode,
                                GeometryType geometryType, string fileName, MBR mbr,
                                VariableNumber eastShiftComponent,
                                VariableNumber northShiftComponent,
                                VariableNumber referenceLatitude,
                                VariableNumber referenceLongitude)
            : base(erid, lastModified, sourceNode, geometryType, fileName, mbr)
        {
            EastShiftComponent = eastShiftComponent;
            NorthShiftComponent = northShiftComponent;
            ReferenceLatitude = referenceLatitude;
            ReferenceLongitude = referenceLongitude;
        }

        #region Interface ICustomSerializable Members
        /// <summary>
        /// Method that serialize a <see cref="CurvedTrackLine" /> .
        /// </summary>
        /// <param name="xmlWriter">XML print output structure.</param>
        /// <param name="versionInfo">Contains the Major/Minor release of the serialization standard to be used</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // Uses an empty namespace on the outer element. The base class writes its own content
            // inside this element, so the base call must stay between the start and end calls.
            xmlWriter.WriteStartElement("CurvedTrackLine", string.Empty);

            // write information from the base class
            base.Serialize(xmlWriter, versionInfo);

            // The four values are written in this order, each in the Base schema namespace.
            // DeSerialize matches by local name only, so the order matters to readers of the file
            // but not to this class.
            RcdSerialize.WriteVRElement(xmlWriter, "vrEastShiftComponent", _eastShiftComponent, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteVRElement(xmlWriter, "vrNorthShiftComponent", _northShiftComponent, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteVRElement(xmlWriter, "vrReferenceLatitude", _referenceLatitude, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteVRElement(xmlWriter, "vrReferenceLongitude", _referenceLongitude, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Method that deserializes a  <see cref="CurvedTrackLine" /> .
        /// </summary>
        /// <param name="xpathNavigator">xpathNavigator is the object delivered for deserialization</param>
        /// <param name="versionInfo">Contains the Major/Minor release of the serialization standard to be used</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // The base class reads from the CurvedTrackLine element first. The child loop below
            // then starts from that same element.
            base.DeSerialize(xpathNavigator, versionInfo);
            // If the element has no children, all four values keep whatever they held before this
            // call.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    // Unknown child names are skipped. If a name repeats, the last occurrence
                    // wins.
                    switch (xpathNavigator.LocalName)
                    {
                        case "vrEastShiftComponent":
                            _eastShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "vrNorthShiftComponent":
                            _northShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "vrReferenceLatitude":
                            _referenceLatitude = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "vrReferenceLongitude":
                            _referenceLongitude = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                    }
                }
                while (xpathNavigator.MoveToNext());
                // Moves the navigator back to the CurvedTrackLine element so the caller's own
                // sibling loop carries on from the right place.
                xpathNavigator.MoveToParent();
            }            
        }
        #endregion

        /// <summary>
        /// Also stores the result in FullPath, so FullPath stays empty until Fill or Store runs.
        /// The directory that holds the file is created after the file name is appended.
        /// Example: "C:\card" with FileName "line.rcd" gives "C:\card\line.rcd".
        /// </summary>
        private string PreparePath(string path)
        {
            _fullPath = path;
            // Appends the file name only if the path does not already end in it, so a full file
            // path passed in is not doubled.
            if (!_fullPath.EndsWith("\\" + FileName))
                _fullPath += "\\" + FileName;
            PrepareCard(Path.GetDirectoryName(_fullPath));
            return _fullPath;
        }

        private static void PrepareCard(string dirPath)
        {
            if (!Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);
        }

        /// <summary>
        /// Extracts a CurvedTrackLine ISpatialShapeLayer to the curvedTrackLine object from a directory.
        /// </summary>
        /// <param name="path">Path where the RcdMapfile (.rcd) resides</param>
        public void Fill(string path)
        {
            // No data planes are requested. Passing true reads the slope into _slope through the
            // ref argument, replacing any earlier value.
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(path), (DataPlaneDefinition[])null,
                                                                    SpatialShapeLayerType.Line, true, ref _slope);
        }

        /// <summary>
        /// Writes all the member variables for the curvedTrackLine class to a directory.
        /// </summary>
        /// <param name="path">Path where the RcdMapfile (.rcd) resides</param>
        public void Store(string path)
        {            
            // Passing true writes the slope stored in _slope. Slope must be set before Store is
            // called, or writing the first point fails.
            ExportShapeLayer(PreparePath(path), ShapeLayer, true, ref _slope);
        }

        /// <summary>
        /// Exports the given layer to a .rcd (RCD) file
        /// </summary>
        /// <param name="filePathName">Full path of the exported file, including the file name itself</param>
        /// <param name="shapeLayer">The shape layer to export. Only Line shapes can be exported at this time.</param>
        /// <param name="processSlope">Whether the slope is written with each point</param>
        /// <param name="slope">The slope to export with the file</param>
        private static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer, bool processSlope,
                                                ref ISpatialValueDouble slope)
        {
            // Writes every point of the layer under one shape. The part count is the layer's shape
            // count, not the number of parts in each shape.
            SpatialProcessor.ShapeWriter shapeWriter = new SpatialProcessor.ShapeWriter();
            shapeWriter.Open(filePathName, false, 1);
            shapeWriter.WriteShape(1);
            shapeWriter.WritePart(shapeLayer.ShapeCount);

            // The cursors are reset first so the export always starts at the first shape, part and
            // point, whatever an earlier reader left behind.
            shapeLayer.ResetShapeCursor();
            while (shapeLayer.MoveToNextShape())
            {
                IShape shape = shapeLayer.CurrentShape;
                shape.ResetPartCursor();
                while (shape.MoveToNextPart())
                {
                    IPart part = shape.CurrentPart;
                    part.ResetPointCursor();
                    while (part.MoveToNextPoint())
                    {
                        IPoint point = part.CurrentPoint;

                        SpatialProcessor.SpatialPoint spatialPoint;
                        // Every point gets the same slope value, narrowed from double to float.
                        // With processSlope false, a slope of 0 is written instead.
                        if (processSlope)
                            spatialPoint = new RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint(
                                point.X.TargetValue, point.Y.TargetValue, (float)slope.Value);
                        else
                            spatialPoint = new RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint(
                                point.X.TargetValue, point.Y.TargetValue, 0.0F);

                        shapeWriter.WritePoint(spatialPoint);
                    }
                } //while (shape.MoveToNextPart())
            } // while(shapeLayer.MoveToNextShape())
            // Close finishes the file. If an exception is thrown before this point, the writer is
            // left open.
            shapeWriter.Close();
        }
    }  // Class: CurvedTrackLine    
}
