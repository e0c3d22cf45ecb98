using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Attributes.Grid;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;

// Suppress CS1591 warnings
#pragma warning disable 1591
namespace RallaRia.EIC.ModelsImpl.RCD
{
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SetupTypeImplement : EquipmentType, IImplement {
        
        private IImplementType _type;

        private IImplementModel _model;

        [System.Xml.Serialization.XmlElementAttribute("ImplementDefinition")]
        public ImplementDefinition _ImplementDefinition;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string implementTypeRef;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string implementModelRef;
        
        public SetupTypeImplement() {
        }
        
        public SetupTypeImplement(Guid id, Guid hostID, IImplementType type) : 
                base(id, hostID) {
            ModelUtil.CheckParamNotNull(type, "type");
            this._type = type;
            this.implementTypeRef = ModelUtil.GUIDToLowerString(type.ID);
        }
        
        [DisplayName("Serial Number")]
        [XmlIgnore()]
        public string SerialNumber {
            get {
                return this.serialNumber;
            }
            set {
                ModelUtil.CheckParamNotNull(value, "SerialNumber");
                this.serialNumber = value;
                this.SignalChange();
            }
        }
        
        [XmlIgnore()]
        [DisplayName("Implement Model")]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementModel EquipmentModel {
            get {
                return this._model;
            }
            set {
                this._model = value;
                this.implementModelRef = ((value == null) ? null : ModelUtil.GUIDToLowerString(value.ID));
                this.SignalChange();
            }
        }
        
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Implement Type")]
        [XmlIgnore]
        public IImplementType EquipmentType {
            get {
                return this._type;
            }
        }
        
        [DisplayName("Implement Definition")]
        [XmlIgnore()]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementDefinition EquipmentDefinition {
            get {
                return this._ImplementDefinition;
            }
            set {
                this._ImplementDefinition = ((value == null) ? null : ImplementDefinition.Copy(value));
                this.SignalChange();
            }
        }

        internal static void Set(SetupTypeImplement dest, SetupTypeImplement src) {
            RallaRia.EIC.ModelsImpl.RCD.EquipmentType.Set(dest, src);
            dest._type = src._type;
            dest._model = src._model;
            dest._ImplementDefinition = src._ImplementDefinition;
            dest.implementModelRef = src.implementModelRef;
            dest.implementTypeRef = src.implementTypeRef;
        }

        internal static SetupTypeImplement Copy(IImplement source) {
            SetupTypeImplement copy = new SetupTypeImplement();
            SetupTypeImplement.Set(copy, ((SetupTypeImplement)(source)));
            return copy;
        }
        
        public override void SetReferences(ISetup setup) {
            ModelUtil.CheckParamNotNull(setup, "setup");
            foreach (IImplementType _type in setup.ImplementTypes) {
                if ((_type.ID == new System.Guid(this.implementTypeRef))) {
                    this._type = _type;
                    break;
                }
            }
            if ((this.implementModelRef != null)) {
                foreach (IImplementModel _model in setup.ImplementModels) {
                    if ((_model.ID == new System.Guid(this.implementModelRef))) {
                        this._model = _model;
                        break;
                    }
                }
            }
            if ((this._ImplementDefinition != null)) {
                this._ImplementDefinition.SetReferences(setup);
            }
        }
        
        public override bool ValidateReferences(ICollection<string> errors) {
            if (!base.ValidateReferences(errors)) {
                return false;
            }
            if ((this._type == null)) {
                errors.Add(ModelUtil.GetKeyValueString(this.ID.ToString(), "IImplement", "Missing implement type."));
                return false;
            }
            if (((this.implementModelRef != null) 
                        && (this._model == null))) {
                errors.Add(ModelUtil.GetKeyValueString(this.ID.ToString(), "IImplement", "Missing implement model."));
                return false;
            }
            if (((this._ImplementDefinition != null) 
                        && !this._ImplementDefinition.ValidateReferences(errors))) {
                return false;
            }
            return true;
        }
    }
}
#pragma warning restore 1591
