namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.RepresentationSystem;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RecordedOperationTypePrescriptionUse : IPrescriptionUse, ITargetStreamProcessor {

        [System.Xml.Serialization.XmlElementAttribute("MeterRef")]
        public RecordedOperationTypePrescriptionUseMeterRef[] _MeterRef;

        [System.Xml.Serialization.XmlElementAttribute()]
        public DefinedTypeRepresentationColumn dtPrescriptionState;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string prescriptionRef;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double multiplier;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool multiplierSpecified;

        private List<IMeter> _meters = new List<IMeter>();

        // properties -----------------------

        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Prescription ID")]
        public Guid RxID
        {
            get
            {
                if (string.IsNullOrEmpty(this.prescriptionRef))
                    return Guid.Empty;
                return new Guid(this.prescriptionRef);
            }
        }

        [XmlIgnore]
        public double RxMultiplier
        {
            get { return this.multiplier; }
        }

        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Prescription State")]
        public RallaRia.RepresentationSystem.DefinedTypeColumn RxState
        {
            get { return ModelUtil.CreateDefinedTypeCol(this.dtPrescriptionState); }
        }

        [XmlIgnore]
        [TypeConverterAttribute(typeof(CollectionConverter<IMeter>))]
        public IList<IMeter> Meters
        {
            get { return this._meters.AsReadOnly(); }
        }

        // methods --------------

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(IList<IEquipmentConfiguration> equipConfigs)
        {
            if(this._MeterRef != null)
            {
                foreach(RecordedOperationTypePrescriptionUseMeterRef meterRef in this._MeterRef)
                    { IMeter meter = ModelUtil.FindMeter(meterRef.idRef, equipConfigs); if (meter != null) this._meters.Add(meter); }
            }
            ModelUtil.ClearNamespace(this.dtPrescriptionState);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
    }

}
