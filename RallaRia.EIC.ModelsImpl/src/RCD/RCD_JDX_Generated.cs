using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;

using JdRep = RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using JDEnums = RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {

	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:BasicTypes")]
	public class NodeVersionsNodeChangeException {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string erid;
	}

	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:BasicTypes")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes", IsNullable=false)]
	public class Synchronization {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute("NodeVersions")]
		[System.Xml.Serialization.XmlArrayItemAttribute("Node", IsNullable=false)]
		public NodeVersionsNode[] _NodeVersions;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute("EntityDeletions")]
		[System.Xml.Serialization.XmlArrayItemAttribute("Entity", IsNullable=false)]
		public string[] _EntityDeletions;
	}

	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:BasicTypes")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes", IsNullable=false)]
	public class EntityDeletions {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Entity")]
		public string[] _Entity;
	}

#if OLDER_COPY // older copy of FileSchemaContentVersionInfoType (newer: DataModels/…/Common/FileSchemaContentVersionInfoType.cs); kept out of the build
	[System.Serializable]
	[System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes")]
	public class FileSchemaContentVersionInfoType : IFileSchemaVersion {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("FileSchemaContentVersion")]
		public BasicVersionInfoType _FileSchemaContentVersion;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("UnitOfMeasureVersion")]
		public BasicVersionInfoType _UnitOfMeasureVersion;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("RepresentationSystemVersion")]
		public BasicVersionInfoType _RepresentationSystemVersion;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int nonProductionCode;

		public FileSchemaContentVersionInfoType() {}
		
		public FileSchemaContentVersionInfoType(BasicVersionInfoType fileSchemaVersionInfo, BasicVersionInfoType repSystemVersonInfo, BasicVersionInfoType unitOfMeasureVersionInfo) {
			ModelUtil.CheckInitArg(fileSchemaVersionInfo, "fileSchemaVersionInfo");
			ModelUtil.CheckInitArg(repSystemVersonInfo, "repSystemVersonInfo");
			ModelUtil.CheckInitArg(unitOfMeasureVersionInfo, "unitOfMeasureVersionInfo");
			_FileSchemaContentVersion = fileSchemaVersionInfo;
			_RepresentationSystemVersion = repSystemVersonInfo;
			_UnitOfMeasureVersion = unitOfMeasureVersionInfo;
		}

		/// <remarks/>
		[XmlIgnore]
		[DisplayName("Content Version")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IVersionInfo ContentVersion { get { return _FileSchemaContentVersion; } }

		/// <remarks/>
		[XmlIgnore]
		[DisplayName("Representation System Version")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IVersionInfo RepresentationSystemVersion { get { return _RepresentationSystemVersion; } }

		/// <remarks/>
		[XmlIgnore]
		[DisplayName("Unit of Measure Version")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IVersionInfo UnitOfMeasureVersion { get { return _UnitOfMeasureVersion; } }
	}
#endif

	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:Representation")]
	[System.Xml.Serialization.XmlRootAttribute("VariableRepresentationValue", Namespace="urn:schemas-rallaria-com:Representation", IsNullable=false)]
	public class VariableRepresentationValueType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double value;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string sourceUOM;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string variableRepresentation;
	}

	[System.Serializable]
	[System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:SpatialTypes")]
	public class Point : ISpatialPoint, ITargetStreamProcessor {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrLatitude;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrLongitude;

		public Point() {
		}

		public Point(JdRep.VariableNumber lon, JdRep.VariableNumber lat) {
			ModelUtil.VerifyNotNull(lon, "lon");
			ModelUtil.VerifyNotNull(lat, "lat");
			ModelUtil.SetType(ref vrLongitude, lon);
			ModelUtil.SetType(ref vrLatitude, lat);
		}

		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public JdRep.VariableNumber Latitude {
			get { return ModelUtil.CreateVariableNum(vrLatitude); }
			set { ModelUtil.SetType(ref vrLatitude, value); }
		}

		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public JdRep.VariableNumber Longitude {
			get { return ModelUtil.CreateVariableNum(vrLongitude); }
			set { ModelUtil.SetType(ref vrLongitude, value); }
		}

		public void SetReferences() {
			ModelUtil.ClearNamespace(vrLatitude);
			ModelUtil.ClearNamespace(vrLongitude);
		}

		public bool ValidateReferences(ICollection<string> errors) {
			return true;
		}

		internal static Point Create(ISpatialPoint Impl) {
			Point retVal = new Point();
			Set(retVal, (Point)Impl);
			return retVal;
		}

		internal static void Set(Point Impl, Point data) {
			Impl.vrLatitude = data.vrLatitude;
			Impl.vrLongitude = data.vrLongitude;
		}
	}

	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:Representation")]
	public class DefinedTypeRepresentationValue {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string value;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string definedTypeRepresentation;
	}

#if OLDER_COPY // older copy of DefinedTypeRepresentationValue1 (newer: DataModels/…/Common/RCD.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:Representation")]
	[System.Xml.Serialization.XmlRootAttribute("DefinedTypeRepresentationValue", Namespace="urn:schemas-rallaria-com:Representation", IsNullable=false)]
	public class DefinedTypeRepresentationValue1 {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName value;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.Xml.XmlQualifiedName definedTypeRepresentation;
	}
#endif

#if OLDER_COPY // older copy of SpatialDataLayerReferenceType1 (newer: DataModels/…/Common/SpatialDataLayerReferenceType1.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="SpatialDataLayerReferenceType", Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class SpatialDataLayerReferenceType1 : EntityReplicationType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
		public string spatialDataLayerID;
	}
#endif

#if OLDER_COPY // older copy of SeedLotType (newer: DataModels/…/Common/SeedLotType.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class SeedLotType : EntityReplicationType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SeedGerminationPercent")]
		public VariableRepresentationValueType _SeedGerminationPercent;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute()]
		public DefinedTypeRepresentationValue dtSeedSize;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SeedWeight")]
		public SeedLotTypeSeedWeight _SeedWeight;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime dateTested;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool dateTestedSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string seedOrigin;
	}
