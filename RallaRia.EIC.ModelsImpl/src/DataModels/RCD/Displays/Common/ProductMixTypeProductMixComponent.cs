#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.ModelsImpl;
    using RallaRia.RepresentationSystem;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ProductMixTypeProductMixComponent : ProductMixComponentType, IProductMixComponent, IRcdEntityProcessor
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;
        
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public override VariableNumber SolutionRate
        {
            get
            {
                return ModelUtil.CreateVariableNum(this._SolutionRate);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "SolutionRate");
                ModelUtil.SetType(ref this._SolutionRate, value);
            }
        }

        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);

            ModelUtil.ClearNamespace(_SolutionRate);
        }

        internal static ProductMixTypeProductMixComponent Create(IProductMixComponent entity)
        {
            return (ProductMixTypeProductMixComponent)((ProductMixTypeProductMixComponent)entity).MemberwiseClone();
        }
    }
}
#pragma warning restore 1591
