/*
 * Reads and writes a field's flag catalog, an XML file that holds a schema version, a source
 * application, a Setup with flag types and a list of flag session layers. Fill and Store both go
 * through PreparePath, which works out the catalog file name and the item directory from a base
 * path and the field and flag ids, creating that directory when needed. Fill loads the XML, reads
 * the content version and calls DeSerialize, which walks the root's children and passes the
 * SpatialItems element to UnloadSpatialItems. Each layer is linked to its flag type from the Setup
 * and filled from the item directory. Store writes the XML through Serialize, which also stores
 * each layer's spatial data under the same item directory, so PreparePath must run before either
 * body.
 */
using System;
using System.Text;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using System.Xml;
using System.Xml.XPath;
using RallaRia.Utilities;
using System.IO;
using System.Globalization;

using RallaRia.EquipmentInterface.Install;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	public class FieldFlagCatalog : RallaRia.Utilities.ICustomSerializable
	{

		/// <summary>
		/// Full catalog file path from the last PreparePath call; it stays empty until Fill or
		/// Store runs.
		/// </summary>
		private string _filePath = string.Empty;
		/// <summary>
		/// Directory that holds the per-layer spatial files; PreparePath sets it, and Serialize and
		/// UnloadSpatialItems read it.
		/// </summary>
		private string _itemPath = string.Empty;
		private FlagSessionLayerCollection _flagSessionLayers = new FlagSessionLayerCollection();
		private Exception _exception;

		/// <summary>
		/// Provider info is looked up by a fixed id on every construction; its node and Guid feed
		/// the SourceApplication built by the first constructor.
		/// </summary>
		private Guid providerNode = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).InstanceNode;
		private Guid providerGuid = ((BaseProviderInfo)ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E"))).Guid;
		private Guid _fieldRef = Guid.Empty;
		private Guid _flagRef = Guid.Empty;

		private FileSchemaVersion _fileSchemaVersion;

		private SourceApplication _sourceApplication;

		private Setup _setup;


		/// <summary>
		/// Builds a new catalog stamped with the executing assembly's version, content schema 1.0
		/// and a fresh Guid per instance; Setup stays null until assigned, and Serialize falls back
		/// to an empty one.
		/// </summary>
		public FieldFlagCatalog(Guid fieldRef, Guid flagRef)
		{
			FieldRef = fieldRef;
			FlagRef = flagRef;
			// Get app version information for source app element
			int major = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
			int minor = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;
			int build = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build;
			int revision = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;

			FileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 0));

			SourceApplication = new SourceApplication(major, minor, build, revision, "RCD Target Provider", providerGuid, providerNode, Guid.NewGuid());

		}

		/// <summary>
		/// Takes version and source values exactly as given, with no defaults; passing null for
		/// either makes Serialize fail when it writes them.
		/// </summary>
		public FieldFlagCatalog(FileSchemaVersion fileSchemaVersion, SourceApplication sourceApplication, Guid fieldRef, Guid flagRef)
		{
			FieldRef = fieldRef;
			FlagRef = flagRef;
			FileSchemaVersion = fileSchemaVersion;
			SourceApplication = sourceApplication;
		}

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

		public Guid FieldRef
		{
			get { return _fieldRef; }
			set { _fieldRef = value; }
		}

		public Guid FlagRef
		{
			get { return _flagRef; }
			set { _flagRef = value; }
		}

		public Setup Setup
		{
			get { return _setup; }
			set { _setup = value; }
		}

		/// <summary>
		/// The list object is fixed per instance and DeSerialize appends to it without clearing, so
		/// repeated Fill calls on one instance add to earlier layers.
		/// </summary>
		public FlagSessionLayerCollection FlagSessionLayers
		{
			get { return _flagSessionLayers; }
		}

		public Exception Exception
		{
			get { return _exception; }
			set { _exception = value; }
		}

		public string FilePath
		{
			get { return _filePath; }
		}

		#region ICustomSerializable Members

		/// <summary>
		/// Writes the root element, the version and source elements, the Setup, then one element
		/// per flag session layer inside SpatialItems.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartDocument();

			xmlWriter.WriteStartElement("SpatialCatalog", string.Empty);
			// The namespace prefixes are declared as plain attributes on the root so that prefixed
			// names written by the child serializers resolve.
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem");

			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdsetup", "urn:schemas-rallaria-com:RCD:Setup");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

			// FileSchemaVersion and SourceApp are required elements
			_fileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog";
			// The namespace is set on each object just before its Serialize call so that the
			// element is written in the catalog namespace.
			_fileSchemaVersion.Serialize(xmlWriter, versionInfo);

			_sourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog";
			_sourceApplication.Serialize(xmlWriter, versionInfo);

			// Setup element; DeSerialize requires one, so a catalog without one writes an empty one.
			Setup setup = _setup ?? new Setup();
			setup.Serialize(xmlWriter, versionInfo);

			xmlWriter.WriteStartElement("SpatialItems");
			// Format "B" wraps the Guid in braces, for example
			// {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}, and invariant culture keeps the text stable.
			RcdSerialize.WriteAttribute(xmlWriter, "eridFieldRef", FieldRef.ToString("B", CultureInfo.InvariantCulture));

			#region serialize FlagSessionLayer

			foreach (FlagSessionLayer fsl in FlagSessionLayers)
			{
				// The layer's XML goes into this catalog while its raster data goes to its own
				// file under _itemPath, so Store must have set _itemPath through PreparePath
				// first.
				fsl.Serialize(xmlWriter, versionInfo);
				// Store the spatial layer RLE(s) for this flag
				fsl.Store(_itemPath);
			}
			#endregion // serialize FlagSessionLayer 

			xmlWriter.WriteEndElement(); // SpatialItems
			xmlWriter.WriteEndElement(); // SpatialCatalog
			xmlWriter.WriteEndDocument();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Moves to the document element, stepping past any leading non-element nodes such as
			// comments or processing instructions.
			xpathNavigator.MoveToRoot();
			xpathNavigator.MoveToFirstChild();
			while (xpathNavigator.NodeType != XPathNodeType.Element)
			{
				xpathNavigator.MoveToNext();
			}

			// Each child of the root is matched by local name only, so any prefix is accepted,
			// unknown elements are ignored and a repeated element overwrites the earlier one.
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
						case "Setup":
							this._setup = new Setup();
							this._setup.DeSerialize(xpathNavigator, versionInfo);
							break;
						// UnloadSpatialItems resolves flag types from _setup, so the Setup element
						// has to come before SpatialItems in the file.
						case "SpatialItems":
							FieldRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridFieldRef", string.Empty));
							UnloadSpatialItems(xpathNavigator, versionInfo);
							break;
						default:
							break;
					}
				}
				while (xpathNavigator.MoveToNext());

				// verify required tags exist
				if (_fileSchemaVersion == null) { ExceptionManager.Throw(new ApplicationException(Strings.MissingFileSchemaVersion)); }
				if (_sourceApplication == null) { ExceptionManager.Throw(new ApplicationException(Strings.MissingSourceApp)); }
				if (_setup == null) { ExceptionManager.Throw(new ApplicationException(Strings.MissingSetupData)); }

				// Returns the navigator to the root element once all children have been read.
				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// Reads each FlagSessionLayer child, loads its spatial data from _itemPath, links it to a
		/// flag type and adds it; other children are skipped.
		/// </summary>
		private void UnloadSpatialItems(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{

			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "FlagSessionLayer":
							FlagSessionLayer fsl = new FlagSessionLayer();
							fsl.DeSerialize(xpathNavigator, versionInfo);
							// Load the spatial layer that this FlagSessionLayer references
							fsl.Fill(_itemPath);

							// The first flag type whose Erid equals the layer's FlagTypeRef wins,
							// and later matches are not checked.
							foreach (FlagType flagType in this._setup.FlagTypes)
							{
								if (flagType.Erid == fsl.FlagTypeRef)
								{
									fsl.FlagType = flagType;
									break;
								}
							}

							// A layer whose flag type is not found throws before it is added, so
							// the collection never holds a layer without a FlagType.
							if (fsl.FlagType == null)
							{
								ExceptionManager.Throw(new ApplicationException(Strings.MissingFlagType));
							}

							FlagSessionLayers.Add(fsl);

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
		/// Turns a base directory into a catalog path, for example C:\data becomes
		/// C:\data\RCD\{field}\{flag}.SpatialCatalog with the directory created and _itemPath set
		/// to C:\data\RCD\{field}. A path that already ends in the catalog name or names an
		/// existing file is used as given, with its directory as _itemPath.
		/// </summary>
		private string PreparePath(string fullPath)
		{
			if (!fullPath.EndsWith(string.Format(CultureInfo.InvariantCulture, "{0}.SpatialCatalog", FlagRef.ToString("D", CultureInfo.InvariantCulture)))
				&& !File.Exists(fullPath))
			{
				// Each segment is appended only when the path does not already end with it, so
				// C:\data\RCD gains only the field folder.
				if (!fullPath.EndsWith("RCD"))
					fullPath = Path.Combine(fullPath, "RCD");
				if (!fullPath.EndsWith(FieldRef.ToString("D", CultureInfo.InvariantCulture)))
					fullPath = Path.Combine(fullPath, FieldRef.ToString("D", CultureInfo.InvariantCulture));
				PrepareCard(fullPath);
				_itemPath = fullPath;
				if (!fullPath.EndsWith(string.Format(CultureInfo.InvariantCulture, "{0}.SpatialCatalog", FlagRef.ToString("D", CultureInfo.InvariantCulture))))
					fullPath = Path.Combine(fullPath, string.Format(CultureInfo.InvariantCulture, "{0}.SpatialCatalog", FlagRef.ToString("D", CultureInfo.InvariantCulture)));
			}
			else
				_itemPath = Path.GetDirectoryName(fullPath);
			_filePath = fullPath;
			return fullPath;
		}

		private static void PrepareCard(string dirPath)
		{
			if (!Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}
		}

		/// <summary>
		/// Loads the catalog file found by PreparePath, reads the content version and deserializes
		/// the whole document into this instance.
		/// </summary>
		public int Fill(string fullPath)
		{
			int bitmap = 0;

			// load document

			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while the document
			// loads.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(PreparePath(fullPath));
			XPathNavigator xpathNavigator = xmlDoc.CreateNavigator();
			// load ns manager
			XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xpathNavigator.NameTable);
			xmlnsManager.AddNamespace("catalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags");
			xmlnsManager.AddNamespace("basic", "urn:schemas-rallaria-com:BasicTypes");
			xmlnsManager.AddNamespace("scbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			xmlnsManager.AddNamespace("setup", "urn:schemas-rallaria-com:RCD:Setup");
			xmlnsManager.AddNamespace("rep", "urn:schemas-rallaria-com:Representation");
			xmlnsManager.AddNamespace("spatial", "urn:schemas-rallaria-com:SpatialTypes");
			xmlnsManager.AddNamespace("unit", "urn:schemas-rallaria-com:UnitSystem");


			// The path matches on local-name(), so it finds the attribute whatever prefix the file
			// uses, and the namespace manager does not change the match. For example, major="2"
			// with no minor attribute gives VersionInfo(2, 0).
			XPathExpression xpathExpression = xpathNavigator.Compile("/*[local-name()='SpatialCatalog']/*[local-name()='FileSchemaVersion']/*[local-name()='FileSchemaContentVersion']/@major");
			xpathExpression.SetContext(xmlnsManager);

			int major;
			int minor;

			XPathNodeIterator xpathIterator = xpathNavigator.Select(xpathExpression);
			// If the attribute is missing or empty, the default is applied.
			string majorString = xpathIterator.MoveNext() ? xpathIterator.Current.Value : string.Empty;
			if (majorString.Length > 0)
			{
				major = XmlConvert.ToInt32(majorString);
			}
			else
			{
				major = 1;
			}

			// The minor number is read the same way as the major number; a missing or empty
			// attribute gives 0.
			xpathExpression = xpathNavigator.Compile("/*[local-name()='SpatialCatalog']/*[local-name()='FileSchemaVersion']/*[local-name()='FileSchemaContentVersion']/@minor");
			xpathExpression.SetContext(xmlnsManager);

			xpathIterator = xpathNavigator.Select(xpathExpression);
			string minorString = xpathIterator.MoveNext() ? xpathIterator.Current.Value : string.Empty;
			if (minorString.Length > 0)
			{
				minor = XmlConvert.ToInt32(minorString);
			}
			else
			{
				minor = 0;
			}

			// deserialize 
			DeSerialize(xpathNavigator, new VersionInfo(major, minor));

			return bitmap;

		}

		/// <summary>
		/// PreparePath runs first and sets _itemPath, which Serialize needs for the layer files;
		/// the catalog's own content version then drives serialization, and the file at the
		/// prepared path is created or overwritten.
		/// </summary>
		public void Store(string cardPath)
		{
			// The writer is opened with the code page 28591 encoding and is closed only after
			// serialization and flushing finish.
			XmlTextWriter tw = new XmlTextWriter(PreparePath(cardPath), System.Text.Encoding.GetEncoding(28591));
			this.Serialize(tw, FileSchemaVersion.FileSchemaContentVersion);
			tw.Flush();
			tw.Close();
		}
		#endregion // ICustomSerializable Members
	}
}
