using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    public class ProductMixType : CropInputType, IProductMix
    {
        public ProductMixType() {
            locked = false;
        }

        public ProductMixType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures) {
            MaterialClassification = MaterialClassification.None;
        }
        private const int MinComponents = 1;
        private const int MaxComponents = 6;

        private const int LiquidSolnRateRepTag = 31;
        private const int MassSolnRateRepTag = 32;


        private List<IProductMixComponent> _mixComponents = new List<IProductMixComponent>();

        [XmlElement("Carrier")]
        public ProductMixTypeCarrier _Carrier;
        [XmlElement("ProductMixComponent")]
        public ProductMixTypeProductMixComponent[] _ProductMixComponent;
        [XmlElement("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;
        [XmlAttribute]
        public ProductMixTypeMaterialClassification materialClassification;
        [XmlIgnore]
        public bool materialClassificationSpecified;
        [XmlAttribute]
        [DefaultValue(false)]
        public bool locked;

       
        [XmlIgnore]
        public bool Locked
        {
            get
            {
                return locked;
            }
            set
            {
                locked = value;
                SignalChange();
            }
        }

        [XmlIgnore]
        public MaterialClassification MaterialClassification {
            get {
                if (materialClassificationSpecified) {
                    switch (materialClassification) {
                        case ProductMixTypeMaterialClassification.Dry: return RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Dry;
                        case ProductMixTypeMaterialClassification.Gas: return RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Gas;
                        case ProductMixTypeMaterialClassification.Liquid:
                            return RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Liquid;
                    }
                }
                return RallaRia.EIC.Models.RCD.Enums.MaterialClassification.None;
            }
            set {
                materialClassificationSpecified = true;
                switch (value) {
                    case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Dry: materialClassification = ProductMixTypeMaterialClassification.Dry; break;
                    case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Gas: materialClassification = ProductMixTypeMaterialClassification.Gas; break;
                    case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.Liquid: materialClassification = ProductMixTypeMaterialClassification.Liquid; break;
                    case RallaRia.EIC.Models.RCD.Enums.MaterialClassification.None: materialClassificationSpecified = false; break;
                }
                SignalChange();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber SolutionRate
        {
            get { return ModelUtil.CreateVariableNum(_SolutionRate); }
            set
            {
                ModelUtil.VerifyNotNull(value, "SolutionRate");
                ModelUtil.VerifyRepresentation(value, new int[] { LiquidSolnRateRepTag, MassSolnRateRepTag }, "SolutionRate");
                ModelUtil.SetType(ref _SolutionRate, value);
                SignalChange();
            }
        }

        /// <summary>
        /// The carrier for the mix.  Can be null.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IProductMixCarrier MixCarrier
        {
            get { return _Carrier; }
            set
            {
                _Carrier = (ProductMixTypeCarrier)value;
                SignalChange();
            }
        }

        #region IProductMix Members

        [XmlIgnore]
        public int MinMixComponents
        {
            get { return MinComponents; }
        }

        [XmlIgnore]
        public int MaxMixComponents
        {
            get { return MaxComponents; }
        }

        [TypeConverter(typeof(CollectionConverter<IProductMixComponent>))]
        [XmlIgnore]
        public IList<IProductMixComponent> MixComponents {
            get { return _mixComponents; }
            set {
                ModelUtil.VerifyNotNull(value, "MixComponents");
                SetMixComponents(value, true);
                SignalChange();
            }
        }

        #endregion

        #region IRcdEntityProcessor Members
        
        /// <summary>
        /// Sets any references.
        /// </summary>
        /// <param name="setup">The reference RCD data.</param>
        public override void SetReferences(ISetup setup) {
            base.SetReferences(setup);
            if (_Carrier != null) {
                _Carrier.SetReferences(setup);
            }
            ModelUtil.SetReferences(_ProductMixComponent, setup);
            _mixComponents = ModelUtil.CreateList<IProductMixComponent>(_ProductMixComponent);
            ClearNamespaces();
        }

        /// <summary>
        /// Validates all references.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns>True if valid.</returns>
        public override bool ValidateReferences(ICollection<string> errors) {
            base.ValidateReferences(errors);
            if (_Carrier != null) {
                _Carrier.ValidateReferences(errors);
            }
            if (_ProductMixComponent == null) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IProductMix", string.Format(Strings.ParamIsNullErrorFmt, "MixComponents")));
                return false;
            }
            if ((_ProductMixComponent.Length < MinComponents) || (_ProductMixComponent.Length > MaxComponents)) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IProductMix", string.Format(Strings.InvalidListNumErrorFmt, "MixComponents", _ProductMixComponent.Length, MinComponents + " - " + MaxComponents)));
                return false;
            }
            if (!ModelUtil.RepresentationMatches(SolutionRate, LiquidSolnRateRepTag) && !ModelUtil.RepresentationMatches(SolutionRate, MassSolnRateRepTag)) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IProductMix.SolutionRate", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(SolutionRate), ModelUtil.GetRepDomainIDs(new int[] { LiquidSolnRateRepTag, MassSolnRateRepTag }, '/'))));
                return false;
            }
            ModelUtil.ValidateReferences(_ProductMixComponent, errors);
            return errors.Count == 0;
        }
        
        #endregion

        #region Internal Methods

        internal void SetMixComponents(IList<IProductMixComponent> mixComponents, bool doValidation) {
            if (doValidation) {
                if ((mixComponents.Count < MinComponents) || (mixComponents.Count > MaxComponents)) {
                    throw new ArgumentOutOfRangeException("MixComponents", string.Format(Strings.InvalidListNumErrorFmt, "MixComponents", mixComponents.Count, MinComponents + " - " + MaxComponents));
                }
            }
            ModelUtil.CopyToArray(ref _ProductMixComponent, mixComponents, ProductMixTypeProductMixComponent.Create);
            _mixComponents = new List<IProductMixComponent>(mixComponents);
        }

        internal static new ProductMixType Create(IProductMix entity) {
            return (ProductMixType)((ProductMixType)entity).MemberwiseClone();
        }
        #endregion

        private void ClearNamespaces() {
            ModelUtil.ClearNamespace(_SolutionRate);
        }
    }

    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [XmlInclude(typeof(ProductMixComponentAmountUsedType))]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    public abstract class ProductMixComponentType : IProductMixComponent, IRcdEntityProcessor
    {
        private const int LiquidSolnRateRepTag = 31;
        private const int MassSolnRateRepTag = 32;


        [XmlAttribute]
        public string cropInputComponentRef;

        private IProduct _product;

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IProduct Product {
            get { return _product; }
            set {
                ModelUtil.VerifyNotNull(value, "Product");
                _product = value;
                cropInputComponentRef = ModelUtil.ConvertGuid(value.ID);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public abstract VariableNumber SolutionRate {
            get;
            set;
        }

        #region IRcdEntityProcessor Members

        public virtual void SetReferences() {
            throw new NotSupportedException();
        }

        public virtual void SetReferences(ISetup setup) {
            _product = setup.FindProduct(new Guid(cropInputComponentRef));
        }

        public virtual bool ValidateReferences(ICollection<string> errors) {
            if (_product == null) {
                errors.Add(ModelUtil.FormValidationError("IProductMixComponent", "Missing crop input component (product)."));
            }
            VariableNumber num = SolutionRate;
            if (num != null) {
                if (!ModelUtil.RepresentationMatches(num, LiquidSolnRateRepTag) && !ModelUtil.RepresentationMatches(num, MassSolnRateRepTag)) {
                    errors.Add(ModelUtil.FormValidationError("IProductMixComponent.SolutionRate", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(num), ModelUtil.GetRepDomainIDs(new int[] { LiquidSolnRateRepTag, MassSolnRateRepTag }, '/'))));
                }
            }
            return errors.Count == 0;
        }
        
        #endregion

        protected void VerifySolutionRate(VariableNumber num) {
            ModelUtil.VerifyRepresentation(num, new int[] { LiquidSolnRateRepTag, MassSolnRateRepTag }, "SolutionRate");
        }
    }

    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    public class ProductMixTypeCarrier : ProductMixComponentType, IProductMixCarrier
    {

        private readonly Guid _carrierID = new Guid("{3C6CB8E5-3416-40DA-AE1F-E683A028AC0E}");

        [XmlElement("SolutionRate")]
        public VariableRepresentationValueType _SolutionRate;

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public override VariableNumber SolutionRate {
            get { return ModelUtil.CreateVariableNum(_SolutionRate); }
            set {
                ModelUtil.VerifyNotNull(value, "SolutionRate");
                VerifySolutionRate(value);
                ModelUtil.SetType(ref _SolutionRate, value);
            }
        }


        #region IRcdEntityProcessor Members
        
        public override bool ValidateReferences(ICollection<string> errors) {
            base.ValidateReferences(errors);
            if (Product == null) {
                return false;
            }
            if (Product.ProdType.ID != _carrierID) {
                errors.Add(ModelUtil.FormValidationError("IProductMixCarrier", Product.ProdType.Name + " is not a carrier type"));
                return false;
            }
            return true;
        }

        public override void SetReferences(ISetup setup) {
            base.SetReferences(setup);
            ModelUtil.ClearNamespace(_SolutionRate);
        }
        
        #endregion

        #region Internal Methods

        internal static new ProductMixTypeCarrier Create(IProductMixCarrier entity) {
            return (ProductMixTypeCarrier)((ProductMixTypeCarrier)entity).MemberwiseClone();
        }
        #endregion
    }
}
