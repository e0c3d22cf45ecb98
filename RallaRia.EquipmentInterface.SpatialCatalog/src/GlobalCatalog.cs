/*
 * Holds a spatial catalog file in memory: its schema version, source application, AB lines, at
 * most one curved track line, and circle tracks. Fill resolves a location to a file with
 * PreparePath and loads the XML. It reads the schema major/minor attributes and passes them to
 * DeSerialize, which walks the root's children and hands SpatialItems to UnloadSpatialItems. Store
 * resolves the path the same way and writes the structure back through Serialize. PreparePath
 * records _filePath, and both loading and saving pass its folder to the curved track line, so one
 * of them must run before that line is filled or stored.
 */
namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.XPath;
    using System.Text;
    using System.Reflection;
    using RallaRia.Exceptions;
    using RallaRia.Utilities;
    using RallaRia.EquipmentInterface.Install;
    using RallaRia.EquipmentInterface.RCD.Common;
    public class GlobalCatalog : ICustomSerializable
    {
        #region Variables
        private FileSchemaVersion _fileSchemaVersion;
        private SourceApplication _sourceApplication;
        /// <summary>
        /// Has no setter, so it is always this instance; deserialization appends to it.
        /// </summary>
        private ABLineCollection _abLines = new ABLineCollection();
        /// <summary>
        /// Null when the file has no CurvedTrackLine element. It is counted and serialized only
        /// when non-null.
        /// </summary>
        private CurvedTrackLine _curvedTrackLine;
        private CircleTrackCollection _circleTracks = new CircleTrackCollection();
        private Exception _exception;
        /// <summary>
        /// Set only by PreparePath. Its directory is where the curved track line loads and stores
        /// its own data.
        /// </summary>
        private string _filePath = string.Empty;
        /// <summary>
        /// Both this field and the next look up provider info for the same fixed GUID on every
        /// construction. They feed the SourceApplication built by the default constructor.
        /// </summary>
        private readonly Guid providerNode = ProviderDetails.GetProviderInfo(new Guid(@"B050528E-F328-4dd8-9E9C-71FE8153692E")).InstanceNode;
        private readonly Guid providerGuid = ProviderDetails.GetProviderInfo(new Guid(@"B050528E-F328-4dd8-9E9C-71FE8153692E")).Guid;
        #endregion
        #region Properties

        public FileSchemaVersion FileSchemaVersion
        {
            get { return _fileSchemaVersion; }
            set { _fileSchemaVersion = value; }
        }

        public SourceApplication SourceApplication
        {
            get { return _sourceApplication; }
            set { _sourceApplication = value; }
        }

        public ABLineCollection ABLines
        {
            get { return _abLines; }
        }

        public CurvedTrackLine CurvedTrackLine
        {
            get { return _curvedTrackLine; }
            set { _curvedTrackLine = value; }
        }

        public CircleTrackCollection CircleTracks
        {
            get { return _circleTracks; }
            set { _circleTracks = value; }
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        #endregion
        #region Constructors
        public GlobalCatalog()
        {
            // The four parts of the executing assembly's version become the source application
            // version.
            int major = Assembly.GetExecutingAssembly().GetName().Version.Major;
            int minor = Assembly.GetExecutingAssembly().GetName().Version.Minor;
            int build = Assembly.GetExecutingAssembly().GetName().Version.Build;
            int revision = Assembly.GetExecutingAssembly().GetName().Version.Revision;

            // A new catalog starts at schema content version 1.0, which makes PreparePath choose
            // Global.SpatialCatalog.
            FileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 0));

            // Guid.NewGuid gives each catalog built this way a fresh identifier as the final
            // argument.
            SourceApplication = new SourceApplication(major, minor, build, revision, @"RCD Target Provider",
                                                    providerGuid, providerNode, Guid.NewGuid());
        }

        /// <summary>
        /// Stores both arguments as given, with no defaults filled in.
        /// </summary>
        public GlobalCatalog(FileSchemaVersion fileSchemaVersion, SourceApplication sourceApplication)
        {
            this.FileSchemaVersion = fileSchemaVersion;
            this.SourceApplication = sourceApplication;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Unloads the spatial items from the xml file.
        /// </summary>
        /// <param name="xpathNavigator">The xpath navigator for the spatial xml.</param>
        /// <param name="versionInfo">Version info for the spatial items in this file.</param>
        private void UnloadSpatialItems(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // Expects the navigator to be on the SpatialItems element and visits each of its
            // children; elements with any other name are skipped. When there are no children the
            // navigator is not moved.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "ABLine":
                            ABLine aBLine = new ABLine();
                            aBLine.DeSerialize(xpathNavigator, versionInfo);
                            ABLines.Add(aBLine);
                            break;
                        case "CurvedTrackLine":
                            // A later CurvedTrackLine element replaces an earlier one. Its Fill
                            // uses the directory of _filePath, which Fill has already set through
                            // PreparePath.
                            _curvedTrackLine = new CurvedTrackLine();
                            _curvedTrackLine.DeSerialize(xpathNavigator, versionInfo);
                            _curvedTrackLine.Fill(Path.GetDirectoryName(_filePath));
                            break;
                        case "CircleTrack":
                            CircleTrack circleTrack = new CircleTrack();
                            circleTrack.DeSerialize(xpathNavigator, versionInfo);
                            _circleTracks.Add(circleTrack);
                            break;
                    } //End switch
                } while (xpathNavigator.MoveToNext());
                // Returns to SpatialItems so the sibling loop in DeSerialize continues from the
                // right node.
                xpathNavigator.MoveToParent();
            } //End if moving to child

        } //End method "UnloadSpatialItems"

        private string PreparePath(String fullPath)
        {
            // Anything that neither ends in Global.SpatialCatalog nor names an existing file is
            // treated as a folder. For example, "C:\card" at version 1.0 becomes
            // "C:\card\RCD\Global.SpatialCatalog", and "C:\card\RCD" at version 1.2 becomes
            // "C:\card\RCD\ABCurves.SpatialCatalog". The RCD folder is created in both cases.
            if ((!fullPath.EndsWith(@"Global.SpatialCatalog")) && (!File.Exists(fullPath)))
            {
                if (!fullPath.EndsWith(@"RCD"))
                {
                    fullPath = Path.Combine(fullPath, @"RCD");
                }
                PrepareCard(fullPath);

                // The version tested is the one already held; during Fill that is the value before
                // the file is read.
                if ((FileSchemaVersion.FileSchemaContentVersion.Major == 1) &&
                    (FileSchemaVersion.FileSchemaContentVersion.Minor == 2))
                {
                    fullPath = Path.Combine(fullPath, @"ABCurves.SpatialCatalog");
                }
                else if (!fullPath.EndsWith(@"Global.SpatialCatalog"))
                {
                    fullPath = Path.Combine(fullPath, @"Global.SpatialCatalog");
                }
            }
            // The resolved path is recorded whether or not the file exists, for later use by the
            // curved track line.
            _filePath = fullPath;
            return fullPath;
        }

        private static void PrepareCard(String dirPath)
        {
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        /// <param name="fullPath">string</param>
        /// <returns>int</returns>
        public int Fill(string fullPath)
        {
            // Returns how many spatial items the catalog holds after loading.
            int spatialItemsCount = 0;
            XmlDocument xmlFileDoc = new XmlDocument();
            // With no resolver the document does not fetch external resources such as DTDs.
            xmlFileDoc.XmlResolver = null;
            xmlFileDoc.Load(PreparePath(fullPath));
            XPathNavigator xpathNavigator = xmlFileDoc.CreateNavigator();
            // Create a namespace context for the XPathDocument
            XmlNamespaceManager ns = new XmlNamespaceManager(xpathNavigator.NameTable);
            ns.AddNamespace("catalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog");
            ns.AddNamespace("basic", "urn:schemas-rallaria-com:BasicTypes");
            ns.AddNamespace("scbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            ns.AddNamespace("setup", "urn:schemas-rallaria-com:RCD:Setup");
            ns.AddNamespace("rep", "urn:schemas-rallaria-com:Representation");
            ns.AddNamespace("spatial", "urn:schemas-rallaria-com:SpatialTypes");
            ns.AddNamespace("unit", "urn:schemas-rallaria-com:UnitSystem");

            // A missing or empty major attribute gives 1 and a missing minor gives 0, so a file
            // with major="1" and no minor loads as VersionInfo(1, 0). Non-integer text makes
            // XmlConvert.ToInt32 throw.
            XPathExpression expr = xpathNavigator.Compile("/catalog:SpatialCatalog/catalog:FileSchemaVersion/basic:FileSchemaContentVersion/@major");
            int major;
            int minor;
            expr.SetContext(ns);
            XPathNodeIterator iterator = xpathNavigator.Select(expr);
            // A missing or empty major attribute falls back to 1.
            string majorString = iterator.MoveNext() ? iterator.Current.Value : string.Empty;
            if (majorString.Length > 0)
            {
                major = XmlConvert.ToInt32(majorString);
            }
            else
            {
                major = 1;
            }
            expr = xpathNavigator.Compile("/catalog:SpatialCatalog/catalog:FileSchemaVersion/basic:FileSchemaContentVersion/@minor");
            expr.SetContext(ns);
            iterator = xpathNavigator.Select(expr);
            string minorString = iterator.MoveNext() ? iterator.Current.Value : string.Empty;
            if (minorString.Length > 0)
            {
                minor = XmlConvert.ToInt32(minorString);
            }
            else
            {
                minor = 0;
            }

            // DeSerialize appends to the existing AB line and circle track collections without
            // clearing them, so a second Fill on the same instance adds to the earlier items and
            // to the count.
            this.DeSerialize(xpathNavigator, new VersionInfo(major, minor));
            if (_curvedTrackLine != null)
            {
                spatialItemsCount++;
            }
            // For example, 3 AB lines, a curved track line and 2 circle tracks give 6.
            spatialItemsCount = spatialItemsCount + _abLines.Count + _circleTracks.Count;
            return spatialItemsCount;
        }

        /// <param name="cardPath">xmlpath</param>
        public void Store(string cardPath)
        {
            // PreparePath runs first, so the file name and _filePath are current before Serialize
            // stores the curved track line next to the file. The file is written with code page
            // 28591.
            XmlTextWriter mywriter = new XmlTextWriter(PreparePath(cardPath), Encoding.GetEncoding(28591));
            Serialize(mywriter, FileSchemaVersion.FileSchemaContentVersion);
            mywriter.Flush();
            mywriter.Close();
        }

        /// <summary>
        /// Serializes the GlobalCatalog object.
        /// </summary>
        /// <param name="xmlWriter">The xml writer object doing the serialization.</param>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // Start the SpatialCatalog element here.
            xmlWriter.WriteStartDocument();
            // The prefixes are declared on the root as plain attributes so nested writers can use
            // them.
            xmlWriter.WriteStartElement("SpatialCatalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog");
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes");
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes");
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation");
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem");
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

            // Both header children are written in the catalog namespace by setting NameSpace
            // before each Serialize.
            _fileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog";
            _fileSchemaVersion.Serialize(xmlWriter, versionInfo);
            _sourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog";
            _sourceApplication.Serialize(xmlWriter, versionInfo);
            // Write the start of the spatial items element.
            xmlWriter.WriteStartElement("SpatialItems");
            // Serialize the ABLines
            foreach (ABLine aBLine in ABLines)
            {
                aBLine.Serialize(xmlWriter, versionInfo);
            }
            if (_curvedTrackLine != null)
            {
                _curvedTrackLine.Serialize(xmlWriter, versionInfo);
                // Besides its XML element, the curved track line writes its own data into the
                // directory of _filePath.
                _curvedTrackLine.Store(Path.GetDirectoryName(_filePath));
            }
            // Serialize the Circle Tracks
            foreach (CircleTrack circleTrack in CircleTracks)
            {
                circleTrack.Serialize(xmlWriter, versionInfo);
            }
            // The first call closes SpatialItems and the second closes SpatialCatalog.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndDocument();
        }

        /// <summary>
        /// DeSerializes the GlobalCatalog xml.
        /// </summary>
        /// <param name="xpathNavigator">The xpathnavigator for the GlobalCatalog xml.</param>
        /// <param name="versionInfo">Version info for the GlobalCatalog.</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // Make sure we are at the root
            // We should actually be at the root already but, just in case...
            xpathNavigator.MoveToRoot();
            // Moves from the document node to its first child; any leading comments or processing
            // instructions are then stepped over until the root element is reached.
            xpathNavigator.MoveToFirstChild();
            // There may be more than one node before the root element (like a comment with
            // the XML version)
            while (xpathNavigator.NodeType != XPathNodeType.Element)
            {
                xpathNavigator.MoveToNext();
            }

            if (xpathNavigator.MoveToFirstChild())
            {
                // Loop through all the child nodes of the Source records
                do
                {
                    // Need to know what Spatial Item to handle
                    switch (xpathNavigator.LocalName)
                    {
                        // Matching uses only the local name, so the namespace is not checked. Each
                        // header element found replaces the value already held.
                        case "FileSchemaVersion":
                            FileSchemaVersion FileSchemaVersion = new FileSchemaVersion();
                            FileSchemaVersion.DeSerialize(xpathNavigator, versionInfo);
                            _fileSchemaVersion = FileSchemaVersion;
                            break;
                        case "SourceApp":
                            SourceApplication SourceApplication = new SourceApplication();
                            SourceApplication.DeSerialize(xpathNavigator, versionInfo);
                            _sourceApplication = SourceApplication;
                            break;
                        case "SpatialItems":
                            // UnloadSpatialItems returns to SpatialItems, so MoveToNext keeps
                            // walking the root's children.
                            UnloadSpatialItems(xpathNavigator, versionInfo);
                            break;
                    } //End switch
                } while (xpathNavigator.MoveToNext());

                // Leaves the navigator on the root element.
                xpathNavigator.MoveToParent();
            } //End if moving to child
        } //End deserialize method
        #endregion
    }
}
