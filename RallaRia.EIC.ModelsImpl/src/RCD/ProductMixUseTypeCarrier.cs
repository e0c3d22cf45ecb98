using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ProductMixUseTypeCarrier : ProductMixComponentType, IProductMixCarrier, ITargetStreamProcessor
    {
        private IProduct _product;

        [System.Xml.Serialization.XmlElementAttribute("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;

        [XmlIgnore]
        [DisplayName( "Branded Crop" )]
        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public IProduct Product
        {
            get { return _product; }
            set { _product = value; cropInputComponentRef = value == null ? null : value.ID.ToString("B"); }
        }

        [XmlIgnore]
        [TypeConverter( typeof( ExpandableObjectWithoutDisplayConverter ) )]
        public VariableNumber SolutionRate
        {
            get { return ModelUtil.CloneMe( _SolutionRate ); }
            set { ModelUtil.CheckForNull( value, "SolutionRate" ); ModelUtil.SetInfo( ref _SolutionRate, value ); }
        }

        internal static void Set( ProductMixUseTypeCarrier toSet, ProductMixUseTypeCarrier toCopy )
        {
            toSet._product = toCopy._product;
            toSet.cropInputComponentRef = toCopy.cropInputComponentRef;
            toSet._SolutionRate = toCopy._SolutionRate;
        }
        internal static ProductMixUseTypeCarrier CreateMe( IProductMixCarrier toCopy )
        {
            ProductMixUseTypeCarrier ret = new ProductMixUseTypeCarrier();
            Set( ret, (ProductMixUseTypeCarrier)toCopy );
            return ret;
        }

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences( ISetup setup )
        {
            ModelUtil.CheckForNull( setup, "setup" );

            foreach ( IProduct product in setup.Products )
            {
                if ( product.ID == new Guid( this.cropInputComponentRef ) )
                {
                    _product = product;
                    break;
                }
            }

            ModelUtil.CheckReference(_SolutionRate);
        }

        public bool ValidateReferences( ICollection<string> errors )
        {
            if (_product == null)
            {
                errors.Add(ModelUtil.BuildValidationMessage("IProductMixCarrier", "Missing Crop Input Component"));
                return false;
            }

            return true;
        }
    }
}
