namespace RallaRia.EIC.ModelsImpl.RCD
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    using RallaRia.EIC.Tools.UI.Converters;
    using RepresentationSystem;
    using Models.RCD.Enums;
    using Models.RCD.Setup;



    [Serializable]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ProductMixType
    : CropInputType
    , IProductMix
    , ITargetStreamProcessor
    {


        const int _minComponents = 1;
        const int _maxComponents = 6;
        const int _liquidSolnRateRepTag = 31;
        const int _massSolnRateRepTag = 32;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("Carrier")]
        public ProductMixTypeCarrier _Carrier;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("ProductMixComponent")]
        public ProductMixTypeProductMixComponent[] _ProductMixComponent;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute()]
        public ProductMixTypeMaterialClassification materialClassification;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool materialClassificationSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute()]
        [DefaultValue(false)]
        public bool locked;

        public ProductMixType(Guid id, Guid hostID)
            : base(id, hostID)
        {
            this.MaterialClassification = MaterialClassification.None;
        }



        /// <remarks/>
        [XmlIgnore()]
        public bool Locked
        {
            get { return this.locked; }
            set
            {
                locked = value;
                this.SignalChange();
            }
        }


       


        /// <remarks/>
        [DisplayName("Material Classification")]
        [XmlIgnoreAttribute()]
        public MaterialClassification MaterialClassification
        {
            get
            {
                if (!materialClassificationSpecified)
                    return MaterialClassification.None;

                switch( materialClassification)
                {
                    case ProductMixTypeMaterialClassification.Liquid:
                        return MaterialClassification.Liquid;

                    case ProductMixTypeMaterialClassification.Dry:
                        return MaterialClassification.Dry;

                    case ProductMixTypeMaterialClassification.Gas:
                        return MaterialClassification.Gas;

                    default:
                        return MaterialClassification.None;
                }
            }
            set
            {
                this.materialClassificationSpecified = true;

                switch (value)
                {
                    case MaterialClassification.None:
                        this.materialClassificationSpecified = false;
                        break;

                    case MaterialClassification.Liquid:
                        this.materialClassification = ProductMixTypeMaterialClassification.Liquid;
                        break;

                    case MaterialClassification.Gas:
                        this.materialClassification = ProductMixTypeMaterialClassification.Gas;
                        break;

                    case MaterialClassification.Dry:
                        this.materialClassification = ProductMixTypeMaterialClassification.Dry;
                        break;
                }

                SignalChange();
            }
        }




        /// <remarks/>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]   
        [XmlIgnoreAttribute()]
        public VariableNumber SolutionRate
        {
            get { return ModelUtil.SafeGetVariableRepValue(this._SolutionRate); }
            set
            {
                ModelUtil.AssertArgumentNotNull(value, "SolutionRate");
                ModelUtil.AssertRepresentationDomain(value, new int[] { _liquidSolnRateRepTag, _massSolnRateRepTag }, "SolutionRate");
                ModelUtil.SetVariableRepresentationValue(ref _SolutionRate, value);
                this.SignalChange();
            }
        }



        /// <remarks/>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]   
        [XmlIgnoreAttribute()]
        [DisplayName("Product Mix Carrier")]
        public IProductMixCarrier MixCarrier
        {
            get { return this._Carrier; }
            set 
            {
                this._Carrier = (ProductMixTypeCarrier) value;
                this.SignalChange();
            }
        }


        /// <remarks/>
        [DisplayName("Minimum Product Mix Components")]
        [XmlIgnoreAttribute()]
        public int MinMixComponents
        {
            get { return _minComponents; }
        }



        /// <remarks/>
        [DisplayName("Maximum Product Mix Components")]
        [XmlIgnoreAttribute()]
        public int MaxMixComponents
        {
            get { return _maxComponents; }
        }



        /// <remarks/>
        [TypeConverter(typeof(CollectionConverter<IProductMixComponent>))]
        [XmlIgnoreAttribute()]
        [DisplayName("Product Mix Components")]
        public IList<IProductMixComponent> MixComponents
        {
            get { return ModelUtil.SafeGetList(this._ProductMixComponent); }
            set
            {
                ModelUtil.AssertArgumentNotNull(value, "MixComponents");
                if ((value.Count < _minComponents) || (value.Count > _maxComponents))
                    throw new ArgumentOutOfRangeException("MixComponents", string.Format(ModelsImpl.InvalidListNumErrorFmt,
                                                                                "MixComponents", value.Count, 
                                                                                _minComponents + " - " + _maxComponents));

                ModelUtil.SafeSetList(ref this._ProductMixComponent, value, ProductMixTypeProductMixComponent.Clone);
                this.SignalChange();
            }
        }


        internal static void CopyTo(ProductMixType lhs, ProductMixType rhs) 
        {
            // set the lhs's state to the rhs's state
            EntityReplicationNamedStateType.Set(lhs, rhs);

            lhs._Carrier = rhs._Carrier;
            lhs.locked = rhs.locked;
            lhs.materialClassification = rhs.materialClassification;
            lhs.materialClassificationSpecified = rhs.materialClassificationSpecified;
            lhs._ProductMixComponent = rhs._ProductMixComponent;
            lhs._SolutionRate = rhs._SolutionRate;
        }


        internal static ProductMixType Clone(IProductMix pm) 
        {
            ProductMixType product = new ProductMixType();
            CopyTo(product, (ProductMixType) pm);
            return product;
        }



        #region ITargetStreamProcessor Members

        public void SetReferences(ISetup setup)
        {
            if (this._Carrier != null)
                this._Carrier.SetReferences(setup);

            if (this._ProductMixComponent != null)
                foreach (ProductMixTypeProductMixComponent comp in this._ProductMixComponent)
                {
                    comp.SetReferences(setup);
                }
        }

        public override bool ValidateReferences(ICollection<String> errors)
        {
            bool rval = base.ValidateReferences(errors);
            if (!rval)
                return false;

            if ((this._Carrier != null) && (!this._Carrier.ValidateReferences(errors)))
                return false;

            if (this._ProductMixComponent == null)
            {
                errors.Add(ModelUtil.CreateErrorMessage(
                    this.ID.ToString(), "IProductMix", string.Format(ModelsImpl.ParamIsNullErrorFmt, "MixComponents")));
                return false;
            }

            if (_ProductMixComponent.Length == 0 || 
                _ProductMixComponent.Length > _maxComponents)
            {
                errors.Add(ModelUtil.CreateErrorMessage(
                   this.ID.ToString(),
                   "IProductMix",
                   string.Format(ModelsImpl.InvalidListNumErrorFmt,
                   "MixComponents",
                   _ProductMixComponent.Length,
                   "0 - " + _maxComponents)));
                return false;
            }

            // Make sure the solution rate uses an acceptable representation
            if (!ModelUtil.AssertRepresentationDomain(this.SolutionRate, _liquidSolnRateRepTag) &&
                !ModelUtil.AssertRepresentationDomain(this.SolutionRate, _massSolnRateRepTag))
            {
                errors.Add(ModelUtil.CreateErrorMessage(
                    this.ID.ToString(), 
                    "IProductMix.SolutionRate",
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                    ModelUtil.ToString(this.SolutionRate),
                    ModelUtil.ToString(new int[] { _liquidSolnRateRepTag, _massSolnRateRepTag }, '/'))));
                return false;
            }

            foreach (ProductMixTypeProductMixComponent comp in _ProductMixComponent)
            {
                if (!comp.ValidateReferences(errors))
                    return false;
            }

            return true;
        }

        #endregion ITargetStreamProcessor Members

        public ProductMixType() {
            this.locked = false;
        }
    }
}
