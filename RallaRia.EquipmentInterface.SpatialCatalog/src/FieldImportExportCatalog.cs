/*
 * Reads and writes a field's import/export spatial catalog: XML with schema version 1.4, a source
 * application, a Setup element, and SpatialItems holding AB lines, an optional curved track line,
 * circle tracks, headlands and an optional boundary. PreparePath resolves the file, creating
 * folders, and sets _itemPath and _filePath. The curved track line and the boundary store and fill
 * their own data in the _itemPath directory. Fill first reads the file's schema version with XPath
 * and passes it to DeSerialize. It catches any failure, records it in Exception and logs it, while
 * Store lets exceptions reach the caller.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;
using System.IO;

using RallaRia.Exceptions;

using RallaRia.Utilities;
using RallaRia.EquipmentInterface.Install;
using RallaRia.EquipmentInterface.RCD.Common;
using RCDExportData = RallaRia.EquipmentInterface.RCD.ExportData;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// Holds one field's guidance and boundary data; the same instance is written by Store and
	/// filled by Fill.
	/// </summary>
	public class FieldImportExportCatalog : ICustomSerializable
	{
		/// <summary>
		/// Last path resolved by PreparePath, exposed through FilePath; empty until Fill or Store
		/// runs.
		/// </summary>
		private string _filePath = string.Empty;

		#region Member Fields
		/// <summary>
		/// Set by Fill when loading fails; a later successful Fill does not clear it.
		/// </summary>
		private Exception _exception;

		// variables for setting the source application
		Guid providerNode = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).InstanceNode;
		/// <summary>
		/// Both provider values come from the same provider record, looked up by a fixed GUID for
		/// each instance.
		/// </summary>
		Guid providerGuid = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).Guid;

		private Guid _fieldRef = Guid.Empty;
		private FileSchemaVersion _fileSchemaVersion;
		private SourceApplication _sourceApplication;

		/// <summary>
		/// Null until assigned or loaded. Serialize then writes a new empty Setup, and DeSerialize
		/// requires one.
		/// </summary>
		private RCDExportData.Setup _setup;
		private ABLineCollection _abLines			= new ABLineCollection();
		private HeadlandCollection _headlands		= new HeadlandCollection();
		/// <summary>
		/// Curved track line and boundary are single optional items, null when absent; the other
		/// item kinds are collections.
		/// </summary>
		private CurvedTrackLine _curvedTrackLine;
		private Boundary _boundary;
		/// <summary>
		/// Directory for the curved track line's and boundary's own data; set only by PreparePath.
		/// </summary>
		private string _itemPath							= string.Empty;

		/// <summary>
		/// Created here and exposed get-only, so it is never null; loaded circle tracks are
		/// appended to it.
		/// </summary>
		private CircleTrackCollection _circleTracks = new CircleTrackCollection();

		#endregion Member Fields

		#region Constructors
		/// <summary>
		/// New catalog with schema content version 1.4, and a source application stamped with the
		/// executing assembly's four version parts and a fresh GUID.
		/// </summary>
		public FieldImportExportCatalog(Guid fieldRef)
		{
			FieldRef = fieldRef;
			int majorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;
			int minorVersion = Assembly.GetExecutingAssembly().GetName().Version.Minor;
			int subMinor1Version = Assembly.GetExecutingAssembly().GetName().Version.Build;
			int subMinor2Version = Assembly.GetExecutingAssembly().GetName().Version.Revision;

			FileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 4));
			SourceApplication = new SourceApplication(majorVersion, minorVersion, subMinor1Version, subMinor2Version,
				"RCD Target Provider", providerGuid, providerNode, Guid.NewGuid());
		}

		/// <summary>
		/// Takes the version and source objects as given; Serialize dereferences both.
		/// </summary>
		public FieldImportExportCatalog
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
			get {return _sourceApplication;}
			set {_sourceApplication = value;}
		}

		public RCDExportData.Setup Setup
		{
			get {return _setup;}
			set {_setup = value;}
		}

		public ABLineCollection ABLines
		{
			get {return _abLines;}
		}

		public CircleTrackCollection CircleTracks
		{
			get {return _circleTracks;}
		}

		public CurvedTrackLine CurvedTrackLine
		{
			get {return _curvedTrackLine;}
			set {_curvedTrackLine = value;}
		}

		public HeadlandCollection Headlands
		{
			get {return _headlands;}
		}

		public Boundary Boundary
		{
			get {return _boundary;}
			set {_boundary = value;}
		}

		public string FilePath
		{
			get {return _filePath;}
		}

		public Exception Exception
		{
			get {return _exception;}
			set {_exception = value;}
		}


		#endregion Properties

		#region RCD.ICustomSerializable implementation

		/// <summary>
		/// Writes the root in the FieldImportExport namespace, then the namespace declarations,
		/// FileSchemaVersion, SourceApp, Setup and SpatialItems. Within SpatialItems the order is
		/// AB lines, curved track line, circle tracks, headlands and boundary. Only the curved
		/// track line and the boundary also store data under _itemPath.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("SpatialCatalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport");

			// namespaces
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdsetup", "urn:schemas-rallaria-com:RCD:Setup");
            // Setting NameSpace changes the shared objects, so they keep this namespace after the
            // call.
            FileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport";
			FileSchemaVersion.Serialize(xmlWriter, versionInfo);
			SourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport";
			SourceApplication.Serialize(xmlWriter, versionInfo);
			// DeSerialize requires a Setup element, so a catalog without one writes an empty one.
			RCDExportData.Setup setup = _setup ?? new RCDExportData.Setup();
			setup.NameSpace = string.Empty;
			setup.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteStartElement("SpatialItems");
			// Written in braced form and read back by DeSerialize with XmlConvert.ToGuid.
			RcdSerialize.WriteAttribute(xmlWriter, "eridFieldRef", FieldRef.ToString("B", CultureInfo.InvariantCulture));

			foreach (ABLine abLine in ABLines)
			{
				abLine.Serialize(xmlWriter, versionInfo);
			}

			if (_curvedTrackLine != null)
			{
				_curvedTrackLine.Serialize(xmlWriter, versionInfo);
				_curvedTrackLine.Store(_itemPath);
			}

			foreach (CircleTrack ct in CircleTracks)
			{
				ct.Serialize(xmlWriter, versionInfo);
			}

			foreach (Headland headland in Headlands)
			{
				headland.Serialize(xmlWriter, versionInfo);
			}
			if (_boundary != null)
			{
				_boundary.Headlands = Headlands; // assuring that HAT is consistent BEFORE serializing
				_boundary.Serialize(xmlWriter, versionInfo);
				_boundary.Store(_itemPath);
			}

			xmlWriter.WriteEndElement(); // 'SpatialItems'

			xmlWriter.WriteEndElement(); // 'SpatialCatalog'
			xmlWriter.WriteEndDocument();
		}

		/// <summary>
		/// Moves to the document element and reads FileSchemaVersion, SourceApp, Setup and
		/// SpatialItems by local name, skipping others. It then throws through ExceptionManager if
		/// the schema version, source application or Setup is missing.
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
						case "Setup":
							_setup = new RCDExportData.Setup();
							_setup.DeSerialize(xpathNavigator, versionInfo);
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
					ExceptionManager.Throw(new ApplicationException(Strings.MissingFileSchemaVersion));
				}
				if (_sourceApplication == null)
				{
					ExceptionManager.Throw(new ApplicationException(Strings.MissingSourceApp));
				}
				if (_setup == null)
				{
					ExceptionManager.Throw(new ApplicationException(Strings.MissingSetupData));
				}
				// Returns to the document element so the caller's navigator is left on it.
				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// Local names are compared exactly, so case matters (the headland element is "HeadLand").
		/// AB lines, headlands and circle tracks are appended to the existing collections; for the
		/// curved track line and the boundary the last element read wins.
		/// </summary>
		private void UnloadSpatialItems(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "ABLine":
							ABLine abLine = new ABLine();
							abLine.DeSerialize(xpathNavigator, versionInfo);
							ABLines.Add(abLine);
							break;
						case "CurvedTrackLine":
							_curvedTrackLine = new CurvedTrackLine();
							_curvedTrackLine.DeSerialize(xpathNavigator, versionInfo);
							// Loads the track's own data from _itemPath, which Fill has already
							// set through PreparePath.
							_curvedTrackLine.Fill(_itemPath);
							break;
						case "HeadLand":
							Headland headland = new Headland();
							headland.DeSerialize(xpathNavigator, versionInfo);
							Headlands.Add(headland);
							break;
						case "Boundary":
							_boundary = new Boundary();
							_boundary.Headlands = Headlands; // assuring that boundary has all the headlands
							// Headlands are attached before DeSerialize so the boundary sees those
							// read before it.
							_boundary.DeSerialize(xpathNavigator, versionInfo);
							// fill only when boundary has valid extents
							if (_boundary.MBR.ValidExtents)
							{
								_boundary.Fill(_itemPath);
							}
							else
							{
								// log it and move on
								Diagnostics.Instrumentation.LogException(new ApplicationException(Strings.InvalidBoundary), TraceLevel.Error);
								_boundary = null;
							}
							break;
						case "CircleTrack": 
							CircleTrack circleTrack = new CircleTrack();
							circleTrack.DeSerialize(xpathNavigator, versionInfo);
							_circleTracks.Add(circleTrack);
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
		/// Example: "C:\Cards" with FieldRef 2222…-… becomes
		/// "C:\Cards\RCD\2222…-…\ImportExport.SpatialCatalog", creating that folder and making it
		/// _itemPath. A path that already ends with the file name or names an existing file is
		/// kept, with its directory as _itemPath. Either way the result is recorded in _filePath.
		/// </summary>
		private string PreparePath(string fullPath)
		{
			if (!fullPath.EndsWith("ImportExport.SpatialCatalog") && !File.Exists(fullPath))
			{
				if (!fullPath.EndsWith("RCD"))
				{
					fullPath = Path.Combine(fullPath, "RCD");
				}
				if (!fullPath.EndsWith(FieldRef.ToString("D", CultureInfo.InvariantCulture)))
				{
					fullPath = Path.Combine(fullPath, FieldRef.ToString("D", CultureInfo.InvariantCulture));
				}
				PrepareCard(fullPath);
				_itemPath = fullPath;
				
				if (!fullPath.EndsWith("ImportExport.SpatialCatalog"))
				{
					fullPath = Path.Combine(fullPath, "ImportExport.SpatialCatalog");
				}
			}
			else
			{
				_itemPath = Path.GetDirectoryName(fullPath);
			}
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

		#endregion RCD.ICustomSerializable implementation

		#region public methods

		/// <summary>
		/// Returns the number of items loaded: one each for a curved track line and a boundary,
		/// plus the AB line, headland and circle track counts. Any exception is caught, stored in
		/// Exception and logged; the count is then 0, because counting happens after DeSerialize,
		/// although collections may already hold some items.
		/// </summary>
		public int Fill(string fullPath)
		{
			int itemsLoaded = 0;
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, external DTDs and entities are not fetched while loading.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(PreparePath(fullPath));
				XPathNavigator xpathNavigator = xmlDocument.CreateNavigator();

				// These defines are for getting access to the namespaces and
				// preparing a version data object for the unserialization.
				XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xpathNavigator.NameTable);
				// Only the "catalog" and "bt" prefixes are used by the queries below.
				xmlNamespaceManager.AddNamespace("catalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport");
				xmlNamespaceManager.AddNamespace("bt", "urn:schemas-rallaria-com:BasicTypes");
				xmlNamespaceManager.AddNamespace("scbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
				xmlNamespaceManager.AddNamespace("setup", "urn:schemas-rallaria-com:RCD:Setup");
				xmlNamespaceManager.AddNamespace("rep", "urn:schemas-rallaria-com:Representation");
				xmlNamespaceManager.AddNamespace("spatial", "urn:schemas-rallaria-com:SpatialTypes");
				xmlNamespaceManager.AddNamespace("unit", "urn:schemas-rallaria-com:UnitSystem");

				XPathExpression xpathExpression;
				int major;
				int minor;

				//Get the version info from the file.
				xpathExpression = xpathNavigator.Compile("/catalog:SpatialCatalog/catalog:FileSchemaVersion/bt:FileSchemaContentVersion/@major");
				xpathExpression.SetContext(xmlNamespaceManager);
				XPathNodeIterator xpathNodeIterator = xpathNavigator.Select(xpathExpression);
				// If the attribute is absent, MoveNext returns false and the value is taken as an
				// empty string.
				string majorDataValue = xpathNodeIterator.MoveNext() ? xpathNodeIterator.Current.Value : string.Empty;

				// A missing major attribute means 1 and a missing minor attribute means 0.
				// Example: major="1" minor="4" gives VersionInfo(1, 4). A non-numeric value makes
				// ToInt32 throw, which the catch below records.
				if (majorDataValue.Length > 0)
					major = XmlConvert.ToInt32(majorDataValue);
				else
					major = 1;

				xpathExpression = xpathNavigator.Compile("/catalog:SpatialCatalog/catalog:FileSchemaVersion/bt:FileSchemaContentVersion/@minor");
				xpathExpression.SetContext(xmlNamespaceManager);
				xpathNodeIterator = xpathNavigator.Select(xpathExpression);
				string minorDataValue = xpathNodeIterator.MoveNext() ? xpathNodeIterator.Current.Value : string.Empty;

				if (minorDataValue.Length > 0)
					minor = XmlConvert.ToInt32(minorDataValue);
				else
					minor = 0;

				DeSerialize(xpathNavigator, new VersionInfo(major, minor) /* sourceFileContentVersion */);

				if (_curvedTrackLine != null)
				{
					itemsLoaded++;
				}
				if (_boundary != null)
				{
					itemsLoaded++;
				}
				itemsLoaded += _abLines.Count + _headlands.Count + _circleTracks.Count;
			}
			catch (Exception ex)
			{
				// Callers must check Exception, because a failed load only shows up as a return
				// value of 0.
				Exception = ex;
				Diagnostics.Instrumentation.LogException(ex, TraceLevel.Error);
			}
			return itemsLoaded;
		}

		public void Store(string cardPath)
		{
			// PreparePath must run before Serialize so the curved track line and the boundary
			// store under the right _itemPath. The file is written as ISO-8859-1, and any failure
			// reaches the caller.
			XmlTextWriter xtw = new XmlTextWriter(PreparePath(cardPath), System.Text.Encoding.GetEncoding("iso-8859-1"));
			Serialize(xtw, FileSchemaVersion.FileSchemaContentVersion);
			xtw.Flush();
			xtw.Close();
		}

		#endregion public methods
	}
}
