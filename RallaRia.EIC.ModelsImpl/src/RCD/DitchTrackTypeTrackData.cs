namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using global::RallaRia.EIC.Models.RCD;
	using global::RallaRia.EIC.Models.RCD.Spatial;
	using global::RallaRia.EIC.Tools.UI.Converters;
	using global::RallaRia.RepresentationSystem;
	using global::RallaRia.GISGeneral.Interfaces;

	[Serializable()]
	[DesignerCategory("code")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	[GeneratedCode("xsd", "2.0.50727.42")]
	public class DitchTrackTypeTrackData : EntityReplicationNamedType, IDitchTrackData
	{
		private const int _headingRepTag = 73;
		private const int _eastShiftComponentRepTag = 127;
		private const int _northShiftComponentRepTag = 128;
		private ISpatialValueDouble _slope;
		private ISpatialShapeLayer _shapeLayer;

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationValueType vrEastShiftComponent;

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationValueType vrNorthShiftComponent;

		[XmlElement("APoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Point _APoint;

		[XmlElement("BPoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Point _BPoint;

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationValueType vrHeading;

		[XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DefinedTypeRepresentationValue dtSignalType;

		[XmlElement("MBR", Namespace="urn:schemas-rallaria-com:SpatialTypes")]
		public MBRType _MBR;

		[XmlAttribute()]
		public ulong numberOfSegments;

		[XmlIgnore()]
		public bool numberOfSegmentsSpecified;

		public DitchTrackTypeTrackData() : base()
		{
		}

		public DitchTrackTypeTrackData(Guid hostID) : base(hostID)
		{
		}

		[XmlIgnore()]
		[DisplayName("Number Of Segments")]
		public long NumberOfSegments
		{
			get
			{
				if (!this.numberOfSegmentsSpecified)
				{
					return -1L;
				}
				return (long) this.numberOfSegments;
			}
			set
			{
				if (value < 0L)
				{
					throw new System.ArgumentOutOfRangeException("NumberOfSegments");
				}
				this.numberOfSegments = (ulong) value;
				this.numberOfSegmentsSpecified = true;
				this.SignalChange();
			}
		}

		[XmlIgnore()]
		[DisplayName("MBR")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IMBR MBR
		{
			get
			{
				return this._MBR;
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "MBR");
				this._MBR = MBRType.Clone(value);
				this.SignalChange();
			}
		}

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
				ModelUtil.CheckIsNotNull(value, "A_Point");
				this._APoint = Point.Clone(value);
				this.SignalChange();
			}
		}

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
				ModelUtil.CheckIsNotNull(value, "B_Point");
				this._BPoint = Point.Clone(value);
				this.SignalChange();
			}
		}

		[XmlIgnore()]
		[DisplayName("Signal Type")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public DefinedTypeValue SignalType
		{
			get
			{
				return ModelUtil.ToDefinedTypeValue(this.dtSignalType);
			}
			set
			{
				ModelUtil.Set(ref this.dtSignalType, value);
				this.SignalChange();
			}
		}

		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber Heading
		{
			get
			{
				return ModelUtil.ToVariableNumber(this.vrHeading);
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "Heading");
				ModelUtil.Set(ref this.vrHeading, value);
				this.SignalChange();
			}
		}

		[XmlIgnore()]
		[DisplayName("East Shift Component")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber EastShiftComponent
		{
			get
			{
				return ModelUtil.ToVariableNumber(this.vrEastShiftComponent);
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "EastShiftComponent");
				ModelUtil.Set(ref this.vrEastShiftComponent, value);
				this.SignalChange();
			}
		}

		[XmlIgnore()]
		[DisplayName("North Shift Component")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber NorthShiftComponent
		{
			get
			{
				return ModelUtil.ToVariableNumber(this.vrNorthShiftComponent);
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "NorthShiftComponent");
				ModelUtil.Set(ref this.vrNorthShiftComponent, value);
				this.SignalChange();
			}
		}

		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Shape Layer")]
		public ISpatialShapeLayer ShapeLayer
		{
			get
			{
				return this._shapeLayer;
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "ShapeLayer");
				this._shapeLayer = value;
			}
		}

		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialValueDouble Slope
		{
			get
			{
				return this._slope;
			}
			set
			{
				this._slope = value;
				this.SignalChange();
			}
		}

		public void ImportSpatialLayer()
		{
			throw new System.NotSupportedException();
		}

		public void ExportSpatialLayer()
		{
			throw new System.NotSupportedException();
		}

		public override void SetReferences()
		{
			base.SetReferences();
		}

		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			if (!base.ValidateReferences(errors))
			{
				return false;
			}
			if (this.vrEastShiftComponent == null)
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IDitchTrackData", String.Format(ModelsImpl.ParamIsNullErrorFmt, "EastShiftComponent")));
				return false;
			}
			if (this.vrNorthShiftComponent == null)
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IDitchTrackData", String.Format(ModelsImpl.ParamIsNullErrorFmt, "NorthShiftComponent")));
				return false;
			}
			if (this.vrHeading == null)
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IDitchTrackData", String.Format(ModelsImpl.ParamIsNullErrorFmt, "Heading")));
				return false;
			}
			if (!ModelUtil.Check(this.EastShiftComponent, _eastShiftComponentRepTag))
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IDitchTrackData.EastShiftComponent", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.ToString(this.EastShiftComponent), ModelUtil.ToString(_eastShiftComponentRepTag))));
				return false;
			}
			if (!ModelUtil.Check(this.NorthShiftComponent, _northShiftComponentRepTag))
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IDitchTrackData.NorthShiftComponent", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.ToString(this.NorthShiftComponent), ModelUtil.ToString(_northShiftComponentRepTag))));
				return false;
			}
			if (!ModelUtil.Check(this.Heading, _headingRepTag))
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IDitchTrackData.Heading", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.ToString(this.Heading), ModelUtil.ToString(_headingRepTag))));
				return false;
			}
			return true;
		}

		internal static void Set(DitchTrackTypeTrackData target, DitchTrackTypeTrackData signal)
		{
			EntityReplicationNamedType.Set(target, signal);
			target._slope = signal._slope;
			target._shapeLayer = signal._shapeLayer;
			target._APoint = signal._APoint;
			target._BPoint = signal._BPoint;
			target._MBR = signal._MBR;
			target.dtSignalType = signal.dtSignalType;
			target.vrEastShiftComponent = signal.vrEastShiftComponent;
			target.vrHeading = signal.vrHeading;
			target.vrNorthShiftComponent = signal.vrNorthShiftComponent;
			target.numberOfSegments = signal.numberOfSegments;
			target.numberOfSegmentsSpecified = signal.numberOfSegmentsSpecified;
		}

		internal static DitchTrackTypeTrackData Clone(IDitchTrackData signal)
		{
			DitchTrackTypeTrackData newObj = new DitchTrackTypeTrackData();
			DitchTrackTypeTrackData.Set(newObj, (DitchTrackTypeTrackData)signal);
			return newObj;
		}
	}
}
