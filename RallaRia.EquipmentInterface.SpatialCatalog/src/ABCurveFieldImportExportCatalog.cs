/*
 * Reads and writes an XML catalog of AB curves for one field. When given a folder, the catalog is
 * the file ABCurves.SpatialCatalog under RCD\<field guid>. Fill and Store both call PreparePath
 * first, which resolves the catalog file and records the item folder in _itemPath. Fill then reads
 * the schema major and minor version with XPath and hands the document to DeSerialize, while Store
 * opens a writer and calls Serialize. Each curve is written inline in the catalog and also stored
 * or filled on its own through _itemPath, so Serialize and UnloadSpatialItems rely on PreparePath
 * having run first.
 */
namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	#region Using Directives

	using System;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.XPath;
	using System.Reflection;
	using System.Globalization;
	using System.Text;
	using System.IO;

	using RallaRia.Utilities;
	using RallaRia.Diagnostics;
	using RallaRia.EquipmentInterface.RCD.Common;
	using RallaRia.EquipmentInterface.RCD.ExportData;
	using RallaRia.UnitSystem;
	using RallaRia.EquipmentInterface.Install;
	using RallaRia.Exceptions;

	#endregion Using Directives
	
    ///<summary>
	public class ABCurveFieldImportExportCatalog : ICustomSerializable
	{
		/// <summary>
		/// _filePath is set only by PreparePath, so FilePath stays empty until Fill or Store has
		/// run.
		/// </summary>
		string _filePath = String.Empty;
		private Exception 		_exception;
		/// <summary>
		/// Field initializers run before the constructor body, so both provider values come from
		/// the same ProviderDetails lookup and are ready when the first constructor builds its
		/// SourceApplication.
		/// </summary>
		private Guid 			providerNode = 
			ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).InstanceNode;
		private Guid 			providerGuid = 
			ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).Guid;
		private Guid 			_fieldRef = Guid.Empty;
		/// <summary>
		/// Folder for the per-curve data, set by PreparePath; Serialize and UnloadSpatialItems pass
		/// it to each curve's Store or Fill.
		/// </summary>
		string _itemPath = String.Empty;
		/// <summary>
		/// The collection is created once and never replaced or cleared, so every DeSerialize adds
		/// to what is already there.
		/// </summary>
		ABCurveCollection _abCurve = new ABCurveCollection();
		FileSchemaVersion _fileSchemaVersion;
		SourceApplication _sourceApplication;
		Setup _setup;

		///<summary>
		public Guid FieldRef
		{
			get { return _fieldRef;  }
			set { _fieldRef = value; }
		}

        ///<summary>
		public FileSchemaVersion FileSchemaVersion
		{
			get { return _fileSchemaVersion;  }
			set { _fileSchemaVersion = value; }
		}

        ///<summary>
		public SourceApplication SourceApplication
		{
			get { return _sourceApplication;  }
			set { _sourceApplication = value; }
		}

        ///<summary>
		public Setup Setup
		{
			get { return _setup;  }
			set { _setup = value; }
		}

        ///<summary>
		public string FilePath
		{
			get { return _filePath;  }
		}

        ///<summary>
		public Exception Exception
		{
			get { return _exception;  }
			set { _exception = value; }
		}

        ///<summary>
		public ABCurveCollection ABCurves
		{
			get { return _abCurve; }
		}

		///<summary>
		/// Constructor.
		/// Fill the FileSchemaVersion and SourceApplication
		///<summary>
        ///<param name="fieldRef">Field Erid</param>
		public ABCurveFieldImportExportCatalog(Guid fieldRef)
		{
			this.FieldRef = fieldRef;

			// The four parts of the executing assembly's version become the version recorded in
			// the SourceApplication element.
			int	major = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major,
				minor = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor,
				build = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build,
				revision = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;

			// New catalogs declare schema content version 1.3; Store later passes this content
			// version to Serialize as its VersionInfo.
			this.FileSchemaVersion = new FileSchemaVersion(new FileSchemaContentVersion(1, 3));
			// Guid.NewGuid gives each catalog instance its own identifier in the source
			// application record.
			this.SourceApplication = new SourceApplication (major, minor, build, revision, "RCD Target Provider", providerGuid, providerNode, Guid.NewGuid());
		}

		///<summary>
		/// Constructor.
		/// Set the FileSchemaVersion, SourceApplication and field reference
		///<summary>
		///<param name="fileSchemaVersion">FileSchemaVersion</param>
		///<param name="sourceApplication">Source Application</param>
        ///<param name="fieldRef">Field Erid</param>
		public ABCurveFieldImportExportCatalog(FileSchemaVersion fileSchemaVersion, SourceApplication sourceApplication, Guid fieldRef)
		{
			// Values are kept as given; Serialize sets NameSpace on both and serializes them, so
			// they must be non-null before Store.
			this.FileSchemaVersion = fileSchemaVersion;
			this.SourceApplication = sourceApplication;

			this.FieldRef = fieldRef;
		}

		#region Public Methods

        ///<summary>
		/// Serialize
		///<summary>
		/// <param name="xmlWriter">XmlTextWriter instance</param>
		/// <param name="versionInfo">VersionInfo instance</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
            // The whole document, from declaration to closing root, is written here, so the writer
            // must be at its start.
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("SpatialCatalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog:ABCurveFieldImportExport");
            
            // Namespace prefixes are declared as plain attributes on the root element, so nested
            // elements from these schemas can use the prefixes.
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdsetup", "urn:schemas-rallaria-com:RCD:Setup"); 

            //FileSchemaVersion
            _fileSchemaVersion.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:ABCurveFieldImportExport";
            // Both header elements are given the catalog namespace before being written, while
            // Setup below gets an empty one.
            _fileSchemaVersion.Serialize(xmlWriter, versionInfo);
            
            //Source
            _sourceApplication.NameSpace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:ABCurveFieldImportExport";
            _sourceApplication.Serialize(xmlWriter, versionInfo);

            //Setup
            // DeSerialize requires a Setup element, so a catalog without one writes an empty one.
            Setup setup = _setup ?? new Setup();
            setup.NameSpace = String.Empty;  
            setup.Serialize(xmlWriter, versionInfo);                
            
            // SpatialItems carries the field GUID in braced "B" form as eridFieldRef, which
            // DeSerialize reads back into FieldRef.
            xmlWriter.WriteStartElement("SpatialItems");
			//Field ref
			RcdSerialize.WriteAttribute(xmlWriter, "eridFieldRef", this.FieldRef.ToString("B", CultureInfo.InvariantCulture)); 
            
            //ABCurves
            foreach(ABCurve item in ABCurves)
            {
                // Each curve is written into the catalog and then stored on its own under
                // _itemPath, which Store has just set through PreparePath.
                item.Serialize(xmlWriter, versionInfo);
                item.Store(_itemPath);
            }

            xmlWriter.WriteEndElement(); //SpatialItems

            xmlWriter.WriteEndElement(); //Root
            xmlWriter.WriteEndDocument();
		}

		///<summary>
		/// DeSerialize
		///<summary>
		/// <param name="xpathNavigator">XPathNavigator instance</param>
		/// <param name="versionInfo">VersionInfo instance</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Navigation starts from the document root whatever the navigator's position. It skips
			// non-element nodes such as the XML declaration or comments to reach the root element.
			xpathNavigator.MoveToRoot();
			xpathNavigator.MoveToFirstChild();
			while(xpathNavigator.NodeType != XPathNodeType.Element)
			{
				xpathNavigator.MoveToNext();
			}
			// A root element with no children skips the loop and also the missing-element checks
			// below.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{				
					// Children are matched by local name only, so their namespace does not matter.
					// Unknown names are ignored, and a repeated header element replaces the
					// earlier value.
					switch(xpathNavigator.LocalName)
					{
					case "FileSchemaVersion":
						FileSchemaVersion fsv = new FileSchemaVersion();
						fsv.DeSerialize(xpathNavigator, versionInfo);
						_fileSchemaVersion = fsv;
						break;
					case "SourceApp":
						SourceApplication source = new SourceApplication();
						source.DeSerialize(xpathNavigator, versionInfo);
						_sourceApplication = source;
						break;
					case "Setup":
						_setup = new Setup();
						_setup.DeSerialize(xpathNavigator, versionInfo);
						break;
					case "SpatialItems":
						// GetAttribute returns an empty string when eridFieldRef is missing, and
						// XmlConvert.ToGuid then throws. The value read here replaces the FieldRef
						// given to the constructor.
						FieldRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridFieldRef", String.Empty));
                        UnloadSpatialItems(xpathNavigator, versionInfo);                         
						break;
					}
				}
				while (xpathNavigator.MoveToNext());

				// The constructors already set the schema version and source application, so these
				// two checks fire only when those were null beforehand. _setup stays null unless
				// assigned or read, so a file without Setup fails here.
				if(_fileSchemaVersion == null)
				{
					ExceptionManager.Throw(new ApplicationException(Strings.MissingFileSchemaVersion));
				}
				if(_sourceApplication == null)
				{
					ExceptionManager.Throw(new ApplicationException(Strings.MissingSourceApp));
				}
			    if(_setup == null)
			    {
			       ExceptionManager.Throw(new ApplicationException(Strings.MissingSetupData));
			    }

			    // Leaves the navigator on the root element.
			    xpathNavigator.MoveToParent();
			}
		}
		#endregion Public Methods (6) 

		#region Private Methods (4)

		/// <summary>
		/// UnloadSpatialItems
		/// </summary>
        /// <param name="xpathNavigator">XPathNavigator instance</param>
		/// <param name="versionInfo">VersionInfo instance</param>
		private void UnloadSpatialItems(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Called with the navigator on SpatialItems; it walks that element's children and
			// moves back, so the loop in DeSerialize can continue with the next sibling of
			// SpatialItems.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{				
					switch(xpathNavigator.LocalName)
					{
                        case "ABCurve":
							ABCurve abCurve = new ABCurve();
							abCurve.DeSerialize(xpathNavigator, versionInfo);
                            // Curves are appended, never replacing earlier ones, and each then
                            // loads its own data from _itemPath.
                            ABCurves.Add(abCurve);
         					abCurve.Fill(_itemPath);
							break;

					}
				}
				while (xpathNavigator.MoveToNext());

				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// PreparePath
		/// </summary>
        /// <param name="fullPath">string instance</param>
		private string PreparePath(string fullPath)
		{
			// A path that neither ends with the catalog name nor is an existing file is treated as
			// a card folder. RCD and the hyphenated "D" form of FieldRef are appended when
			// missing, the folder is created and the file name is added. For example, "E:\"
			// becomes "E:\RCD\<FieldRef>\ABCurves.SpatialCatalog", with _itemPath
			// "E:\RCD\<FieldRef>". FieldRef must therefore be set before a folder path is passed.
			if ((!fullPath.EndsWith("ABCurves.SpatialCatalog")) && (!File.Exists(fullPath)))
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
				if (!fullPath.EndsWith("ABCurves.SpatialCatalog"))
				{
					fullPath = Path.Combine(fullPath, "ABCurves.SpatialCatalog");
				}
			}
			else
			{
				// A path naming the catalog or any existing file is used as is, and its directory
				// holds the item data; that directory is not created here.
				_itemPath = Path.GetDirectoryName(fullPath);
			}
			_filePath = fullPath;
			return fullPath;
		}

		/// <summary>
		/// PrepareCard
		/// </summary>
        /// <param name="dirPath">dir</param>
		private static void PrepareCard(string dirPath)
		{
			// Directory.CreateDirectory also creates missing parent folders, so the RCD level need
			// not exist yet.
			if (!Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}
		}

		/// <summary>
		/// Fill info from the file 
		/// </summary>
		/// <param name="fullPath"> string</param>
		public int Fill(string fullPath)
		{
			// itemsLoaded stays 0 whenever the try block throws, because it is updated only in its
			// last step.
			int itemsLoaded = 0;

			try 
			{
				// Create navigator
				XmlDocument xDoc = new XmlDocument();
				// With no resolver, the document loads without fetching external DTDs or entities.
				xDoc.XmlResolver = null;
				xDoc.Load(PreparePath(fullPath));
				XPathNavigator xNavigate = xDoc.CreateNavigator();
			
				// Create namespace manager
				XmlNamespaceManager xNsMgr = new XmlNamespaceManager(xNavigate.NameTable);
				// Prefixes for the XPath queries below, which use only catalog and bt.
				xNsMgr.AddNamespace("catalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog:ABCurveFieldImportExport");
				xNsMgr.AddNamespace("bt", "urn:schemas-rallaria-com:BasicTypes");
				xNsMgr.AddNamespace("scbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
				xNsMgr.AddNamespace("setup","urn:schemas-rallaria-com:RCD:Setup");
				xNsMgr.AddNamespace("rep", "urn:schemas-rallaria-com:Representation");
				xNsMgr.AddNamespace("spatial", "urn:schemas-rallaria-com:SpatialTypes");
				xNsMgr.AddNamespace("unit", "urn:schemas-rallaria-com:UnitSystem");
			
				// Create expression
				XPathExpression expr = xNavigate.Compile("/catalog:SpatialCatalog/catalog:FileSchemaVersion/bt:FileSchemaContentVersion/@major" );
				expr.SetContext(xNsMgr);

				//Compare the version
				int major, minor;

				XPathNodeIterator iterator = xNavigate.Select(expr);
				// With no @major attribute, the version string is empty, so the default is used.
				string majorVersion = iterator.MoveNext() ? iterator.Current.Value : String.Empty;
			
				if (majorVersion.Length>0)
				{
					// A present but non-numeric value makes XmlConvert.ToInt32 throw, and the
					// catch below records it.
					major = XmlConvert.ToInt32(majorVersion);
				}
				else
				{
					major = 1;
				}

				expr = xNavigate.Compile("/catalog:SpatialCatalog/catalog:FileSchemaVersion/bt:FileSchemaContentVersion/@minor" );
				expr.SetContext(xNsMgr);
			
				iterator = xNavigate.Select(expr);
				string minorVersion = iterator.MoveNext() ? iterator.Current.Value : String.Empty;
				if (minorVersion.Length>0)
				{
					minor = XmlConvert.ToInt32(minorVersion);
				}
				else 
				{
					minor = 0;
				}

				// Example: major="1" and minor="3" give VersionInfo(1, 3); a file with no
				// FileSchemaContentVersion gives VersionInfo(1, 0).
				this.DeSerialize(xNavigate, new VersionInfo(major, minor));
				// The count covers the whole collection, including curves from any earlier Fill on
				// the same instance.
				itemsLoaded += this._abCurve.Count;
			} 
			catch( Exception e )
			{
				// Errors are not rethrown: they are kept in Exception and logged, and the caller
				// sees only the returned count.
				Exception = e;
				Instrumentation.LogException(e, TraceLevel.Error);
			}  
			return itemsLoaded;
		}

		/// <summary>
		/// Store info toi th file 
		/// </summary>
        /// <param name="cardPath">string</param>
		public void Store(string cardPath)
		{
			// PreparePath sets _itemPath before Serialize needs it. The writer uses code page
			// 28591 and replaces any existing file at the resolved path.
			XmlTextWriter writer = new XmlTextWriter(PreparePath(cardPath), Encoding.GetEncoding(28591)); 
            // The catalog's own content version is passed as the VersionInfo for every element
            // written.
            this.Serialize(writer, FileSchemaVersion.FileSchemaContentVersion);
            writer.Flush();
            writer.Close();
		}
		#endregion Private Methods (2) 
	}
}
