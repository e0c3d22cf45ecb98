namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System.Collections.Generic;
	using System.IO;
	using System.Xml.Serialization;
	using RallaRia.EIC.Models.RCD.Enums;
	using RallaRia.EIC.Models.RCD.Spatial;
	using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
	using RallaRia.EIC.ModelsImpl.DataModels;
	using System.Xml.Schema;
	using RallaRia.EIC.ModelsImpl.Licensing;
	using RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags")]
	[System.Xml.Serialization.XmlRootAttribute("SpatialCatalog", Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags", IsNullable=false)]
	public class SpatialCatalog4 : RcdStream<SpatialCatalog4>, IFieldFlagStream {
		
		private const string _modelCategory = "Field Flag Stream Model";
		
		private const string _ns = "rcdscfldflag";
		
		private static readonly FileSchemaContentVersionInfoType _fileSchemaVersion;
		
		private static readonly System.Xml.Serialization.XmlSerializer _serializer;
		
		private static readonly System.Xml.Serialization.XmlSerializerNamespaces _namespaces;
		
		private static readonly System.Xml.Schema.XmlSchemaSet _schemas;
		
		private IList<RallaRia.EIC.Models.RCD.Spatial.IFlagSessionLayer> _flagLayers = new List<RallaRia.EIC.Models.RCD.Spatial.IFlagSessionLayer>();
		
		private RallaRia.EIC.Models.RCD.Setup.IField _field;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("FileSchemaVersion")]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SourceApp")]
		public SourceAppVersionInfoType _SourceApp;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Setup")]
		public SetupType _Setup;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SpatialItems")]
		public SpatialCatalogSpatialItems2 _SpatialItems;
		
		static SpatialCatalog4() {        
			_serializer = new System.Xml.Serialization.XmlSerializer(typeof(SpatialCatalog4));
        	_namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
        	_schemas = new System.Xml.Schema.XmlSchemaSet();
			_namespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");
			_namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");		
			_namespaces.Add("Representation", "urn:schemas-rallaria-com:Representation");		
			_namespaces.Add(_ns, "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags");
			_namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
			_namespaces.Add("rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			_namespaces.Add(SetupFile.Prefix, "urn:schemas-rallaria-com:RCD:Setup");
			_schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.SpatialTypes)));
			_schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.jdtypes)));
			_schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RepresentationSystem)));
			_schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RCDSpatialCatalogFlagItems)));
			_schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.UnitSystem)));
			_schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RCDSpatialCatalogBase)));
			_schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RCDFieldDocSetup)));
			_schemas.Compile();
			_fileSchemaVersion = new FileSchemaContentVersionInfoType(new BasicVersionInfoType(SchemaVersions.FlagItemsVersion.Major,SchemaVersions.FlagItemsVersion.Minor),new BasicVersionInfoType(SchemaVersions.RepresentationSystemContentVersion.Major,SchemaVersions.RepresentationSystemContentVersion.Minor),new BasicVersionInfoType(SchemaVersions.UnitSystemContentVersion.Major,SchemaVersions.UnitSystemContentVersion.Minor));
        }
		
		public SpatialCatalog4() {
		}

		public SpatialCatalog4(System.Guid hostID, string cardPath, string filePath,
			FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
			:
			base(TargetStreamType.FieldFlag, hostID, cardPath, filePath, true, true, false, DefaultEncoding, importCreator, exportCreator, features)
		{
			// Set members
			this._FileSchemaVersion = _fileSchemaVersion;
			this._SourceApp = InstalledSourceAppVersion;
		}

		#region Properties
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public override string Alias {
			get {
				return GetAlias(ModelsImpl.FlagLayerCatalogAlias, delegate(Stream stream){return new FieldFlagXpathUtil(stream);});
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public override RallaRia.EIC.Models.RCD.IFileSchemaVersion FileSchemaVersion {
			get {
				return _FileSchemaVersion;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public override RallaRia.EIC.Models.RCD.ISourceAppVersionInfo SourceAppVersion {
			get {
				return _SourceApp;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.Browsable(false)]
		public RallaRia.EIC.Models.RCD.Setup.ISetup Setup {
			get {
				return _Setup;
			}
			set {
				if ((value == null))
				{
					_Setup = null;
				}
				else
				{
					_Setup = SetupType.Create(value, CurrentDisplayInfo);
				}
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.Category(_modelCategory)]
		[System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.EIC.Models.RCD.Setup.IField Field {
			get {
				return _field;
			}
			set {
				ModelUtil.VerifyNotNull(value, "Field");
				_field = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.Category(_modelCategory)]
		[System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.ModelsImpl.DataModels.CollectionConverter<IFlagSessionLayer>))]
		public IList<IFlagSessionLayer> FlagSessionLayers {
			get {
				return _flagLayers;
			}
			set {
				ModelUtil.VerifyNotNull(value, "FlagSessionLayers");
				_flagLayers = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.Browsable(false)]
		internal static new string Namespace {
			get {
				return _ns;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.Browsable(false)]
		internal new static System.Xml.XmlQualifiedName[] QualifiedNamespaces {
			get {
				return _namespaces.ToArray();
			}
		}
		
		#endregion //Properties
		
		public override void Release() {
			base.Release();
			this._FileSchemaVersion = null;
			this._SourceApp = null;
			this._Setup = null;
			this._SpatialItems = null;
		}
		
		public bool HasInstance(System.Guid instanceID)
		{
		    return IsField(Field, instanceID);
		}

		public override void SetReferences()
		{
			// Set references
			if (_Setup != null)
			{
				_Setup.SetReferences();
			}
			if (this._SpatialItems != null)
			{
				if (this._Setup != null)
				{
					this._field = this._Setup.FindField(new System.Guid(this._SpatialItems.eridFieldRef));
				}

				if (this._SpatialItems._FlagSessionLayer != null)
				{
					foreach (SpatialCatalogSpatialItemsFlagSessionLayer spatialItem in this._SpatialItems._FlagSessionLayer)
					{
						spatialItem.SetReferences(this, this._Setup);
					}

					_flagLayers = new List<IFlagSessionLayer>(this._SpatialItems._FlagSessionLayer);
				}
			}
		}
		
		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
			if (_SpatialItems != null && _SpatialItems._FlagSessionLayer != null)
			{
				foreach (SpatialCatalogSpatialItemsFlagSessionLayer spatialItem in _SpatialItems._FlagSessionLayer)
				{
					if (!spatialItem.ValidateReferences(errors))
					{
						return false;
					}
					if (_Setup != null) spatialItem.SetReferences(this, _Setup);
				}
			}
			return true;
		}

		internal static void Set(SpatialCatalog4 toSet, SpatialCatalog4 toCopy, bool isInternal)
		{
			toSet._field = toCopy._field;
			toSet._flagLayers = toCopy._flagLayers;
			toSet._FileSchemaVersion = toCopy._FileSchemaVersion;
			toSet._Setup = toCopy._Setup;
			toSet._SourceApp = toCopy._SourceApp;
			toSet._SpatialItems = toCopy._SpatialItems;

		}
		
		#region Overridden RcdStream Methods
		protected override XmlSerializer Serializer
		{
			get{return _serializer;}
		}
		protected override XmlSerializerNamespaces Namespaces
		{
			get{return _namespaces;}
		}
		protected override XmlSchemaSet Schemas
		{
			get{return _schemas;}
		}
		protected override void DoCopy(string cardPath, bool overwrite)
		{
			MaintainState(delegate()
			                   	{ CopySpatialItems(FlagSessionLayers, cardPath, overwrite);
			                   	});

			base.DoCopy(cardPath, overwrite);
		}

		protected override void DoDelete()
		{       
			MaintainState(delegate()
			                   	{ DeleteSpatialItems(FlagSessionLayers);
			                   	});

			base.DoDelete();

			DeleteIfContainsNoFilesOrDirectories(Path.GetDirectoryName(FilePath));
		}

		protected override void DoExport(Stream stream, bool merge, bool validate) {
			base.DoExport(stream, merge, validate);
			ExportSpatialLayers(FlagSessionLayers);
		}

		protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal) {
			base.DoImport(stream, merge, validate, isInternal);
			ImportSpatialLayers(FlagSessionLayers);

			if (this.FlagSessionLayers.Count > 0)
			{
				foreach (SpatialCatalogSpatialItemsFlagSessionLayer spatialItem in FlagSessionLayers)
				{
					if (_Setup != null) spatialItem.SetReferences(this, _Setup);
				}
			}

		}


		protected override System.IO.FileInfo[] GetAssociatedFiles()
		{
			List<FileInfo> fileInfos = new List<FileInfo>(base.GetAssociatedFiles());
			MaintainState(delegate()
					   {
						   fileInfos.AddRange(GetAssociatedFiles(FlagSessionLayers));
					   });
			return fileInfos.ToArray();
		}
		
		protected override void SetData(SpatialCatalog4 catalog, bool isInternal)
		{
			Set(this, catalog, isInternal);
		}
		
		protected override void SetModelData()
		{
			InitializeSpatialCatalogSpatialItemsIfNeeded();
			this._SpatialItems.eridFieldRef = ModelUtil.ConvertGuid(this._field.ID);        	
			ModelUtil.CopyToArray(ref _SpatialItems._FlagSessionLayer, _flagLayers, delegate(IFlagSessionLayer layer)
			        	{return SpatialCatalogSpatialItemsFlagSessionLayer.Create(layer);}, true);
		}
		
		protected override void SetTargetStreamProperties(SpatialCatalog4 obj)
		{
			obj.SetRcdStreamProperties(this.Type, this.Encoding);
			obj.SetTargetStreamProperties(this.HostID, this.CardPath, this.FilePath, this.Name, this.CanImport, this.CanExport, this.CanValidate, this.CanMerge, this.ImportCreator, this.ExportCreator);
		}

		protected override void Cleanup()
		{
			if (_SpatialItems != null)
			{
				if (string.IsNullOrEmpty(_SpatialItems.eridFieldRef) && _SpatialItems._FlagSessionLayer == null)
				{
					_SpatialItems = null;
				}
			}    
		}

		protected override string GetImportFilePath()
		{
			using (Stream stream = ImportCreator(FilePath))
			{
				return DoXmlConversion(new FieldFlagXpathUtil(stream, true), delegate(string s) {new FieldFlagCatalogConverter(s).Convert();});
			}
		}
		#endregion //Overridden RcdStream Methods
		
		#region Private Methods

		private void InitializeSpatialCatalogSpatialItemsIfNeeded()
        {
        	if ((this._SpatialItems == null))
        	{
        		this._SpatialItems = new SpatialCatalogSpatialItems2();
        	}
        }
        
		#endregion //Private Methods
	}
}
