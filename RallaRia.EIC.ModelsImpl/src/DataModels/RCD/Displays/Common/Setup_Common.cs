namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public partial class SetupTypeParticipant : IRcdEntityProcessor {
        [System.Xml.Serialization.XmlElementAttribute("Operator", typeof(OperatorType))]
        [System.Xml.Serialization.XmlElementAttribute("Client", typeof(ParticipantType))]
        public ParticipantType _Item;

        public virtual void SetReferences() {
            if (_Item!=null) {
                _Item.SetReferences();
            }
        }
        public virtual void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup) {
            if (_Item!=null) {
                _Item.SetReferences(setup);
            }
        }

        public virtual bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            return _Item==null || 
                   _Item.ValidateReferences(errors);
        }
    }
}    
    
    
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public partial class SetupTypeFarm : EntityReplicationNamedStateType, RallaRia.EIC.Models.RCD.Setup.IFarm {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string clientRef;

        private RallaRia.EIC.Models.RCD.Setup.IClient _client;


        public SetupTypeFarm() {}
        public SetupTypeFarm(System.Guid id, System.Guid hostID,
                          RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base (id,hostID,licensedFeatures) {
        }


        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IClient Client {
            get { return _client; }
            set {
                ModelUtil.VerifyNotNull(value, "Client");

                _client = ParticipantType.Create(value);
                clientRef = ModelUtil.ConvertGuid(value.ID);
                SignalChange();
            }
        }

        internal static SetupTypeFarm Create(RallaRia.EIC.Models.RCD.Setup.IFarm entity)
        {
            var instance =
                (SetupTypeFarm) (((SetupTypeFarm) (object) entity).MemberwiseClone());
            return (instance);
        }

        public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup) {
            base.SetReferences(setup);
			
            if (clientRef != null) {
                _client = setup.FindClient(new System.Guid(clientRef));
            }
        }

        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            base.ValidateReferences(errors);
			
			if (_client==null) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IFarm", "Missing client."));
            }

			return 0==errors.Count;
		}
	}
}    
    
    
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public partial class SetupTypeField : FieldType, RallaRia.EIC.Models.RCD.Setup.IField, RallaRia.EIC.Models.RCD.Setup.ILandUnit {
		public SetupTypeField() {}
        public SetupTypeField(System.Guid id, System.Guid hostID,
                          RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base (id,hostID,licensedFeatures)
        {
			this.active = true;
        }

        internal static SetupTypeField Create(RallaRia.EIC.Models.RCD.Setup.IField entity) {
            return ((SetupTypeField)((SetupTypeField) (object) entity).MemberwiseClone());
        }
    }
}    
    
    
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public partial class SetupTypeFertilizerType : EntityReplicationNamedType, RallaRia.EIC.Models.RCD.Setup.IProductType, RallaRia.EIC.Models.RCD.IReferenceID {
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public int refAttributeID;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refAttributeIDSpecified;
        
        public SetupTypeFertilizerType() {}
        public SetupTypeFertilizerType(System.Guid id, System.Guid hostID,
                                       RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base (id,hostID,licensedFeatures)
        {
			this.refAttributeID = -1;
			this.refAttributeIDSpecified = false;
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.DisplayName("Reference ID")]
        public int RefID {
            get {
                return (refAttributeIDSpecified) ? refAttributeID : -1;
            }
            set {
                this.refAttributeID = value;
                this.refAttributeIDSpecified = (-1 != value);
                SignalChange();
            }
        }

        internal static SetupTypeFertilizerType Create(RallaRia.EIC.Models.RCD.Setup.IProductType entity)
        {
            var instance =
                (SetupTypeFertilizerType) (((SetupTypeFertilizerType) (object) entity).MemberwiseClone());
            return (instance);
        }
    }
}    
    
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public partial class SetupTypeChemicalType : EntityReplicationNamedType, RallaRia.EIC.Models.RCD.Setup.IProductType, RallaRia.EIC.Models.RCD.IReferenceID {
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public int refAttributeID;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refAttributeIDSpecified;
        
        public SetupTypeChemicalType() {
			this.refAttributeID = -1;
			this.refAttributeIDSpecified = false;
        }
        public SetupTypeChemicalType(System.Guid id, System.Guid hostID,
                                     RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base (id,hostID,licensedFeatures)
        {
			this.refAttributeID = -1;
			this.refAttributeIDSpecified = false;
        }

        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.DisplayName("Reference ID")]
        public int RefID {
            get {
                return (refAttributeIDSpecified) ? refAttributeID : -1;
            }
            set {
                this.refAttributeID = value;
                this.refAttributeIDSpecified = (-1 != value);
                SignalChange();
            }
        }


        internal static SetupTypeChemicalType Create(RallaRia.EIC.Models.RCD.Setup.IProductType entity)
        {
            var instance =
                (SetupTypeChemicalType) (((SetupTypeChemicalType) (object) entity).MemberwiseClone());
            return (instance);
        }
    }
}    
    
    
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SetupTypeProducts {
        [System.Xml.Serialization.XmlElementAttribute("Chemical")]
        public SetupTypeProductsChemical[] _Chemical;

        [System.Xml.Serialization.XmlElementAttribute("Fertilizer")]
        public SetupTypeProductsFertilizer[] _Fertilizer;

        [System.Xml.Serialization.XmlElementAttribute("Crop")]
        public SetupTypeProductsCrop[] _Crop;

        [System.Xml.Serialization.XmlElementAttribute("ProductMix")]
        public ProductMixType[] _ProductMix;

        [System.Xml.Serialization.XmlElementAttribute("TankFillCalculatorMix")]
        public TankFillCalculatorMixType[] _TankFillCalculatorMix;
    }
}    
    
    
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public partial class SetupTypeProductsChemical : ChemicalType, RallaRia.EIC.Models.RCD.Setup.IChemical {
        public SetupTypeProductsChemical() {}
        public SetupTypeProductsChemical(System.Guid id, System.Guid hostID,
                                         RallaRia.EIC.Models.RCD.Setup.IProductType chemType,
                                         RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)

            : base (id,hostID,chemType,licensedFeatures)
        {
			this.chemicalTypeRef = ModelUtil.ConvertGuid(chemType.ID);
        }


        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.DisplayName("Chemical Type")]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IProductType ChemicalType {
            get { return ProdType; }
        }

        internal static SetupTypeProductsChemical Create(RallaRia.EIC.Models.RCD.Setup.IChemical entity) {
            var instance =
                (SetupTypeProductsChemical) (((SetupTypeProductsChemical) (object) entity).MemberwiseClone());
            return (instance);
        }

       public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup) {
          base.SetReferences(setup);		

		  if (this.chemicalTypeRef != null) {
			  ProdType = setup.FindChemicalType(new System.Guid(this.chemicalTypeRef));
		  }
	   }

       public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
           if (!base.ValidateReferences(errors)) {
               return false;
           }

           if (ProdType == null) {
               errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IChemical", "Missing Chemical Type"));
               return false;
           }
          return true;
      }
    }
}    
    
    
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public partial class SetupTypeProductsFertilizer : FertilizerType, RallaRia.EIC.Models.RCD.Setup.IFertilizer {
        public SetupTypeProductsFertilizer() {}
        public SetupTypeProductsFertilizer(System.Guid id, System.Guid hostID,
                                           RallaRia.EIC.Models.RCD.Setup.IProductType fertType,
                                           RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)

            : base (id,hostID,fertType,licensedFeatures)
        {
			if (licensedFeatures == null)
			{
				throw new System.ArgumentNullException("licensedFeatures");
			}
			this.fertilizerTypeRef = ModelUtil.ConvertGuid(fertType.ID);
        }


        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.DisplayName("Fertilizer Type")]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IProductType FertilizerType {
            get { return ProdType; }
        }

        internal static SetupTypeProductsFertilizer Create(RallaRia.EIC.Models.RCD.Setup.IFertilizer entity) {
            var instance =
                (SetupTypeProductsFertilizer)(((SetupTypeProductsFertilizer) (object) entity).MemberwiseClone());
            return (instance);
        }

        public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup) {
		    base.SetReferences(setup);

	        if (this.fertilizerTypeRef != null) {
		      ProdType = setup.FindFertilizerType(new System.Guid(this.fertilizerTypeRef));
		    }
	    }

        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if (!base.ValidateReferences(errors)) {
                return false;
            }

            if ( ProdType == null ) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IFertilizer", "Missing Fertilizer Type"));
                return false;
            }
          return true;
      }
    }
}
