#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.ContractorDoc;
    using RallaRia.EIC.ModelsImpl;
    using RallaRia.RepresentationSystem;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:TankFillCalculator")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ProductMixComponentAmountUsedType : ProductMixComponentType, ITankMixCarrier, ITankMixComponent, IProductAmountUse
    {
        
        /// <remarks/>
        public VariableRepresentationValueType vrProvidedAmountUse;
        
        /// <remarks/>
        public VariableRepresentationValueType vrRateUse;
        
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public override VariableNumber SolutionRate
        {
            get
            {
                return null;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        
        private VariableNumber _rateUse;

        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber RateUse
        {
            get { return _rateUse; }
        }

        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber ProvidedAmountUse
        {
            get { return _providedAmountUse; }
        }
        
        private VariableNumber _providedAmountUse;

        public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
        {
            base.SetReferences(setup);

            _rateUse            = ModelUtil.CreateVariableNum(vrRateUse);
            _providedAmountUse  = ModelUtil.CreateVariableNum(vrProvidedAmountUse);

            ClearNamespaces();
        }

        private void ClearNamespaces()
        {
            ModelUtil.ClearNamespace(vrProvidedAmountUse);
            ModelUtil.ClearNamespace(vrRateUse);
        }
    }
}

#pragma warning restore 1591
