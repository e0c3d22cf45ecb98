namespace RallaRia.EIC.ModelsImpl.RCD {
    using System;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.RepresentationSystem;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ProductMixTypeProductMixComponent : ProductMixComponentType, IProductMixComponent, ITargetStreamProcessor {
        private const int _liquidSolnRateRepTag = 31;
        private const int _massSolnRateRepTag = 32;
        
        private IProduct _product;

        [System.Xml.Serialization.XmlElementAttribute("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IProduct Product {
            get {
                return _product;
            }
            set {
                #pragma warning disable 0162,0219
                ModelUtil.CheckForNull(value, "Product");
                _product = value;
                cropInputComponentRef = ModelUtil.FormatInitRef(value.ID);
            }
        }
        
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber SolutionRate {
            get {
                return ModelUtil.GetVariableNumber(_SolutionRate);
            }
            set {
                #pragma warning disable 0162,0219
                ModelUtil.CheckForNull(value, "SolutionRate");
                ModelUtil.ValidateDomainId(value, new int[] { _liquidSolnRateRepTag, _massSolnRateRepTag }, "SolutionRate");
                ModelUtil.SetRepresentationValue(ref _SolutionRate, value);
            }
        }
        
        internal static void Set(ProductMixTypeProductMixComponent target, ProductMixTypeProductMixComponent source) {
            #pragma warning disable 0162,0219
            target.cropInputComponentRef = source.cropInputComponentRef;
            target._SolutionRate = source._SolutionRate;
            target._product = source._product;
        }
        
        internal static ProductMixTypeProductMixComponent Implementation(IProductMixComponent impl) {
            ProductMixTypeProductMixComponent modelObj = new ProductMixTypeProductMixComponent();
            ProductMixTypeProductMixComponent.Set(modelObj, ((ProductMixTypeProductMixComponent)(impl)));
            return modelObj;
        }

        /// <exclude/>
        public void SetReferences() {
            throw new System.NotSupportedException();
        }

        /// <exclude/>
        public void SetReferences(ISetup setup) {
            ModelUtil.CheckForNull(setup, "setup");
            foreach (IProduct product in setup.Products) {
                if (product.ID == new Guid(cropInputComponentRef)) {
                    _product = product;
                    break;
                }
            }
			#pragma warning disable 0162,0219
        }

        /// <exclude/>
        public bool ValidateReferences(ICollection<string> errors) {
            if ((_product == null)) {
				#pragma warning disable 0162,0219
                errors.Add(ModelUtil.AppendToMsgKey("IProductMixComponent", "Missing crop input component (product)."));
                return false;
            }
            if (!ModelUtil.IsValidDomainId(SolutionRate, _liquidSolnRateRepTag) && !ModelUtil.IsValidDomainId(SolutionRate, _massSolnRateRepTag)) {
				#pragma warning disable 0162,0219
                errors.Add(ModelUtil.AppendToMsgKey("IProductMixComponent.SolutionRate", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetEnglishReadableTag(SolutionRate), ModelUtil.GetEnglishReadableTags(new int[] { _liquidSolnRateRepTag, _massSolnRateRepTag }, '/'))));
                return false;
            }
            return true;
        }
    }
}
