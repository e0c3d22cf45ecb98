using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeMachine : EquipmentType, IMachine {
        #region Fields
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MachineDefinition")]
        public MachineDefinition _MachineDefinition;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string machineTypeRef;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string machineModelRef;

        private IMachineType _type;

        private IMachineModel _model;

        #endregion        

        #region Public

        ///<summary>Default constructor for serialization.</summary>
        public SetupTypeMachine()
            : base()
        {
            
        }

        public SetupTypeMachine(Guid id, Guid hostID, IMachineType type, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
            _type = type;
            this.machineTypeRef = ModelUtil.ConvertGuid(type.ID);
        }

        /// <remarks/>
        [DisplayName("Serial Number")]
        [XmlIgnore()]
        public string SerialNumber
        {
            get { return this.serialNumber; }

            set
            {
                ModelUtil.VerifyNotNull(value, "SerialNumber");
                this.serialNumber = value;
                SignalChange();
            }
        }


        ///<summary>Model of the machine.</summary>
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		[DisplayName("Machine Model")]
		public IMachineModel EquipmentModel
        {
            get { return _model; }
            set 
            {
                _model = value;
                machineModelRef = _model == null ? null : ModelUtil.ConvertGuid(_model.ID);
                SignalChange();
            }
        }

        ///<summary>Type of the machine.</summary>
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Machine Type")]
		[XmlIgnore]
		public IMachineType EquipmentType
        {
            get { return _type; }
        }

        ///<summary>Definition for the machine.</summary>
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[DisplayName("Machine Definition")]
		[XmlIgnore]
		public IMachineDefinition EquipmentDefinition
        {
            get { return _MachineDefinition; }
            set
            {
                _MachineDefinition = value == null ? null : MachineDefinition.Create(value);
                SignalChange();
            }
        }

        #endregion

        #region Internal

        internal static SetupTypeMachine Create(IMachine entity)
        {
            return (SetupTypeMachine)((SetupTypeMachine)entity).MemberwiseClone();
        }

        #endregion

        #region IEntityProcessor

        /// <summary>
        /// Sets the references.
        /// Should be called after the references are all resolved
        /// </summary>
        /// <param name="setup"></param>
        public override void SetReferences(ISetup setup)
        {
            _type = setup.FindMachineType(new Guid(machineTypeRef));
            if (machineModelRef != null)
            {
                _model = setup.FindMachineModel(new Guid(machineModelRef));
            }
            if (_MachineDefinition != null)
            {
                _MachineDefinition.SetReferences();
            }
        }

        /// <summary>
        /// Validates the references.
        /// Should be called after the references are all resolved
        /// </summary>
        /// <param name="errors">An ICollection of errors</param>
        /// <returns>True if validation passes, False if there are errors.</returns>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            // Validate the base references
            base.ValidateReferences(errors);

            if (_type == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IMachine", "Missing machine type."));
            }

            if (machineModelRef != null && _model == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IMachine", "Missing machine model."));
            }

            return errors.Count == 0;
        }


        #endregion
    }
}
