using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.Tools.Util;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlRootAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog", IsNullable = false)]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute]
    [DesignerCategoryAttribute("code")]
    public class SpatialCatalog : RcdStream<SpatialCatalog>, IGlobalABCurveStream
    {
        private const string _modelCategory = "Global AB Curve Stream Model";
        private const string _ns = "";

        private static readonly FileSchemaContentVersionInfoType _fileSchemaVersion;
        private static readonly XmlSerializer _serializer;
        private static readonly XmlSerializerNamespaces _namespaces;
        private static readonly XmlSchemaSet _schemas;

        private IList<IABCurve> _abCurves = new List<IABCurve>();

        [XmlElement("FileSchemaVersion")]
        public FileSchemaContentVersionInfoType _FileSchemaVersion;

        [XmlElement("SourceApp")]
        public SourceAppVersionInfoType _SourceApp;

        [XmlArray("SpatialItems")]
        [XmlArrayItem("ABCurve", IsNullable = false)]
        public ABCurveType[] _SpatialItems;

        static SpatialCatalog()
        {
            // instantiate the static serializer - required for XmlSerializer caching
            _serializer = new XmlSerializer(typeof(SpatialCatalog));

            _namespaces = new XmlSerializerNamespaces();
            _schemas = new XmlSchemaSet();

            // setup namespaces
            _namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
            _namespaces.Add("rcdbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            _namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
            _namespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");
            _namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");

            // setup schemas
            _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
            _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.SpatialTypes)));
            _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogBase)));
            _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogABCurves)));
            _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));
            _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
            _schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));

            _schemas.Compile();

            // create the static fileSchemaVersion object
            _fileSchemaVersion = new FileSchemaContentVersionInfoType(
              new BasicVersionInfoType(SchemaVersions.ABCurvesGlobalVersion.Major, SchemaVersions.ABCurvesGlobalVersion.Minor),
              new BasicVersionInfoType(SchemaVersions.RepresentationSystemContentVersion.Major, SchemaVersions.RepresentationSystemContentVersion.Minor),
              new BasicVersionInfoType(SchemaVersions.UnitSystemContentVersion.Major, SchemaVersions.UnitSystemContentVersion.Minor));
        }

        public SpatialCatalog() { }

        public SpatialCatalog(Guid hostID, string cardPath, string filePath,
            FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
            : base(TargetStreamType.GlobalABCurve, hostID, cardPath, filePath, true, true, false,
                DefaultEncoding, importCreator, exportCreator, features)
        {
            _FileSchemaVersion = _fileSchemaVersion;
            _SourceApp = InstalledSourceAppVersion;
        }

        [XmlIgnore]
        public override string Alias
        {
            get { return ModelsImpl.GlobalSpatialCatalogAlias; }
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
        [TypeConverter(typeof(CollectionConverter<IABCurve>))]
        [DisplayName("AB Curves")]
        [Category(_modelCategory)]
        public IList<IABCurve> ABCurves
        {
            get { return _abCurves; }
            set
            {
                ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
                ModelUtil.VerifyNotNull(value, "ABCurves");
                _abCurves = value;
            }
        }

        [Browsable(false), XmlIgnore]
        internal static string Namespace
        {
            get { return _ns; }
        }

        public override void SetReferences()
        {
            // Set ABCurve references
            if (_SpatialItems != null)
            {
                foreach (ABCurveType abCurve in _SpatialItems)
                {
                    abCurve.SetReferences(this);
                }
            }

            if (_SpatialItems != null) _abCurves = new List<IABCurve>(_SpatialItems);
        }

        public override bool ValidateReferences(ICollection<String> errors)
        {
            // Validate ABCurve references
            if (_SpatialItems != null)
            {
                foreach (ABCurveType abCurve in _SpatialItems)
                {
                    if (!abCurve.ValidateReferences(errors)) return false;
                }
            }

            return true;
        }

        public override void Release()
        {
            base.Release();

            _FileSchemaVersion = null;
            _SourceApp = null;
            _SpatialItems = null;
        }

        internal static void Set(SpatialCatalog destination, SpatialCatalog source, bool isInternal)
        {
            destination._abCurves = source._abCurves;
            destination._FileSchemaVersion = source._FileSchemaVersion;
            destination._SourceApp = source._SourceApp;

            if (CanCopySpatialItems(destination.LicensedFeatures, isInternal))
            {
                destination._SpatialItems = source._SpatialItems;
            }
            else
            {
                destination._SpatialItems = null;
            }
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

        protected override void DoCopy(string cardPath, bool overwrite)
        {
            MaintainState(
                delegate
                {
                    CopySpatialItems(ABCurves, cardPath, overwrite);
                });

            base.DoCopy(cardPath, overwrite);
        }

        protected override void DoDelete()
        {

            MaintainState(
                delegate
                {
                    DeleteSpatialItems(ABCurves);
                });

            base.DoDelete();
        }

        protected override void DoExport(Stream stream, bool merge, bool validate)
        {
            base.DoExport(stream, merge, validate);

            ExportSpatialLayers(ABCurves);
        }

        protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
        {
            base.DoImport(stream, merge, validate, isInternal);

            ImportSpatialLayers(ABCurves);
        }

        protected override MemoryStream DoMerge(Stream firstStream, Stream secondStream)
        {
            throw new NotSupportedException();
        }

        protected override FileInfo[] GetAssociatedFiles()
        {
            List<FileInfo> list = new List<FileInfo>(base.GetAssociatedFiles());

            MaintainState(delegate { list.AddRange(GetAssociatedFiles(ABCurves)); });

            return list.ToArray();
        }

        protected override void SetData(SpatialCatalog catalog, bool isInternal)
        {
            Set(this, catalog, isInternal);
        }

        protected override void SetTargetStreamProperties(SpatialCatalog obj)
        {
            obj.SetRcdStreamProperties(Type, Encoding);
            obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate, CanMerge, ImportCreator, ExportCreator);
        }

        protected override void SetModelData()
        {
            ModelUtil.CopyToArray<ABCurveType, IABCurve>(ref _SpatialItems, _abCurves, ABCurveType.Create, true);
        }

        protected override void Cleanup()
        {
            if (LicensedFeatures.WriteGuidanceDataRestricted)
            {
                _SpatialItems = null;
            }
        }
    }
}
