using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using System.Xml.Schema;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]    
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeImplement : EquipmentType, IImplement   
    {
        [XmlElementAttribute("ImplementDefinition")]
        public ImplementDefinition _ImplementDefinition;

        [XmlAttributeAttribute]
        public string implementTypeRef;

        [XmlAttributeAttribute]
        public string implementModelRef;

        [XmlAttributeAttribute]
        public string structureLabel;

        private IImplementType _type;
        private IImplementModel _model;
        private string _isoName;

        public SetupTypeImplement()
        {
        }

        public SetupTypeImplement(Guid id, Guid hostID, IImplementType type, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
            _type = type;
            implementTypeRef = ModelUtil.ConvertGuid(type.ID);
        }

        [XmlIgnore]
        [DisplayName("Serial Number")]
        public string SerialNumber
        {
            get{return serialNumber;}
            set 
            {  
                ModelUtil.VerifyNotNull(value, "SerialNumber");
                serialNumber = value;
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the Setup's ISO Name.  This is what some displays will send to the
        /// implement instead of the Setup's "Name" property when they discover what ISO
        /// calls the implement to be.
        /// </summary>
        [XmlIgnore]
        [DisplayName("ISO Name")]
        public string ISOName
        {
            get { return _isoName; }
            set
            {
                _isoName = value;
                SignalChange();
            }
        }
        
        #region IImplement Members

        /// <summary>
        /// Gets the implement model.
        /// </summary>
        /// <value>The implement model.</value>
        [XmlIgnore]
        [DisplayName("Implement Model")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementModel EquipmentModel
        {
            get { return _model; }
            set
            {
                _model = value;
                implementModelRef = (_model != null) ? ModelUtil.ConvertGuid(_model.ID) : null;
                SignalChange();
            }
        }

        /// <summary>
        /// Gets the implement type.
        /// </summary>
        /// <value>The implement type.</value>
        [XmlIgnore]
        [DisplayName("Implement Type")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementType EquipmentType
        {
            get { return _type; }
        }

        /// <summary>
        /// Gets the implement definition.
        /// </summary>
        /// <value>The implement definition.</value>
        [DisplayName("Implement Definition")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IImplementDefinition EquipmentDefinition
        {
            get { return _ImplementDefinition; }
            set
            {
                _ImplementDefinition = (value != null) ? ImplementDefinition.Create(value) : null;
                SignalChange();
            }
        }

        #endregion

        internal new static SetupTypeImplement Create(IImplement entity) 
        {
            // MemberwiseClone assuming there is nothing but simple members and non-collection references to other models.  
            // Clone if using collections and mutible sub-models are added.
            SetupTypeImplement impl = (SetupTypeImplement) (((SetupTypeImplement)entity).MemberwiseClone());
            return impl;
        }

      
         
        public override void SetReferences(ISetup setup)
        {
            _type = setup.FindImplementType(new Guid(implementTypeRef));
            if(implementModelRef != null)
            {
                _model = setup.FindImplementModel(new Guid(implementModelRef));
            }
            _isoName = _ISONAME;
            SetImplementDefinitionReference(setup);
        }

            
        protected virtual void SetImplementDefinitionReference(ISetup setup)
        {
            if (_ImplementDefinition != null)
            {
                _ImplementDefinition.SetReferences(setup);
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);
            if(_type == null) {errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IImplement", "Missing implement type."));}
            if(implementModelRef != null && _model == null) {errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IImplement", "Missing implement model."));}
            if(_ImplementDefinition != null) {_ImplementDefinition.ValidateReferences(errors);} 
            return errors.Count == 0;
        }
    }
}
