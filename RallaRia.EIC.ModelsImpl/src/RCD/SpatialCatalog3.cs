namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using RallaRia.EIC.Tools.Util;
    using RallaRia.Core.Util;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
    [System.Xml.Serialization.XmlRootAttribute("SpatialCatalog", Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SpatialCatalog3 : RcdStream<SpatialCatalog3>, IFieldExportStream
    {
        #region privates

        private const string _ns = "rcdscfld";
        private static readonly FileSchemaContentVersionInfoType _fileSchemaVersion;
        private static readonly XmlSerializer _serializer;
        private static readonly XmlSerializerNamespaces _namespaces;
        private static readonly XmlSchemaSet _schemas;

        #endregion

        static SpatialCatalog3()
		{
			#region initialize serializer, namespaces, schemas, compile schemas

            _serializer = new XmlSerializer(typeof(SpatialCatalog3));

            _namespaces = new XmlSerializerNamespaces();
            _schemas = new XmlSchemaSet();

            _namespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");
            _namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
            _namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
            _namespaces.Add(_ns, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field");
            _namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
            _namespaces.Add("rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            _namespaces.Add("rcdsetup", "urn:schemas-rallaria-com:RCD:Setup");

            _schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.SpatialTypes)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.jdtypes)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RepresentationSystem)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RCDSpatialCatalogFieldItems)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.UnitSystem)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RCDSpatialCatalogBase)));
            _schemas.Add(null, System.Xml.XmlReader.Create(new System.IO.StringReader(ModelsImpl.RCDFieldDocSetup)));

            _schemas.Compile();

			#endregion

            _fileSchemaVersion = new FileSchemaContentVersionInfoType(
                new BasicVersionInfoType(SchemaVersions.FieldItemsVersion.Major, SchemaVersions.FieldItemsVersion.Minor),
                new BasicVersionInfoType(SchemaVersions.RepresentationSystemContentVersion.Major, SchemaVersions.RepresentationSystemContentVersion.Minor),
                new BasicVersionInfoType(SchemaVersions.UnitSystemContentVersion.Major, SchemaVersions.UnitSystemContentVersion.Minor));
        }

        [XmlElement("FileSchemaVersion")]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;

        [XmlElement("SourceApp")]
		public SourceAppVersionInfoType _SourceApp;

        private IList<IReferenceLayer> _referenceLayers = new List<IReferenceLayer>();
        private IList<IPrescriptionLayer> _rxLayers = new List<IPrescriptionLayer>();

        [XmlElement("SpatialItems")]
		public SpatialCatalogSpatialItems1 _SpatialItems;

        public SpatialCatalog3() {}

        public SpatialCatalog3(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.FieldExport, hostID, cardPath, filePath, false, true, false, DefaultEncoding, importCreator, exportCreator, features)
        {
            _FileSchemaVersion = _fileSchemaVersion;
            _SourceApp = InstalledSourceAppVersion;
        }

        #region Property Accessors

        [XmlIgnore]
        public override string Alias
        {
            get
            {
                if (!String.IsNullOrEmpty(FolderName))
                    return FolderName;
                return base.Alias;
            }
        }

        [XmlIgnore]
        public override IFileSchemaVersion FileSchemaVersion
        {
            get { return _FileSchemaVersion; }
        }

        [XmlIgnore]
        public override ISourceAppVersionInfo SourceAppVersion
        {
            get { return _SourceApp; }
        }

	    [XmlIgnore]
        [Browsable(false)]
		public Guid FieldID
		{
            get { return _SpatialItems == null || String.IsNullOrEmpty(_SpatialItems.eridFieldRef) ? Guid.Empty : new Guid(_SpatialItems.eridFieldRef); }
            set { EnsureSpatialItem(); _SpatialItems.eridFieldRef = ModelUtil.ConvertGuid(value); }
        }
        
        [XmlIgnore,Browsable(false)]
        public IVarietyLocatorLayer VarietyLocatorLayer
        {
            get { return _SpatialItems == null ? null : _SpatialItems._VarietyLocatorLayer; }
            set
            {
                EnsureSpatialItem();

                if (value != null)
                {
                    _SpatialItems._VarietyLocatorLayer = SpatialCatalogSpatialItemsVarietyLocatorLayer.Create(value);
                    _SpatialItems._VarietyLocatorLayer.FieldID = FieldID;
                }
                else
                    _SpatialItems._VarietyLocatorLayer = null;
            }
        }

        [XmlIgnore,Browsable(false)]
	    public IList<IReferenceLayer> ReferenceLayers
	    {
		    get { return _referenceLayers; }
            set
            {
                ModelUtil.VerifyNotNull(value, "ReferenceLayers");
                _referenceLayers = value;
            }
	    }

        [XmlIgnore,Browsable(false)]
        public IList<IPrescriptionLayer> PrescriptionLayers
        {
            get { return _rxLayers; }
            set
            {
    			ModelUtil.VerifyNotNull(value, "PrescriptionLayers");
				_rxLayers = value;
            }
        }

        [XmlIgnore, Browsable(false)]
        internal static XmlQualifiedName[] QualifiedNamespaces
        {
            get { return _namespaces.ToArray(); }
        }

        [XmlIgnore, Browsable(false)]
        internal static string Namespace
        {
            get { return _ns; }
        }

        #endregion

        #region Interface Accessors

        public override void Release()
        {
            base.Release();

            _FileSchemaVersion = null;
            _SourceApp = null;
            _SpatialItems = null;
        }

        #endregion

        #region Public Methods
        public bool HasInstance(Guid instanceID)
        {
            return FieldID == instanceID;
        }

        public override void SetReferences()
        {
            throw new NotSupportedException();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (_SpatialItems != null)
            {
                if (_SpatialItems._PrescriptionLayer != null)
                    foreach (SpatialCatalogSpatialItemsPrescriptionLayer layer in _SpatialItems._PrescriptionLayer)
                        if (!layer.ValidateReferences(errors))
                            return false;

                if (_SpatialItems._ReferenceLayer != null)
                    foreach (SpatialCatalogSpatialItemsReferenceLayer layer in _SpatialItems._ReferenceLayer)
                        if (!layer.ValidateReferences(errors))
                            return false;

				if (_SpatialItems._VarietyLocatorLayer != null && !_SpatialItems._VarietyLocatorLayer.ValidateReferences(errors))
					return false;
            }
            return true;
        }

        public FieldExportXpathUtil GetXpathUtil()
        {
            FieldExportXpathUtil d = null;
            SafeImportStreamHandler(delegate(System.IO.Stream stream)
            {
                d = new FieldExportXpathUtil(stream);
            });
            return d;
        }

        #endregion

        #region Non-Generated Code
        internal static void Set(SpatialCatalog3 target, SpatialCatalog3 source, bool isInternal)
        {
            target._referenceLayers = source._referenceLayers;
            target._rxLayers = source._rxLayers;

            target._FileSchemaVersion = source._FileSchemaVersion;
            target._SourceApp = source._SourceApp;
            target._SpatialItems = source._SpatialItems;
        }

        protected override XmlSerializer Serializer
        {
            get { return _serializer; }
        }

        protected override XmlSerializerNamespaces Namespaces
        {
            get { return _namespaces; }
        }

        protected override XmlSchemaSet Schemas
        {
            get { return _schemas; }
        }

        protected override bool InternalImportNeeded
        {
            get { return false; }
        }

        protected override void SetData(SpatialCatalog3 catalog, bool isInternal)
        {
            Set(this, catalog, isInternal);
        }

        protected override void SetTargetStreamProperties(SpatialCatalog3 obj)
        {
            obj.SetRcdStreamProperties(Type, Encoding);
            obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate, CanMerge, ImportCreator, ExportCreator);
        }

        // this is needed because there is an ISpatialItem on the model... might be cleaner to turn each layer into it's own stream though.
        protected override void DoExport(Stream stream, bool merge, bool validate)
        {
            base.DoExport(stream, merge, validate);

            ExportSpatialLayers(PrescriptionLayers);
            ExportSpatialLayers(ReferenceLayers);

            if (VarietyLocatorLayer != null)
                VarietyLocatorLayer.ExportSpatialLayer();
        }

        protected override void DoCopy(string cardPath, bool overwrite)
        {
            base.DoCopy(cardPath, overwrite);
            FieldExportXpathUtil o = GetXpathUtil();

            string fieldID = o.FieldID;
            CopySpatialLayers(o.PrescriptionLayers, fieldID, cardPath, overwrite);
            CopySpatialLayers(o.ReferenceLayers, fieldID, cardPath, overwrite);
            CopySpatialLayers(o.VarietyLocatorLayers, fieldID, cardPath, overwrite);
        }

        protected override void DoDelete()
        {
            FieldExportXpathUtil o = GetXpathUtil();

            string fieldID = o.FieldID;
            string fieldDirectory = Path.Combine(CardPath, fieldID);

            DeleteSpatialLayer(o.PrescriptionLayers, fieldID);
            DeleteSpatialLayer(o.ReferenceLayers, fieldID);
            DeleteSpatialLayer(o.VarietyLocatorLayers, fieldID);

            base.DoDelete();

            DeleteIfContainsNoFilesOrDirectories(fieldDirectory);
        }

        protected override FileInfo[] GetAssociatedFiles()
        {
            List<FileInfo> associated = new List<FileInfo>(base.GetAssociatedFiles());
            FieldExportXpathUtil o = GetXpathUtil();
            string fieldID = o.FieldID;

            associated.AddRange(GetSpatialLayerFiles(o.PrescriptionLayers, fieldID));
            associated.AddRange(GetSpatialLayerFiles(o.ReferenceLayers, fieldID));
            associated.AddRange(GetSpatialLayerFiles(o.VarietyLocatorLayers, fieldID));
            return associated.ToArray();
        }

        protected override void Cleanup()
        {
            if (_SpatialItems != null &&
                String.IsNullOrEmpty(_SpatialItems.eridFieldRef) &&
                _SpatialItems._VarietyLocatorLayer == null &&
                _SpatialItems._ReferenceLayer == null &&
                _SpatialItems._PrescriptionLayer == null
            )
            {
                _SpatialItems = null;
            }
        }

        protected override void SetModelData()
        {
            // only set the Models in the streams if the user has chosen.
            if (_referenceLayers.Count > 0 || _rxLayers.Count > 0)
            {
                EnsureSpatialItem();
                ModelUtil.CopyToArray<SpatialCatalogSpatialItemsReferenceLayer, IReferenceLayer>(ref _SpatialItems._ReferenceLayer, _referenceLayers, SpatialCatalogSpatialItemsReferenceLayer.Create, true);
                ModelUtil.CopyToArray<SpatialCatalogSpatialItemsPrescriptionLayer, IPrescriptionLayer>(ref _SpatialItems._PrescriptionLayer, _rxLayers, SpatialCatalogSpatialItemsPrescriptionLayer.Convert, true);
            }
        }

        protected override string GetImportFilePath()
        {
            FileStream fsOut = ImportCreator(FilePath);
            using (fsOut)
            {
                FieldExportXpathUtil xpathUtil = new FieldExportXpathUtil(fsOut, true);
                return DoXmlConversion(xpathUtil, ValidateXpathUtil, DoSchemaConversion);
            }
        }

        private void CopySpatialLayers(Dictionary<string, string> layers, string fieldID, string targetCardPath, bool overwrite)
        {
            string sourceFieldDirectory = Path.Combine(CardPath, fieldID);
            string targetFieldDirectory = Path.Combine(targetCardPath, fieldID);

            if (!Directory.Exists(targetFieldDirectory))
            {
                Directory.CreateDirectory(targetFieldDirectory);
            }

            foreach (string layerID in layers.Keys)
            {
                string sourceFile = Path.Combine(sourceFieldDirectory, layerID);
                string targetFile = Path.Combine(targetFieldDirectory, layerID);

                File.Copy(sourceFile + ".fdData", targetFile + ".fdData", overwrite);
                File.Copy(sourceFile + ".fdShape", targetFile + ".fdShape", overwrite);
            }
        }

        private void DeleteSpatialLayer(Dictionary<string, string> layers, string fieldID)
        {
            foreach (string spatialLayerFile in Get(layers, fieldID))
            {
                FileUtil.DeleteIfExists(spatialLayerFile);
            }
        }

        private FileInfo[] GetSpatialLayerFiles(Dictionary<string, string> layers, string fieldID)
        {
            List<string> files = Get(layers, fieldID);
            List<FileInfo> spatialLayers = new List<FileInfo>();

            foreach (string file in files)
            {
                spatialLayers.Add(new FileInfo(file));
            }
            return spatialLayers.ToArray();
        }

        private List<string> Get(Dictionary<string, string> layers, string fieldID)
        {
            List<string> spatialLayers = new List<string>();
            foreach (string layerID in layers.Keys)
            {
                spatialLayers.Add(Path.Combine(Path.Combine(CardPath, fieldID), layerID + ".fdData"));
                spatialLayers.Add(Path.Combine(Path.Combine(CardPath, fieldID), layerID + ".fdShape"));
            }
            return spatialLayers;
        }

        private void EnsureSpatialItem()
        {
            if (_SpatialItems == null)
                _SpatialItems = new SpatialCatalogSpatialItems1();
        }

        #endregion

        #region my static functions

        private static void DoSchemaConversion(string schemaToConverTo)
        {
            (new FieldExportCatalogConverter(schemaToConverTo)).Convert();
        }

        private static bool ValidateXpathUtil(XpathUtil xpathUtil)
        {
            return string.IsNullOrEmpty(((FieldExportXpathUtil)xpathUtil).FieldID);
        }

        #endregion

    }
}
