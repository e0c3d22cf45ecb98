using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Spatial;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.RepresentationSystem;
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class DitchTrackType : SpatialItem, IDitchTrack
	{
		private ISpatialValueByteArray _slope;
		[System.Xml.Serialization.XmlElementAttribute("ReferencePoint", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public Point _ReferencePoint;
		[System.Xml.Serialization.XmlElementAttribute("TrackData", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public DitchTrackTypeTrackData[] _TrackData;

        private List<IDitchTrackData> _trackData = new List<IDitchTrackData>();

        public DitchTrackType()
        {
        }

        public DitchTrackType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, IMBR mbr, LicensedFeatures licensedFeatures)
            : base(cardPath, displayInfo, id, hostId, string.Empty, mbr, licensedFeatures)
        {
			FileName = CreateFileName("DitchTrack");
        }

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialShapeLayer ShapeLayer
        {
            get { return this.SpatialLayer as ISpatialShapeLayer; }
            set
            {
                ModelUtil.VerifyNotNull(value, "ShapeLayer");
                this.SpatialLayer = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueByteArray Slope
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

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint RefPoint
        {
            get
            {
                return _ReferencePoint;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "RefPoint");
                _ReferencePoint = Point.Create(value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IDitchTrackData>))]
        public IList<IDitchTrackData> TrackData
        {
            get
            {
                return _trackData;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "TrackData");
                SetTrackData(value);
                SignalChange();
            }
        }

        public override void ImportSpatialLayer()
        {
            string spatialFilePathBase = GetSpatialFilePath();
            string spatialFilePath = spatialFilePathBase + ShapeFileExtension;

            if (IsValidSpatialFile(spatialFilePath))
            {
                DataPlaneDefinition[] attributeDefinitions = null;
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(spatialFilePathBase, attributeDefinitions, SpatialShapeLayerType.Polygon, true, true, ref _slope);
            }
        }

        public override void ExportSpatialLayer()
        {
            string spatialFilePathBase = GetSpatialFilePath();

            if (!IsValidSpatialDir(spatialFilePathBase))
            {
                return;
            }

            bool addSlopeDataPlaneAttribute = (Slope != null);
            RCDSpatialLayerExporter.ExportShapeLayer(spatialFilePathBase, ShapeLayer, null, SpatialShapeLayerType.Polygon, addSlopeDataPlaneAttribute, ref _slope);
        }

        public override System.IO.FileInfo[] GetAssociatedFiles()
        {
            return new System.IO.FileInfo[] { base.GetAssociatedFiles()[1] };
        }

		public void SetReferences(ISurfaceWaterManagementStream stream)
		{
			base.SetReferences(stream as TargetStream);

			if (stream.Field != null)
				FieldID = stream.Field.ID;

			_trackData = (List<IDitchTrackData>)ModelUtil.CreateList<IDitchTrackData>(_TrackData);
		}

		public override bool ValidateReferences(ICollection<string> errors)
		{
			if (!base.ValidateReferences(errors))
				return false;

			if (this.FieldID == Guid.Empty)
			{
				errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IDitchTrack", "Missing field ID."));
				return false;
			}
			return true;
		}

		internal void SetTrackData(IList<IDitchTrackData> trackData)
		{
            ModelUtil.CopyToArray<DitchTrackTypeTrackData, IDitchTrackData>(ref this._TrackData, trackData,
				new ModelUtil.TypeCreator<IDitchTrackData, DitchTrackTypeTrackData>(DitchTrackTypeTrackData.Create));
			_trackData = new List<IDitchTrackData>(trackData);
		}

		internal static DitchTrackType Create(IDitchTrack entity)
		{
			if (!(entity is DitchTrackType))
				return ModelUtil.CreateShallowCopy<DitchTrackType>(entity);
			return (DitchTrackType)((DitchTrackType)entity).MemberwiseClone();
		}
	}

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DitchTrackTypeTrackData : EntityReplicationNamedType, IDitchTrackData
    {
        const int HeadingRepTag = 73;
        const int EastShiftComponentRepTag = 127;
        const int NorthShiftComponentRepTag = 128;

        private ISpatialValueDouble _slope;
        private ISpatialShapeLayer _shapeLayer;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrEastShiftComponent;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrNorthShiftComponent;
        [System.Xml.Serialization.XmlElementAttribute("APoint", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Point _APoint;
        [System.Xml.Serialization.XmlElementAttribute("BPoint", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Point _BPoint;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrHeading;
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DefinedTypeRepresentationValue dtSignalType;
        [System.Xml.Serialization.XmlElementAttribute("MBR", Namespace = "urn:schemas-rallaria-com:SpatialTypes")]
        public MBRType _MBR;
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong numberOfSegments;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberOfSegmentsSpecified;

        public DitchTrackTypeTrackData()
        {
        }

        public DitchTrackTypeTrackData(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
        }

        [System.Xml.Serialization.XmlIgnore]
        public long NumberOfSegments
        {
            get
            {
                if (!numberOfSegmentsSpecified) return -1;
                return (long)numberOfSegments;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");

                numberOfSegments = (ulong)value;
                this.numberOfSegmentsSpecified = true;
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMBR MBR
        {
            get
            {
                return _MBR;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "MBR");
                _MBR = MBRType.Create(value);
                SignalChange();
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint APoint
        {
            get
            {
                return _APoint;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "A_Point");
                _APoint = Point.Create(value);
                SignalChange();
            }
        }
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [System.Xml.Serialization.XmlIgnore]
        public ISpatialPoint BPoint
        {
            get
            {
                return _BPoint;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "B_Point");
                _BPoint = Point.Create(value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public DefinedTypeValue SignalType
        {
            get { return ModelUtil.CreateDefinedTypeVal(this.dtSignalType); }
            set { ModelUtil.SetType(ref this.dtSignalType, value); SignalChange(); }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber Heading
        {
            get { return ModelUtil.CreateVariableNum(this.vrHeading); }
            set
            {
                ModelUtil.VerifyNotNull(value, "Heading");
                ModelUtil.SetType(ref this.vrHeading, value);
                SignalChange();
            }
        }

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public VariableNumber EastShiftComponent
        {
            get { return ModelUtil.CreateVariableNum(this.vrEastShiftComponent); }
            set
            {
                ModelUtil.VerifyNotNull(value, "EastShiftComponent");
                ModelUtil.SetType(ref this.vrEastShiftComponent, value);
                SignalChange();
            }
        }

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public VariableNumber NorthShiftComponent
        {
            get { return ModelUtil.CreateVariableNum(this.vrNorthShiftComponent); }
            set
            {
                ModelUtil.VerifyNotNull(value, "NorthShiftComponent");
                ModelUtil.SetType(ref this.vrNorthShiftComponent, value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore]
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

        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueDouble Slope
        {
            get { return _slope; }
            set { _slope = value; SignalChange(); }
        }

        public void ImportSpatialLayer()
        {
            throw new NotSupportedException();
        }

        public void ExportSpatialLayer()
        {
            throw new NotSupportedException();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (this.vrEastShiftComponent == null)
                errors.Add(ModelUtil.FormValidationError("IDitchTrackData", String.Format(Strings.ParamIsNullErrorFmt, "EastShiftComponent")));
            if (this.vrNorthShiftComponent == null)
                errors.Add(ModelUtil.FormValidationError("IDitchTrackData", String.Format(Strings.ParamIsNullErrorFmt, "NorthShiftComponent")));
            if (this.vrHeading == null)
                errors.Add(ModelUtil.FormValidationError("IDitchTrackData", String.Format(Strings.ParamIsNullErrorFmt, "Heading")));

            if (!ModelUtil.RepresentationMatches(this.EastShiftComponent, DitchTrackTypeTrackData.EastShiftComponentRepTag))
                errors.Add(ModelUtil.FormValidationError("IDitchTrackData.EastShiftComponent",
                    String.Format(Strings.InvalidRepDomainIdErrorFmt,
                        ModelUtil.GetRepDomainId(this.EastShiftComponent), ModelUtil.GetRepDomainId(DitchTrackTypeTrackData.EastShiftComponentRepTag))));
            if (!ModelUtil.RepresentationMatches(this.NorthShiftComponent, DitchTrackTypeTrackData.NorthShiftComponentRepTag))
                errors.Add(ModelUtil.FormValidationError("IDitchTrackData.NorthShiftComponent",
                    String.Format(Strings.InvalidRepDomainIdErrorFmt,
                        ModelUtil.GetRepDomainId(this.NorthShiftComponent), ModelUtil.GetRepDomainId(DitchTrackTypeTrackData.NorthShiftComponentRepTag))));
            if (!ModelUtil.RepresentationMatches(this.Heading, DitchTrackTypeTrackData.HeadingRepTag))
                errors.Add(ModelUtil.FormValidationError("IDitchTrackData.Heading",
                    String.Format(Strings.InvalidRepDomainIdErrorFmt,
                        ModelUtil.GetRepDomainId(this.Heading), ModelUtil.GetRepDomainId(DitchTrackTypeTrackData.HeadingRepTag))));

            return (errors.Count == 0);
        }

        internal static DitchTrackTypeTrackData Create(IDitchTrackData entity)
        {
            if (!(entity is DitchTrackTypeTrackData))
                return ModelUtil.CreateShallowCopy<DitchTrackTypeTrackData>(entity);
            return (DitchTrackTypeTrackData)((DitchTrackTypeTrackData)entity).MemberwiseClone();
        }
    }
}
