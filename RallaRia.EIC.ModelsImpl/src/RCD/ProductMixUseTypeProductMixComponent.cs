namespace RallaRia.EIC.ModelsImpl.RCD
{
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [DesignerCategory("code")]
    public class ProductMixUseTypeProductMixComponent : ProductMixComponentType, IProductMixComponent, ITargetStreamProcessor {
        
        [XmlElement("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;

        private IProduct _product;

        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IProduct Product
        {
            get { return this._product; }
            set
            {
                ModelUtil.AssertNotNull(value, "Product");
                this._product = value;
                this.cropInputComponentRef = ModelUtil.ToXmlString(value.ID);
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

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(ISetup setup)
        {
            ModelUtil.AssertNotNull(setup, "setup");
            foreach(IProduct product in setup.Products)
            {
                if(product.ID == new Guid(this.cropInputComponentRef))
                {
                    this._product = product;
                    break;
                }
            }
            ModelUtil.VerifyRepresentationInModel(this._SolutionRate);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if(this._product == null)
            {
                errors.Add(ModelUtil.ToErrorDescription("IProductMixComponent", "Missing Crop Input Component"));
                return false;
            }
            return true;
        }

        internal static ProductMixUseTypeProductMixComponent CreateFrom(IProductMixComponent pmc)
        {
            ProductMixUseTypeProductMixComponent retVal = new ProductMixUseTypeProductMixComponent();
            if(pmc.Product != null)
                retVal.Product = pmc.Product;
            if(pmc.SolutionRate != null)
                retVal.SolutionRate = pmc.SolutionRate;
            return retVal;
        }
    }

}
