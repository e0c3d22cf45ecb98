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
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
using RallaRia.EIC.Tools.Enums;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.ModelsImpl.Licensing;
using Enum = System.Enum;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	#region Serialized

	/// <remarks />
	[Serializable]
	[XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	[XmlRoot("SpatialCatalog", Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment", IsNullable = false)]
	[GeneratedCode("xsd", "2.0.50727.42")]
	[DesignerCategory("code")]
	public partial class SpatialCatalog5 : RcdStream<SpatialCatalog5>, ISurfaceWaterManagementStream
	{
		/// <remarks />
		[XmlElement("FileSchemaVersion", Form = XmlSchemaForm.Unqualified)]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;

		/// <remarks />
		[XmlElement("SourceApp", Form = XmlSchemaForm.Unqualified)]
		public SourceAppVersionInfoType _SourceApp;

		/// <remarks />
		[XmlElement("Setup", Form = XmlSchemaForm.Unqualified)]
		public SetupType _Setup;

		/// <remarks />
		[XmlElement("SpatialItems", Form = XmlSchemaForm.Unqualified)]
		public SpatialCatalogSpatialItems3 _SpatialItems;
	}

	#endregion

	#region Unserialized

	public partial class SpatialCatalog5
	{
		#region Constants

		private const string _modelCategory = "Surface Water Management Stream Model";

		/// <summary>
		/// Internal and Public.  This will show up in the XML and is part of the XSD.
		/// </summary>
		private const string _ns = "rcdscfldiewm";

		#endregion

		#region Statics

		/// <summary>
		/// For the file schema version entry in the import/export file.
		/// </summary>
		private static readonly FileSchemaContentVersionInfoType _fileSchemaVersion;

		private static readonly XmlSerializer _serializer;

		private static readonly XmlSerializerNamespaces _namespaces;

		private static readonly XmlSchemaSet _schemas;

		#endregion Statics

		#region Fields

		private IField _field;

		#endregion

		#region Constructors & Destructors

		static SpatialCatalog5()
		{
			_serializer = new XmlSerializer(typeof (SpatialCatalog5));

			_namespaces = new XmlSerializerNamespaces();
			_schemas = new XmlSchemaSet();

			// these are also in the XSD
			_namespaces.Add("spatial", "urn:schemas-rallaria-com:SpatialTypes");
			_namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
			_namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
			_namespaces.Add(SpatialCatalog5._ns, "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment");
			_namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
			_namespaces.Add("rcdscbase", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
			_namespaces.Add("rcdsetup", "urn:schemas-rallaria-com:RCD:Setup");
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.SpatialTypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogFieldWaterManagement)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDSpatialCatalogBase)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));

			_schemas.Compile();

			// create the header information.
			_fileSchemaVersion = new FileSchemaContentVersionInfoType(
				new BasicVersionInfoType(
					SchemaVersions.SurfaceWaterManagementVersion.Major,
					SchemaVersions.SurfaceWaterManagementVersion.Minor),
				new BasicVersionInfoType(
					SchemaVersions.RepresentationSystemContentVersion.Major,
					SchemaVersions.RepresentationSystemContentVersion.Minor),
				new BasicVersionInfoType(
					SchemaVersions.UnitSystemContentVersion.Major,
					SchemaVersions.UnitSystemContentVersion.Minor));
		}

		public SpatialCatalog5()
		{
		}

		public SpatialCatalog5(
			Guid hostID,
			string cardPath,
			string filePath,
			FileStreamCreator importCreator,
			ExportFileStreamCreator exportCreator,
			LicensedFeatures features)
			: base(
				TargetStreamType.SurfaceWaterManagement,
				hostID,
				cardPath,
				filePath,
				true,
				true,
				false,
				DefaultEncoding,
				importCreator,
				exportCreator,
				features)
		{
			_FileSchemaVersion = _fileSchemaVersion;
			_SourceApp = InstalledSourceAppVersion;
		}

		#endregion

		#region Properties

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
		public override string Alias
		{
			get { return GetAlias(ModelsImpl.SurfaceWaterManagementCatalogAlias, CreateXpathUtil); }
		}

		[Browsable(false)]
		[XmlIgnore]
		public ISetup Setup
		{
			get { return _Setup; }
			set { _Setup = (value != null) ? SetupType.Create(value, CurrentDisplayInfo) : null; }
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[Category(_modelCategory)]
		[XmlIgnore]
		public IField Field
		{
			get { return (_field); }
			set
			{
				ModelUtil.VerifyNotNull(value, "Field");

				_field = (value);
				EnsureSpatialItems();

				_SpatialItems.eridFieldRef = ModelUtil.ConvertGuid(value.ID);
			}
		}

		private IList<IDitchData> _ditchData = new List<IDitchData>();

		[Category(_modelCategory)]
		[DisplayName("BestFitLevee")]
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IContourData BestFitLevee
		{
			get { return _SpatialItems != null ? _SpatialItems._BestFitLevee : null; }
			set
			{
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);

				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._BestFitLevee = ContourDataType.Create(value);
					_SpatialItems._BestFitLevee.FieldID = Field.ID;
				}
				else
				{
					_SpatialItems._BestFitLevee = null;
				}
			}
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[Category(_modelCategory)]
		[DisplayName("Ditch Track")]
		[XmlIgnore]
		public IDitchTrack DitchTrack
		{
			get { return _SpatialItems != null ? _SpatialItems._DitchTracks : null; }
			set
			{
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);

				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._DitchTracks = DitchTrackType.Create(value);
					_SpatialItems._DitchTracks.FieldID = Field.ID;
				}
				else
				{
					_SpatialItems._DitchTracks = null;
				}
			}
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[Category(_modelCategory)]
		[XmlIgnore]
		[DisplayName("Levee Track")]
		public ILeveeTrack LeveeTrack
		{
			get { return _SpatialItems != null ? _SpatialItems._LeveeTracks : null; }
			set
			{
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);

				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._LeveeTracks = LeveeTrackType.Create(value);
					_SpatialItems._LeveeTracks.FieldID = Field.ID;
				}
				else
				{
					_SpatialItems._LeveeTracks = null;
				}
			}
		}


		[Category(_modelCategory)]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Contour Data")]
		[XmlIgnore]
		public IContourData ContourData
		{
			get { return _SpatialItems != null ? _SpatialItems._ContourData : null; }
			set
			{
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);

				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._ContourData = ContourDataType.Create(value);
					_SpatialItems._ContourData.FieldID = Field.ID;
				}
				else
				{
					_SpatialItems._ContourData = null;
				}
			}
		}


		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Survey Data")]
		[XmlIgnore]
		[Category(_modelCategory)]
		public ISurveyData SurveyData
		{
			get { return _SpatialItems != null ? _SpatialItems._SurveyData : null; }
			set
			{
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);

				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._SurveyData = SurveyDataType.Create(value);
					_SpatialItems._SurveyData.FieldID = Field.ID;
				}
				else
				{
					_SpatialItems._SurveyData = null;
				}
			}
		}

		[XmlIgnore]
		[Category(_modelCategory)]
		[DisplayName("Drainage Map")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IDrainageMap DrainageMap
		{
			get { return _SpatialItems != null ? _SpatialItems._DrainageMap : null; }
			set
			{
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);

				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._DrainageMap = DrainageMapDataType.Create(value);
					_SpatialItems._DrainageMap.FieldID = Field.ID;
				}
				else
				{
					_SpatialItems._DrainageMap = null;
				}
			}
		}

		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Depression Map")]
		[XmlIgnore]
		[Category(_modelCategory)]
		public IDepressionMap DepressionMap
		{
			get { return _SpatialItems != null ? _SpatialItems._DepressionMap : null; }
			set
			{
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);

				EnsureSpatialItems();
				if (value != null)
				{
					_SpatialItems._DepressionMap = DepressionMapDataType.Create(value);
					_SpatialItems._DepressionMap.FieldID = Field.ID;
				}
				else
				{
					_SpatialItems._DepressionMap = null;
				}
			}
		}


		/// <summary>
		/// Array of benchmark elevation data in the Surface Water Management stream.
		/// </summary>
		[TypeConverter(typeof (ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Benchmark Elevation Data")]
		[XmlIgnore]
		[Category(_modelCategory)]
		public IList<IBenchmarkElevation> BenchmarkElevationData
		{
			get { return (_benchmarkElevations); }
			set
			{
				// throw on restricted
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);
				// throw on null
				ModelUtil.VerifyNotNull(value, "BenchmarkElevationData");

				_benchmarkElevations = value;
			}
		}

		private IList<IBenchmarkElevation> _benchmarkElevations = new List<IBenchmarkElevation>();

		/// <summary>
		/// Ditch Data
		/// </summary>
		[TypeConverter(typeof (CollectionConverter<IDitchData>))]
		[DisplayName("Ditch Data")]
		[Category(_modelCategory)]
		[XmlIgnore]
		public IList<IDitchData> DitchData
		{
			get { return _ditchData; }
			set
			{
				// throw on restricted
				ModelUtil.ThrowIfWriteGuidanceDataRestricted(LicensedFeatures);
				// throw if null
				ModelUtil.VerifyNotNull(value, "DitchData");

				_ditchData = value;
			}
		}

		/// <summary>
		/// Array of Drain Design Data
		/// </summary>
		[TypeConverter(typeof (CollectionConverter<IDrainDesign>))]
		[Category(_modelCategory)]
		[DisplayName("Drain Design")]
		[XmlIgnore]
		public IList<IDrainDesign> DrainDesign
		{
			get { return (_drainDesigns); }
			set
			{
				// throw on restricted
				ModelUtil.ThrowIfSurfaceWaterManagementRestricted(LicensedFeatures);
				// throw on null
				ModelUtil.VerifyNotNull(value, "DrainDesign");

				_drainDesigns = value;
			}
		}

		private IList<IDrainDesign> _drainDesigns = new List<IDrainDesign>();

		#endregion

		#region Properties for RcdStream framework

		[Browsable(false)]
		[XmlIgnore]
		internal static string Namespace
		{
			get { return (_ns); }
		}

		[Browsable(false)]
		[XmlIgnore]
		internal static XmlQualifiedName[] QualifiedNamespaces
		{
			get { return (_namespaces.ToArray()); }
		}

		#endregion

		#region Methods

		public override void Release()
		{
			base.Release();

			_FileSchemaVersion = null;
			_SourceApp = null;
			_Setup = null;
			_SpatialItems = null;
		}

		/// <summary>
		/// Set the references.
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
					_field = _Setup.FindField(new Guid(_SpatialItems.eridFieldRef));
			}
			if (_SpatialItems != null)
			{
				if (_SpatialItems._BenchmarkElevation != null)
				{
					foreach (BenchmarkDataType element in _SpatialItems._BenchmarkElevation)
						element.SetReferences();
					this._benchmarkElevations = new List<IBenchmarkElevation>(_SpatialItems._BenchmarkElevation);
				}
				if (_SpatialItems._BestFitLevee != null)
					_SpatialItems._BestFitLevee.SetReferences(this);
				if (_SpatialItems._ContourData != null)
					_SpatialItems._ContourData.SetReferences(this);
				if (_SpatialItems._DepressionMap != null)
					_SpatialItems._DepressionMap.SetReferences(this);

				if (_SpatialItems._DitchData != null)
				{
					foreach (DitchDataType d in _SpatialItems._DitchData)
						d.SetReferences(this);
					this._ditchData = new List<IDitchData>(_SpatialItems._DitchData);
				}

				if (_SpatialItems._DitchTracks != null)
					_SpatialItems._DitchTracks.SetReferences(this);
				if (_SpatialItems._DrainageMap != null)
					_SpatialItems._DrainageMap.SetReferences(this);

				if (_SpatialItems._DrainDesign != null)
				{
					foreach (DrainDesignType dd in _SpatialItems._DrainDesign)
						dd.SetReferences(this);
					this._drainDesigns = new List<IDrainDesign>(_SpatialItems._DrainDesign);
				}

				if (_SpatialItems._LeveeTracks != null)
					_SpatialItems._LeveeTracks.SetReferences(this);

				if (_SpatialItems._SurveyData != null)
					_SpatialItems._SurveyData.SetReferences(this);
			}
		}

		/// <summary>
		/// Validates the references.
		/// </summary>
		/// <param name="errors">The errors.</param>
		/// <returns></returns>
		public override bool ValidateReferences(ICollection<string> errors)
		{
            if (_Setup != null)
            {
                if (!_Setup.ValidateReferences(errors))
                    return false;
                if (_field == null)
                {
                    errors.Add(ModelUtil.FormValidationError("ISurfaceWaterManagementStream", ModelsImpl.FieldIsMissingError));
                    return false;
                }
            }
            if (_SpatialItems != null)
            {
                if (_SpatialItems._BenchmarkElevation != null)
                {
                    foreach (BenchmarkDataType element in _SpatialItems._BenchmarkElevation)
                        if (!element.ValidateReferences(errors))
                            return false;
                }
                if (_SpatialItems._BestFitLevee != null)
                    if (!_SpatialItems._BestFitLevee.ValidateReferences(errors))
                        return false;
                if (_SpatialItems._ContourData != null)
                    if (!_SpatialItems._ContourData.ValidateReferences(errors))
                        return false;
                if (_SpatialItems._DepressionMap != null)
                    if (!_SpatialItems._DepressionMap.ValidateReferences(errors))
                        return false;

                if (_SpatialItems._DitchData != null)
                {
                    foreach (DitchDataType d in _SpatialItems._DitchData)
                        if (!d.ValidateReferences(errors))
                            return false;
                }
                if (_SpatialItems._DitchTracks != null)
                    if (!_SpatialItems._DitchTracks.ValidateReferences(errors))
                        return false;
                if (_SpatialItems._DrainageMap != null)
                    if (!_SpatialItems._DrainageMap.ValidateReferences(errors))
                        return false;

                if (_SpatialItems._DrainDesign != null)
                {
                    foreach (DrainDesignType dd in _SpatialItems._DrainDesign)
                        if (!dd.ValidateReferences(errors))
                            return false;
                }
                if (_SpatialItems._LeveeTracks != null)
                    if (!_SpatialItems._LeveeTracks.ValidateReferences(errors))
                        return false;
                if (_SpatialItems._SurveyData != null)
                    if (!_SpatialItems._SurveyData.ValidateReferences(errors))
                        return false;
            }
            return true;
		}

		#endregion

		#region Static Factory Planted Methods

		internal static void assign(SpatialCatalog5 @this, SpatialCatalog5 that, bool referencesOnly)
		{
			@this._field = that._field;
			@this._benchmarkElevations = that._benchmarkElevations;
			@this._ditchData = that._ditchData;
			@this._drainDesigns = that._drainDesigns;
			@this._FileSchemaVersion = that._FileSchemaVersion;
			@this._Setup = that._Setup;
			@this._SourceApp = that._SourceApp;
			if (RcdStream<SpatialCatalog5>.CanCopySpatialItems(@this.LicensedFeatures, referencesOnly))
			{
				@this._SpatialItems = that._SpatialItems;
			}
			else
			{
				@this._SpatialItems = null;
			}
			if (@this._SpatialItems != null && !RcdStream<SpatialCatalog5>.CanCopySurfaceWaterManagementItems(@this.LicensedFeatures, referencesOnly))
				@this._SpatialItems._DitchData = null;
		}

		#endregion

		#region Generic Framework Methods

		#region Configuration

		protected override XmlSerializer Serializer
		{
			get { return (_serializer); }
		}

		protected override XmlSerializerNamespaces Namespaces
		{
			get { return (_namespaces); }
		}

		protected override XmlSchemaSet Schemas
		{
			get { return (_schemas); }
		}

		#endregion

		protected override void DoCopy(string cardPath, bool overwrite)
		{
			//make sure we're in sync
			MaintainState(() =>
			              	{
			              		CopySpatialItem(BestFitLevee, cardPath, overwrite);
			              		CopySpatialItem(ContourData, cardPath, overwrite);
			              		CopySpatialItem(DepressionMap, cardPath, overwrite);
			              		CopySpatialItem(DitchTrack, cardPath, overwrite);
			              		CopySpatialItem(DrainageMap, cardPath, overwrite);
			              		CopySpatialItem(LeveeTrack, cardPath, overwrite);
			              		CopySpatialItem(SurveyData, cardPath, overwrite);
			              		CopySpatialItems(DitchData, cardPath, overwrite);
			              		CopySpatialItems(DrainDesign, cardPath, overwrite);
			              	});

			base.DoCopy(cardPath, overwrite);
		}

		protected override void DoDelete()
		{
			//make sure we're in sync
			MaintainState(() => DeleteAllSpatialItems());

			base.DoDelete();
			DeleteIfContainsNoFilesOrDirectories(System.IO.Path.GetDirectoryName(FilePath));
		}

		protected override void DoImport(Stream stream, bool merge, bool validate, bool isInternal)
		{
			base.DoImport(stream, merge, validate, isInternal);
			ImportSpatialLayer(BestFitLevee);
			ImportSpatialLayer(ContourData);
			ImportSpatialLayer(DepressionMap);
			ImportSpatialLayer(DitchTrack);
			ImportSpatialLayer(DrainageMap);
			ImportSpatialLayer(LeveeTrack);
			ImportSpatialLayer(SurveyData);
			ImportSpatialLayers(DitchData);
			ImportSpatialLayers(DrainDesign);
		}

	    protected override void DoExport(Stream stream, bool merge, bool validate)
		{
			base.DoExport(stream, merge, validate);
			ExportSpatialLayer(BestFitLevee);
			ExportSpatialLayer(ContourData);
			ExportSpatialLayer(DepressionMap);
			ExportSpatialLayer(DitchTrack);
			ExportSpatialLayer(DrainageMap);
			ExportSpatialLayer(LeveeTrack);
			ExportSpatialLayer(SurveyData);
			ExportSpatialLayers(DitchData);
			ExportSpatialLayers(DrainDesign);
		}

		protected override FileInfo[] GetAssociatedFiles()
		{
			List<FileInfo> files = new List<FileInfo>(base.GetAssociatedFiles());

			//make sure we're in sync
			MaintainState(() =>
			              	{
			              		files.AddRange(GetAssociatedFiles(BestFitLevee));
			              		files.AddRange(GetAssociatedFiles(ContourData));
			              		files.AddRange(GetAssociatedFiles(DepressionMap));
			              		files.AddRange(GetAssociatedFiles(DitchTrack));
			              		files.AddRange(GetAssociatedFiles(DrainageMap));
			              		files.AddRange(GetAssociatedFiles(LeveeTrack));
			              		files.AddRange(GetAssociatedFiles(SurveyData));
			              		files.AddRange(GetAssociatedFiles(DitchData));
			              		files.AddRange(GetAssociatedFiles(DrainDesign));
			              	});

			return (files.ToArray());
		}

		#endregion

		#region Setters

		protected override void SetData(SpatialCatalog5 catalog, bool isInternal)
		{
			assign(this, catalog, isInternal);
		}

		protected override void SetTargetStreamProperties(SpatialCatalog5 obj)
		{
			obj.SetRcdStreamProperties(
				Type,
				Encoding);
			obj.SetTargetStreamProperties(
				HostID,
				CardPath,
				FilePath,
				Name,
				CanImport,
				CanExport,
				CanValidate,
				CanMerge,
				ImportCreator,
				ExportCreator);
		}

	    #endregion

		#region Getters

		protected override void Cleanup()
		{
			if (LicensedFeatures.SurfaceWaterManagementRestricted)
			{
				if (_SpatialItems != null)
				{
					_SpatialItems._BenchmarkElevation = null;
					_SpatialItems._BestFitLevee = null;
					_SpatialItems._ContourData = null;
					_SpatialItems._DepressionMap = null;
					_SpatialItems._DitchTracks = null;
					_SpatialItems._DrainageMap = null;
					_SpatialItems._DrainDesign = null;
					_SpatialItems._LeveeTracks = null;
					_SpatialItems._SurveyData = null;
				}
			}
			if (LicensedFeatures.WriteGuidanceDataRestricted)
			{
				if (_SpatialItems != null)
					_SpatialItems._DitchData = null;
			}
			if (_SpatialItems != null
				&& _SpatialItems._BenchmarkElevation == null
				&& _SpatialItems._BestFitLevee == null
				&& _SpatialItems._ContourData == null
				&& _SpatialItems._DepressionMap == null
				&& _SpatialItems._DitchData == null
				&& _SpatialItems._DitchTracks == null
				&& _SpatialItems._DrainageMap == null
				&& _SpatialItems._DrainDesign == null
				&& string.IsNullOrEmpty(_SpatialItems.eridFieldRef)
				&& _SpatialItems._LeveeTracks == null
				&& _SpatialItems._SurveyData == null)
				_SpatialItems = null;
		}

		protected override void SetModelData()
		{
			foreach (DitchDataType datatype in _ditchData)
				datatype.FieldID = Field.ID;
			foreach (DrainDesignType drainType in _drainDesigns)
				drainType.FieldID = Field.ID;

			EnsureSpatialItems();
			ModelUtil.CopyToArray(ref _SpatialItems._DitchData, _ditchData, DitchDataType.Create, true);
			ModelUtil.CopyToArray(ref _SpatialItems._BenchmarkElevation, _benchmarkElevations, BenchmarkDataType.Create, true);
			ModelUtil.CopyToArray(ref _SpatialItems._DrainDesign, _drainDesigns, DrainDesignType.Create, true);
		}

		private void EnsureSpatialItems()
		{
			if (_SpatialItems == null)
				_SpatialItems = new SpatialCatalogSpatialItems3();
		}

		private static RcdXpathUtil CreateXpathUtil(Stream stream)
		{
			return new WaterManagementXpathUtil(stream);
		}

	    #endregion

		#region Delete Implementors

		private void DeleteAllSpatialItems()
		{
			DeleteSpatialItem(BestFitLevee);
			DeleteSpatialItem(ContourData);
			DeleteSpatialItem(DepressionMap);
			DeleteSpatialItem(DitchTrack);
			DeleteSpatialItem(DrainageMap);
			DeleteSpatialItem(LeveeTrack);
			DeleteSpatialItem(SurveyData);
			DeleteSpatialItems(DitchData);
			DeleteSpatialItems(DrainDesign);
		}

		#endregion
	}

	#endregion
}
