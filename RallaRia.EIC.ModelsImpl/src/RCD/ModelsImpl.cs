using System;
using System.IO;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using RallaRia.Spatial;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Log;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	#pragma warning disable 1591

#if OLDER_COPY // older copy of BenchmarkDataTypeControlPoint (newer: DataModels/…/Common/BenchmarkDataTypeControlPoint.cs); kept out of the build
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	public class BenchmarkDataTypeControlPoint : IPoint, ITargetStreamProcessor {
		private Point _pt;

		[XmlAttributeAttribute()]
		public double latitude;

		[XmlAttributeAttribute()]
		public double longitude;

		public BenchmarkDataTypeControlPoint() {}

		public BenchmarkDataTypeControlPoint(IPoint point)
		: this(point.Longitude, point.Latitude) {}

		public BenchmarkDataTypeControlPoint(double lon, double lat) {
			_pt = new Point(lon, lat);

			longitude = lon;
			latitude = lat;
		}

		[XmlIgnore]
		public RallaRia.EIC.SpatialTools.Common.IRectangle BoundingRectangle {
			get { return _pt.BoundingRectangle; }
		}

		[XmlIgnore]
		public double Latitude {
			get { return latitude; }
		}

		[XmlIgnore]
		public double Longitude {
			get { return longitude; }
		}

		public virtual void SetReferences() {
			_pt = new Point(longitude, latitude);
		}

		public virtual bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
			return true;
		}

		public object Clone() {
			return new BenchmarkDataTypeControlPoint(this);
		}

		public void Move(double deltaLon, double deltaLat) {
			longitude += deltaLon;
			latitude += deltaLat;
			_pt.Move(deltaLon, deltaLat);
		}

		public bool Intersects(RallaRia.EIC.SpatialTools.Common.IShape shape) {
			return ((ShapeBase) _pt).Intersects(shape);
		}

		public bool Contains(RallaRia.EIC.SpatialTools.Common.IShape shape) {
			return _pt.Contains(shape);
		}

		#region internal methods

		internal static BenchmarkDataTypeControlPoint FromIPoint(IPoint point) {
			return new BenchmarkDataTypeControlPoint(point.Longitude, point.Latitude);
		}

		#endregion
	}
