namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.RepresentationSystem;
    
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    public class OperationTypeOperationalValue : IOperationalValue, ITargetStreamProcessor {
        
        private RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance _instance;
        
        [XmlElement("UserDefinedTypeInstanceRef", typeof(EntityReplicationRefType))]
        [XmlElement("VariableRepresentationValue", typeof(VariableRepresentationValueType), Namespace="urn:schemas-rallaria-com:Representation")]
        [XmlElement("DefinedTypeRepresentationValue", typeof(DefinedTypeRepresentationValue1), Namespace="urn:schemas-rallaria-com:Representation")]
        public object _Item;
        
        [XmlIgnore()]
        [DisplayName("VR Value?")]
        public bool IsVariable {
            get {
                return _Item is VariableRepresentationValueType;
            }
        }

        [DisplayName("DT Value?")]
        [XmlIgnore()]
        public bool IsDefinedType {
            get {
                return _Item is DefinedTypeRepresentationValue1;
            }
        }
        
        [XmlIgnore()]
        [DisplayName("User DT Instance?")]
        public bool IsUserDefinedTypeInstance {
            get {
                return _Item is EntityReplicationRefType;
            }
        }
        
        [DisplayName("VR Value")]
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber VariableValue {
            get {
                return ModelUtil.CreateVariableNum(this._Item as VariableRepresentationValueType);
            }
            set {
                ModelUtil.VerifyNotNull(value, "VariableValue");
                this.SetOperationValue(value);
            }
        }

        [DisplayName("DT Value")]
        [XmlIgnore()]
        public RallaRia.RepresentationSystem.DefinedTypeValue DefinedTypeValue {
            get {
                return ModelUtil.CreateDefinedTypeVal(this._Item as DefinedTypeRepresentationValue1);
            }
            set {
                ModelUtil.VerifyNotNull(value, "DefinedTypeValue");
                this.SetOperationValue(value);
            }
        }
        
        [DisplayName("User DT Instance")]
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance UserDefinedTypeInstance {
            get {
                return this._instance;
            }
            set {
                ModelUtil.VerifyNotNull(value, "UserDefinedTypeInstance");
                this._instance = value;
                this._Item = new EntityReplicationRefType();
                ((EntityReplicationRefType)(this._Item)).eridRef = ModelUtil.ConvertGuid(this._instance.ID);
            }
        }
        
        public void SetReferences(ISetup setup) {
            ModelUtil.VerifyNotNull(setup, "setup");
            if ((this._Item != null)) {
                if ((this._Item is EntityReplicationRefType)) {
                    EntityReplicationRefType entityReplicationRefType = ((EntityReplicationRefType)(this._Item));
                    System.Collections.Generic.IEnumerator<RallaRia.EIC.Models.RCD.Setup.IUserDefinedType> enumerator = setup.UserDefinedTypes.GetEnumerator();
                    try {
                        while (enumerator.MoveNext()) {
                            RallaRia.EIC.Models.RCD.Setup.IUserDefinedType i = enumerator.Current;
                            System.Collections.Generic.IEnumerator<RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance> enumerator0 = i.Instances.GetEnumerator();
                            try {
                                while (enumerator0.MoveNext()) {
                                    RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance userDefinedTypeInstance = enumerator0.Current;
                                    if ((userDefinedTypeInstance.ID == new System.Guid(entityReplicationRefType.eridRef))) {
                                        this._instance = userDefinedTypeInstance;
                                        break;
                                    }
                                }
                            }
                            finally {
                                if ((enumerator0 != null)) {
                                    enumerator0.Dispose();
                                }
                            }
                        }
                    }
                    finally {
                        if ((enumerator != null)) {
                            enumerator.Dispose();
                        }
                    }
                }
            }
        }
        
        public void SetReferences() {
            throw new System.NotSupportedException();
        }
        
        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if ((this._instance == null)) {
                if ((this._Item != null)) {
                    if ((this._Item is EntityReplicationRefType)) {
                        errors.Add(ModelUtil.FormValidationError("IOperationalInfo", "Missing User-Defined Type Instance"));
                        return false;
                    }
                }
            }
            return true;
        }
        
        protected void SetOperationValue(object value) {
            this._instance = null;
            if ((value is RallaRia.RepresentationSystem.VariableNumber)) {
                {
                    ModelUtil.ClearNamespace(this._Item as VariableRepresentationValueType);
                    this._Item = new VariableRepresentationValueType();
                    ((VariableRepresentationValueType)(this._Item)).value = ((RallaRia.RepresentationSystem.VariableNumber)(value)).SourceValue;
                    ((VariableRepresentationValueType)(this._Item)).sourceUOM = ((RallaRia.RepresentationSystem.VariableNumber)(value)).SourceUnitOfMeasure.DomainID;
                    ((VariableRepresentationValueType)(this._Item)).variableRepresentation = (((RallaRia.RepresentationSystem.VariableNumber)(value)).Representation.DomainID);
                }
            }
            else {
                if ((value is RallaRia.RepresentationSystem.DefinedTypeValue)) {
                    ModelUtil.ClearNamespace(this._Item as DefinedTypeRepresentationValue);
                    this._Item = new DefinedTypeRepresentationValue1();
                    ((DefinedTypeRepresentationValue1)(this._Item)).value = (((RallaRia.RepresentationSystem.DefinedTypeValue)(value)).EnumerationMember.DomainID);
                    ((DefinedTypeRepresentationValue1)(this._Item)).definedTypeRepresentation = (((RallaRia.RepresentationSystem.DefinedTypeValue)(value)).Representation.DomainID);
                }
            }
        }
        
        internal static void SetValue(OperationTypeOperationalValue toSet, OperationTypeOperationalValue toCopy) {
            toSet._instance = toCopy._instance;
            toSet._Item = toCopy._Item;
        }
        
        internal static OperationTypeOperationalValue FromInterface(RallaRia.EIC.Models.RCD.Setup.IOperationalValue instance) {
            OperationTypeOperationalValue serializable = new OperationTypeOperationalValue();
            OperationTypeOperationalValue.SetValue(serializable, ((OperationTypeOperationalValue)(instance)));
            return serializable;
        }
    }
}
