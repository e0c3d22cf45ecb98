using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.SaveToCard;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	// ActZone: RCD/Displays/Common
	// Entity Name: LeveeTrackTypeTrackData
	// Entity Type: Type
	
	[SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    public class LeveeTrackTypeTrackData : EntityReplicationNamedType, ILeveeTrackData
    {

		public LeveeTrackTypeTrackData(){}

		public LeveeTrackTypeTrackData(Guid id, Guid hostID, LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures) {}

		private const int 		HeadingRepTag 				= 	 73;
		private const int 		EastShiftComponentRepTag 	= 	127;
		private const int 		NorthShiftComponentRepTag 	= 	128;

		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationValueType vrEastShiftComponent;

		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationValueType vrNorthShiftComponent;

		[System.Xml.Serialization.XmlElementAttribute("APoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Point _APoint;

		[System.Xml.Serialization.XmlElementAttribute("BPoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Point _BPoint;

		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationValueType vrHeading;

		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DefinedTypeRepresentationValue dtSignalType;

		[System.Xml.Serialization.XmlElementAttribute("MBR", Namespace="urn:schemas-rallaria-com:SpatialTypes")]
		public MBRType _MBR;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ulong numberOfSegments;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool numberOfSegmentsSpecified;
              
		[XmlIgnore]
		public long NumberOfSegments
		{
			get 
			{
				return numberOfSegmentsSpecified ? (long)numberOfSegments : -1;
			}
				
			set
			{
				if (value < 0)
				{
					throw new System.ArgumentOutOfRangeException("value");
				}
				
				numberOfSegments = (ulong)value;
				numberOfSegmentsSpecified = true;
                SignalChange();
			}
		}
			
		[System.Xml.Serialization.XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IMBR MBR
		{
			get
			{
				return this._MBR;
			}
			set
			{
				ModelUtil.VerifyNotNull (value,"MBR");
				this._MBR = MBRType.Create(value);
                SignalChange();
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialPoint APoint
		{
			get
			{
				return this._APoint;
			}
			set
			{
				ModelUtil.VerifyNotNull (value,"APoint");
				this._APoint = Point.Create(value);
                SignalChange();
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public ISpatialPoint BPoint
		{
			get
			{
				return this._BPoint;
			}
			set
			{
				ModelUtil.VerifyNotNull (value,"BPoint");
				this._BPoint = Point.Create(value);
                SignalChange();
			}
		}

		[XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.DefinedTypeValue SignalType
		{
			set
			{
				ModelUtil.SetType(ref dtSignalType, value);
                SignalChange();
			}
			get
			{
				return ModelUtil.CreateDefinedTypeVal(dtSignalType);
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableNumber Heading
		{
			get
			{
				return ModelUtil.CreateVariableNum(vrHeading);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Heading");
				ModelUtil.VerifyRepresentation(value, HeadingRepTag, "Heading");
				ModelUtil.SetType(ref vrHeading, value);
                SignalChange();
			}
		}
			
		[System.Xml.Serialization.XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableNumber EastShiftComponent
		{
			get
			{
				return ModelUtil.CreateVariableNum(vrEastShiftComponent);
			}
			set
			{				
				ModelUtil.VerifyNotNull(value, "EastShiftComponent");
				ModelUtil.VerifyRepresentation(value, EastShiftComponentRepTag, "EastShiftComponent");
				ModelUtil.SetType(ref vrEastShiftComponent, value);
                SignalChange();
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.RepresentationSystem.VariableNumber NorthShiftComponent
		{
			get
			{
				return ModelUtil.CreateVariableNum(vrNorthShiftComponent);
			}
			set
			{				
				ModelUtil.VerifyNotNull(value, "NorthShiftComponent");
				ModelUtil.VerifyRepresentation(value, NorthShiftComponentRepTag, "NorthShiftComponent");
				ModelUtil.SetType(ref vrNorthShiftComponent, value);
                SignalChange();
			}
		}

        private RallaRia.GISGeneral.Interfaces.ISpatialValueDouble _slope;
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueDouble Slope
        {
            get
            {
                return _slope;
            }
            set
            {
                _slope = value; 
                SignalChange();
            }
        }

        private RallaRia.GISGeneral.Interfaces.ISpatialShapeLayer _shapeLayer;
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return _shapeLayer;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "ShapeLayer");
                _shapeLayer = value;
            }
        }

		public override bool ValidateReferences(ICollection<string> errors)
		{
			base.ValidateReferences(errors);

			if (vrEastShiftComponent == null)
				errors.Add(ModelUtil.FormValidationError("ILeveeTrackData", string.Format(Strings.ParamIsNullErrorFmt, "EastShiftComponent")));
			if (vrNorthShiftComponent == null)
				errors.Add(ModelUtil.FormValidationError("ILeveeTrackData", string.Format(Strings.ParamIsNullErrorFmt, "NorthShiftComponent")));
			if (vrHeading == null)
				errors.Add(ModelUtil.FormValidationError("ILeveeTrackData", string.Format(Strings.ParamIsNullErrorFmt, "Heading")));
			if (!ModelUtil.RepresentationMatches(EastShiftComponent, EastShiftComponentRepTag))
				errors.Add(ModelUtil.FormValidationError("ILeveeTrackData.EastShiftComponent", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(EastShiftComponent), ModelUtil.GetRepDomainId(EastShiftComponentRepTag))));
			if (!ModelUtil.RepresentationMatches(NorthShiftComponent, NorthShiftComponentRepTag))
				errors.Add(ModelUtil.FormValidationError("ILeveeTrackData.NorthShiftComponent", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(NorthShiftComponent), ModelUtil.GetRepDomainId(NorthShiftComponentRepTag))));
			if (!ModelUtil.RepresentationMatches(Heading, HeadingRepTag))
				errors.Add(ModelUtil.FormValidationError("ILeveeTrackData.Heading", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(Heading), ModelUtil.GetRepDomainId(HeadingRepTag))));
			return errors.Count == 0;
		}

        internal static LeveeTrackTypeTrackData Create(RallaRia.EIC.Models.RCD.Spatial.ILeveeTrackData entity)
        {
            if (entity is LeveeTrackTypeTrackData)
            {
                return (LeveeTrackTypeTrackData)((LeveeTrackTypeTrackData)entity).MemberwiseClone();
            }            
            return ModelUtil.CreateShallowCopy<LeveeTrackTypeTrackData>(entity);
        }

        public void ImportSpatialLayer()
        {
            throw new NotSupportedException();
        }

        public void ExportSpatialLayer()
        {
            throw new NotSupportedException();
        }
	}
}
