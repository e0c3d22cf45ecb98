using System;
using System.Collections.Generic;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.Spatial;
using RallaRia.RepresentationSystem;
using System.Xml.Serialization;



namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BenchmarkDataType : EntityReplicationNamedStateType, IBenchmarkElevation {

        private const int ElevationRepTag = 74;
        [System.Xml.Serialization.XmlElementAttribute("ControlPoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BenchmarkDataTypeControlPoint _ControlPoint;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrElevation;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime recordedDate;
        
        public BenchmarkDataType() {
        }
        
        public BenchmarkDataType(Guid id, Guid hostID, LicensedFeatures licensedFeatures) : 
                base(id, hostID, licensedFeatures)
        {
        }
        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IPoint ControlPoint {
            get {
                return _ControlPoint;
            }
            set {
                ModelUtil.VerifyNotNull(value, "ControlPoint");
                _ControlPoint = BenchmarkDataTypeControlPoint.Create(value);
                SignalChange();
            }
        }
        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber Elevation {
            get { return ModelUtil.CreateVariableNum(vrElevation); }
            set {
                ModelUtil.VerifyNotNull       (value, "Elevation");
                ModelUtil.VerifyRepresentation(value,  ElevationRepTag, "Elevation");
                ModelUtil.SetType(ref vrElevation, value);
                SignalChange();
            }
        }
        
        [XmlIgnore]
        public DateTime RecordedDate {
            get {
                return recordedDate;
            }
            set {
                recordedDate = value;
                SignalChange();
            }
        }

        public override void SetReferences()
        {
            base.SetReferences();
            _ControlPoint.SetReferences();
            ModelUtil.ClearNamespace(vrElevation);
        }

        public override bool ValidateReferences(ICollection<String> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }
            
            if (vrElevation == null)
            {
                errors.Add(ModelUtil.FormValidationError("IBenchmarkElevation", string.Format(Strings.ParamIsNullErrorFmt, "Elevation")));
                return false;
            }
            else if (!ModelUtil.RepresentationMatches(Elevation, ElevationRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IBenchmarkElevation", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(Elevation), ModelUtil.GetRepDomainId(ElevationRepTag))));
                return false;
            }
            
            return true;
        }

        internal static BenchmarkDataType Create(IBenchmarkElevation entity)
        {
            if (entity is BenchmarkDataType)
            {
                return (BenchmarkDataType)((BenchmarkDataType)entity).MemberwiseClone();
            }
            else
            {
                return ModelUtil.CreateShallowCopy<BenchmarkDataType>(entity);
            }
        }
    }
}
