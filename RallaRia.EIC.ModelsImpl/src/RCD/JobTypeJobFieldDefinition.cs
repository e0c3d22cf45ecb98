namespace RallaRia.EIC.ModelsImpl.RCD {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using RallaRia.EIC.ModelsImpl;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.RepresentationSystem;
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    public class JobTypeJobFieldDefinition : JobFieldRefType, IJobFieldDefinition {
        
        private const int _plannedAreaRepTag = 11;
        
        [XmlElement()]
        public VariableRepresentationValueType vrPlannedFieldArea;
        
        [XmlElement("Notes")]
        public string _Notes;
        
        [XmlElement("PrescriptionLayerRef")]
        public JobTypeJobFieldDefinitionPrescriptionLayerRef _PrescriptionLayerRef;
        
        [XmlAttribute()]
        public int fieldSequence;
        
        [XmlIgnore()]
        [DisplayName("Planned Field Area")]
        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber PlannedFieldArea {
            get {
                return ModelUtil.DecodeVariableNumber(this.vrPlannedFieldArea);
            }
            set {
                ModelUtil.CheckParameterForNull(value, "PlannedFieldArea");
                ModelUtil.CheckForOperandType(value, _plannedAreaRepTag, "PlannedFieldArea");
                ModelUtil.EncodeVariableNumber(ref this.vrPlannedFieldArea, value);
            }
        }
        
        [XmlIgnore()]
        public string Notes {
            get {
                return this._Notes;
            }
            set {
                ModelUtil.CheckParameterForNull(value, "Notes");
                if ((value.Length > 254)) {
                    throw new System.ArgumentOutOfRangeException("Notes", string.Format(RallaRia.EIC.ModelsImpl.ModelsImpl.StringTooBigErrorFmt, "Notes", 254));
                }
                this._Notes = value;
            }
        }
        
        [XmlIgnore()]
        [DisplayName("Field Sequence")]
        public int FieldSequence {
            get {
                return this.fieldSequence;
            }
            set {
                if ((value < 0)) {
                    throw new System.ArgumentOutOfRangeException("FieldSequence");
                }
                this.fieldSequence = value;
            }
        }
        
        [DisplayName("Prescription Layer Reference")]
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IJobPrescriptionLayerReference PrescriptionLayerReference {
            get {
                return this._PrescriptionLayerRef;
            }
            set {
                this._PrescriptionLayerRef = ((value != null) 
                            ? JobTypeJobFieldDefinitionPrescriptionLayerRef.FromInterface(value) : null);
            }
        }
        
        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if (!(base.ValidateReferences(errors))) {
                return false;
            }
            if ((this.vrPlannedFieldArea == null)) {
                errors.Add(ModelUtil.MakeProcessingError("IJobFieldDefinition", string.Format(RallaRia.EIC.ModelsImpl.ModelsImpl.ParamIsNullErrorFmt, "PlannedFieldArea")));
                return false;
            }
            if (!(ModelUtil.IsRightRepresentation(this.PlannedFieldArea, _plannedAreaRepTag))) {
                errors.Add(ModelUtil.MakeProcessingError("IJobFieldDefinition.PlannedFieldArea", string.Format(RallaRia.EIC.ModelsImpl.ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepresentationDomainID(this.PlannedFieldArea), ModelUtil.GetRepresentationDomainID(_plannedAreaRepTag))));
                return false;
            }
            return true;
        }
        
        internal static JobTypeJobFieldDefinition FromInterface(IJobFieldDefinition instance) {
            JobTypeJobFieldDefinition serializable = new JobTypeJobFieldDefinition();
            JobTypeJobFieldDefinition.SetValue(serializable, ((JobTypeJobFieldDefinition)(instance)));
            return serializable;
        }
        
        internal static void SetValue(JobTypeJobFieldDefinition toSet, JobTypeJobFieldDefinition toCopy) {
            JobFieldRefType.Set(toSet, toCopy);
            toSet.vrPlannedFieldArea = toCopy.vrPlannedFieldArea;
            toSet._Notes = toCopy._Notes;
            toSet._PrescriptionLayerRef = toCopy._PrescriptionLayerRef;
            toSet.fieldSequence = toCopy.fieldSequence;
        }
    }
}
