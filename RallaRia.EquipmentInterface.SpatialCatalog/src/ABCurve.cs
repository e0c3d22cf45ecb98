using System;
using System.Collections.Generic;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using System.Xml.XPath;
using System.Xml;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.GISGeneral;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Guidance curve between an A and a B point, with its polylines held in a shape file named
    /// FileName.
    /// </summary>
    public class ABCurve : NamedEntityReplication, ICustomSerializable
    {
        private VariableNumber _eastShiftComponent;
        private VariableNumber _northShiftComponent;
        private SpatialPoints _aPoint;
        private SpatialPoints _bPoint;
        private VariableNumber _heading;

        private string _fullPath = string.Empty;
        private string _fileName = string.Empty;

        private ISpatialShapeLayer _shapeLayer;
        private ISpatialValueDouble _slope;

        private GeometryType _geometryType;
        private long _numberOfSegments;
        private MBR _mbr;

        /// <summary>
        /// The East Shift Component of the ABCurve
        /// </summary>
        public VariableNumber EastShiftComponent
        {
            get { return _eastShiftComponent; }
            set { _eastShiftComponent = value; }
        }

        /// <summary>
        /// The North Shift Component of the ABCurve
        /// </summary>
        public VariableNumber NorthShiftComponent
        {
            get { return _northShiftComponent; }
            set { _northShiftComponent = value; }
        }

        /// <summary>
        /// The A Position of the ABCurve
        /// </summary>
        public SpatialPoints APoint
        {
            get { return _aPoint; }
            set
            {
                // A, B and Heading reject null, so every constructor that takes them also rejects
                // null.
                ParamUtils.AuditObjectNull("APoint", value);
                _aPoint = value;
            }
        }

        /// <summary>
        /// The B Position of the ABCurve
        /// </summary>
        public SpatialPoints BPoint
        {
            get { return _bPoint; }
            set
            {
                ParamUtils.AuditObjectNull("BPoint", value);
                _bPoint = value;
            }
        }

        /// <summary>
        /// Heading of the ABCurve.
        /// </summary>
        /// <remarks> The direction from the A position to the B position, 
        /// measured in degrees from local north with heading zero 
        /// and increases positively in the clockwise direction. 
        /// This computed property should not be set. </remarks>
        public VariableNumber Heading
        {
            get { return _heading; }
            set
            {
                ParamUtils.AuditObjectNull("Heading", value);
                _heading = value;
            }
        }


        /// <summary>
        /// Handle to the spatial shape layer, used for building file
        /// </summary>
        public ISpatialShapeLayer ShapeLayer
        {
            get { return _shapeLayer; }
            set { _shapeLayer = value; }
        }

        /// <summary>
        /// Handle to the spatial slope, used for building file
        /// </summary>
        public ISpatialValueDouble Slope
        {
            get { return _slope; }
            set { _slope = value; }
        }

        /// <summary>
        /// Full path and name of the ABCurve shape file
        /// </summary>
        public String FullPath
        {
            get { return _fullPath; }
        }

        /// <summary>
        /// The type of polyline those points format.
        /// </summary>
        public GeometryType GeometryType
        {
            get { return _geometryType; }
            set { _geometryType = value; }
        }

        /// <summary>
        /// Filename of the ABCurve shape file
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Number of real Segments in the File
        /// </summary>
        public long NumberOfSegments
        {
            get { return _numberOfSegments; }
            set { _numberOfSegments = value; }
        }

        /// <summary>
        /// MBR of all polylines contained within this ABCurve.
        /// </summary>
        public MBR MBR
        {
            get { return _mbr; }
            set { _mbr = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ABCurve()
        {
        }

        /// <summary>
        /// Creates an ABCurve with specified properties.
        /// </summary>
        /// <param name="eastShiftComponent">The East Shift Component of the ABCurve.</param>
        /// <param name="northShiftComponent">The North Shift Component of the ABCurve.</param>
        /// <param name="aPoint">The A Position of the ABCurve.</param>
        /// <param name="bPoint">The B Position of the ABCurve.</param>
        /// <param name="heading">Heading of the ABCurve.</param>
        public ABCurve(VariableNumber eastShiftComponent, VariableNumber northShiftComponent, SpatialPoints aPoint, SpatialPoints bPoint, VariableNumber heading)
		{
            EastShiftComponent = eastShiftComponent;
            NorthShiftComponent = northShiftComponent;
            APoint = aPoint;
            BPoint = bPoint;
            Heading = heading;
        }

        /// <summary>
        /// Creates an ABCurve with specified properties.
        /// </summary>
        /// <param name="name">The name of the ABCurve.</param>
        /// <param name="lastModified">Last modified time of this ABCurve.</param>
        /// <param name="sourceNode">The source node that identifies position within the source tree.</param>
        /// <param name="geometryType">The geometry type of the polyline.</param>
        /// <param name="fileName">The name of the file containing the polylines.</param>
        /// <param name="mbr">The MBR of the polylines.</param>
        /// <param name="eastShiftComponent">The East Shift Component of the ABCurve.</param>
        /// <param name="northShiftComponent">The North Shift Component of the ABCurve.</param>
        /// <param name="aPoint">The A Position of the ABCurve.</param>
        /// <param name="bPoint">The B Position of the ABCurve.</param>
        /// <param name="heading">Heading of the ABCurve.</param>
        public ABCurve(string name, DateTime lastModified, Guid sourceNode, GeometryType geometryType, string fileName, MBR mbr, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, SpatialPoints aPoint, SpatialPoints bPoint, VariableNumber heading)
            : base(name, lastModified, sourceNode)
        {
            this.GeometryType = geometryType;
            this.FileName = fileName;
            this.MBR = mbr;
            EastShiftComponent = eastShiftComponent;
            NorthShiftComponent = northShiftComponent;
            APoint = aPoint;
            BPoint = bPoint;
            Heading = heading;
        }

        /// <summary>
        /// Creates an ABCurve with specified properties.
        /// </summary>
        /// <param name="name">The name of the ABCurve.</param>
        /// <param name="erid">The unique Identifier of the ABCurve.</param>
        /// <param name="lastModified">Last modified time of this ABCurve.</param>
        /// <param name="sourceNode">The source node that identifies position within the source tree.</param>
        /// <param name="geometryType">The geometry type of the polyline.</param>
        /// <param name="fileName">The name of the file containing the polylines.</param>
        /// <param name="numberOfSegments">Number of segments of the points format.</param>
        /// <param name="mbr">The MBR of the polylines.</param>
        /// <param name="eastShiftComponent">The East Shift Component of the ABCurve.</param>
        /// <param name="northShiftComponent">The North Shift Component of the ABCurve.</param>
        /// <param name="aPoint">The A Position of the ABCurve.</param>
        /// <param name="bPoint">The B Position of the ABCurve.</param>
        /// <param name="heading">Heading of the ABCurve.</param>
        public ABCurve(string name, Guid erid, DateTime lastModified, Guid sourceNode, GeometryType geometryType, string fileName, long numberOfSegments, MBR mbr, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, SpatialPoints aPoint, SpatialPoints bPoint, VariableNumber heading)
            : base(name, erid, lastModified, sourceNode)
        {
            this.GeometryType = geometryType;
            this.FileName = fileName;
            this.NumberOfSegments = numberOfSegments;
            this.MBR = mbr;
            EastShiftComponent = eastShiftComponent;
            NorthShiftComponent = northShiftComponent;
            APoint = aPoint;
            BPoint = bPoint;
            Heading = heading;
        }

        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("ABCurve", string.Empty);
            base.Serialize(xmlWriter, versionInfo);

            string geometryType = _geometryType.ToString();
            // Lower-cases only the first letter of the enum name, so a value named PolyLine is
            // written as "polyLine"; reading parses it back ignoring case.
            geometryType = geometryType[0].ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower() + geometryType.Remove(0, 1);

            RcdSerialize.WriteAttribute(xmlWriter, "numberOfSegments",
                                         _numberOfSegments.ToString(System.Globalization.CultureInfo.InvariantCulture));
            RcdSerialize.WriteAttribute(xmlWriter, "spatialGeometryType", geometryType);
            RcdSerialize.WriteAttribute(xmlWriter, "fileName", _fileName);

            // The MBR element is optional and written only when set.
            if (_mbr != null)
            {
                _mbr.Serialize(xmlWriter, versionInfo);
            }

            RcdSerialize.WriteVRElement(xmlWriter, "vrEastShiftComponent", _eastShiftComponent, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteVRElement(xmlWriter, "vrNorthShiftComponent", _northShiftComponent, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");

            xmlWriter.WriteStartElement("APoint", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            // Points are written as fresh copies holding only latitude and longitude, so any other
            // data on the held points is not saved.
            SpatialPoints localAPoint = new SpatialPoints(APoint.Latitude, APoint.Longitude);
            localAPoint.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("BPoint", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            SpatialPoints localBPoint = new SpatialPoints(BPoint.Latitude, BPoint.Longitude);
            localBPoint.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();

            RcdSerialize.WriteVRElement(xmlWriter, "vrHeading", _heading, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");

            xmlWriter.WriteEndElement();
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            // Throws if numberOfSegments is missing or not a non-negative 32-bit number, although
            // the field is a long.
            _numberOfSegments = XmlConvert.ToUInt32(xpathNavigator.GetAttribute("numberOfSegments", string.Empty));

            // Interpret if Attribute is null:
            String geometryType = xpathNavigator.GetAttribute("spatialGeometryType", string.Empty);
            // A missing spatialGeometryType keeps the current geometry type instead of failing.
            if (!string.IsNullOrEmpty(geometryType))
            {
                _geometryType = (GeometryType)Enum.Parse(typeof(GeometryType), geometryType, true);
            }

            _fileName = xpathNavigator.GetAttribute("fileName", string.Empty);

            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "MBR":
                            _mbr = new MBR();
                            _mbr.DeSerialize(xpathNavigator, versionInfo);
                            break;
                        case "vrEastShiftComponent":
                            _eastShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            // Only the east shift component has its domain checked; a value read
                            // under another domain is rebuilt under "vrEastShiftComponent" with
                            // the same source value and unit.
                            ChangeComponentIfNeeded("vrEastShiftComponent", ref _eastShiftComponent);
                            break;
                        case "vrNorthShiftComponent":
                            _northShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);                            
                            break;
                        case "APoint":
                            SpatialPoints aPoint = new SpatialPoints();
                            aPoint.DeSerialize(xpathNavigator, versionInfo);
                            _aPoint = new SpatialPoints(aPoint.Latitude, aPoint.Longitude);
                            break;
                        case "BPoint":
                            SpatialPoints bPoint = new SpatialPoints();
                            bPoint.DeSerialize(xpathNavigator, versionInfo);
                            _bPoint = new SpatialPoints(bPoint.Latitude, bPoint.Longitude);
                            break;
                        case "vrHeading":
                            _heading = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);                            
                            break;
                    }

                }
                while (xpathNavigator.MoveToNext());

                xpathNavigator.MoveToParent();
            }
        }

        /// <summary>
        /// Rebuilds num under expectedDomainID from its source value and unit when its domain
        /// differs; otherwise num is left as is.
        /// </summary>
        private static void ChangeComponentIfNeeded(string expectedDomainID, ref VariableNumber num)
        {
            if (num.Representation.DomainID != expectedDomainID)
                num = new VariableNumber(expectedDomainID, new BaseNumber(num.SourceValue, num.SourceUnitOfMeasure));
        }

        /// <summary>
        /// Also remembers the resulting path in FullPath.
        /// </summary>
        private string PreparePath(string path)
        {
            _fullPath = path;

            if (!_fullPath.EndsWith("\\" + FileName))
            {
                string combined = _fullPath + "\\" + FileName;
                EnsureWithinFolder(_fullPath, combined);
                _fullPath = combined;
            }
            PrepareCard(System.IO.Path.GetDirectoryName(_fullPath));
            return _fullPath;
        }

        private static void EnsureWithinFolder(string dirPath, string filePath)
        {
            string root = System.IO.Path.GetFullPath(dirPath).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(filePath);
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The file name must refer to a file inside the card folder.", "FileName");
            }
        }

        private static void PrepareCard(string dirPath)
        {
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
        }

        public void Fill(string path)
        {
            // Reading fills Slope by reference alongside the shape layer.
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayerAsPoints(PreparePath(path), null, SpatialShapeLayerType.Point, ref _slope);
        }

        public void Store(string path)
        {
            ExportShapeLayer(PreparePath(path), ShapeLayer, ref _slope);
        }

        /// <summary>
        /// Regroups the points into shapes of numbered parts; a point at (-999.9, -999.9) ends the
        /// current shape and a slope of 999.9 starts a new part.
        /// </summary>
        private static void ExportShapeLayer(string filePathName, ISpatialShapeLayer shapeLayer, ref ISpatialValueDouble slope)
        {
            // Ordered by Shapes (key), Parts (key) and SpatialPoints (list)
            Dictionary<int, Dictionary<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>>> allShapes = new Dictionary<int, Dictionary<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>>>();
            Dictionary<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>> aShape = new Dictionary<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>>(16);
            List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint> aPart = null;

            int shapeNumber = 1;
            int partNumber = 1;
            // Shape 1 is keyed with partNumber, which is 1 here, so it matches shapeNumber.
            allShapes.Add(partNumber, aShape);

            // Import Shape File into Memory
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

                        // Default slope when none is available
                        float localSlope = 0.0F;
                        // A missing or invalid slope gives points a slope of 0.
                        if (!object.Equals(slope, null) && slope.IsValid())
                        {
                            localSlope = (float)slope.Value;
                        }

                        // Add the point in the list
                        RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint localPoint
                            = new RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint(point.X.TargetValue, point.Y.TargetValue, localSlope);

                        // Start a new polyline
                        if (Math.Round(point.X.SourceValue, 1) == -999.9
                            && Math.Round(point.Y.SourceValue, 1) == -999.9)
                        {
                            shapeNumber++;
                            partNumber = 1;
                            aShape = new Dictionary<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>>(16);
                            allShapes.Add(shapeNumber, aShape);
                            break;
                        }

                        // New pair of points, or the first points of a shape that has no part yet
                        if ((!object.Equals(slope, null) && Math.Round(slope.Value, 1) == 999.9) || aShape.Count == 0)
                        {
                            aPart = new List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>(16);
                            aShape.Add(partNumber, aPart);
                            partNumber++;
                        }

                        // Add the point to the current pair of points
                        aPart.Add(localPoint);
                    }
                }
            }

            // Assumes the data ends with a (-999.9, -999.9) marker; without it the last real shape
            // is dropped instead of an empty one.
            allShapes.Remove(shapeNumber); // Remove the last shape, it was started after the final polyline

            // Export Memory into the Target File
            RallaRia.EquipmentInterface.SpatialProcessor.ShapeWriter shapeWriter = new RallaRia.EquipmentInterface.SpatialProcessor.ShapeWriter();
            // The record count is given up front, so allShapes must hold exactly the shapes
            // written below.
            shapeWriter.Open(filePathName, false, allShapes.Count);

            foreach (KeyValuePair<int, Dictionary<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>>> aRecord in allShapes)
            {
                Dictionary<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>> currentShape = aRecord.Value;

                // Each shape is written with its part count, then each part with its point count,
                // before the points themselves.
                shapeWriter.WriteShape(currentShape.Count);

                foreach (KeyValuePair<int, List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint>> currentPart in currentShape)
                {
                    List<RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint> thePart = currentPart.Value;

                    shapeWriter.WritePart(thePart.Count);

                    foreach (RallaRia.EquipmentInterface.SpatialProcessor.SpatialPoint currentPoint in thePart)
                    {
                        shapeWriter.WritePoint(currentPoint);
                    }
                }
            }

            shapeWriter.Close();
        }
    }
}
