namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Enums;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
    public abstract class OperationType : ITargetStreamProcessor, IRcdEntityProcessor {
        
        internal delegate bool ProductVerifierHandler(Guid productID);

        private OperationType.ProductVerifierHandler _productVerifier;

        [System.Xml.Serialization.XmlElementAttribute()]
        public OperationTypeDtOperationClass dtOperationClass;
        
        [System.Xml.Serialization.XmlElementAttribute("OperationalValue")]
        public OperationTypeOperationalValue[] _OperationalValue;

        [System.Xml.Serialization.XmlElementAttribute("ProductUse")]
        public OperationTypeProductUse _ProductUse;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id;

        protected OperationType() {
        }
        
        protected OperationType(int taskID, RallaRia.RepresentationSystem.DefinedTypeValue operationClass) : 
                base() {
            if ((taskID < 0)) {
                throw new System.ArgumentOutOfRangeException("taskID");
            }
            if ((operationClass == null)) {
                throw new System.ArgumentNullException("operationClass");
            }
            this.id = taskID;
            this.dtOperationClass = new OperationTypeDtOperationClass();
            this.dtOperationClass.value = (((RallaRia.RepresentationSystem.Representation)(operationClass.EnumerationMember)).DomainID);
            this.dtOperationClass.definedTypeRepresentation = (operationClass.Representation.DomainID);
        }

        [System.Xml.Serialization.XmlIgnore]
        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                if ((value < 0)) {
                    throw new System.ArgumentOutOfRangeException("ID");
                }
                this.id = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [DisplayName("Operation Type")]
        public RallaRia.EIC.Models.RCD.Enums.OperationType Type
        {
            get {
                return OperationType.GetType(this.dtOperationClass);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [DisplayName("Operation Class")]
        [global::System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.DefinedTypeValue OperationClass {
            get {
                return ModelUtil.CreateDefinedTypeVal(this.dtOperationClass);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        [DisplayName("Operational Values")]
        [System.ComponentModel.TypeConverter(typeof(CollectionConverter<IOperationalValue>))]
        public IList<IOperationalValue> OperationalValues {
            get {
                return ModelUtil.CreateList<IOperationalValue>(this._OperationalValue);
            }

            set {
                ModelUtil.VerifyNotNull(value, "OperationType");
                ModelUtil.CopyToArray(ref this._OperationalValue, value, new ModelUtil.TypeCreator<IOperationalValue, OperationTypeOperationalValue>(OperationTypeOperationalValue.FromInterface));
            }
        }

        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.ComponentModel.TypeConverterAttribute(typeof(global::RallaRia.EIC.ModelsImpl.DataModels.ExpandableObjectWithoutDisplayConverter))]
        public Guid ProductID
        {
            get
            {
                if (this._ProductUse != null) {
                    return this._ProductUse.ProductID;
                }
                return Guid.Empty;
            }
            set
            {
                ModelUtil.VerifyNotEmpty(value, "ProductID");
                this._ProductUse = new OperationTypeProductUse();
                this._ProductUse.ProductID = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasProductID {
            get { return (this._ProductUse != null) && this._ProductUse.HasProductID; }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasProductInfo {
            get { return (this._ProductUse != null) && this._ProductUse.HasProductInfo; }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public IProductInfo ProductInfo {
            get { return (this._ProductUse != null) ? this._ProductUse.ProductInfo : null; }
            set {
                this._ProductUse = new OperationTypeProductUse();
                this._ProductUse.ProductInfo = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.Browsable(false)]
        internal OperationType.ProductVerifierHandler ProductVerifier {
            get {
                return this._productVerifier;
            }
            set {
                this._productVerifier = value;
            }
        }

        internal void SetOperationalValues(IList<IOperationalValue> operationalValues) {
            this.OperationalValues = operationalValues;
        }
        internal static void CopyFieldsFrom(OperationType dest, OperationType source) {
            dest._OperationalValue = source._OperationalValue;
            dest.dtOperationClass = source.dtOperationClass;
            dest._ProductUse = source._ProductUse;
            dest.id = source.id;
        }
        
        public void SetReferences(ISetup setup) {
            ModelUtil.VerifyNotNull(setup, "setup");
            if ((this._OperationalValue != null)) {
                OperationTypeOperationalValue[] _OperationalValueSet = this._OperationalValue;
                int _OperationalValueSetIndex = 0;
                for ( ; (_OperationalValueSetIndex < _OperationalValueSet.Length); _OperationalValueSetIndex = (_OperationalValueSetIndex + 1)) {
                    OperationTypeOperationalValue tempOperationalValue = _OperationalValueSet[_OperationalValueSetIndex];
                    tempOperationalValue.SetReferences(setup);
                }
            }
            if (this._ProductUse != null) {
                this._ProductUse.SetReferences();
            }
            ModelUtil.ClearNamespace(this.dtOperationClass);
        }

        public void SetReferences() {
            throw new System.NotSupportedException();
        }
        
        public bool ValidateReferences(ICollection<string> errors) {
            Guid tempProductID = this.ProductID;
            if ((tempProductID != Guid.Empty)) {
                if ((this.ProductExists(tempProductID) == false)) {
                    errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IOperation", "Missing product in setup with ID of " + tempProductID + "."));
                    return false;
                }
            }

            if ((this._OperationalValue != null)) {
                OperationTypeOperationalValue[] _OperationalValueSet = this._OperationalValue;
                int _OperationalValueSetIndex = 0;
                for ( ; (_OperationalValueSetIndex < _OperationalValueSet.Length); _OperationalValueSetIndex = (_OperationalValueSetIndex + 1)) {
                    OperationTypeOperationalValue tempOperationalValue = _OperationalValueSet[_OperationalValueSetIndex];
                    if ((tempOperationalValue.ValidateReferences(errors) == false)) {
                        return false;
                    }
                }
            }
            return true;
        }

        internal static RallaRia.EIC.Models.RCD.Enums.OperationType GetType(OperationTypeDtOperationClass operationClass) {
            return OperationType.GetType(operationClass.value, new List<IMeter>());
        }

        internal static RallaRia.EIC.Models.RCD.Enums.OperationType GetType(OperationTypeDtOperationClass operationClass, IList<IMeter> meters) {
            return OperationType.GetType(operationClass.value, meters);
        }

        internal static RallaRia.EIC.Models.RCD.Enums.OperationType GetType(RecordedOperationTypeDtOperationClass operationClass) {
            return OperationType.GetType(operationClass.value, new List<IMeter>());
        }

        internal static RallaRia.EIC.Models.RCD.Enums.OperationType GetType(RecordedOperationTypeDtOperationClass operationClass, IList<IMeter> meters) {
            return OperationType.GetType(operationClass.value, meters);
        }

        internal static RallaRia.EIC.Models.RCD.Enums.OperationType GetType(string type, IList<IMeter> meters) {
            switch (type) {
                case "dtiApplication":
                    return OperationType.ScanForApplicationTypeBySensors(meters);
                case "dtiHarvest":
                    return OperationType.ScanForHarvestTypeBySensors(meters);
                case "dtiOther":
                    return RallaRia.EIC.Models.RCD.Enums.OperationType.Other;
                case "dtiSeeding":
                    return OperationType.ScanForSeedingTypeBySensors(meters);
                case "dtiSurfaceWaterManagement":
                    return RallaRia.EIC.Models.RCD.Enums.OperationType.SurfaceWaterManagement;
                case "dtiTillage":
                    return RallaRia.EIC.Models.RCD.Enums.OperationType.Tillage;
            }
            throw new NotSupportedException(string.Format(ModelsImpl.InvalidEnumeratedTypeErrorFmt, type));
        }

        private static RallaRia.EIC.Models.RCD.Enums.OperationType ScanForApplicationTypeBySensors(IList<IMeter> meters) {
            RallaRia.EIC.Models.RCD.Enums.OperationType result = RallaRia.EIC.Models.RCD.Enums.OperationType.Application;
            IEquipmentElement tempEquipmentElement;
            RallaRia.RepresentationSystem.Representation tempRepresentation;
            foreach (IMeter tempMeter in meters) {
                tempEquipmentElement = tempMeter.MeasuredElement;
                if ((tempEquipmentElement == null)) {
                    tempEquipmentElement = tempMeter.MeteredElement;
                }
                if ((tempEquipmentElement == null)) {
                    tempEquipmentElement = tempMeter.ControlElement;
                }
                if ((tempEquipmentElement == null)) {
                    tempEquipmentElement = tempMeter.TargetElement;
                }
                if ((tempEquipmentElement != null) && tempEquipmentElement.IsVRColumn) {
                    tempRepresentation = tempEquipmentElement.Representation;
                    switch (tempRepresentation.DomainTag) {
                        case 44:
                        case 45:
                        case 46:
                        case 47:
                            return (result | RallaRia.EIC.Models.RCD.Enums.OperationType.Moisture);
                        case 48:
                        case 49:
                        case 50:
                        case 51:
                            return (result | RallaRia.EIC.Models.RCD.Enums.OperationType.CropQuality);
                    }
                }
            }
            return result;
        }

        private static RallaRia.EIC.Models.RCD.Enums.OperationType ScanForHarvestTypeBySensors(IList<IMeter> meters) {
            RallaRia.EIC.Models.RCD.Enums.OperationType result = RallaRia.EIC.Models.RCD.Enums.OperationType.Harvest;
            IEquipmentElement tempEquipmentElement;
            RallaRia.RepresentationSystem.Representation tempRepresentation;
            foreach (IMeter tempMeter in meters) {
                if (tempMeter.MeasuredElement != null) {
                    tempEquipmentElement = ((IEquipmentElement)(tempMeter.MeasuredElement));
                    if (tempEquipmentElement.IsVRColumn) {
                        tempRepresentation = tempEquipmentElement.Representation;
                        switch (tempRepresentation.DomainTag) {
                            case 36:
                                return (result | RallaRia.EIC.Models.RCD.Enums.OperationType.Yield);
                            case 40:
                                return (result | RallaRia.EIC.Models.RCD.Enums.OperationType.Speed);
                            case 186:
                            case 195:
                                return (result | RallaRia.EIC.Models.RCD.Enums.OperationType.SeedForceDownPressure);
                        }
                    }
                }
            }
            return result;
        }

        private static RallaRia.EIC.Models.RCD.Enums.OperationType ScanForSeedingTypeBySensors(IList<IMeter> meters) {
            RallaRia.EIC.Models.RCD.Enums.OperationType result = RallaRia.EIC.Models.RCD.Enums.OperationType.Seeding;
            IEquipmentElement tempEquipmentElement;
            RallaRia.RepresentationSystem.Representation tempRepresentation;
            foreach (IMeter tempMeter in meters) {
                tempEquipmentElement = tempMeter.MeasuredElement;
                if ((tempEquipmentElement == null)) {
                    tempEquipmentElement = tempMeter.MeteredElement;
                }
                if ((tempEquipmentElement == null)) {
                    tempEquipmentElement = tempMeter.ControlElement;
                }
                if ((tempEquipmentElement == null)) {
                    tempEquipmentElement = tempMeter.TargetElement;
                }
                if ((tempEquipmentElement != null) && tempEquipmentElement.IsVRColumn) {
                    tempRepresentation = tempEquipmentElement.Representation;
                    switch (tempRepresentation.DomainTag) {
                        case 54:
                        case 55:
                        case 56:
                        case 57:
                            return (result | RallaRia.EIC.Models.RCD.Enums.OperationType.Moisture);
                        case 58:
                        case 59:
                        case 60:
                        case 61:
                            return (result | RallaRia.EIC.Models.RCD.Enums.OperationType.Population);
                    }
                }
            }
            return result;
        }
        
        private bool ProductExists(Guid productID) {
            if ((this.ProductVerifier == null)) {
                return false;
            }
            return this.ProductVerifier(productID);
        }
    }
}
