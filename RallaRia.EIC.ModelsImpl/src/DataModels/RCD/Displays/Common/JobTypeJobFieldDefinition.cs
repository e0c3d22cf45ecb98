using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// Implementation of JobTypeJobFieldDefinition
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class JobTypeJobFieldDefinition : JobFieldRefType, RallaRia.EIC.Models.RCD.Setup.IJobFieldDefinition {

        private const int PlannedAreaRepTag = 11;

        public VariableRepresentationValueType vrPlannedFieldArea;

        public VariableRepresentationValueType vrProcessedFieldArea;

        [System.Xml.Serialization.XmlElementAttribute("Notes")]
        public string _Notes;

        [System.Xml.Serialization.XmlElementAttribute("PrescriptionLayerRef")]
        public JobTypeJobFieldDefinitionPrescriptionLayerRef _PrescriptionLayerRef;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int fieldSequence;

        [XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber PlannedFieldArea
        {
            get
            {
                Debug.Assert(vrPlannedFieldArea != null, "Critical: vrPlannedFieldArea can never be null");
                return ModelUtil.CreateVariableNum(vrPlannedFieldArea);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "PlannedFieldArea");
                ModelUtil.VerifyRepresentation(value, PlannedAreaRepTag, "PlannedFieldArea");
                ModelUtil.SetType(ref vrPlannedFieldArea, value);
            }
        }

        [XmlIgnore()]
        public string Notes
        {
            get { return this._Notes; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Notes");
                if (value.Length > 254) throw new ArgumentOutOfRangeException("value", String.Format(Strings.StringTooBigErrorFmt, "Notes", 254));
                _Notes = value;
            }
        }

        [XmlIgnore()]
        public int FieldSequence
        {
            get { return this.fieldSequence; }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                this.fieldSequence = value;
            }
        }

        [XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IJobPrescriptionLayerReference PrescriptionLayerReference
        {
            get { return this._PrescriptionLayerRef; }
            set { this._PrescriptionLayerRef = (value != null) ? JobTypeJobFieldDefinitionPrescriptionLayerRef.FromIJobPrescriptionLayerReference(value) : null; }
        }

        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (vrPlannedFieldArea == null)
            {
                errors.Add(ModelUtil.FormValidationError("IJobFieldDefinition", String.Format(Strings.ParamIsNullErrorFmt, "PlannedFieldArea")));
                return false;
            }
            else if (ModelUtil.RepresentationMatches(PlannedFieldArea, PlannedAreaRepTag) == false)
            {
                errors.Add(ModelUtil.FormValidationError("IJobFieldDefinition.PlannedFieldArea", String.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(PlannedFieldArea), ModelUtil.GetRepDomainId(PlannedAreaRepTag))));
                return false;
            }
            return errors.Count == 0;
        }

        public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
        {
            base.SetReferences(setup);
            ClearNamespaces();
        }

        internal static JobTypeJobFieldDefinition Create(RallaRia.EIC.Models.RCD.Setup.IJobFieldDefinition entity)
        {
            JobTypeJobFieldDefinition newEntity = (JobTypeJobFieldDefinition)((JobTypeJobFieldDefinition)entity).MemberwiseClone();
            return newEntity;
        }

        private void ClearNamespaces()
        {
            ModelUtil.ClearNamespace(vrPlannedFieldArea);
            ModelUtil.ClearNamespace(vrProcessedFieldArea);
        }

        public JobTypeJobFieldDefinition()
        {
        }
    }
}
