namespace RallaRia.EIC.ModelsImpl.RCD
{
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.RepresentationSystem;
    using RallaRia.RepresentationSystem.Units;
    using RallaRia.UnitSystem;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [DesignerCategory("code")]
    public  class ProductMixUseType : RallaRia.EIC.Models.RCD.Log.IProductMixUse, ITargetStreamProcessor {
        
        [XmlElement("Carrier")]
        public ProductMixUseTypeCarrier _Carrier;
        
        [XmlElement("ProductMixComponent")]
        public ProductMixUseTypeProductMixComponent[] _ProductMixComponent;
        
        [XmlElement("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string productMixTemplateRef;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool locked;

        private IProductMix _template;

        public ProductMixUseType()
        {
            this.locked = false;
        }

        // methods -------------------

        #region IProductMixUse Members

        [XmlIgnore]
        public bool Locked
        {
            get { return this.locked; }
            set
            {
                this.locked = value;
            }
        }

        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber SolutionRate
        {
            get { return ModelUtil.GetSolutionRateFromModel(this._SolutionRate); }
            set
            {
                ModelUtil.AssertNotNull(value, "SolutionRate");
                ModelUtil.SetSolutionRateInModel(ref this._SolutionRate, value);
            }
        }

        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Product Mix Template")]
        public IProductMix Template
        {
            get { return this._template; }
            set
            {
                this._template = value;
                this.productMixTemplateRef = (value != null) ? ModelUtil.GuidToString(value.ID) : null;
            }
        }

        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Product Mix Carrier")]
        public IProductMixCarrier MixCarrier
        {
            get { return this._Carrier; }
            set { this._Carrier = ProductMixUseTypeCarrier.CreateFrom(value); }
        }

        [XmlIgnore]
        [TypeConverterAttribute(typeof(CollectionConverter<IProductMixComponent>))]
        [DisplayName("Product Mix Components")]
        public IList<IProductMixComponent> Components
        {
            get { return (IList<IProductMixComponent>)ModelUtil.InterfacesFromClasses<IProductMixComponent>(_ProductMixComponent); }
            set
            {
                ModelUtil.AssertNotNull(value, "Components");
                ModelUtil.ListToPublicArrayCache<ProductMixUseTypeProductMixComponent, IProductMixComponent>(ref this._ProductMixComponent, value,
                    new ModelUtil.TypeCreatorUsingClassViaInterface<IProductMixComponent, ProductMixUseTypeProductMixComponent>(ProductMixUseTypeProductMixComponent.CreateFrom));
            }
        }

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(ISetup setup)
        {
            if(this._Carrier != null)
                this._Carrier.SetReferences(setup);
            if (this._ProductMixComponent != null)
            {
                foreach (ProductMixUseTypeProductMixComponent productMixUseTypeProductMixComponent in this._ProductMixComponent)
                    productMixUseTypeProductMixComponent.SetReferences(setup);
            }
            if(this.productMixTemplateRef != null)
                this._template = setup.FindProductMix(new Guid(this.productMixTemplateRef));
            ModelUtil.VerifyRepresentationInModel(this._SolutionRate);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if(this._Carrier != null)
            {
                if(!this._Carrier.ValidateReferences(errors))
                    return false;
            }
            if (this._ProductMixComponent != null)
            {
                foreach (ProductMixUseTypeProductMixComponent productMixUseTypeProductMixComponent in this._ProductMixComponent)
                {
                    if (!productMixUseTypeProductMixComponent.ValidateReferences(errors))
                        return false;
                }
            }
            return true;
        }
        #endregion
    }
}
