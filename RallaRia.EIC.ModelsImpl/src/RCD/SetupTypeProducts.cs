namespace RallaRia.EIC.ModelsImpl.RCD
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.RepresentationSystem;
    using RallaRia.Utilities;

    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProducts
    {
        /// <remarks/>
        [XmlElement("Chemical")]
        public SetupTypeProductsChemical[] _Chemical;

        /// <remarks/>
        [XmlElement("Fertilizer")]
        public SetupTypeProductsFertilizer[] _Fertilizer;

        /// <remarks/>
        [XmlElement("Crop")]
        public SetupTypeProductsCrop[] _Crop;

        /// <remarks/>
        [XmlElement("ProductMix")]
        public ProductMixType[] _ProductMix;
    }

    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeProductsFertilizer : FertilizerType, IFertilizer
    {
        #region Public properties

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Fertilizer Type")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IProductType FertilizerType
        {
            get
            {
                return this.ProdType;
            }
        }
        #endregion

        /// <remarks/>
        public SetupTypeProductsFertilizer() : base()
        {
        }

        /// <remarks/>
        public SetupTypeProductsFertilizer(Guid id, Guid hostID, IProductType fertType) : base(id, hostID, fertType)
        {
            this.fertilizerTypeRef = ModelUtil.a(fertType.ID);
        }

        /// <remarks/>
        internal static void Set(SetupTypeProductsFertilizer target, SetupTypeProductsFertilizer source)
        {
            global::RallaRia.EIC.ModelsImpl.RCD.FertilizerType.Set(target, source);
        }

        internal static SetupTypeProductsFertilizer Create(IFertilizer fertilizer)
        {
            SetupTypeProductsFertilizer toReturn = new SetupTypeProductsFertilizer();
            SetupTypeProductsFertilizer.Set(toReturn, (SetupTypeProductsFertilizer)fertilizer);
            return toReturn;
        }

        /// <remarks/>
        public override void SetReferences(ISetup setup)
        {
            ModelUtil.a((object)setup, "setup");

            // set brand
            if (this.brandRef != null)
            {
                using (IEnumerator<IBrand> enumerator = setup.Brands.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        IBrand currentBrand = enumerator.Current;
                        if (currentBrand.ID == new Guid(this.brandRef))
                        {
                            this.Brand = currentBrand;
                            break;
                        }
                    }
                }
            }

            // set fertilizer type
            using (IEnumerator<IProductType> enumerator = setup.FertilizerTypes.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    IProductType currentFertilizerType = enumerator.Current;
                    if (currentFertilizerType.ID == new Guid(this.fertilizerTypeRef))
                    {
                        this.ProdType = currentFertilizerType;
                        break;
                    }
                }
            }
        }

        /// <remarks/>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (base.ValidateReferences(errors) == false)
            {
                return false;
            }

            if (this.brandRef != null && this.Brand == null)
            {
                errors.Add(ModelUtil.a(base.ID.ToString(), "IFertilizer", "Missing Brand"));
                return false;
            }

            if (this.ProdType == null)
            {
                errors.Add(ModelUtil.a(base.ID.ToString(), "IFertilizer", "Missing Fertilizer Type"));
                return false;
            }

            return true;
        }
    }
}
