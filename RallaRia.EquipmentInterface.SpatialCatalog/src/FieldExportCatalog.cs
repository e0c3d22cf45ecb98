/*
 * Reads and writes a field's export-only spatial catalog: an XML document holding a schema
 * version, a source application record, and a SpatialItems element with prescription layers, an
 * optional variety locator layer and reference layers. Store and StoreGlobalRx first resolve the
 * target file through PreparePath, which also sets _itemPath. That is the directory where each
 * layer's own Store call writes its data while Serialize walks the layers. Fill resolves the path
 * the same way, loads the XML, and DeSerialize rebuilds the layers into the existing collections.
 * Serialize called on its own uses whatever _itemPath already holds, which starts as an empty
 * string.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.Reflection;
using System.IO;

using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;

using RallaRia.EquipmentInterface.Install;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// Keeps one field's catalog in memory; the same instance is both the source for writing and
	/// the target for loading.
	/// </summary>
	public class FieldExportCatalog : ICustomSerializable
	{
		#region Member Fields

		// variables for setting the source application
		Guid providerNode = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).InstanceNode;
		/// <summary>
		/// Both provider values come from the same provider record, looked up by a fixed GUID each
		/// time an instance is built; only the first constructor uses them.
		/// </summary>
		Guid providerGuid = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).Guid;

		/// <summary>
		/// Used as the per-field folder name in PreparePath ("D" form) and written as the
		/// eridFieldRef attribute ("B" form, with braces).
		/// </summary>
		private Guid _fieldRef = Guid.Empty;
		private FileSchemaVersion _fileSchemaVersion;
		private SourceApplication _sourceApplication;

		/// <summary>
		/// Optional; null means no variety element is written. On load, each VarietyLocatorLayer
		/// element replaces the previous one, so the last one in the file is kept.
		/// </summary>
		private VarietyLocatorLayer _varietyLocatorLayer;
		/// <summary>
		/// Both collections are created here and exposed through get-only properties, so they are
		/// never null and callers add layers to them directly.
		/// </summary>
		private PrescriptionLayerCollection _prescriptionLayers	= new PrescriptionLayerCollection();
		private ReferenceLayerCollection _referenceLayers		= new ReferenceLayerCollection();
		/// <summary>
		/// Directory for the layers' own stored data; set only by PreparePath.
		/// </summary>
		private string _itemPath = string.Empty;
		#endregion Member Fields

		#region Constructors
		/// <summary>
		/// Builds a new catalog with schema content version 1.0 and a source application stamped
		/// with the executing assembly's major, minor, build and revision numbers and a fresh GUID.
		/// </summary>
		public FieldExportCatalog(Guid fieldRef)
		{
			FieldRef = fieldRef;
			int majorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;
			int minorVersion = Assembly.GetExecutingAssembly().GetName().Version.Minor;
			int subMinor1Version = Assembly.GetExecutingAssembly().GetName().Version.Build;
			int subMinor2Version = Assembly.GetExecutingAssembly().GetName().Version.Revision;

			FileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 0));
			SourceApplication = new SourceApplication(majorVersion, minorVersion, subMinor1Version, subMinor2Version,
				"RCD Target Provider", providerGuid, providerNode, Guid.NewGuid());
		}

		/// <summary>
		/// Takes the version and source objects as given; Serialize dereferences both, so neither
		/// may be null when storing.
		/// </summary>
		public FieldExportCatalog
			(
			FileSchemaVersion fileSchemaVersion,
			SourceApplication sourceApplication,
			Guid fieldRef
			)
		{
			FileSchemaVersion = fileSchemaVersion;
			SourceApplication = sourceApplication;
			FieldRef = fieldRef;
		}
		#endregion Constructors

		#region Properties

		public Guid FieldRef
		{
			get {return _fieldRef;}
			set {_fieldRef = value;}
		}

		public FileSchemaVersion FileSchemaVersion
		{
			get {return _fileSchemaVersion;}
			set {_fileSchemaVersion = value;}
		}

        public SourceApplication SourceApplication
        {
            get { return _sourceApplication; }
            set { _sourceApplication = value; }
        }

		public VarietyLocatorLayer VarietyLocatorLayer
		{
			get {return _varietyLocatorLayer;}
			set {_varietyLocatorLayer = value;}
		}

		public PrescriptionLayerCollection PrescriptionLayers
		{
			get {return _prescriptionLayers;}
		}

		public ReferenceLayerCollection ReferenceLayers
		{
			get {return _referenceLayers;}
		}

		#endregion Properties

		#region RCD.ICustomSerializable implementation
		/// <summary>
		/// Writes the whole document: namespace declarations, FileSchemaVersion, SourceApp, then
		/// SpatialItems with prescription layers, the variety layer and reference layers in that
		/// order. Each layer writes its element and then stores its own data under _itemPath, so
		/// layer files are written while the XML is still open.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("SpatialCatalog", string.Empty);

			// namespaces
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

			// serializing the other elements.
			FileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field";
			// Setting NameSpace changes the shared objects themselves, so they keep the Field
			// namespace after this call.
			FileSchemaVersion.Serialize(xmlWriter, versionInfo);
			SourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field";
			SourceApplication.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteStartElement("SpatialItems");

			// The braced GUID is read back in DeSerialize with XmlConvert.ToGuid.
			RcdSerialize.WriteAttribute(xmlWriter, "eridFieldRef", FieldRef.ToString("B", CultureInfo.InvariantCulture));

			foreach (PrescriptionLayer prescriptionLayer in PrescriptionLayers)
			{
				prescriptionLayer.Serialize(xmlWriter, versionInfo);
				// Store runs right after the layer's element is written, and it runs once for each
				// layer.
				prescriptionLayer.Store(_itemPath);			
			}

			if (null != this.VarietyLocatorLayer)
			{
				this.VarietyLocatorLayer.Serialize(xmlWriter, versionInfo);
				this.VarietyLocatorLayer.Store(_itemPath);
			}
			foreach (ReferenceLayer referenceLayer in ReferenceLayers)
			{
				referenceLayer.Serialize(xmlWriter, versionInfo);
				referenceLayer.Store(_itemPath);
			}

			xmlWriter.WriteEndElement(); // 'SpatialItems'

			xmlWriter.WriteEndElement(); // 'SpatialCatalog'
			xmlWriter.WriteEndDocument();
		}


		/// <summary>
		/// Same output as the two-argument Serialize; it differs only in that prescription layers
		/// store their data through StoreGlobalRx with the given file name.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo, string filename)
		{
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("SpatialCatalog", string.Empty);

			// namespaces
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

			// serializing the other elements.
			FileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field";
			FileSchemaVersion.Serialize(xmlWriter, versionInfo);
			SourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field";
			SourceApplication.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteStartElement("SpatialItems");

			RcdSerialize.WriteAttribute(xmlWriter, "eridFieldRef", FieldRef.ToString("B", CultureInfo.InvariantCulture));

			foreach (PrescriptionLayer prescriptionLayer in PrescriptionLayers)
			{
				prescriptionLayer.Serialize(xmlWriter, versionInfo);
				prescriptionLayer.StoreGlobalRx(_itemPath, filename);			
			}

			if (null != this.VarietyLocatorLayer)
			{
				this.VarietyLocatorLayer.Serialize(xmlWriter, versionInfo);
				this.VarietyLocatorLayer.Store(_itemPath);
			}
			foreach (ReferenceLayer referenceLayer in ReferenceLayers)
			{
				referenceLayer.Serialize(xmlWriter, versionInfo);
				referenceLayer.Store(_itemPath);
			}

			xmlWriter.WriteEndElement(); // 'SpatialItems'

			xmlWriter.WriteEndElement(); // 'SpatialCatalog'
			xmlWriter.WriteEndDocument();
		}

		/// <summary>
		/// Moves to the document element and reads its children by local name, skipping unknown
		/// ones. It then throws through ExceptionManager if no schema version or source application
		/// is present. The navigator ends on the document element.
		/// </summary>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// go to the root node
			xpathNavigator.MoveToRoot();

			// go to the first element
			xpathNavigator.MoveToFirstChild();

			// move to the element node (in case it is a whitespace node)
			while (xpathNavigator.NodeType != XPathNodeType.Element)
			{
				xpathNavigator.MoveToNext();
			}
            
			// A document element without children reads nothing, and the presence checks below do
			// not run.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "FileSchemaVersion":
							FileSchemaVersion fileSchemaVersion = new FileSchemaVersion();
							fileSchemaVersion.DeSerialize(xpathNavigator, versionInfo);
	                        _fileSchemaVersion = fileSchemaVersion;
							break;
						case "SourceApp":
							SourceApplication sourceApplication = new SourceApplication();
							sourceApplication.DeSerialize(xpathNavigator, versionInfo);
							_sourceApplication = sourceApplication;
							break;
						case "SpatialItems":
							// Replaces the constructor's FieldRef; a missing or empty attribute
							// makes ToGuid throw a FormatException.
							FieldRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridFieldRef", string.Empty));
							// UnloadSpatialItems
							UnloadSpatialItems(xpathNavigator, versionInfo);
							break;
						default:
							break;
					}
				}
				while (xpathNavigator.MoveToNext());

				if (_fileSchemaVersion == null)
				{
                    RallaRia.Exceptions.ExceptionManager.Throw(new ApplicationException(Strings.MissingFileSchemaVersion));
				}
				if (_sourceApplication == null)
				{
                    RallaRia.Exceptions.ExceptionManager.Throw(new ApplicationException(Strings.MissingSourceApp));
				}

				// Returns to the document element so the caller's navigator is left on it.
				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// Reads each child of SpatialItems. Prescription and reference layers are appended to the
		/// existing collections, so a second Fill on the same instance adds to what was already
		/// loaded.
		/// </summary>
		private void UnloadSpatialItems(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "PrescriptionLayer":
							PrescriptionLayer prescriptionLayer = new PrescriptionLayer();
							prescriptionLayer.DeSerialize(xpathNavigator, versionInfo);
							PrescriptionLayers.Add(prescriptionLayer);
							break;
						case "VarietyLocatorLayer":
	                        // there shoud be just one variety layer for a field.
							_varietyLocatorLayer = new VarietyLocatorLayer();
							_varietyLocatorLayer.DeSerialize(xpathNavigator, versionInfo);
							break;
						case "ReferenceLayer":
							ReferenceLayer referenceLayer = new ReferenceLayer();
							referenceLayer.DeSerialize(xpathNavigator, versionInfo);
							ReferenceLayers.Add(referenceLayer);
							break;
						default:
							break;
					}
				}
				while (xpathNavigator.MoveToNext());

				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// Turns a folder into the catalog file path. Example: "C:\Cards" with FieldRef 1111…-…
		/// becomes "C:\Cards\RCD\1111…-…\ExportOnly.SpatialCatalog"; the folder
		/// "C:\Cards\RCD\1111…-…" is created and becomes _itemPath. A path that already ends with
		/// the file name or names an existing file is returned as is, with its directory as
		/// _itemPath and no directory created.
		/// </summary>
		private string PreparePath(string fullPath)
		{
			if ((!fullPath.EndsWith("ExportOnly.SpatialCatalog") && !File.Exists(fullPath)))
			{
				if (!fullPath.EndsWith("RCD"))
				{
					fullPath = Path.Combine(fullPath, "RCD");
				}
				// The GUID must match in its "D" form (lowercase, hyphens, no braces), because
				// EndsWith compares case-sensitively.
				if (!fullPath.EndsWith(FieldRef.ToString("D", CultureInfo.InvariantCulture)))
				{
					fullPath = Path.Combine(fullPath, FieldRef.ToString("D", CultureInfo.InvariantCulture));
				}
				PrepareCard(fullPath);
				_itemPath = fullPath;
				
				if (!fullPath.EndsWith("ExportOnly.SpatialCatalog"))
				{
					fullPath = Path.Combine(fullPath, "ExportOnly.SpatialCatalog");
				}
			}
			else
			{
				_itemPath = Path.GetDirectoryName(fullPath);
			}
			return fullPath;
		}

		/// <summary>
		/// Example: "C:\Cards" and filename "Rx1" give _itemPath "C:\Cards\GRX", create
		/// "C:\Cards\GRX\Rx1", and return "C:\Cards\GRX\Rx1\Rx1.grx". The "GRX" folder test ignores
		/// case, but the extension test needs ".grx" in lowercase; an existing file with that
		/// extension is used as is.
		/// </summary>
		private string PreparePath(string fullPath, string filename)
		{
			if (!File.Exists(fullPath) || new FileInfo(fullPath).Extension != ".grx")
			{
				if (!fullPath.ToUpper().EndsWith("GRX"))
				{
					fullPath = Path.Combine(fullPath, "GRX");
				}
				_itemPath = fullPath;
				if (!fullPath.EndsWith(filename))
				{
					fullPath = Path.Combine(fullPath, filename);
				}
				PrepareCard(fullPath);
				if (!fullPath.EndsWith(filename + ".grx"))
				{
					fullPath = Path.Combine(fullPath, filename + ".grx");
				}
			}
			else
			{
				_itemPath = Path.GetDirectoryName(fullPath);
			}
			return fullPath;
		}

		/// <summary>
		/// Directory.CreateDirectory also creates any missing parent folders; an existing directory
		/// is left untouched.
		/// </summary>
		private static void PrepareCard(string dirPath)
		{
			if (!Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}
		}

		#endregion RCD.ICustomSerializable implementation

		#region public methods

		/// <summary>
		/// Returns the number of items loaded: one for a variety layer plus the prescription and
		/// reference counts. Example: 2 prescription layers, 1 reference layer and a variety layer
		/// give 4. Exceptions from loading or DeSerialize reach the caller.
		/// </summary>
		public int Fill(string fullPath)
		{   
			int itemsLoaded = 0;
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while loading.
			xmlDocument.XmlResolver = null;
			// PreparePath may create directories even though this only reads, and it sets
			// _itemPath before any layer is loaded.
			xmlDocument.Load(PreparePath(fullPath));
			XPathNavigator xpathNavigator = xmlDocument.CreateNavigator();
            // The version passed in is always 1.0, whatever the file's own
            // FileSchemaContentVersion says.
            DeSerialize(xpathNavigator, new VersionInfo(1, 0) /* sourceFileContentVersion */);
			if (null != _varietyLocatorLayer)
			{
				itemsLoaded++;
			}

			itemsLoaded += _prescriptionLayers.Count + _referenceLayers.Count;

			return itemsLoaded;
		}

		public void Store(string cardPath)
		{
			// PreparePath must run before Serialize so the layers store their data under the right
			// _itemPath; the file is written as ISO-8859-1.
			XmlTextWriter xtw = new XmlTextWriter(PreparePath(cardPath), System.Text.Encoding.GetEncoding("iso-8859-1"));
			Serialize(xtw, FileSchemaVersion.FileSchemaContentVersion);
			xtw.Flush();
			xtw.Close();
		}

		public void StoreGlobalRx(string cardPath, string filename)
		{
			// Uses the .grx path layout, so _itemPath here is the GRX folder rather than the
			// per-file folder.
			XmlTextWriter xtw = new XmlTextWriter(PreparePath(cardPath, filename), System.Text.Encoding.GetEncoding("iso-8859-1"));
			Serialize(xtw, FileSchemaVersion.FileSchemaContentVersion, filename);
			xtw.Flush();
			xtw.Close();
		}

		#endregion public methods
	}
}
