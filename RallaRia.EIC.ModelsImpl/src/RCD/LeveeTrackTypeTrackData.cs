using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.GISGeneral.Interfaces;  

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [XmlType(AnonymousType = true,
            Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public class LeveeTrackTypeTrackData : EntityReplicationNamedType, ILeveeTrackData
    {
        const int _headingRepTag = 0x49;
        const int _eastShiftComponentRepTag = 0x7f;
        const int _northShiftComponentRepTag = 0x80;

        private ISpatialValueDouble _slope;

        private ISpatialShapeLayer _shapeLayer;

        #region fields suitable for serialization

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrEastShiftComponent;

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrNorthShiftComponent;

		[XmlElement("APoint", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Point _APoint;

		[XmlElement("BPoint", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Point _BPoint;

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrHeading;

        [XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DefinedTypeRepresentationValue dtSignalType;

        [XmlElement("MBR", Namespace = "urn:schemas-rallaria-com:SpatialTypes")]
        public MBRType _MBR;

        [XmlAttributeAttribute()]
        public ulong numberOfSegments;

        [XmlIgnoreAttribute()]
        public bool numberOfSegmentsSpecified;

        #endregion

        #region constructors

        public LeveeTrackTypeTrackData()
            : base()
        {
        }

        public LeveeTrackTypeTrackData(Guid hostID)
            : base(hostID)
        {
        }

        #endregion

        #region properties (references only defined if not nillable)

        [DisplayName("Number Of Segments")]
        [XmlIgnoreAttribute()]
        public long NumberOfSegments
        {
            get
            {
                return !this.numberOfSegmentsSpecified ? -1 : (long)this.numberOfSegments;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("NumberOfSegments");
                }
                this.numberOfSegments = (ulong)value;
                this.numberOfSegmentsSpecified = true;
                this.SignalChange();
            }
        }

		[DisplayName("MBR")]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
        public IMBR MBR
        {
            get
            {
                return this._MBR;
            }
            set
            {
                ModelUtil.ValidParameter(value, "MBR");
                this._MBR = MBRType.NewFrom(value);
                this.SignalChange();
            }
        }

		[XmlIgnoreAttribute()]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		public ISpatialPoint APoint
		{
			get
			{
				return this._APoint as ISpatialPoint;
			}
			set
			{
				ModelUtil.ValidParameter(value, "APoint");
				this._APoint = Point.NewFrom(value);
				this.SignalChange();
			}
		}

		[XmlIgnoreAttribute()]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		public ISpatialPoint BPoint
		{
			get
			{
				return this._BPoint;
			}
			set
			{
				ModelUtil.ValidParameter(value, "BPoint");
				this._BPoint = Point.NewFrom(value);
				this.SignalChange();
			}
		}

		[DisplayName("Signal Type")]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
        public DefinedTypeValue SignalType
        {
            get
            {
                return ModelUtil.GetOrNull(this.dtSignalType);
            }
            set
            {
                ModelUtil.SetObject(ref this.dtSignalType, value);
                this.SignalChange();
            }
        }

        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
		public VariableNumber Heading
        {
            get
            {
                return ModelUtil.GetOrNull(this.vrHeading);
            }
            set
            {
                ModelUtil.ValidParameter(value, "Heading");
                ModelUtil.ValidateReference(value, _headingRepTag, "Heading");
                ModelUtil.SetObject(ref this.vrHeading, value);
                this.SignalChange();
            }
        }

		[DisplayName("East Shift Component")]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnoreAttribute()]
        public VariableNumber EastShiftComponent
        {
            get
            {
                return ModelUtil.GetOrNull(this.vrEastShiftComponent);
            }
            set
            {
                ModelUtil.ValidParameter(value, "EastShiftComponent");
                ModelUtil.ValidateReference(value, _eastShiftComponentRepTag, "EastShiftComponent");
                ModelUtil.SetObject(ref this.vrEastShiftComponent, value);
                this.SignalChange();
            }
        }

		[DisplayName("North Shift Component")]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
        public VariableNumber NorthShiftComponent
        {
            get
            {
                return ModelUtil.GetOrNull(this.vrNorthShiftComponent);
            }
            set
            {
                ModelUtil.ValidParameter(value, "NorthShiftComponent");
                ModelUtil.ValidateReference(value, _northShiftComponentRepTag, "NorthShiftComponent");
                ModelUtil.SetObject(ref this.vrNorthShiftComponent, value);
                this.SignalChange();
            }
        }

		[DisplayName("Shape Layer")]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
		public ISpatialShapeLayer ShapeLayer
		{
			get
			{
				return this._shapeLayer as ISpatialShapeLayer;
			}
			set
			{
				ModelUtil.ValidParameter(value, "ShapeLayer");
				this._shapeLayer = value;
			}
		}

		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnoreAttribute()]
		public ISpatialValueDouble Slope
		{
			get
			{
				return this._slope as ISpatialValueDouble;
			}
			set
			{
				this._slope = value;
				this.SignalChange();
			}
		}

		#endregion

		public void ImportSpatialLayer()
		{
			throw new NotSupportedException();
		}

		public void ExportSpatialLayer()
		{
			throw new NotSupportedException();
		}

        #region Replication

        public override void SetReferences()
        {
            base.SetReferences();
            // empty function as all references are mandatory
        }

        #endregion

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }
            if (this.vrEastShiftComponent == null)
            {
                errors.Add(ModelUtil.CreateIReferencePropertyErrorMessage("ILeveeTrackData", string.Format(ModelsImpl.ParamIsNullErrorFmt, "EastShiftComponent")));
                return false;
            }
            if (this.vrNorthShiftComponent == null)
            {
                errors.Add(ModelUtil.CreateIReferencePropertyErrorMessage("ILeveeTrackData", string.Format(ModelsImpl.ParamIsNullErrorFmt, "NorthShiftComponent")));
                return false;
            }
            if (this.vrHeading == null)
            {
                errors.Add(ModelUtil.CreateIReferencePropertyErrorMessage("ILeveeTrackData", string.Format(ModelsImpl.ParamIsNullErrorFmt, "Heading")));
                return false;
            }
            if (!ModelUtil.ValidRepDomain(this.EastShiftComponent, _eastShiftComponentRepTag))
            {
                errors.Add(ModelUtil.CreateIReferencePropertyErrorMessage("ILeveeTrackData.EastShiftComponent", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.EastShiftComponent), ModelUtil.GetRepDomainId(_eastShiftComponentRepTag))));
                return false;
            }
            if (!ModelUtil.ValidRepDomain(this.NorthShiftComponent, _northShiftComponentRepTag))
            {
                errors.Add(ModelUtil.CreateIReferencePropertyErrorMessage("ILeveeTrackData.NorthShiftComponent", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.NorthShiftComponent), ModelUtil.GetRepDomainId(_northShiftComponentRepTag))));
                return false;
            }
            if (!ModelUtil.ValidRepDomain(this.Heading, _headingRepTag))
            {
                errors.Add(ModelUtil.CreateIReferencePropertyErrorMessage("ILeveeTrackData.Heading", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.Heading), ModelUtil.GetRepDomainId(_headingRepTag))));
                return false;
            }
            return true;
        }

        internal static void Set(LeveeTrackTypeTrackData target, LeveeTrackTypeTrackData source)
        {
            EntityReplicationNamedType.Set(target, source);
            target._slope = source._slope;
            target._shapeLayer = source._shapeLayer;

			target._APoint = source._APoint;
			target._BPoint = source._BPoint;
			target._MBR = source._MBR;
            target.dtSignalType = source.dtSignalType;
            target.vrEastShiftComponent = source.vrEastShiftComponent;
            target.vrHeading = source.vrHeading;
            target.vrNorthShiftComponent = source.vrNorthShiftComponent;
            target.numberOfSegments = source.numberOfSegments;
            target.numberOfSegmentsSpecified = source.numberOfSegmentsSpecified;
        }

        internal static LeveeTrackTypeTrackData NewFrom(ILeveeTrackData lt)
        {
            LeveeTrackTypeTrackData lt2 = new LeveeTrackTypeTrackData();
            Set(lt2, (LeveeTrackTypeTrackData)lt);
            return lt2;
        }
    }
}