#endif

#if OLDER_COPY // older copy of SeedLotTypeSeedWeight (newer: DataModels/…/Common/SeedLotTypeSeedWeight.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class SeedLotTypeSeedWeight {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrSeedsPerContainer;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrSeedsPerWeight;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrWeightPerContainer;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute()]
		public VariableRepresentationValueType vrWeightPer1000Seed;
	}
#endif

#if OLDER_COPY // older copy of SectionDefinitionType (newer: DataModels/…/Common/SectionDefinitionType.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
	public class SectionDefinitionType : EntityReplicationType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SectionParallelPathOffset")]
		public VariableRepresentationValueType _SectionParallelPathOffset;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SectionInlinePathOffset")]
		public VariableRepresentationValueType _SectionInlinePathOffset;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SectionVerticalOffset")]
		public VariableRepresentationValueType _SectionVerticalOffset;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SectionWidth")]
		public VariableRepresentationValueType _SectionWidth;
	}
#endif

#if OLDER_COPY // older copy of SpatialDataLayerReferenceType (newer: DataModels/…/Common/SpatialDataLayerReferenceType.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:SpatialTypes")]
	public class SpatialDataLayerReferenceType : EntityReplicationType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
		public string spatialDataLayerID;
	}
#endif

#if OLDER_COPY // older copy of PhoneType (newer: DataModels/…/Common/PhoneType.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class PhoneType : EntityReplicationNamedType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string phoneTypeRef;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string number;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string extension;
	}
#endif

#if OLDER_COPY // older copy of LandUnitTypeArea (newer: DataModels/…/Common/LandUnitTypeArea.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class LandUnitTypeArea : VariableRepresentationValueType {
	}
#endif

#if OLDER_COPY // older copy of SubFieldType (newer: DataModels/…/Common/SubFieldType.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class SubFieldType : LandUnitType {
	}
#endif

#if OLDER_COPY // older copy of OperationTypeDtOperationClass (newer: DataModels/…/Common/RCD.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class OperationTypeDtOperationClass : DefinedTypeRepresentationValue {
	}
