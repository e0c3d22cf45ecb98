namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using RallaRia.EIC.Models.RCD.Spatial;
	using RallaRia.EIC.Models;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.RepresentationSystem;
	using RallaRia.EIC.ModelsImpl.Licensing;
	using System.Collections;
	using System.Collections.Generic;
	using RallaRia.EIC.SpatialTools.ImportExport.RCD;
	using System.IO;
	using System.Drawing;
	using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class ABCurveType : SpatialItem, IABCurve
	{
		
		private RallaRia.GISGeneral.Interfaces.ISpatialValueDouble _slope;
		
		private ITramLineAttribute _tramLineAttributes;

		private const int HeadingRepTag = 73;

		private const int EastShiftComponentRepTag = 127;

		private const int NorthShiftComponentRepTag = 128;
		
        /// <remarks/>
        public VariableRepresentationValueType vrEastShiftComponent;

        /// <remarks/>
        public VariableRepresentationValueType vrNorthShiftComponent;

        /// <remarks/>
        [XmlElement("APoint")]
        public Point _APoint;

        /// <remarks/>
        [XmlElement("BPoint")]
        public Point _BPoint;

        /// <remarks/>
        public VariableRepresentationValueType vrHeading;

        /// <remarks/>
        [XmlElement("TramLineAttributes")]
        public TramLineAttributeType _TramLineAttributes;

        /// <remarks/>
        [XmlAttribute()]
        public string name;

        /// <remarks/>
        [XmlAttribute()]
        public ulong numberOfSegments;

        /// <remarks/>
        [XmlIgnore()]
        public bool numberOfSegmentsSpecified;

		public ABCurveType()
		{
		}

		public  ABCurveType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, IMBR mbr,
			LicensedFeatures licensedFeatures)
			: base(cardPath, displayInfo, id, hostId, string.Empty, mbr, licensedFeatures)
		{
			this.FileName = CreateFileName("ABCurve");
		}

		/// <remarks/>
		[XmlIgnore()]
		public long NumberOfSegments
		{
			get
			{
				if (!this.numberOfSegmentsSpecified) return -1;

				return (long) this.numberOfSegments;
			}
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException("value");

				this.numberOfSegments = (ulong) value;
				this.numberOfSegmentsSpecified = true;
				SignalChange();
			}
		}

		/// <remarks/>
		[XmlIgnore()]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				ModelUtil.VerifyName(value);

				this.name = value;
				SignalChange();
			}
		}

		/// <remarks/>
		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber Heading
		{
			get
			{
				return ModelUtil.CreateVariableNum(this.vrHeading);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Heading");

				ModelUtil.VerifyRepresentation(value, HeadingRepTag, "Heading");

				ModelUtil.SetType(ref this.vrHeading, value);
				SignalChange();
			}
		}

		/// <remarks/>
		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber EastShiftComponent
		{
			get
			{
				return ModelUtil.CreateVariableNum(this.vrEastShiftComponent);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "EastShiftComponent");

				ModelUtil.VerifyRepresentation(value, EastShiftComponentRepTag, "EastShiftComponent");

				ModelUtil.SetType(ref this.vrEastShiftComponent, value);
				SignalChange();
			}
		}

		/// <remarks/>
		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber NorthShiftComponent
		{
			get
			{
				return ModelUtil.CreateVariableNum(this.vrNorthShiftComponent);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "NorthShiftComponent");

				ModelUtil.VerifyRepresentation(value, NorthShiftComponentRepTag, "NorthShiftComponent");

				ModelUtil.SetType(ref this.vrNorthShiftComponent, value);
				SignalChange();
			}
		}
		
        /// <remarks/>
		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint APoint
        {
            get
            {
                return this._APoint;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "APoint");
                this._APoint = Point.Create(value);
                SignalChange();
            }
        }

        /// <remarks/>
		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint BPoint
        {
            get
            {
                return this._BPoint;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "BPoint");
                this._BPoint = Point.Create(value);
                SignalChange();
            }
        }

		/// <remarks/>
		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]   
        public RallaRia.GISGeneral.Interfaces.ISpatialShapeLayer ShapeLayer
        {
            get
            {
				return SpatialLayer as RallaRia.GISGeneral.Interfaces.ISpatialShapeLayer;
            }
            set
            {
				ModelUtil.VerifyNotNull(value, "ShapeLayer");

				SpatialLayer = value;
            }
        }

		/// <remarks/>
		[XmlIgnore()]
     	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))] 
        public  RallaRia.GISGeneral.Interfaces.ISpatialValueDouble 	Slope
        {
            get
            {
                return this._slope;
            }
            set
            {
                this._slope = (RallaRia.GISGeneral.Interfaces.ISpatialValueDouble )(value);
                SignalChange();
            }
        }

		/// <remarks/>
		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]      
        public  ITramLineAttribute TramLineAttribute
        {
            get
            {
                return this._tramLineAttributes;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "TramLineAttribte");
                this._TramLineAttributes = value as TramLineAttributeType ?? ModelUtil.CreateShallowCopy<TramLineAttributeType>(value);
                this._tramLineAttributes = value;
                SignalChange();
            }
        }

		public override void ImportSpatialLayer()
		{
			string shapePath = GetSpatialFilePath();
			string fullShapePath = shapePath + ShapeFileExtension;

			if (IsValidSpatialFile(fullShapePath))
			{
				ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(shapePath, null, 0, true, ref _slope, true);
			}
		}

		public override void ExportSpatialLayer()
		{
			string shapePath = GetSpatialFilePath();

			if (IsValidSpatialDir(shapePath))
			{
				RCDSpatialLayerExporter.ExportShapeAsPoints(shapePath, ShapeLayer, ref _slope, null,
					RallaRia.EIC.SpatialTools.ImportExport.RCD.LayerExportMethod.MultiShapeMultiPartMultiPoints, true);
			}
		}

		public void SetReferences(IFieldABCurveStream stream)
		{	
			base.SetReferences(stream as TargetStream);
			SetPointReferences();
			ClearNamespaces();
			SetFieldId(stream);
		}

		public void SetReferences(IGlobalABCurveStream stream)
		{	
			base.SetReferences(stream as TargetStream);
			SetPointReferences();
			ClearNamespaces();			
		}

		public override bool ValidateReferences(ICollection<string> errors)
		{
			base.ValidateReferences(errors);
			ValidatePointReferences(errors);

			if (this.FieldIdIsSet && this.FieldID == Guid.Empty)
			{
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IABCurve", "Missing field ID."));
			}

			if ( this.vrEastShiftComponent == null)
			{
				errors.Add(ModelUtil.FormValidationError("IABCurve", string.Format(Strings.ParamIsNullErrorFmt, "EastShiftComponent")));		
			}
			if ( this.vrNorthShiftComponent == null)
			{
				errors.Add(ModelUtil.FormValidationError("IABCurve", string.Format(Strings.ParamIsNullErrorFmt, "NorthShiftComponent")));		
			}
			if ( this.vrHeading == null)
			{
				errors.Add(ModelUtil.FormValidationError("IABCurve", string.Format(Strings.ParamIsNullErrorFmt, "Heading")));		
			}

            if (this.ShapeLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IABCurve", string.Format(Strings.ParamIsNullErrorFmt, "ShapeLayer")));
            }

			if (!ModelUtil.RepresentationMatches(this.EastShiftComponent, EastShiftComponentRepTag))
			{
				errors.Add(ModelUtil.FormValidationError("IABCurve.EastShiftComponent", string.Format(Strings.InvalidRepDomainIdErrorFmt, 
					ModelUtil.GetRepDomainId(this.EastShiftComponent), ModelUtil.GetRepDomainId(EastShiftComponentRepTag))));
			}
			if (!ModelUtil.RepresentationMatches(this.NorthShiftComponent, NorthShiftComponentRepTag))
			{
				errors.Add(ModelUtil.FormValidationError("IABCurve.NorthShiftComponent", string.Format(Strings.InvalidRepDomainIdErrorFmt, 
					ModelUtil.GetRepDomainId(this.NorthShiftComponent), ModelUtil.GetRepDomainId(NorthShiftComponentRepTag))));
			}
			if (!ModelUtil.RepresentationMatches(this.Heading, HeadingRepTag))
			{
				errors.Add(ModelUtil.FormValidationError("IABCurve.Heading", string.Format(Strings.InvalidRepDomainIdErrorFmt, 
					ModelUtil.GetRepDomainId(this.Heading), ModelUtil.GetRepDomainId(HeadingRepTag))));
			}

			return (errors.Count == 0);
		}

        public override FileInfo[] GetAssociatedFiles()
        {
			FileInfo[] files = base.GetAssociatedFiles();
        	return new FileInfo[] { files[1] };
        }

		internal static ABCurveType Create(IABCurve entity)
		{	
			if (!(entity is ABCurveType))
			{
				return ModelUtil.CreateShallowCopy<ABCurveType>(entity);
			}

			return (ABCurveType) ((ABCurveType) entity).MemberwiseClone();
		}

		private void SetFieldId(IFieldEntity stream)
		{
			if (stream.Field != null) this.FieldID = stream.Field.ID;
		}

		private void SetPointReferences()
		{
		 	if (_APoint != null)
		 	{	
		 		_APoint.SetReferences();
		 	}
			
		 	if (_BPoint != null)
		 	{	
		 		_BPoint.SetReferences();
		 	}
			
			if (_TramLineAttributes != null)
			{
				_tramLineAttributes = _TramLineAttributes;
			}
		}	


		private void ValidatePointReferences(ICollection<string> errors)
		{
			if (_APoint != null)
			{
				_APoint.ValidateReferences(errors);
			}
			
			if (_BPoint != null)
			{
				_BPoint.ValidateReferences(errors);
			}
		}

		private void ClearNamespaces()
		{
			ModelUtil.ClearNamespace(vrEastShiftComponent);
			ModelUtil.ClearNamespace(vrNorthShiftComponent);
			ModelUtil.ClearNamespace(vrHeading);
		}
	}


	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ABLineTypeSpatialProjection : IABLineSpatialProjection
	{
		public DefinedTypeRepresentationValue dtProjectionType;

        /// <remarks/>
		[XmlElement("ReferencePoint")]
        public ABLineTypeSpatialProjectionReferencePoint _ReferencePoint;
       
       /// <remarks/>
       [XmlIgnore()]
       [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]      
        public  ISpatialProjectionReferencePoint ReferencePoint
        {
            get
            {
                return this._ReferencePoint;
            }
            set
            {
                this._ReferencePoint = ABLineTypeSpatialProjectionReferencePoint.Create(value);
            }
        }

        /// <remarks/>
		[XmlIgnore()]
        public RallaRia.EIC.Models.RCD.Enums.ProjectionType ProjectionType
        {
            get
            {
                return MapProjectionTypeToEnum(this.dtProjectionType);
            }
            set
            {
                MapProjectionTypeToDt(value);
             }
        }

		private void MapProjectionTypeToDt(RallaRia.EIC.Models.RCD.Enums.ProjectionType projectionType)
		{
			string typeId = null;

			switch(projectionType)
			{
				case RallaRia.EIC.Models.RCD.Enums.ProjectionType.NonRallaRia1:
					typeId = "dtiNonRallaRia1";
					break;

				case RallaRia.EIC.Models.RCD.Enums.ProjectionType.NonRallaRia2:
					typeId = "dtiNonRallaRia2";
					break;

				case RallaRia.EIC.Models.RCD.Enums.ProjectionType.NonRallaRia3:
					typeId = "dtiNonRallaRia3";
					break;

				case RallaRia.EIC.Models.RCD.Enums.ProjectionType.ProjectionWelvelia:
					typeId = "dtiProjectionWelvelia";
					break;
			}

			DefinedTypeValue dt = ModelUtil.CreateDefinedTypeVal("dtProjectionType", typeId);

			ModelUtil.SetType(ref dtProjectionType, dt);
		}

		private RallaRia.EIC.Models.RCD.Enums.ProjectionType MapProjectionTypeToEnum(DefinedTypeRepresentationValue projectionType)
		{
			switch(projectionType.value)
			{
				case "dtiNonRallaRia1":
					return RallaRia.EIC.Models.RCD.Enums.ProjectionType.NonRallaRia1;

				case "dtiNonRallaRia2":
					return RallaRia.EIC.Models.RCD.Enums.ProjectionType.NonRallaRia2;

				case "dtiNonRallaRia3":
					return RallaRia.EIC.Models.RCD.Enums.ProjectionType.NonRallaRia3;

				case "dtiProjectionWelvelia":
					return RallaRia.EIC.Models.RCD.Enums.ProjectionType.ProjectionWelvelia;

				default:
					throw new System.NotSupportedException();
			}
		}

		internal static ABLineTypeSpatialProjection Create(IABLineSpatialProjection abLineSpatialProjection)
		{	
			if (!(abLineSpatialProjection is ABLineTypeSpatialProjection))
			{
				return ModelUtil.CreateShallowCopy<ABLineTypeSpatialProjection>(abLineSpatialProjection);
			}

			return (ABLineTypeSpatialProjection) ((ABLineTypeSpatialProjection) abLineSpatialProjection).MemberwiseClone();
		}
	}

    /// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskBaseType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(JobType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityReplicationNamedStateType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductDetails))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDefinedBaseType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ParticipantType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(OperatorType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FlagType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(EquipmentType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputComponentType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductMixType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(BenchmarkDataType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CircleType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SequenceDefinition))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PhoneType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(LandUnitType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ABLineType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(SubFieldType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]    
	public abstract class EntityReplicationNamedType : EntityReplicationType, INamedEntity<Guid>
	{
		
        /// <remarks/>
        [XmlAttribute()]
        public string name;

		protected EntityReplicationNamedType()
		{
		}

		protected EntityReplicationNamedType(Guid id, Guid hostID, LicensedFeatures licensedFeatures) 
			: base(id, hostID, licensedFeatures)
		{	
		}

		/// <remarks/>
		[XmlIgnore()]
		public string Name
		{
			get
			{
				if (this.name == null) return string.Empty;

				return this.name;
			}
			set
			{
				ModelUtil.VerifyName(value);

				this.name = value;
				SignalChange();
			}
		}
	}

    /// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(UserDefinedBaseType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FertilizerType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ChemicalType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductMixType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(BenchmarkDataType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CircleType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductDetails))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ParticipantType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(OperatorType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ABLineType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(FlagType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(EquipmentType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CropInputComponentType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CropVarietyType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]    
	public abstract class EntityReplicationNamedStateType : EntityReplicationNamedType, INamedStateEntity<Guid>
	{
		
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(true)]
        [XmlAttribute()]
        public bool active;

		protected EntityReplicationNamedStateType(Guid id, Guid hostID, 
			LicensedFeatures licensedFeatures) 
			: base(id, hostID, licensedFeatures)
		{	
			this.active = true;
		}

		/// <remarks/>
		[XmlIgnore()]
		public bool Active
		{
			get
			{
				return this.active;
			}
			set
			{
				this.active = value;
				SignalChange();
			}
		}	
	
		public EntityReplicationNamedStateType() 
		{
			this.active = true;
		}
	}
}
