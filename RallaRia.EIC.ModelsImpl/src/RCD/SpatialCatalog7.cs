using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.Tools.Util;
using RallaRia.Core.Util;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport"), XmlRoot("SpatialCatalog", Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport", IsNullable=false), Serializable] [GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code")]
	public class SpatialCatalog7 : RcdStream<SpatialCatalog7>, IFieldImportExportStream
	{
		private static readonly FileSchemaContentVersionInfoType _fileSchemaVersion;
		private const string _modelCategory = "Field Import/Export Stream Model";
		private const string _ns = "rcdscfldie";
		private const int _maxHeadlands = 10;
		private static readonly XmlSerializer _serializer;
		private static readonly XmlSerializerNamespaces _namespaces;
		private static readonly XmlSchemaSet _schemas;
		private IList<IABLine> _abLines = new List<IABLine>();
		private IList<ICircleTrack> _circleTracks = new List<ICircleTrack>();
		private IList<IHeadlandGroup> _headlandGroups = new List<IHeadlandGroup>();
		private IField _field;
		[XmlElement("FileSchemaVersion", Form=XmlSchemaForm.Unqualified)]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;
		[XmlElement("SourceApp", Form=XmlSchemaForm.Unqualified)]
		public SourceAppVersionInfoType _SourceApp;
		[XmlElement("Setup", Form=XmlSchemaForm.Unqualified)]
		public SetupType _Setup;
		[XmlElement("SpatialItems", Form=XmlSchemaForm.Unqualified)]
		public SpatialCatalogSpatialItems5 _SpatialItems;
		static SpatialCatalog7()
		{
			_serializer = new XmlSerializer(typeof(SpatialCatalog7));
			_namespaces = new XmlSerializerNamespaces();
			_schemas = new XmlSchemaSet();
			_namespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");
			_namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
			_namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
			_namespaces.Add("rcdscfldie", "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport");
			_namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
			_namespaces.Add("rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			_namespaces.Add("rcdsetup", "urn:schemas-rallaria-com:RCD:Setup");
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.SpatialTypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogFieldIEItems)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogBase)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));
			_schemas.Compile();
			_fileSchemaVersion = new FileSchemaContentVersionInfoType(new BasicVersionInfoType(SchemaVersions.FieldIEItemsVersion.Major, SchemaVersions.FieldIEItemsVersion.Minor), new BasicVersionInfoType(SchemaVersions.RepresentationSystemContentVersion.Major, SchemaVersions.RepresentationSystemContentVersion.Minor), new BasicVersionInfoType(SchemaVersions.UnitSystemContentVersion.Major, SchemaVersions.UnitSystemContentVersion.Minor));
		}
		[XmlIgnore]
		public override string Alias
		{
			get
			{
				return GetAlias(ModelsImpl.GuidanceCatalogAlias, CreateXpathUtil);
			}
		}
		[XmlIgnore]
		public override IFileSchemaVersion FileSchemaVersion
		{
			get
			{
				return _FileSchemaVersion;
			}
		}
		[XmlIgnore]
		public override ISourceAppVersionInfo SourceAppVersion
		{
			get
			{
				return _SourceApp;
			}
		}
		[XmlIgnore, DisplayName("Max Headland Groups"), Category("Field Import/Export Stream Model")]
		public int MaxHeadlandGroups
		{
			get
			{
				return _maxHeadlands;
			}
		}
		[XmlIgnore, Browsable(false)]
		public ISetup Setup
		{
			get
			{
				return _Setup;
			}
			set
			{
				if (value != null)
				{
					_Setup = SetupType.Create(value, CurrentDisplayInfo);
				}
				else
				{
					_Setup = null;
				}
			}
		}
		[XmlIgnore, Category("Field Import/Export Stream Model"), TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IField Field
		{
			get
			{
				return _field;
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Field");
				_field = value;
				EnsureSpatialItems();
				_SpatialItems.eridFieldRef = ModelUtil.ConvertGuid(((IEntity<Guid>)value).ID);
			}
		}
		[XmlIgnore, Category("Field Import/Export Stream Model"), DisplayName("Curved Track Lines"), TypeConverter(typeof(CollectionConverter<ICurvedTrackLine>))]
		public IList<ICurvedTrackLine> CurvedTrackLines
		{
			get
			{
				return _SpatialItems != null ? ModelUtil.CreateList<ICurvedTrackLine>(_SpatialItems._CurvedTrackLine) : new List<ICurvedTrackLine>();
			}
			set
			{
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
				ModelUtil.VerifyNotNull(value, "CurvedTrackLines");
				EnsureSpatialItems();
				SpatialCatalog7Converter.GetConverter(CurrentDisplayInfo).CopyToArray(_SpatialItems, value);
				if (_SpatialItems._CurvedTrackLine != null && Field != null)
				{
					foreach (CurvedTrackLineType curve in _SpatialItems._CurvedTrackLine)
						curve.FieldID = ((IEntity<Guid>)Field).ID;
				}
			}
		}


		[XmlIgnore, Category("Field Import/Export Stream Model"), DisplayName("Curved Track Line"), TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ICurvedTrackLine CurvedTrackLine
		{
			get
			{
				if (_SpatialItems == null || _SpatialItems._CurvedTrackLine == null || _SpatialItems._CurvedTrackLine.Length == 0)
				{
					return null;
				}
				return _SpatialItems._CurvedTrackLine[0];
			}
			set
			{
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._CurvedTrackLine = new CurvedTrackLineType[] { CurvedTrackLineType.Create(value) };
					_SpatialItems._CurvedTrackLine[0].FieldID = ((IEntity<Guid>)Field).ID;
				}
				else
				{
					_SpatialItems._CurvedTrackLine = null;
				}
			}
		}
		[XmlIgnore, Category("Field Import/Export Stream Model"), TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IBoundary Boundary
		{
			get
			{
				if (_SpatialItems != null && _SpatialItems._Boundary != null)
				{
					if (MBRType.IsValid(_SpatialItems._Boundary.MBR))
					{
						return _SpatialItems._Boundary;
					}
				}
				return null;
			}
			set
			{
				if (value != null && value.Type != BoundaryType.Exterior)
				{
					throw new ArgumentException(string.Format(ModelsImpl.InvalidBoundaryTypeErrorFmt, value.Type, BoundaryType.Exterior));
				}
				EnsureSpatialItems();
				if (value == null)
				{
					_SpatialItems._Boundary = null;
				}
				else
				{
					_SpatialItems._Boundary = SpatialCatalogSpatialItemsBoundary.Create(value);
				}
			}
		}
		[XmlIgnore, Category("Field Import/Export Stream Model"), DisplayName("AB Lines"), TypeConverter(typeof(CollectionConverter<IABLine>))]
		public IList<IABLine> ABLines
		{
			get
			{
				return _abLines;
			}
			set
			{
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
				_abLines = value;
			}
		}
		[XmlIgnore, Category("Field Import/Export Stream Model"), DisplayName("Circle Tracks"), TypeConverter(typeof(CollectionConverter<ICircleTrack>))]
		public IList<ICircleTrack> CircleTracks
		{
			get
			{
				return _circleTracks;
			}
			set
			{
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
				_circleTracks = value;
			}
		}
		[XmlIgnore, Category("Field Import/Export Stream Model"), TypeConverter(typeof(CollectionConverter<IHeadlandGroup>))]
		public IList<IHeadlandGroup> HeadlandGroups
		{
			get
			{
				return _headlandGroups;
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "HeadlandGroups");
				if (value.Count > _maxHeadlands)
				{
					throw new ArgumentOutOfRangeException("HeadlandGroups", string.Format(ModelsImpl.InvalidListNumErrorFmt, "HeadlandGroups", value.Count, "0 - " + _maxHeadlands));
				}
				_headlandGroups = value;
			}
		}
		[XmlIgnore, Browsable(false)]
		internal static XmlQualifiedName[] QualifiedNamespaces
		{
			get
			{
				return _namespaces.ToArray();
			}
		}
		[XmlIgnore, Browsable(false)]
		internal static string Namespace
		{
			get
			{
				return "rcdscfldie";
			}
		}
		protected override XmlSerializer Serializer
		{
			get
			{
				return _serializer;
			}
		}
		protected override XmlSerializerNamespaces Namespaces
		{
			get
			{
				return _namespaces;
			}
		}
		protected override XmlSchemaSet Schemas
		{
			get
			{
				return _schemas;
			}
		}
		public SpatialCatalog7()
		{
		}
		public SpatialCatalog7(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator, ExportFileStreamCreator exportCreator, LicensedFeatures features)
			: base(TargetStreamType.FieldImportExport, hostID, cardPath, filePath, true, true, false, RcdStream<SpatialCatalog7>.DefaultEncoding, importCreator, exportCreator, features)
		{
			_FileSchemaVersion = SpatialCatalog7._fileSchemaVersion;
			_SourceApp = base.InstalledSourceAppVersion;
		}
		public override void Release()
		{
			base.Release();
			_FileSchemaVersion = null;
			_SourceApp = null;
			_Setup = null;
			_SpatialItems = null;
		}
		public bool HasInstance(Guid instanceID)
		{
		    return IsField(Field, instanceID);
		}

		public override void SetReferences()
		{
			if (_Setup != null)
			{
				_Setup.SetReferences();
				if (_SpatialItems != null)
				{
					_field = _Setup.FindField(new Guid(_SpatialItems.eridFieldRef));
				}
			}
			if (_SpatialItems != null)
			{
				if (_SpatialItems._ABLine != null)
				{
					ABLineType[] _aLine = _SpatialItems._ABLine;
					for (int i = 0; i < _aLine.Length; i++)
					{
						_aLine[i].SetReferences();
					}
					_abLines = new List<IABLine>(_SpatialItems._ABLine);
				}
				if (_SpatialItems._CircleTrack != null)
				{
					CircleType[] _CircleTrack = _SpatialItems._CircleTrack;
					for (int j = 0; j < _CircleTrack.Length; j++)
					{
						_CircleTrack[j].SetReferences();
					}
					_circleTracks = new List<ICircleTrack>(_SpatialItems._CircleTrack);
				}
				if (_SpatialItems._HeadLand != null)
				{
					SpatialCatalogSpatialItemsHeadLand[] _HeadLand = _SpatialItems._HeadLand;
					foreach (SpatialCatalogSpatialItemsHeadLand _hg in _HeadLand)
					{
						_hg.SetReferences();
					}
					_headlandGroups = new List<IHeadlandGroup>(_SpatialItems._HeadLand);
				}
				if (_SpatialItems._Boundary != null)
				{
					_SpatialItems._Boundary.SetReferences(FileSchemaVersion.ContentVersion, this);
				}
				if (_SpatialItems._CurvedTrackLine != null)
				{
					foreach (CurvedTrackLineType curve in _SpatialItems._CurvedTrackLine)
						curve.SetReferences(this);
				}
			}
		}
		public override bool ValidateReferences(ICollection<string> errors)
		{
			if (_Setup != null && !_Setup.ValidateReferences(errors))
			{
				return false;
			}
			if (_Setup != null && _field == null)
			{
				errors.Add(ModelUtil.FormValidationError("IFieldImportExportStream", ModelsImpl.FieldIsMissingError));
				return false;
			}
			if (_SpatialItems != null)
			{
				if (_SpatialItems._ABLine != null)
				{
					ABLineType[] _aLine = _SpatialItems._ABLine;
					foreach (ABLineType _ab in _aLine)
					{
						if (!_ab.ValidateReferences(errors))
						{
							return false;
						}
					}
				}
				if (_SpatialItems._Boundary != null)
				{
					if (!_SpatialItems._Boundary.ValidateReferences(errors))
					{
						return false;
					}
					if (_SpatialItems._Boundary.Type != BoundaryType.Exterior)
					{
						errors.Add(ModelUtil.FormValidationError("IFieldImportExportStream", string.Format(ModelsImpl.InvalidBoundaryTypeErrorFmt, _SpatialItems._Boundary.Type, BoundaryType.Exterior)));
						return false;
					}
				}
				if (_SpatialItems._CircleTrack != null)
				{
					CircleType[] _CircleTrack = _SpatialItems._CircleTrack;
					foreach (CircleType _c in _CircleTrack)
					{
						if (!_c.ValidateReferences(errors))
						{
							return false;
						}
					}
				}
				if (_SpatialItems._CurvedTrackLine != null)
				{
					foreach (CurvedTrackLineType curve in _SpatialItems._CurvedTrackLine)
					{
						if (!curve.ValidateReferences(errors))
							return false;
					}
				}
				if (_SpatialItems._HeadLand != null)
				{
					if (_SpatialItems._HeadLand.Length > _maxHeadlands)
					{
						errors.Add(ModelUtil.FormValidationError("IFieldImportExportStream", string.Format(ModelsImpl.InvalidListNumErrorFmt, "HeadlandGroups", _SpatialItems._HeadLand.Length, "0 - " + _maxHeadlands)));
						return false;
					}
					SpatialCatalogSpatialItemsHeadLand[] _HeadLand = _SpatialItems._HeadLand;
					foreach (SpatialCatalogSpatialItemsHeadLand _h in _HeadLand)
					{
						if (!_h.ValidateReferences(errors))
						{
							return false;
						}
					}
				}
			}
			return true;
		}
		internal static void Copy(SpatialCatalog7 target, SpatialCatalog7 source, bool isInternal)
		{
			target._field = source._field;
			target._abLines = source._abLines;
			target._circleTracks = source._circleTracks;
			target._headlandGroups = source._headlandGroups;
			target._FileSchemaVersion = source._FileSchemaVersion;
			target._Setup = source._Setup;
			target._SourceApp = source._SourceApp;
			target._SpatialItems = source._SpatialItems;
			if (source._SpatialItems != null)
			{
				if (!CanCopySpatialItems(target.LicensedFeatures, isInternal))
				{
					target._SpatialItems._ABLine = null;
					target._SpatialItems._CircleTrack = null;
					target._SpatialItems._CurvedTrackLine = null;
				}
			}
		}
		protected override void DoCopy(string cardPath, bool overwrite)
		{
			MaintainState(delegate
			{
				CopySpatialItem(Boundary, cardPath, overwrite);
				CopySpatialItems(CurvedTrackLines, cardPath, overwrite);
			});
			base.DoCopy(cardPath, overwrite);
		}
		protected override void DoDelete()
		{
			MaintainState(delegate
			{
				DeleteSpatialItem(Boundary);
				DeleteSpatialItems(CurvedTrackLines);
			});
			base.DoDelete();
			DeleteIfContainsNoFilesOrDirectories(Path.GetDirectoryName(FilePath));
		}
		protected override void DoExport(Stream stream, bool merge, bool validate)
		{
			base.DoExport(stream, merge, validate);
			ExportSpatialLayer(Boundary);
			ExportSpatialLayers(CurvedTrackLines);
		}
		protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
		{
			base.DoImport(stream, merge, validate, isInternal);
			ImportSpatialLayer(Boundary);
			ImportSpatialLayers(CurvedTrackLines);
		}
		protected override MemoryStream DoMerge(Stream firstStream, Stream secondStream)
		{
			throw new NotSupportedException();
		}
		protected override FileInfo[] GetAssociatedFiles()
		{
			List<FileInfo> _fileList = new List<FileInfo>(base.GetAssociatedFiles());
			MaintainState(delegate
			{
				_fileList.AddRange(GetAssociatedFiles(Boundary));
				_fileList.AddRange(GetAssociatedFiles(CurvedTrackLines));
			});
			return _fileList.ToArray();
		}
		protected override void Cleanup()
		{
			if (LicensedFeatures.WriteGuidanceDataRestricted)
			{
				DeleteRestrictedItems();
			}
			DeleteIfEmpty();
		}
		protected override void SetData(SpatialCatalog7 catalog, bool isInternal)
		{
			Copy(this, catalog, isInternal);
		}
		protected override void SetTargetStreamProperties(SpatialCatalog7 obj)
		{
			obj.SetRcdStreamProperties(base.Type, base.Encoding);
			obj.SetTargetStreamProperties(base.HostID, base.CardPath, base.FilePath, base.Name, base.CanImport, base.CanExport, base.CanValidate, base.CanMerge, base.ImportCreator, base.ExportCreator);
		}
		protected override void SetModelData()
		{
			EnsureSpatialItems();
			ModelUtil.CopyToArray<ABLineType, IABLine>(ref _SpatialItems._ABLine, _abLines, ABLineType.Create, true);
			ModelUtil.CopyToArray<CircleType, ICircleTrack>(ref _SpatialItems._CircleTrack, _circleTracks, CircleType.Create, true);
			ModelUtil.CopyToArray<SpatialCatalogSpatialItemsHeadLand, IHeadlandGroup>(ref _SpatialItems._HeadLand, _headlandGroups, SpatialCatalogSpatialItemsHeadLand.Create, true);
		}
		protected override string GetImportFilePath()
		{
			using (FileStream stream = ImportCreator(FilePath))
			{
				FieldImportExportXpathUtil xpathUtil = new FieldImportExportXpathUtil(stream, true);
				return DoXmlConversion(xpathUtil, NeedsConversion, SpatialCatalog7.Convert);
			}
		}
		private void EnsureSpatialItems()
		{
			if (_SpatialItems == null)
			{
				_SpatialItems = new SpatialCatalogSpatialItems5();
			}
		}
		private void DeleteIfEmpty()
		{
			if (_SpatialItems != null
				&& _SpatialItems._ABLine == null
				&& _SpatialItems._Boundary == null
				&& _SpatialItems._CircleTrack == null
				&& _SpatialItems._CurvedTrackLine == null
				&& string.IsNullOrEmpty(_SpatialItems.eridFieldRef)
				&& _SpatialItems._HeadLand == null)
			{
				_SpatialItems = null;
			}
		}
		private void DeleteRestrictedItems()
		{
			if (_SpatialItems != null)
			{
				_SpatialItems._ABLine = null;
				_SpatialItems._CircleTrack = null;
				_SpatialItems._CurvedTrackLine = null;
			}
		}
		private static void Convert(string fileName)
		{
			new FieldImportExportCatalogConverter(fileName).Convert();
		}
		private static RcdXpathUtil CreateXpathUtil(Stream stream)
		{
			return new FieldImportExportXpathUtil(stream);
		}
		private static bool NeedsConversion(XpathUtil p)
		{
			FieldImportExportXpathUtil _f = p as FieldImportExportXpathUtil;
			return !_f.IsValid || _f.ContainsExteriorHeadlandOffset;
		}
	}
}