#endif

#if OLDER_COPY // older copy of OperationTypeProductUse (newer: DataModels/…/Common/RCD.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class OperationTypeProductUse {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ProductRef")]
		public EntityReplicationRefType _Item;
	}
#endif

#if OLDER_COPY // older copy of JobType (newer: DataModels/…/Common/JobType.cs); kept out of the build
	[System.Serializable]
	[System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class JobType : EntityReplicationNamedType, IJob, ITargetStreamProcessor {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Notes")]
		public string _Notes;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("NonLogTime")]
		public JobTypeNonLogTime[] _NonLogTime;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("JobTask")]
		public JobTypeJobTask _JobTask;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("JobFieldDefinition")]
		public JobTypeJobFieldDefinition[] _JobFieldDefinition;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime plannedDate;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool plannedDateSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public JobTypeStatus status;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int jobSequence;

		public JobType() {
		}

		public JobType(Guid id, Guid hostID) : base(id, hostID) {
		}
#region Properties
		/// <remarks/>
		[XmlIgnore]
		public string Notes { get { return _Notes; } set {
			ModelUtil.CheckInitArg(value, "Notes");
			if (254 < value.Length) throw new ArgumentOutOfRangeException("Notes", string.Format(ModelsImpl.StringTooBigErrorFmt, "Notes", 254));
			_Notes = value;
		SignalChange(); } }

		/// <remarks/>
		[XmlIgnore]
		[DisplayName("Non Log Times")]
		[TypeConverter(
			typeof(RallaRia.EIC.Tools.UI.Converters.CollectionConverter<
				RallaRia.EIC.Models.RCD.Setup.IJobNonLogTime>))]
		public IList<IJobNonLogTime> NonLogTimes { get { return ModelUtil.CopyToIList<IJobNonLogTime>(this._NonLogTime); } }

		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IJobTask Task { get { return _JobTask; } set {
			ModelUtil.CheckInitArg(value, "Task");
			_JobTask = JobTypeJobTask.Wrap(value);
		SignalChange(); } }

		/// <remarks/>
		[XmlIgnore]
		[DisplayName("Field Definitions")]
		[TypeConverter(
			typeof(RallaRia.EIC.Tools.UI.Converters.CollectionConverter<
				RallaRia.EIC.Models.RCD.Setup.IJobFieldDefinition>))]
		public IList<IJobFieldDefinition> FieldDefinitions { get { return ModelUtil.CopyToIList<IJobFieldDefinition>(this._JobFieldDefinition); } set {
			ModelUtil.CheckInitArg(value, "Field Definitions");
			ModelUtil.InitArray(ref this._JobFieldDefinition, value, new ModelUtil.Conversion<IJobFieldDefinition, JobTypeJobFieldDefinition>(JobTypeJobFieldDefinition.Wrap));
		SignalChange(); } }

		/// <remarks/>
		[XmlIgnore]
		[DisplayName("Planned Date")]
		public DateTime PlannedDate { get { return this.plannedDate; } set {
			this.plannedDate = value;
			this.plannedDateSpecified = true;
		SignalChange(); } }

		/// <remarks/>
		[XmlIgnore]
		public JDEnums.JobStatus Status { get { switch (this.status) {
				case JobTypeStatus.Canceled: return JDEnums.JobStatus.Canceled;
				case JobTypeStatus.Started: return JDEnums.JobStatus.Started;
				case JobTypeStatus.Completed: return JDEnums.JobStatus.Completed;
				case JobTypeStatus.Planned: return JDEnums.JobStatus.Planned;
				case JobTypeStatus.Interrupted: return JDEnums.JobStatus.Interrupted;
			}
			throw new NotSupportedException(); } set {
		switch (value) {
			case JDEnums.JobStatus.Planned: this.status = JobTypeStatus.Planned; break;
			case JDEnums.JobStatus.Started: this.status = JobTypeStatus.Started; break;
			case JDEnums.JobStatus.Completed: this.status = JobTypeStatus.Completed; break;
			case JDEnums.JobStatus.Canceled: this.status = JobTypeStatus.Canceled; break;
			case JDEnums.JobStatus.Interrupted: this.status = JobTypeStatus.Interrupted; break;
			default: throw new NotSupportedException();
		}
		SignalChange(); } }

		/// <remarks/>
		[XmlIgnore]
		public int Sequence { get {
			return jobSequence;
		} set {
			if (value < 0) throw new ArgumentOutOfRangeException("Sequence");
				this.jobSequence = value;
			SignalChange(); } }

