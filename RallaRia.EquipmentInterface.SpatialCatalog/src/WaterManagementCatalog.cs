/*
 * Reads and writes the water-management catalog of one field, the file
 * WaterManagement.SpatialCatalog under an RCD\<field guid> folder. It holds survey data, ditch and
 * levee tracks, drain designs, a best-fit levee, ditch data, benchmark elevations and drainage and
 * depression maps. Fill and Store first call PreparePath, which resolves the catalog file and
 * records the item folder in _itemPath; Fill then reads the schema version with XPath and runs
 * DeSerialize, and Store runs Serialize. Apart from benchmark elevations, the items written or
 * read are also stored to or filled from _itemPath. Fill can load only the header by clearing
 * _processSpatialData.
 */
namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	#region Using Directives

	using System;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.XPath;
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
	using RallaRia.EquipmentInterface.SpatialCatalog.Collections;
	#endregion Using Directives
	
	///<summary>
	public class WaterManagementCatalog : ICustomSerializable
	{
		#region Data Members

		/// <summary>
		/// Overwritten by PreparePath on every Fill or Store, whatever FilePath was set to.
		/// </summary>
		string _filePath;
        Setup _setup;
        FileSchemaVersion _fileSchemaVersion;
        SourceApplication _sourceApplication;
        /// <summary>
        /// Backs FieldRef: PreparePath uses it to name the field folder, and DeSerialize replaces
        /// it with the eridFieldRef read from the file.
        /// </summary>
        Guid _fieldErid;

		private Exception _exception = null;

		/// <summary>
		/// Field initializers run before the constructor bodies, so both provider values are ready
		/// for the SourceApplication built there.
		/// </summary>
		private Guid  providerNode = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).InstanceNode;
		private Guid  providerGuid = ProviderDetails.GetProviderInfo(new Guid("B050528E-F328-4dd8-9E9C-71FE8153692E")).Guid;
    
		/// <summary>
		/// Item folder set by PreparePath; it is null until Fill or Store has run and is passed to
		/// each item's Store or Fill.
		/// </summary>
		string _itemPath;

		/// <summary>
		/// Single-valued items stay null until assigned or read, while the collections below are
		/// created on first access by their properties.
		/// </summary>
		SurveyData _surveyData = null;
		TrackDataSet _ditchTrack = null;
		TrackDataSet _leveeTrack = null; 

		DitchDataCollection _bestFitDrainCollection = null;
		BestFitLevee _bestFitLevee = null;
		ContourDataCollection _contourDataCollection = null;
		DitchDataCollection _ditchDataCollection = null;
		BenchmarkElevationCollection _benchMarkElevationCollection = null;
		DrainageMap _drainageMap = null;
		DepressionMap _depressionMap= null;
		/// <summary>
		/// Set by each Fill and kept afterwards. When false, DeSerialize still reads the header and
		/// field reference but skips every spatial item.
		/// </summary>
		bool _processSpatialData = true;

		#endregion Data Members

		#region Constructors

		///<summary>
		/// Constructor.
		/// Fill the FileSchemaVersion and SourceApplication
		///<summary>
		public WaterManagementCatalog()
		{
			this.FileSchemaVersion = new FileSchemaVersion (new FileSchemaContentVersion(1, 0));
			this.SourceApplication = new SourceApplication (1, 0, 0, 1, "RCD Target Provider", providerGuid, providerNode, Guid.NewGuid());
		}

		///<summary>
		/// Constructor.
		/// Fill the FileSchemaVersion and SourceApplication
		///<summary>
		///<param name="fieldErid">
		public WaterManagementCatalog(System.Guid fieldErid)
		{
			_fieldErid = fieldErid;
			this.FileSchemaVersion = new FileSchemaVersion (new FileSchemaContentVersion(1, 0));
			this.SourceApplication = new SourceApplication (1, 0, 0, 1, "RCD Target Provider", providerGuid, providerNode, Guid.NewGuid());
		}

		#endregion Constructors

		#region Public Methods (6) 

		///<summary>
		/// Serialize
		///<summary>
		/// <param name="xmlWriter">XmlTextWriter instance</param>
		/// <param name="versionInfo">VersionInfo instance</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
            xmlWriter.WriteStartDocument();
            // The root element is written with the swm prefix bound to the water-management
            // namespace, and the header elements below keep whatever NameSpace they already carry.
            xmlWriter.WriteStartElement("swm", "SpatialCatalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment");
            
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:bt", "urn:schemas-rallaria-com:BasicTypes"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:spatial", "urn:schemas-rallaria-com:SpatialTypes"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rep", "urn:schemas-rallaria-com:Representation"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:unit", "urn:schemas-rallaria-com:UnitSystem"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base"); 
            RcdSerialize.WriteAttribute(xmlWriter, "xmlns:rcdsetup", "urn:schemas-rallaria-com:RCD:Setup"); 

            //FileSchemaVersion
            _fileSchemaVersion.Serialize(xmlWriter, versionInfo);

            //Source
            _sourceApplication.Serialize(xmlWriter, versionInfo);
            
            //Setup
            // DeSerialize requires a Setup element, so a catalog without one writes an empty one.
            Setup setup = _setup ?? new Setup();
            setup.NameSpace = String.Empty;  
            setup.Serialize(xmlWriter, versionInfo);                

            // SpatialItems carries the field GUID in braced "B" form as eridFieldRef. Items follow
            // in a fixed order: ditch track, drain designs, survey data, benchmark elevations,
            // best-fit levee, drainage map, ditch data and depression map.
            xmlWriter.WriteStartElement("SpatialItems");
			//Field ref
			RcdSerialize.WriteAttribute(xmlWriter, "eridFieldRef", this.FieldRef.ToString("B", CultureInfo.InvariantCulture)); 

			// Optional single items are written only when set, and the loops below read lazily
			// created collections that are never null.
			if (_ditchTrack != null)
			{
				_ditchTrack.Serialize(xmlWriter,versionInfo);
				_ditchTrack.Store(_itemPath);
			}
			// foreach casts each entry to BestFitDrain, so this collection must hold only
			// BestFitDrain objects, as UnloadSpatialItems adds.
			foreach (BestFitDrain item in this.BestFitDrainCollection)
			{
				item.Serialize(xmlWriter,versionInfo);
				item.Store(_itemPath);
			}
			if (_surveyData != null)
			{
				_surveyData.Serialize(xmlWriter,versionInfo);
				_surveyData.Store(_itemPath);
			}
			// Benchmark elevations are written inline only, with no Store call, in line with
			// UnloadSpatialItems, which does not Fill them.
			foreach	(BenchmarkElevation item in this.BenchmarkElevationCollection)
			{
				item.Serialize(xmlWriter,versionInfo);
			}
			if (_bestFitLevee != null)
			{
			    _bestFitLevee.Serialize(xmlWriter,versionInfo);
				_bestFitLevee.Store(_itemPath);
			}
			if (_drainageMap != null)
			{
				_drainageMap.Serialize(xmlWriter,versionInfo);
				_drainageMap.Store(_itemPath);				
			}
			// Entries are cast to DitchData; UnloadSpatialItems adds DitchElevationData objects
			// here.
			foreach	(DitchData item in this.DitchDataCollection)
			{
				item.Serialize(xmlWriter,versionInfo);
				item.Store(_itemPath);
			}

			if (_depressionMap != null)
			{
				_depressionMap.Serialize(xmlWriter,versionInfo);
				_depressionMap.Store(_itemPath);
			}

            xmlWriter.WriteEndElement();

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
			// Starts from the document root and skips non-element nodes such as the XML
			// declaration to reach the root element.
			xpathNavigator.MoveToRoot();
			xpathNavigator.MoveToFirstChild();
			while(xpathNavigator.NodeType != XPathNodeType.Element)
			{
				xpathNavigator.MoveToNext();
			}
			// A root element with no children skips the loop and the missing-element checks.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{				
					// Children are matched by local name only; unknown names are ignored and a
					// repeated header element replaces the earlier one.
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
						// The field reference is read even when spatial items are skipped. A
						// missing eridFieldRef gives an empty string that makes XmlConvert.ToGuid
						// throw.
						FieldRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridFieldRef", String.Empty));
						if (_processSpatialData)
						{
							UnloadSpatialItems(xpathNavigator, versionInfo);
							}
						break;
					}
				}
				while (xpathNavigator.MoveToNext());

				// The constructors already set the schema version and source application, so these
				// checks fire only when those were null beforehand. A file lacking Setup fails
				// unless Setup was assigned first.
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

		///<summary>
		/// Exception
		///<summary>
		public System.Exception Exception
		{
			get
			{
				return _exception;
			}
			set
			{
				_exception = value;
			}
		}

		///<summary>
		/// FilePath
		///<summary>
		public System.String FilePath
		{
			get
			{
				return _filePath;
			}
			set
			{
				_filePath = value;
			}
		}

		///<summary>
		/// Setup
		///<summary>
		public Setup Setup
		{
			get
			{
				return _setup;
			}
			set
			{
				_setup = value;
			}
		}

		///<summary>
		/// FieldRef
		///<summary>
		public Guid FieldRef
		{
			get
			{
				return _fieldErid;
			}
			set
			{
				_fieldErid = value;
			}
		}

		///<summary>
		/// FileSchemaVersion
		///<summary>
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

		///<summary>
		/// SourceApplication
		///<summary>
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

		///<summary>
		/// SurveyData
		///<summary>
		public SurveyData SurveyData
		{
			get
			{
				return _surveyData;
			}
			set
			{
				_surveyData = value;
			}
		}

		///<summary>
		/// DitchTrack
		///<summary>
		public TrackDataSet DitchTrack
		{
			get
			{
				return _ditchTrack;
			}
			set
			{
				_ditchTrack = value;
			}
		}

		///<summary>
		/// LeveeTrack
		///<summary>
		public TrackDataSet LeveeTrack
		{
			get
			{
				return _leveeTrack;
			}
			set
			{
				_leveeTrack = value;
			}
		}

		///<summary>
		/// BestFitDrainCollection
		///<summary>
		public DitchDataCollection BestFitDrainCollection
		{
			// Created on first access, so this getter never returns null; with no setter, callers
			// can only add to the collection.
			get
			{
				if (_bestFitDrainCollection == null)
				{
					_bestFitDrainCollection = new DitchDataCollection();
				}
				return _bestFitDrainCollection;
			}
		}

		///<summary>
		/// BestFitLevee
		///<summary>
		public BestFitLevee BestFitLevee
		{
			get
			{
				return _bestFitLevee;
			}
			set
			{
				_bestFitLevee = value;
			}
		}

		///<summary>
		/// ContourDataCollection
		///<summary>
		public ContourDataCollection ContourDataCollection
		{
			get
			{
				if (_contourDataCollection == null)
				{
					_contourDataCollection = new ContourDataCollection();
				}
				return _contourDataCollection;
			}
		}

		///<summary>
		/// DitchDataCollection
		///<summary>
		public DitchDataCollection DitchDataCollection
		{
			get
			{
				if (_ditchDataCollection == null)
				{
					_ditchDataCollection = new DitchDataCollection();
				}
				return _ditchDataCollection;
			}
		}

		///<summary>
		/// BenchmarkElevationCollection
		///<summary>
		public BenchmarkElevationCollection BenchmarkElevationCollection
		{
			get
			{
				if (_benchMarkElevationCollection == null)
				{
					_benchMarkElevationCollection = new BenchmarkElevationCollection();
				}
				return _benchMarkElevationCollection;
			}
		}

		///<summary>
		/// DrainageMap
		///<summary>
		public DrainageMap DrainageMap
		{
			get
			{
				return _drainageMap;
			}
			set
			{
				_drainageMap = value;
			}
		}

		///<summary>
		/// DepressionMap
		///<summary>
		public DepressionMap DepressionMap
		{
			get
			{
				return _depressionMap;
			}
			set
			{
				_depressionMap = value;
			}
		}

		/// <summary>
		/// Fill info from the file 
		/// </summary>
		/// <param name="fullPath"> string</param>
		/// <param name="processSpatialData"> whether the spatial items are loaded</param>
		public void Fill(string fullPath, bool processSpatialData)
		{
			// Stored before the try, so it governs this DeSerialize and any later one on the same
			// instance.
			_processSpatialData = processSpatialData;
			            
			try 
			{
				// Create navigator
				XmlDocument xDoc = new XmlDocument();
				// With no resolver, loading does not fetch external DTDs or entities.
				xDoc.XmlResolver = null;
				xDoc.Load(PreparePath(fullPath));
				XPathNavigator xNavigate = xDoc.CreateNavigator();
			
				// Create namespace manager
				XmlNamespaceManager xNsMgr = new XmlNamespaceManager(xNavigate.NameTable);
				xNsMgr.AddNamespace("catalog", "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment");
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
					// A non-numeric attribute makes XmlConvert.ToInt32 throw, and the catch below
					// records it.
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

				// Example: major="1" and minor="0" give VersionInfo(1, 0), the same as a file with
				// no version element.
				this.DeSerialize(xNavigate, new VersionInfo(major, minor));
			} 
			catch( Exception e )
			{
				// Failures are kept in Exception and logged, not rethrown; since Fill returns
				// nothing, callers learn of them only through Exception.
				Exception = e;
				Instrumentation.LogException(e, TraceLevel.Error);
			}  
		}

		/// <summary>
		/// Store the data on the card
		/// </summary>
		/// <param name="cardPath"> path for the card</param>
		public void Store(string cardPath)
		{
			// PreparePath sets _itemPath before Serialize needs it. The writer uses code page
			// 28591 and replaces any file already at the resolved path.
			XmlTextWriter writer = new XmlTextWriter(PreparePath(cardPath), Encoding.GetEncoding(28591)); 
            // The catalog's own content version is passed as the VersionInfo for all elements
            // written.
            this.Serialize(writer, FileSchemaVersion.FileSchemaContentVersion);                                
            writer.Flush();
            writer.Close();        
		}

		#endregion Public Methods (6) 

		#region Private Methods (2) 

		/// <summary>
		/// UnloadSpatialItems
		/// </summary>
		/// <param name="xpathNavigator">XPathNavigator instance</param>
		/// <param name="versionInfo">VersionInfo instance</param>
		private void UnloadSpatialItems(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Called with the navigator on SpatialItems; it moves back there at the end, so the
			// loop in DeSerialize can continue with the next sibling.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{				
					// Single items replace any earlier value when repeated. Drain designs, ditch
					// data and benchmarks are appended to collections that are not cleared between
					// Fill calls.
					switch(xpathNavigator.LocalName)
					{
					case "SurveyData":
						SurveyData surveyData = new SurveyData();
						surveyData.DeSerialize(xpathNavigator, versionInfo);
						this.SurveyData = surveyData;
						surveyData.Fill(_itemPath);
						break;
					case "DitchTracks":
						// Ditch and levee tracks are created as DitchTrack and LeveeTrack but held
						// as TrackDataSet.
						TrackDataSet ditchTrack = new DitchTrack();
						ditchTrack.DeSerialize(xpathNavigator, versionInfo);
						this.DitchTrack = ditchTrack;
						ditchTrack.Fill(_itemPath);
						break;
					case "LeveeTracks":
						TrackDataSet leveeTrack = new LeveeTrack();
						leveeTrack.DeSerialize(xpathNavigator, versionInfo);
						this.LeveeTrack = leveeTrack;
						leveeTrack.Fill(_itemPath);
						break;
					case "DrainDesign":				
						// trackRef and ditchDataRef are read before DeSerialize because
						// BestFitDrain takes them in its constructor; a missing attribute makes
						// XmlConvert.ToGuid throw.
						Guid trakRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("trackRef", string.Empty));
						Guid ditchDataRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("ditchDataRef", string.Empty));
						BestFitDrain bestDrain = new BestFitDrain (trakRef, ditchDataRef);
						bestDrain.DeSerialize(xpathNavigator, versionInfo);
						this.BestFitDrainCollection.Add(bestDrain);
						bestDrain.Fill(_itemPath);
						break;
					case "BestFitLevee":
						BestFitLevee bestLevee = new BestFitLevee();
						bestLevee.DeSerialize(xpathNavigator, versionInfo);
						bestLevee.Fill(_itemPath);
						this.BestFitLevee = bestLevee;
						break;
					case "DitchData":
						Guid ditchDataTrakRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("trackRef", string.Empty));
						// Ditch data is created as DitchElevationData bound to its trackRef.
						DitchData ditchData = new DitchElevationData(ditchDataTrakRef);
						ditchData.DeSerialize(xpathNavigator, versionInfo);
						this.DitchDataCollection.Add(ditchData);
                        ditchData.Fill(_itemPath);
						break;
					case "BenchmarkElevation":
						BenchmarkElevation benchmarkElevation= new BenchmarkElevation();
						benchmarkElevation.DeSerialize(xpathNavigator, versionInfo);
						this.BenchmarkElevationCollection.Add(benchmarkElevation);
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
			// becomes "E:\RCD\<FieldRef>\WaterManagement.SpatialCatalog", with _itemPath
			// "E:\RCD\<FieldRef>".
			if ((!fullPath.EndsWith("WaterManagement.SpatialCatalog")) && (!File.Exists(fullPath)))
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
				if (!fullPath.EndsWith("WaterManagement.SpatialCatalog"))
				{
					fullPath = Path.Combine(fullPath, "WaterManagement.SpatialCatalog");
				}
			}
			else
			{
				// A path naming the catalog or any existing file is used as is, and its directory,
				// which is not created here, holds the item data.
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

		#endregion Private Methods (2) 
	}
}
