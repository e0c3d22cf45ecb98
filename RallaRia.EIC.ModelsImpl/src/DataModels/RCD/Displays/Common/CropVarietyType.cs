using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// see urn:schemas-rallaria-com:RCD:Setup
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public abstract class CropVarietyType : CropInputComponentType
    {

        [System.Xml.Serialization.XmlElementAttribute("DefaultLot")]
        public DefaultLotType _DefaultLot;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool treated;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool treatedSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute("GMO")]
        public bool _GMO;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _GMOSpecified;

        protected CropVarietyType() 
        {
            this.treated = this._GMO = false;


            this.treatedSpecified = this._GMOSpecified = true;
        }

        protected CropVarietyType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
            this.treated = this._GMO = false;
            this.treatedSpecified = this._GMOSpecified = true;
        }

        #region Interface Implementation

        [XmlIgnore()]
        public bool Treated
        {
            get 
            { 
                return this.treated; 
            }
            set 
            {
                this.treated = value;
                SignalChange();
            }
        }

        [XmlIgnore()]
        public bool GMO
        {
            get
            {
                return this._GMO;
            }
            set
            {
                this._GMO = value; SignalChange();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IDefaultSeedLot DefaultSeedLot
        {
            get { return _DefaultLot; }
            set
            {
                if (value == null)
                {
                    _DefaultLot = null;
                    SignalChange();
                    return;
                }

                _DefaultLot = DefaultLotType.Create(value);

                SignalChange();
            }
        }

        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);

            if (_DefaultLot != null)
            {
                _DefaultLot.SetReferences();
            }
        }

		/// <summary>
		/// Verifies that a crop input references a compatible product detail.
		/// Note that this checks that the product detail is one of the seed types.
		/// Subclasses should override this to verify the product detail type is the correct type.
		/// </summary>
		/// <param name="productDetail">is associated with this crop input</param>
		/// <returns>true</returns>
		/// <exception cref="TargetStreamException">if the product detail is not compatible</exception>
		public override bool VerifyProductDetail(IProductDetail productDetail)
		{
            if (productDetail.Type != ProductDetailType.ConventionalVarietySeed &&
                productDetail.Type != ProductDetailType.ConventionalHybridSeed &&
                productDetail.Type != ProductDetailType.BiotechVarietySeed &&
                productDetail.Type != ProductDetailType.BiotechHybridSeed )
			{
				throw new TargetStreamException(Strings.ProductDetailWrongSeedType);
			}
			return true;
		}


        #endregion 
    }
}
