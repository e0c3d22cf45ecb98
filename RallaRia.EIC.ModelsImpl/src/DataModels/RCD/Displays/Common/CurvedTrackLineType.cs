using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class CurvedTrackLineType : SpatialItem, ICurvedTrackLine
    {

        private const int LatRepTag = 76;
        private const int LonRepTag = 77;
        private const int EastShiftComponentRepTag = 127;
        private const int NorthShiftComponentRepTag = 128;

        private ISpatialValueDouble _slope;
        string _name;

        public VariableRepresentationValueType vrEastShiftComponent;

        public VariableRepresentationValueType vrNorthShiftComponent;

        public VariableRepresentationValueType vrReferenceLatitude;

        public VariableRepresentationValueType vrReferenceLongitude;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        public CurvedTrackLineType() { }

        public CurvedTrackLineType(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, LicensedFeatures licensedFeatures, string name)
                :base(cardPath, displayInfo, id, hostId, licensedFeatures)
        {
            this._name = name;
            this.name = name;
            FileName = CreateFileName("CurveTrack");
        }

        #region Interface Implementation

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialPoint RefPoint
        {
            get 
            {
                if (vrReferenceLatitude == null || vrReferenceLongitude == null)
                {
                    return null;
                }

                return new Point(ModelUtil.CreateVariableNum(vrReferenceLongitude), ModelUtil.CreateVariableNum(vrReferenceLatitude)); 
            }
            set
            {

                ModelUtil.VerifyNotNull(value, "RefPoint");
                ModelUtil.VerifyRepresentation(value.Longitude, CurvedTrackLineType.LonRepTag, "RefPoint.Longitude");
                ModelUtil.VerifyRepresentation(value.Latitude, CurvedTrackLineType.LatRepTag, "RefPoint.Latitude");

                ModelUtil.SetType(ref this.vrReferenceLongitude, value.Longitude);
                ModelUtil.SetType(ref this.vrReferenceLatitude, value.Latitude);
                SignalChange();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber EastShiftComponent
        {
            get { return ModelUtil.CreateVariableNum(vrEastShiftComponent); }
            set
            {
                ModelUtil.VerifyNotNull(value, "EastShiftComponent");
                ModelUtil.VerifyRepresentation(value, CurvedTrackLineType.EastShiftComponentRepTag, "EastShiftComponent");
                
                ModelUtil.SetType(ref this.vrEastShiftComponent, value);
                SignalChange();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber NorthShiftComponent
        {
            get { return ModelUtil.CreateVariableNum(vrNorthShiftComponent); }
            set
            {

                ModelUtil.VerifyNotNull(value, "NorthShiftComponent");
                ModelUtil.VerifyRepresentation(value, CurvedTrackLineType.NorthShiftComponentRepTag, "NorthShiftComponent");

                ModelUtil.SetType(ref this.vrNorthShiftComponent, value);
                SignalChange();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialShapeLayer ShapeLayer
        {
            get { return SpatialLayer as ISpatialShapeLayer; }
            set { ModelUtil.VerifyNotNull(value, "ShapeLayer"); SpatialLayer = value; }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialValueDouble Slope
        {
            get { return _slope; }
            set { _slope = value; SignalChange();
            }
        }

        [XmlIgnore]
        public string Name
        {
            get 
            { 
                return _name;
            }
            set
            {
                _name = value;
                name = value;
                SignalChange();
            }
        }

        internal static CurvedTrackLineType Create(ICurvedTrackLine entity)
        {
            if (!(entity is CurvedTrackLineType))
            {
                return ModelUtil.CreateShallowCopy<CurvedTrackLineType>(entity);
            }
            return (CurvedTrackLineType)((CurvedTrackLineType)entity).MemberwiseClone();
        }

        public override void ImportSpatialLayer()
        {
            string basePath = GetSpatialFilePath();
            
            string shapeFile = basePath + ShapeFileExtension;
            if (IsValidSpatialFile(shapeFile))
            {
                ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(basePath, null, SpatialShapeLayerType.Point, true, ref _slope);
            }
        }

        public override void ExportSpatialLayer()
        {
            string basePath = GetSpatialFilePath();
            if (!IsValidSpatialDir(basePath))
            {
                return;
            }


            RCDSpatialLayerExporter.ExportShapeAsPoints(basePath, ShapeLayer, ref _slope, null, LayerExportMethod.SingleShapeSinglePartMultiPoints);
        }

        public override System.IO.FileInfo[] GetAssociatedFiles()
        {
            // return end file only.
            return new System.IO.FileInfo[] { base.GetAssociatedFiles()[1] };
        }

        public void SetReferences(IFieldImportExportStream stream)
        {
            base.SetReferences(stream as TargetStream);
            if (name != null)
            {
                _name = name;
            }
            this.SetFieldId(stream);
            this.ClearNamespaces();
        }

        public void SetReferences(IGlobalStream stream)
        {
            if (name != null)
            {
                _name = name;
            }
            base.SetReferences(stream as TargetStream);
            this.ClearNamespaces();
        }

        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (FieldIdIsSet && FieldID == System.Guid.Empty)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICurvedTrackLine", "Missing field ID."));
            }

            if (this.vrEastShiftComponent == null)
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine", String.Format(Strings.ParamIsNullErrorFmt, "EastShiftComponent")));
            }

            if (this.vrNorthShiftComponent == null)
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine", String.Format(Strings.ParamIsNullErrorFmt, "NorthShiftComponent")));
            }

            if (this.vrReferenceLatitude == null)
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine", String.Format(Strings.ParamIsNullErrorFmt, "RefPoint.Latitude")));
            }

            if (this.vrReferenceLongitude == null)
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine", String.Format(Strings.ParamIsNullErrorFmt, "RefPoint.Longitude")));
            }

            if (ShapeLayer == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICurvedTrackLine", String.Format(Strings.ParamIsNullErrorFmt, "ShapeLayer")));
            }

            if (!ModelUtil.RepresentationMatches(this.EastShiftComponent, CurvedTrackLineType.EastShiftComponentRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine.EastShiftComponent", String.Format(Strings.InvalidRepDomainIdErrorFmt,
                    ModelUtil.GetRepDomainId(this.EastShiftComponent),
                    ModelUtil.GetRepDomainId(CurvedTrackLineType.EastShiftComponentRepTag))));
            }

            if (!ModelUtil.RepresentationMatches(this.NorthShiftComponent, CurvedTrackLineType.NorthShiftComponentRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine.NorthShiftComponent", String.Format(Strings.InvalidRepDomainIdErrorFmt,
                ModelUtil.GetRepDomainId(this.NorthShiftComponent),
                ModelUtil.GetRepDomainId(CurvedTrackLineType.NorthShiftComponentRepTag))));
            }

            if (this.RefPoint != null && !ModelUtil.RepresentationMatches(this.RefPoint.Latitude, CurvedTrackLineType.LatRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine.RefPoint.Latitude", String.Format(Strings.InvalidRepDomainIdErrorFmt,
               ModelUtil.GetRepDomainId(this.RefPoint.Latitude),
               ModelUtil.GetRepDomainId(CurvedTrackLineType.LatRepTag))));
            }

            if (this.RefPoint != null && !ModelUtil.RepresentationMatches(this.RefPoint.Longitude, CurvedTrackLineType.LonRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("ICurvedTrackLine.RefPoint.Longitude", String.Format(Strings.InvalidRepDomainIdErrorFmt,
               ModelUtil.GetRepDomainId(this.RefPoint.Longitude),
               ModelUtil.GetRepDomainId(CurvedTrackLineType.LonRepTag))));
            }


            return errors.Count == 0;
        }

        #endregion

        #region Private Methods

        private void ClearNamespaces()
        {
            ModelUtil.ClearNamespace(this.vrEastShiftComponent);
            ModelUtil.ClearNamespace(this.vrNorthShiftComponent);
            ModelUtil.ClearNamespace(this.vrReferenceLatitude);
            ModelUtil.ClearNamespace(this.vrReferenceLongitude);
        }

        private void SetFieldId(IFieldEntity stream)
        {
            if (stream.Field != null)
            {
                FieldID = stream.Field.ID;
            }
        }

        #endregion
    }
}
