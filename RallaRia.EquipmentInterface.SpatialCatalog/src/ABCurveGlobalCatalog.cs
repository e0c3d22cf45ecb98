using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Text;
using System.Reflection;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.Install;
using RallaRia.Utilities;
using RallaRia.GISGeneral.Interfaces;


namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Layers collection.
    /// </summary>
	public class ABCurveGlobalCatalog : ICustomSerializable
	{
		/// <summary>
		/// Both fields look up the same provider and are set when the object is built, so
		/// construction fails if that provider lookup fails.
		/// </summary>
		private Guid providerNode = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).InstanceNode;
		private Guid providerGuid = ((BaseProviderInfo)ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E"))).Guid;
		
		//Member Variables
		private string						_filePath	= string.Empty;
		private Exception					_exception;
		private FileSchemaVersion			_fileSchemaVersion;
		private SourceApplication			_sourceApplication;
		private ABCurveCollection			_abCurve = new ABCurveCollection();

		public FileSchemaVersion FileSchemaVersion
		{
			get
			{
				return _fileSchemaVersion;
			}
			set
			{
				_fileSchemaVersion = value;
			}
		}
		public SourceApplication SourceApplication
		{
			get
			{
				return _sourceApplication;
			}
			set
			{
				_sourceApplication = value;
			}
		}

		/// <summary>
		/// Gets the catalog file path or card path.
		/// </summary>
		public string FilePath
		{
			get {return _filePath;}
		}

		public Exception Exception
		{
			get {return _exception;}
			set {_exception = value;}
		}

		public ABCurveCollection ABCurves
		{
			get {return _abCurve;}
			set{_abCurve = value;}
		}

		public ABCurveGlobalCatalog()
		{
			// The source application record carries this assembly's four version parts.
			int Major    = Assembly.GetExecutingAssembly().GetName().Version.Major;
			int Minor    = Assembly.GetExecutingAssembly().GetName().Version.Minor;
			int Build    = Assembly.GetExecutingAssembly().GetName().Version.Build;
			int Revision = Assembly.GetExecutingAssembly().GetName().Version.Revision;

			// A new catalog is tagged with schema content version 1.0.
			this.FileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 0));
			this.SourceApplication = new SourceApplication(Major, Minor, Build, Revision, "RCD Target Provider", this.providerGuid, this.providerNode, Guid.NewGuid());
		}

		public ABCurveGlobalCatalog(FileSchemaVersion fileSchemaVersion, SourceApplication sourceApplication)
		{
			this.FileSchemaVersion = fileSchemaVersion;
			this.SourceApplication = sourceApplication;
		}

		private void UnloadSpatialItems(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "ABCurve":
							ABCurve singleABCurve = new ABCurve();
							singleABCurve.DeSerialize(xpathNavigator, versionInfo);
							this.ABCurves.Add(singleABCurve);
							// Each curve loads its own data file from the catalog's directory, so
							// _filePath must already be set by PreparePath.
							singleABCurve.Fill(Path.GetDirectoryName(this._filePath));
							break;
						default:
							break;
					}
				} 
				while(xpathNavigator.MoveToNext());

				// Going back to the parent leaves the navigator on SpatialItems so that
				// DeSerialize's MoveToNext loop can continue.
				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// Verifies that a file can be located from a provided path. Basically, we are figuring out if we
		/// were given a card path or a file path.
		/// </summary>
		/// <param name="path">Directory path to a address card.</param>
		/// <returns>Directory path to address card and the catalog appended to it.</returns>
		private string PreparePath(string fullPath)
		{
			//If a card path is given we need to figure out where it should be and where the catalog is
			// located or should reside if it is missing.
			if (!fullPath.EndsWith("ABCurves.SpatialCatalog") && !File.Exists(fullPath))
			{
				if (!fullPath.EndsWith("RCD"))
					fullPath = Path.Combine(fullPath, "RCD");

				PrepareCard(fullPath);
				if (!fullPath.EndsWith("ABCurves.SpatialCatalog"))
					fullPath = Path.Combine(fullPath, "ABCurves.SpatialCatalog");
			}

			// Fill and Store save the resolved path here, and curve loading and storing take their
			// directory from it.
			this._filePath = fullPath;

			return fullPath;
		}

		/// <summary>
		/// Performs work necessary to create the folder for the catalog if it doesn't exist.
		/// </summary>
		/// <param name="dirPath">Path that the catalog is to reside</param>
		private static void PrepareCard(string dirPath)
		{
			if (!Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}
		}


		/// <summary>
		/// Verifies the path, loads the required information from it, and sets the path for future
		/// writes back out.
		/// </summary>
		/// <param name="fullPath">Directory card path or path to the catalog.</param>
		/// <returns>Number of records loaded.</returns>
		public int Fill(string fullPath)
		{
			int numberOfItemsLoaded = 0;

			//	need to extract out the xml file and get the schemaversion
			//so I can tell the fill functions what version I am dealing with
			XmlDocument doc  = new XmlDocument();
			// With no XML resolver, the catalog can load no external DTDs or entities.
			doc.XmlResolver = null;
			doc.Load(PreparePath(fullPath));

			XPathNavigator navigator = doc.CreateNavigator();
			String expressionString;

			//set up the name sapces that the xml file uses:
			XmlNamespaceManager manager =
				new XmlNamespaceManager(navigator.NameTable);
			manager.AddNamespace("catalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog");
			manager.AddNamespace("basic", "urn:schemas-rallaria-com:BasicTypes");
			manager.AddNamespace("scbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			manager.AddNamespace("setup", "urn:schemas-rallaria-com:RCD:Setup");
			manager.AddNamespace("rep", "urn:schemas-rallaria-com:Representation");
			manager.AddNamespace("spatial", "urn:schemas-rallaria-com:SpatialTypes");
			manager.AddNamespace("unit", "urn:schemas-rallaria-com:UnitSystem");

			//major
			expressionString = "/catalog:SpatialCatalog/catalog:FileSchemaVersion/basic:FileSchemaContentVersion/@major";
			XPathExpression xpath = navigator.Compile(expressionString);
			xpath.SetContext(manager);
			XPathNodeIterator iterator = navigator.Select(xpath);
			int major; int minor;
			// A missing or empty major or minor attribute falls back to version 1.0.
			string intString = iterator.MoveNext() ? iterator.Current.Value : String.Empty;
			if ( intString.Length > 0)
			{
				major = XmlConvert.ToInt32(intString);
			}
			else
			{
				major = 1;
			}

			//minor
			expressionString = "/catalog:SpatialCatalog/catalog:FileSchemaVersion/basic:FileSchemaContentVersion/@minor";
			xpath = navigator.Compile(expressionString);
			xpath.SetContext(manager);
			iterator = navigator.Select(xpath);
			intString = iterator.MoveNext() ? iterator.Current.Value : String.Empty;
			if ( intString.Length > 0)
			{
				minor = XmlConvert.ToInt32(intString);
			}
			else
			{
				minor = 0;
			}

			DeSerialize(navigator, new VersionInfo(major, minor));

			// Curves are added to the existing collection, so calling Fill twice on one instance
			// accumulates curves, and the count returned includes those already there.
			numberOfItemsLoaded = numberOfItemsLoaded + this._abCurve.Count;

			return numberOfItemsLoaded;
		}

		/// <summary>
		/// Re-writes the catalog file after validating the path.
		/// </summary>
		/// <param name="path">Directory card path or path to the catalog.</param>
		public void Store(string cardPath)
		{
			// Code page 28591 is ISO-8859-1, so characters outside Latin-1 cannot be written as
			// they are.
			XmlTextWriter tw = new XmlTextWriter(PreparePath(cardPath), Encoding.GetEncoding(28591));
			// The catalog is written using the version this instance holds, not the one found by a
			// previous Fill.
			Serialize(tw, this.FileSchemaVersion.FileSchemaContentVersion);
			tw.Flush();
			tw.Close();
		}

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("SpatialCatalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog");

			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt","urn:schemas-rallaria-com:BasicTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial","urn:schemas-rallaria-com:SpatialTypes");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep","urn:schemas-rallaria-com:Representation");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit","urn:schemas-rallaria-com:UnitSystem");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase","urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			RcdSerialize.WriteAttribute(xmlWriter, "xmlns:xsi","http://www.w3.org/2001/XMLSchema-instance");

			this._fileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog";
			this._fileSchemaVersion.Serialize(xmlWriter, versionInfo);
			this._sourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog";
			this._sourceApplication.Serialize(xmlWriter, versionInfo);

			xmlWriter.WriteStartElement("SpatialItems");
			foreach(ABCurve abc in ABCurves)
			{
				abc.Serialize(xmlWriter, versionInfo);
				// Each curve's data file is written beside the catalog while the XML is written,
				// so serializing to any writer also writes those files to disk.
				abc.Store(Path.GetDirectoryName(this._filePath));
			}
			xmlWriter.WriteEndElement();

			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndDocument();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// DeSerialize skips the XML declaration and comments to reach the root element, then
			// dispatches on its children by local name.
			xpathNavigator.MoveToRoot();
			xpathNavigator.MoveToFirstChild();
			//while not an Element goto next node
			while(xpathNavigator.NodeType != XPathNodeType.Element)
			{
				xpathNavigator.MoveToNext();
			}

			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "FileSchemaVersion":
							FileSchemaVersion fileSchemaVersion = new FileSchemaVersion();
							fileSchemaVersion.DeSerialize(xpathNavigator, versionInfo);
							this._fileSchemaVersion = fileSchemaVersion;
							break;
						case "SourceApp":
							SourceApplication sourceApplication = new SourceApplication();
							sourceApplication.DeSerialize(xpathNavigator, versionInfo);
							this._sourceApplication =  sourceApplication;
							break;
						case "SpatialItems":
							this.UnloadSpatialItems(xpathNavigator, versionInfo);
							break;

						default:
							break;
					}
				} 
				while(xpathNavigator.MoveToNext());

				xpathNavigator.MoveToParent();
			}

		}
	}
}
