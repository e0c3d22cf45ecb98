using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    public class CurvedTrackLineType : SpatialItem, ICurvedTrackLine, ITargetStreamProcessor
    {
        private const int _latRepTag = 76;
        private const int _lonRepTag = 77;

        private const int _eastShiftComponentRepTag = 127;
        private const int _northShiftComponentRepTag = 128;

        private bool _fieldIDRequired;
        private Guid _fieldID;
        private ISpatialValueDouble _slope;

        [XmlElement]
        public VariableRepresentationValueType vrEastShiftComponent;

        [XmlElement]
        public VariableRepresentationValueType vrNorthShiftComponent;

        [XmlElement]
        public VariableRepresentationValueType vrReferenceLatitude;

        [XmlElement]
        public VariableRepresentationValueType vrReferenceLongitude;

        public CurvedTrackLineType() {}

        public CurvedTrackLineType(string cardPath, Guid id, Guid hostID)
            :
            base(cardPath, id, hostID)
        {
            FileName = getFileName();
        }

        [XmlIgnore]
        [DisplayName("Reference Point")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint RefPoint
        {
            set
            {
                ModelUtil.a(value, "RefPoint");
                // Set these repTags for converting the VR types to VariableNumbers
                ModelUtil.a(value.Longitude, _lonRepTag, "RefPoint.Longitude");
                ModelUtil.a(value.Latitude, _latRepTag, "RefPoint.Latitude");

                // Set the value of the VR types
                ModelUtil.a(ref vrReferenceLongitude, value.Longitude);
                ModelUtil.a(ref vrReferenceLatitude, value.Latitude);
                SignalChange();
            }

            get
            {
                if(vrReferenceLongitude != null && 
                   vrReferenceLatitude != null)
                {
                    // Perform conversions for variable representation
                    return new Point(ModelUtil.b(vrReferenceLongitude),
                                     ModelUtil.b(vrReferenceLatitude));
                }
                else
                {
                    return null;
                }
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber EastShiftComponent
        {
            set
            {
                ModelUtil.a(value, "EastShiftComponent");
                ModelUtil.a(value, _eastShiftComponentRepTag, "EastShiftComponent");
                ModelUtil.a(ref vrEastShiftComponent, value);
                SignalChange();
            }
            get
            {
                return ModelUtil.b(vrEastShiftComponent);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber NorthShiftComponent
        {
            set
            {
                ModelUtil.a(value, "NorthShiftComponent");
                ModelUtil.a(value, _northShiftComponentRepTag, "NorthShiftComponent");
                ModelUtil.a(ref vrNorthShiftComponent, value);
                SignalChange();
            }
            get
            {
                // Perform conversions for variable representation
                return ModelUtil.b(vrNorthShiftComponent);
            }
        }

        [XmlIgnore]
        [DisplayName("Shape Layer")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialShapeLayer ShapeLayer
        {
            set
            {
                ModelUtil.a(value, "ShapeLayer");
                SpatialLayer = value;
            }
            get { return SpatialLayer as ISpatialShapeLayer; }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueDouble Slope
        {
            set
            {
                _slope = value;
                SignalChange();
            }
            get
            {
                return _slope;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        internal Guid FieldID
        {
            set
            {
                _fieldID = value;
                SignalChange();
            }
            get
            {
                return _fieldID;
            }
        }

        internal static void Set(CurvedTrackLineType A_0, CurvedTrackLineType A_1)
        {
            SpatialItem.Set(A_0, A_1);

            A_0._fieldID = A_1._fieldID;
            A_0._slope = A_1._slope;
            A_0.vrEastShiftComponent = A_1.vrEastShiftComponent;
            A_0.vrNorthShiftComponent = A_1.vrNorthShiftComponent;
            A_0.vrReferenceLatitude = A_1.vrReferenceLatitude;
            A_0.vrReferenceLongitude = A_1.vrReferenceLongitude;
        }

        internal static CurvedTrackLineType Convert(ICurvedTrackLine A_0)
        {
            CurvedTrackLineType val = new CurvedTrackLineType();
            Set(val, (CurvedTrackLineType)A_0);
            return val;
        }

        public override void ImportSpatialLayer()
        {
            string spatialFilePath = GetSpatialFilePath();
            string text = spatialFilePath + ShapeFileExtension;
            if (IsValidSpatialFile(text))
            {
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(spatialFilePath, null, SpatialShapeLayerType.Unknown, true, ref _slope);
            }
        }

        public override void ExportSpatialLayer()
        {
            RCDSpatialLayerExporter.ExportShapeAsPoints(GetSpatialFilePath(), ShapeLayer, ref _slope, null, LayerExportMethod.Unknown);
        }

        public override System.IO.FileInfo[] GetAssociatedFiles()
        {
            return new System.IO.FileInfo[] { base.GetAssociatedFiles()[1] };
        }

        public void SetReferences(IFieldImportExportStream stream)
        {
            base.SetReferences(stream);
            _fieldIDRequired = true;
            if(stream.Field != null)
            {
                _fieldID = stream.Field.ID;
            }
            setRepTags();
        }

        public void SetReferences(IGlobalStream stream)
        {
            base.SetReferences(stream);
            setRepTags();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if(!base.ValidateReferences(errors)) return false;

            if(_fieldIDRequired)
            {
                if(_fieldID == Guid.Empty)
                {
                    errors.Add(ModelUtil.a(ID.ToString(), "ICurvedTrackLine",
                                           "Missing field ID."));
                    return false;
                }
            }

            if(vrEastShiftComponent == null)
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine",
                           String.Format(ModelsImpl.ParamIsNullErrorFmt,
                                         "EastShiftComponent")));
                return false;
            }

            if(vrNorthShiftComponent == null)
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine",
                           String.Format(ModelsImpl.ParamIsNullErrorFmt,
                                         "NorthShiftComponent")));
                return false;
            }

            if(vrReferenceLatitude == null)
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine",
                           String.Format(ModelsImpl.ParamIsNullErrorFmt,
                                         "RefPoint.Latitude")));
                return false;
            }

            if(vrReferenceLongitude == null)
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine",
                           String.Format(ModelsImpl.ParamIsNullErrorFmt,
                                         "RefPoint.Longitude")));
                return false;
            }

            if(ShapeLayer == null)
            {
                errors.Add(ModelUtil.a(ID.ToString(), "ICurvedTrackLine",
                                       String.Format(ModelsImpl.ParamIsNullErrorFmt,
                                       "ShapeLayer")));
                return false;
            }

            if(!ModelUtil.a(EastShiftComponent, _eastShiftComponentRepTag))
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine.EastShiftComponent",
                              String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                ModelUtil.b(EastShiftComponent), ModelUtil.a(_eastShiftComponentRepTag))));

                return false;
            }

            if(!ModelUtil.a(NorthShiftComponent, _northShiftComponentRepTag))
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine.NorthShiftComponent",
                              String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                ModelUtil.b(NorthShiftComponent), ModelUtil.a(_northShiftComponentRepTag))));
                return false;
            }

            if(!ModelUtil.a(RefPoint.Latitude, _latRepTag))
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine.RefPoint.Latitude",
                              String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                ModelUtil.b(RefPoint.Latitude), ModelUtil.a(_latRepTag))));
                return false;
            }

            if(!ModelUtil.a(RefPoint.Longitude, _lonRepTag))
            {
                errors.Add(ModelUtil.a("ICurvedTrackLine.RefPoint.Longitude",
                              String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                ModelUtil.b(RefPoint.Longitude), ModelUtil.a(_lonRepTag))));
                return false;
            }

            return true;
        }

        protected override string GetSpatialFilePath()
        {
            return _fieldID == Guid.Empty ?
                System.IO.Path.Combine(CardPath, FileName) :
                    System.IO.Path.Combine(CardPath, System.IO.Path.Combine(ModelUtil.a(_fieldID, true), FileName));
        }

        private void setRepTags()
        {
            ModelUtil.a(vrEastShiftComponent);
            ModelUtil.a(vrNorthShiftComponent);
            ModelUtil.a(vrReferenceLatitude);
            ModelUtil.a(vrReferenceLongitude);
        }

        private string getFileName()
        {
            return String.Format("CurvedTrackLine{0}", ModelUtil.a(ID));
        }
    }
}