#endif

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
	[XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class JobTypeJobFieldDefinitionPrescriptionLayerRef : EntityReplicationRefType, IJobPrescriptionLayerReference {
		[XmlAttributeAttribute()]
		public int operationID;

		[XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName representation;

		public JobTypeJobFieldDefinitionPrescriptionLayerRef() {}

		public JobTypeJobFieldDefinitionPrescriptionLayerRef(Guid rxID, string rxRepresentation, int opID) {
			ModelUtil.VerifyNotNull(rxRepresentation, "rxRepresentation");

			if (opID < 0) {
				throw new ArgumentOutOfRangeException("OperationID");
			}

			eridRef = ModelUtil.ConvertGuid(rxID);
			representation = new XmlQualifiedName(rxRepresentation);
			operationID = opID;
		}

		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Prescription ID")]
		public Guid RxLayerID {
			get {
				return string.IsNullOrEmpty(eridRef) ? Guid.Empty : new Guid(eridRef);
			}

			set {
				eridRef = ModelUtil.ConvertGuid(value);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Operation ID")]
		public int OperationID {
			get {
				return operationID;
			}

			set {
				if (value < 0) {
					throw new ArgumentOutOfRangeException("OperationID");
				}

				operationID = value;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Prescription Representation")]
		public string RxRepresentation {
			get {
				return representation.Name;
			}

			set {
				ModelUtil.VerifyNotNull(value, "RxRepresentation");

				representation = new XmlQualifiedName(value);
			}
		}

		#region internal methods

		internal static JobTypeJobFieldDefinitionPrescriptionLayerRef FromIJobPrescriptionLayerReference(IJobPrescriptionLayerReference rx) {
			var rtn = new JobTypeJobFieldDefinitionPrescriptionLayerRef();

			CopyFrom(rtn, (JobTypeJobFieldDefinitionPrescriptionLayerRef) rx);

			return rtn;
		}

		internal static void CopyFrom(JobTypeJobFieldDefinitionPrescriptionLayerRef thisRx, JobTypeJobFieldDefinitionPrescriptionLayerRef rx) {
			thisRx.eridRef = rx.eridRef;
			thisRx.operationID = rx.operationID;
			thisRx.representation = rx.representation;
		}
		#endregion
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Loads")]
	[XmlRootAttribute(Namespace="urn:schemas-rallaria-com:RCD:Loads", IsNullable=false)]
	public class RCDLoadFile : RcdStream<RCDLoadFile>, ILoadStream, ILoad {

		private const String _ns = "rcdLoads";
		private static readonly System.Xml.Serialization.XmlSerializer _serializer;
		private static readonly XmlSerializerNamespaces _namespaces;
		private static readonly XmlSchemaSet _schemas;

		private IUserDefinedTypeInstance _loadName;

		private IUserDefinedTypeInstance _loadDestination;

		[XmlElementAttribute("FileSchemaVersion")]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;

		[XmlElementAttribute("SourceApp")]
		public SourceAppVersionInfoType _SourceApp;

		[XmlElementAttribute("Setup")]
		public SetupType _Setup;

		[XmlElementAttribute("LoadIdentity")]
		public LoadIdentityType _LoadIdentity;

		public RCDLoadFile() {}

		public RCDLoadFile(Guid hostID, string cardPath, string filePath, FileStreamCreator importCreator,
			ExportFileStreamCreator exportCreator, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures features)
			: base(RallaRia.EIC.Models.RCD.Enums.TargetStreamType.Load, hostID, cardPath, filePath, true, true, false,
				DefaultEncoding, importCreator, exportCreator, features) {
			_FileSchemaVersion = new FileSchemaContentVersionInfoType(
				new BasicVersionInfoType(SchemaVersions.LoadVersion.Major, SchemaVersions.LoadVersion.Minor),
				new BasicVersionInfoType(SchemaVersions.RepresentationSystemContentVersion.Major, SchemaVersions.RepresentationSystemContentVersion.Minor),
				new BasicVersionInfoType(SchemaVersions.UnitSystemContentVersion.Major, SchemaVersions.UnitSystemContentVersion.Minor));
			_SourceApp = InstalledSourceAppVersion;
		}

		[XmlIgnore]
		[Browsable(false)]
		internal static System.Xml.Serialization.XmlSerializer FileSerializer {
			get { return _serializer; }
		}

		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		public ILoad Load {
			get { return _LoadIdentity == null ? null : this; }
			set {
				ModelUtil.VerifyNotNull(value, "Load");
				_LoadIdentity = new LoadIdentityType();
				_LoadIdentity.erid = ModelUtil.ConvertGuid(value.ID);
				_LoadIdentity.loadNumber = value.Number;
				_LoadIdentity.cropYear = value.CropSeason;
				_LoadIdentity.loadNameRef = value.LoadNameID == Guid.Empty ? null : ModelUtil.ConvertGuid(value.LoadNameID);
				_LoadIdentity.loadDestinationRef = value.LoadDestinationID == Guid.Empty ? null : ModelUtil.ConvertGuid(value.LoadDestinationID);
				_Setup = value.Setup == null ? null : SetupType.Create(value.Setup, CurrentDisplayInfo);
				SetReferences();
			}
		}

		Guid ILoad.ID {
			get { return _LoadIdentity == null || string.IsNullOrEmpty(_LoadIdentity.erid) ? Guid.Empty : new Guid(_LoadIdentity.erid); }
		}

		int ILoad.Number {
			get { return LoadNumber; }
		}

		string ILoad.Name {
			get { return _loadName == null ? "" : _loadName.Name; }
		}

		bool ILoad.IsResolved {
			get { return true; }
		}

		[XmlIgnore]
		public override RallaRia.EIC.Models.RCD.IFileSchemaVersion FileSchemaVersion {
			get { return _FileSchemaVersion; }
		}

		[XmlIgnore]
		public override RallaRia.EIC.Models.RCD.ISourceAppVersionInfo SourceAppVersion {
			get { return _SourceApp; }
		}

		[XmlIgnore]
		[Browsable(false)]
		internal static string Prefix {
			get { return _ns; }
		}

		protected override System.Xml.Serialization.XmlSerializer Serializer {
			get { return _serializer; }
		}

		protected override XmlSerializerNamespaces Namespaces {
			get { return _namespaces; }
		}

		protected override XmlSchemaSet Schemas {
			get { return _schemas; }
		}

		protected override void SetData(RCDLoadFile file, bool isInternal) {
			_FileSchemaVersion = file._FileSchemaVersion;
			_SourceApp = file._SourceApp;
			_Setup = file._Setup;
			_LoadIdentity = file._LoadIdentity;
		}

		protected override void SetTargetStreamProperties(RCDLoadFile obj) {
			obj.SetRcdStreamProperties(Type, Encoding);
			obj.SetTargetStreamProperties(HostID, CardPath, FilePath, Name, CanImport, CanExport, CanValidate, CanMerge, ImportCreator, ExportCreator);
		}

		protected override void SetModelData() {
			_SourceApp = InstalledSourceAppVersion;
		}

		public override void Release() {
			base.Release();
			_FileSchemaVersion = null;
			_SourceApp = null;
			_Setup = null;
			_LoadIdentity = null;
			_loadName = null;
			_loadDestination = null;
		}

		[XmlIgnore]
		[DisplayName("Crop Season")]
		public int CropSeason {
			get {
				return _LoadIdentity == null ? 0 : _LoadIdentity.cropYear;
			}
		}

		[XmlIgnore]
		[DisplayName("Load Number")]
		public int LoadNumber {
			get {
				return _LoadIdentity == null ? 0 : _LoadIdentity.loadNumber;
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Load Name")]
		public IUserDefinedTypeInstance LoadName {
			get {
				return this._loadName;
			}
		}
		
		[XmlIgnore]
		[DisplayName("Load Name ID")]
		public Guid LoadNameID {
			get {
				return _LoadIdentity == null || string.IsNullOrEmpty(_LoadIdentity.loadNameRef)
				       	? Guid.Empty
				       	: new Guid(_LoadIdentity.loadNameRef);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Load Destination")]
		public IUserDefinedTypeInstance LoadDestination {
			get {
				return this._loadDestination;
			}
		}

		[XmlIgnore]
		[DisplayName("Load Destination ID")]
		public Guid LoadDestinationID {
			get {
				return _LoadIdentity == null || string.IsNullOrEmpty(_LoadIdentity.loadDestinationRef)
				       	? Guid.Empty
				       	: new Guid(_LoadIdentity.loadDestinationRef);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
		public ISetup Setup
		{
			get 
			{
				return this._Setup;
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		internal static System.Xml.XmlQualifiedName[] QualifiedNamespaces {
			get { return _namespaces.ToArray(); }
		}

		[XmlIgnore]
		[Browsable(false)]
		internal static string Namespace {
			get { return _ns; }
		}

		static RCDLoadFile() {
			_serializer = new System.Xml.Serialization.XmlSerializer(typeof(RCDLoadFile));

			_namespaces = new XmlSerializerNamespaces();
			_namespaces.Add(RCDLoadFile._ns, "urn:schemas-rallaria-com:RCD:Loads");
			_namespaces.Add("bt", "urn:schemas-rallaria-com:BasicTypes");
			_namespaces.Add(SetupFile.Prefix, "urn:schemas-rallaria-com:RCD:Setup");
			_namespaces.Add("rep", "urn:schemas-rallaria-com:Representation");
			_namespaces.Add("unit", "urn:schemas-rallaria-com:UnitSystem");
			_namespaces.Add("xs", "http://www.w3.org/2001/XMLSchema-instance");

			// schemas
			_schemas = new XmlSchemaSet();
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.jdtypes)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocSetup)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RepresentationSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.UnitSystem)));
			_schemas.Add(null, XmlReader.Create(new StringReader(ModelsImpl.RCDFieldDocLoadFile)));
			_schemas.Compile();
		}
		
		public override void SetReferences()
		{
			if(_Setup != null)
				_Setup.SetReferences();

			Guid loadNameID = LoadNameID;
			Guid loadDestinationID = LoadDestinationID;

			if(loadNameID != Guid.Empty ||
			   loadDestinationID != Guid.Empty)
			{
				if(_Setup != null)
				{
					foreach(IUserDefinedType type in _Setup.UserDefinedTypes)
					{
						foreach(IUserDefinedTypeInstance inst in type.Instances)
						{
							if(inst.ID == loadNameID)
								_loadName = inst;
							if(inst.ID == loadDestinationID)
								_loadDestination = inst;
						}

						if(_loadName != null && _loadDestination != null)
							break;
					}
				}
			}
		}

		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			return true;
		}
	}

	#pragma warning restore 1591
}
