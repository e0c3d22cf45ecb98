using RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
using RallaRia.EIC.Tools;
using RXU = RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath.RcdXpathUtil;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[Serializable]
	[XmlType(AnonymousType = true,
		 Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
	[GeneratedCode("xsd", "2.0.50727.42")]
	[DesignerCategory("code")]
	[XmlRoot("SpatialCatalog",
			 Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport",
			 IsNullable = false)]
	public class SpatialCatalog2 : RcdStream<SpatialCatalog2>, IFieldABCurveStream
	{
		//Serializer and Namesapces are required statics.
		#region Statics
		private const string _modelCategory = "Field AB Curve Stream Model";

		[Browsable(false), XmlIgnore]
		internal static string Namespace
		{
			get { return _ns; }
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

		[Browsable(false), XmlIgnore]
		internal static XmlQualifiedName[] QualifiedNamespaces
		{
			get { return _namespaces.ToArray(); }
		}

		private const string _ns = "rcdscfldie";
		private static readonly FileSchemaContentVersionInfoType
			_fileSchemaVersion = new FileSchemaContentVersionInfoType(
				new BasicVersionInfoType(
					SchemaVersions.ABCurvesFieldVersion.Major,
				    SchemaVersions.ABCurvesFieldVersion.Minor),
				new BasicVersionInfoType(
					SchemaVersions.RepresentationSystemContentVersion.Major,
				    SchemaVersions.RepresentationSystemContentVersion.Minor),
				new BasicVersionInfoType(
					SchemaVersions.UnitSystemContentVersion.Major,
				    SchemaVersions.UnitSystemContentVersion.Minor));

		private static readonly XmlSerializer
			_serializer = new XmlSerializer(typeof(SpatialCatalog2));

		private static readonly XmlSerializerNamespaces
			_namespaces = new XmlSerializerNamespaces();

		private static readonly XmlSchemaSet _schemas = new XmlSchemaSet();

		static SpatialCatalog2()
		{
			_namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
			_namespaces.Add("rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			_namespaces.Add("rcdsetup", "urn:schemas-rallaria-com:RCD:Setup");
			_namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
			_namespaces.Add(_ns, "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport");
			_namespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");
			_namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");

			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogBase)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.SpatialTypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogFieldABCurves)));
			_schemas.Compile();
		}
		#endregion

		public SpatialCatalog2() {}//For serializer purposes.
		
		public SpatialCatalog2(Guid hostID, string cardPath, string filePath,
			FileStreamCreator importCreator,
			ExportFileStreamCreator exportCreator,
			LicensedFeatures features)
			: base(TargetStreamType.FieldABCurve, hostID, cardPath, filePath,
			true, true, false,
			DefaultEncoding, importCreator, exportCreator, features)
		{
			_FileSchemaVersion = _fileSchemaVersion;
			_SourceApp = InstalledSourceAppVersion;
		}

		#region Set References

		/// <summary>
		/// This method is used to rebuild all references
		/// immediately after serializing this entity.
		/// </summary>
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
					this._field = this._Setup.FindField(
						new Guid(this._SpatialItems.eridFieldRef));
				}
			}

			if (_SpatialItems != null &&
				_SpatialItems._ABCurve != null)
			{
				foreach (ABCurveType ab in _SpatialItems._ABCurve)
				{
					ab.SetReferences(this);
				}

				this._abCurves = new List<IABCurve>(
					_SpatialItems._ABCurve);
			}
		}

		public override bool ValidateReferences(ICollection<string> errors)
		{
			if (_Setup != null)
			{
				if (!_Setup.ValidateReferences(errors))
				{
					return false;
				}

				if (_field == null)
				{
					errors.Add(ModelUtil.FormValidationError("IFieldABCurveStream",
						ModelsImpl.FieldIsMissingError));
					return false;
				}
			}

			if (_SpatialItems != null &&
				_SpatialItems._ABCurve != null)
			{
				foreach (ABCurveType ab in _SpatialItems._ABCurve)
				{
					if (!ab.ValidateReferences(errors))
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion

		#region IFieldABCurveStream Members

		[XmlIgnore]
		public override string Alias
		{
			get
			{
				return GetAlias(ModelsImpl.GuidanceCatalogAlias,
					GetUtil);
			}
		}

		[Category(_modelCategory), TypeConverter(
			 typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter)),
		 XmlIgnore]
		public IField Field
		{
			get { return this._field; }
			set
			{
				ModelUtil.VerifyNotNull(value, "Field");
				this._field = SetupTypeField.Create(value);

				this.MaintainSpatialItems();
				this._SpatialItems.eridFieldRef = ModelUtil.ConvertGuid(value.ID);
			}
		}

		private IList<IABCurve> _abCurves = new List<IABCurve>();
		[Category(_modelCategory), TypeConverter(typeof(
				RallaRia.EIC.ModelsImpl.DataModels.CollectionConverter<IABCurve>)),
			DisplayName("AB Curves"), XmlIgnore]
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
		#endregion

		#region Member Variables

		private IField _field;

		[XmlElement("FileSchemaVersion", Form = XmlSchemaForm.Unqualified)]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;

		[XmlElement("SourceApp", Form = XmlSchemaForm.Unqualified)]
		public SourceAppVersionInfoType _SourceApp;

		[XmlElement("Setup", Form = XmlSchemaForm.Unqualified)]
		public SetupType _Setup;

		[XmlElement("SpatialItems", Form = XmlSchemaForm.Unqualified)]
		public SpatialCatalogSpatialItems _SpatialItems;

		#endregion

		#region IGuidanceCatalog Members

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

		[Browsable(false), XmlIgnore]
		public ISetup Setup
		{
			get { return _Setup; }
			set
			{
				ModelUtil.VerifyNotNull(value, "Setup");
				_Setup = SetupType.Create(value, CurrentDisplayInfo);
			}
		}
		#endregion

		#region Release

		public override void Release()
		{
			base.Release();

			_FileSchemaVersion = null;
			_SourceApp = null;
			_Setup = null;
			_SpatialItems = null;
		}
		#endregion

		#region TargetStream Method Invoker's

		protected override void DoCopy(string cardPath, bool overwrite)
		{
			MaintainState(() => CopySpatialItems(ABCurves, cardPath, overwrite));

			base.DoCopy(cardPath, overwrite);
		}

		protected override void DoDelete()
		{
			MaintainState(DeleteABCurves);
			base.DoDelete();

			//Delete the directory that contains this catalog.
			//Just don't delete it if there's a list of files located in it.
			DeleteIfContainsNoFilesOrDirectories(
				Path.GetDirectoryName(FilePath));
		}

		protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
		{
			base.DoImport(stream, merge, validate, isInternal);

			ImportSpatialLayers(ABCurves);
		}

		protected override void DoExport(Stream stream, bool merge, bool validate)
		{
			base.DoExport(stream, merge, validate);

			ExportSpatialLayers(ABCurves);
		}

		protected override MemoryStream DoMerge(Stream firstStream, Stream secondStream)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region Self TargetStream Methods

		protected override FileInfo[] GetAssociatedFiles()
		{
			List<FileInfo> list = new List<FileInfo>(base.GetAssociatedFiles());

			MaintainState(() => list.AddRange(GetAssociatedFiles(ABCurves)));

			return list.ToArray();
		}
		protected override void SetData(SpatialCatalog2 catalog, bool isInternal)
		{
			CopyValues(this, catalog, isInternal);
		}

		#endregion

		#region TargetStreamCache Methods

		protected override void SetModelData()
		{
			foreach (ABCurveType ab in ABCurves)
			{
				ab.FieldID = Field.ID;
			}

			MaintainSpatialItems();

			ModelUtil.CopyToArray<ABCurveType, IABCurve>(ref _SpatialItems._ABCurve, _abCurves,
				ABCurveType.Create);
		}

		protected override void SetTargetStreamProperties(SpatialCatalog2 obj)
		{
			obj.SetRcdStreamProperties(Type, Encoding);

			obj.SetTargetStreamProperties(HostID, CardPath, FilePath,
				Name, CanImport, CanExport, CanValidate, CanMerge,
				ImportCreator, ExportCreator);
		}

		protected override void Cleanup()
		{
			if (LicensedFeatures.WriteGuidanceDataRestricted)
			{
				if (_SpatialItems != null)
				{
					_SpatialItems._ABCurve = null;
				}
			}

			if (_SpatialItems == null)
			{
				return;
			}

			if (_SpatialItems._ABCurve == null &&
				string.IsNullOrEmpty(this._SpatialItems.eridFieldRef))
			{
				_SpatialItems = null;
			}
		}
		#endregion

		internal static void CopyValues(SpatialCatalog2 to, 
			SpatialCatalog2 from, bool validate)
		{
			to._abCurves = from._abCurves;
			to._field = from._field;
			to._FileSchemaVersion = from._FileSchemaVersion;
			to._Setup = from._Setup;
			to._SourceApp = from._SourceApp;
			if (CanCopySpatialItems(to.LicensedFeatures, validate))
			{
				to._SpatialItems = from._SpatialItems;
			}
			else
			{
				to._SpatialItems = null;
			}
		}

		#region GetImportFilePath

		protected override string GetImportFilePath()
		{
			using (FileStream fstream = ImportCreator(FilePath))
			{
				return DoXmlConversion(new FieldABCurveXpathUtil(fstream, true),
					v => Convert(v));
			}
		}
		#endregion

		#region Helpers

		private void MaintainSpatialItems()
		{
			if (_SpatialItems == null)
			{
				_SpatialItems = new SpatialCatalogSpatialItems();
			}
		}

		private static void Convert(string fileName)
		{
			new FieldABCurveCatalogConverter(fileName).Convert();
		}

		private static RXU GetUtil(Stream stream)
		{
			return new FieldABCurveXpathUtil(stream);
		}
		#endregion

		#region DoDelete Helper(Methods)

		private void DeleteABCurves()
		{
			DeleteSpatialItems(ABCurves);
		}
		#endregion
	}
}