#endregion
		public void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup) {
			ModelUtil.CheckInitArg(setup, "setup");
			if (this._JobTask != null) this._JobTask.SetReferences(setup);
			if (this._JobFieldDefinition != null) {
				foreach (JobTypeJobFieldDefinition fieldDef in this._JobFieldDefinition) {
					fieldDef.SetReferences(setup);
				}
			}
		}

		public override bool ValidateReferences(
		   ICollection<string> errors) {
			if (this._JobTask != null && this._JobTask.ValidateReferences(errors) == false) return false;
			if (this._JobFieldDefinition == null) {
				errors.Add(ModelUtil.MakeErrorMessage(this.ID.ToString(), "IJob", string.Format(ModelsImpl.ParamIsNullErrorFmt, "FieldDefinitions")));
				return false;
			}
			if (this._JobFieldDefinition.Length < 1) {
				errors.Add(ModelUtil.MakeErrorMessage(this.ID.ToString(), "IJob", string.Format(ModelsImpl.InvalidListNumErrorFmt, "FieldDefinitions", this._JobFieldDefinition.Length, 1)));
				return false;
			}
			foreach (JobTypeJobFieldDefinition fieldDef in this._JobFieldDefinition) {
				if (fieldDef.ValidateReferences(errors) == false) return false;
			}
			return true;
		}

		internal static JobType Wrap(IJob Impl) {
			JobType retVal = new JobType();
			Set(retVal, (JobType)Impl);
			return retVal;
		}

		internal static void Set(JobType Impl, JobType data) {
			EntityReplicationNamedType.Set(Impl, data);
			Impl._Notes = data._Notes;
			Impl._NonLogTime = data._NonLogTime;
			Impl._JobTask = data._JobTask;
			Impl._JobFieldDefinition = data._JobFieldDefinition;
			Impl.plannedDate = data.plannedDate;
			Impl.plannedDateSpecified = data.plannedDateSpecified;
			Impl.status = data.status;
			Impl.jobSequence = data.jobSequence;
		}
	}
#endif

#if OLDER_COPY // older copy of AddressType (newer: DataModels/…/Common/AddressType.cs); kept out of the build
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class AddressType : EntityReplicationNamedType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string addressTypeRef;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string line1;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string line2;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string line3;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string city;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string county;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string state;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string postalCode;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string country;
	}
#endif

#if OLDER_COPY // older copy of OperatorType (newer: DataModels/…/Common/OperatorType.cs); kept out of the build
	[System.Serializable]
	[System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	public class OperatorType : ParticipantType, IOperator {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string operatorLicense;

		public OperatorType() {}

		public OperatorType(Guid id, Guid hostID)
			: base(id, hostID) {

		}

#region Properties
		/// <remarks/>
		[XmlIgnore]
		[DisplayName("License Number")]
		public string LicenseNumber { get { return this.operatorLicense; } set {
			ModelUtil.CheckInitArg(value, "LicenseNumber");
			if (20 < value.Length) throw new ArgumentOutOfRangeException("LicenseNumber", string.Format(ModelsImpl.StringTooBigErrorFmt, "LicenseNumber", 20));
			this.operatorLicense = value;
SignalChange(); } }

		#endregion
		internal static void Set(OperatorType Impl, OperatorType data) {
			ParticipantType.Set(Impl, data);
			Impl.operatorLicense = data.operatorLicense;
		}

		internal static OperatorType Wrap(IOperator Impl) {
			OperatorType retVal = new OperatorType();
			Set(retVal, (OperatorType)Impl);
			return retVal;
		}
	}
#endif
}
