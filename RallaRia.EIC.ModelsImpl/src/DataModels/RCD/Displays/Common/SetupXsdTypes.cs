using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// A named detail of a product (buffer zone, content, germination rate…): a number or a yes/no value.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ProductDetails : EntityReplicationNamedStateType, IProductDetail
    {
        [XmlAttribute("type")]
        public ProductDetailType _type;

        [XmlElement("vrValue")]
        public VariableRepresentationValueType _vrValue;

        [XmlAttribute("booleanValue")]
        public bool _booleanValue;

        [XmlIgnore]
        public bool _booleanValueSpecified;

        public ProductDetails()
        {
        }

        public ProductDetails(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
        }

        [XmlIgnore]
        public ProductDetailType Type
        {
            get { return _type; }
            set { _type = value; SignalChange(); }
        }

        [XmlIgnore]
        public bool IsVariableValue
        {
            get { return _vrValue != null; }
        }

        [XmlIgnore]
        public VariableNumber VariableValue
        {
            get { return _vrValue == null ? null : ModelUtil.CreateVariableNum(_vrValue); }
            set
            {
                ModelUtil.VerifyNotNull(value, "VariableValue");
                _vrValue = ModelUtil.CreateVariableVal(value);
                _booleanValueSpecified = false;
                SignalChange();
            }
        }

        [XmlIgnore]
        public bool IsBooleanValue
        {
            get { return _booleanValueSpecified; }
        }

        [XmlIgnore]
        public bool BooleanValue
        {
            get { return _booleanValue; }
            set
            {
                _booleanValue = value;
                _booleanValueSpecified = true;
                _vrValue = null;
                SignalChange();
            }
        }

        internal static bool AreEqual(IProductDetail detail, string name, ProductDetailType type, VariableNumber value)
        {
            if (detail == null || detail.Type != type || !string.Equals(detail.Name, name))
            {
                return false;
            }
            if (value == null)
            {
                return !detail.IsVariableValue;
            }
            return detail.IsVariableValue && detail.VariableValue.Equals(value);
        }

        internal static ProductDetails Create(IProductDetail detail)
        {
            return (ProductDetails)((ProductDetails)detail).MemberwiseClone();
        }
    }

    /// <summary>
    /// A user-defined type of the setup (other, transport, baling…) with its instances.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeUserDefinedType : UserDefinedBaseType, IUserDefinedType
    {
        [XmlElement("UserDefinedTypeInstance")]
        public SetupTypeUserDefinedTypeUserDefinedTypeInstance[] _UserDefinedTypeInstance;

        [XmlElement("ParentRef")]
        public EntityReplicationRefType _ParentRef;

        [XmlAttribute]
        public int refID;

        [XmlIgnore]
        public bool refIDSpecified;

        private IUserDefinedType _parent;

        public SetupTypeUserDefinedType()
        {
        }

        public SetupTypeUserDefinedType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
        }

        [XmlIgnore]
        [DisplayName("Reference ID")]
        public int RefID
        {
            get { return refIDSpecified ? refID : -1; }
            set
            {
                refID = value;
                refIDSpecified = value != -1;
                SignalChange();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IUserDefinedTypeInstance>))]
        public IList<IUserDefinedTypeInstance> Instances
        {
            get { return ModelUtil.CreateList<IUserDefinedTypeInstance>(_UserDefinedTypeInstance); }
            set
            {
                ModelUtil.VerifyNotNull(value, "Instances");
                SetInstances(value);
            }
        }

        [XmlIgnore]
        public IUserDefinedType Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                EntityReplicationRefType.Set(ref _ParentRef, value as EntityReplicationType);
                SignalChange();
            }
        }

        public void AddInstance(IUserDefinedTypeInstance instance)
        {
            ModelUtil.VerifyNotNull(instance, "instance");
            List<IUserDefinedTypeInstance> list = new List<IUserDefinedTypeInstance>(Instances);
            list.Add(instance);
            SetInstances(list);
        }

        public void RemoveInstance(IUserDefinedTypeInstance instance)
        {
            List<IUserDefinedTypeInstance> list = new List<IUserDefinedTypeInstance>(Instances);
            list.Remove(instance);
            SetInstances(list);
        }

        public bool ContainsInstance(IUserDefinedTypeInstance instance)
        {
            return instance != null && Instances.Contains(instance);
        }

        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            _parent = _ParentRef == null ? null : setup.FindUserDefinedType(new Guid(_ParentRef.eridRef));
        }

        internal void SetInstances(IList<IUserDefinedTypeInstance> instances)
        {
            if (instances == null || instances.Count == 0)
            {
                _UserDefinedTypeInstance = null;
                return;
            }
            _UserDefinedTypeInstance = new SetupTypeUserDefinedTypeUserDefinedTypeInstance[instances.Count];
            for (int i = 0; i < instances.Count; i++)
            {
                _UserDefinedTypeInstance[i] = (SetupTypeUserDefinedTypeUserDefinedTypeInstance)instances[i];
            }
            SignalChange();
        }

        internal static SetupTypeUserDefinedType Create(IUserDefinedType type)
        {
            return (SetupTypeUserDefinedType)((SetupTypeUserDefinedType)type).MemberwiseClone();
        }
    }

    /// <summary>
    /// The swath settings of an implement: its look-ahead times.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementSwathSettings : IEntityProcessor
    {
        [XmlElement("LookAheadTimes")]
        public SwathLookAheadTimes[] _LookAheadTimes;

        [XmlIgnore]
        public IList<ILookAheadTimes> LookAheadTimes
        {
            get { return ModelUtil.CreateList<ILookAheadTimes>(_LookAheadTimes); }
            set { ModelUtil.CopyToArray(ref _LookAheadTimes, value, SwathLookAheadTimes.Create); }
        }

        public void SetReferences()
        {
            if (_LookAheadTimes != null)
            {
                foreach (SwathLookAheadTimes times in _LookAheadTimes)
                {
                    times.SetReferences();
                }
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
    }

    /// <summary>
    /// Tram line offset and spacing of a guidance line.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TramLineAttributeType : ITramLineAttribute
    {
        [XmlAttribute("tramOffset")]
        public int _tramOffset;

        [XmlAttribute("tramSpacing")]
        public int _tramSpacing;

        [XmlIgnore]
        public int TramOffset
        {
            get { return _tramOffset; }
            set { _tramOffset = value; }
        }

        [XmlIgnore]
        public int TramSpacing
        {
            get { return _tramSpacing; }
            set { _tramSpacing = value; }
        }

        internal static TramLineAttributeType Create(ITramLineAttribute attribute)
        {
            if (attribute == null)
            {
                return null;
            }
            return new TramLineAttributeType { _tramOffset = attribute.TramOffset, _tramSpacing = attribute.TramSpacing };
        }
    }

    /// <summary>
    /// A legend entry of a reference layer for a range of values.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    public class SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend : IBackgroundImageRangedLegend
    {
        [XmlAttribute()]
        public byte encodedValue;

        [XmlAttribute()]
        public double minValue;

        [XmlAttribute()]
        public double maxValue;

        [XmlAttribute()]
        public string sourceUOM;

        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend() { }

        public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend(RcdColor color, double minimumValue,
            double maximumValue, UnitOfMeasure unitOfMeasure)
        {
            LegendColor = color;
            MinValue = minimumValue;
            MaxValue = maximumValue;
            UnitOfMeasure = unitOfMeasure;
        }

        [XmlIgnore]
        public RcdColor LegendColor
        {
            get { return RcdColorTable.GetColor(encodedValue); }
            set
            {
                if (!value.IsValidBackgroundMapColor) { throw new ArgumentOutOfRangeException(Strings.InvalidBackgroundMapColorSpecifiedError); }
                encodedValue = value.ColorIndex;
            }
        }

        [XmlIgnore]
        public UnitOfMeasure UnitOfMeasure
        {
            get { return sourceUOM == null ? null : UnitSystemManager.Instance.UnitOfMeasures[sourceUOM]; }
            set { sourceUOM = value == null ? null : value.DomainID; }
        }

        [XmlIgnore]
        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        [XmlIgnore]
        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        internal static SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend Create(IBackgroundImageRangedLegend legend)
        {
            if (legend is SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend)
            {
                return (SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend)((SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend)legend).MemberwiseClone();
            }
            return new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend(legend.LegendColor, legend.MinValue,
                legend.MaxValue, legend.UnitOfMeasure);
        }
    }

    /// <summary>
    /// The transport of a product or a product mix.
    /// </summary>
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TransportProductTransportType : TransportBaseType, IProductTransport
    {
        [XmlAttribute("productClass")]
        public TransportProductClass _productClass;

        [XmlElement("ProductRef")]
        public EntityReplicationRefType _ProductRef;

        [XmlElement("ProductMixRef")]
        public EntityReplicationRefType _ProductMixRef;

        private IBrandedEntity _product;
        private IProductMix _productMix;

        public TransportProductTransportType()
        {
            Type = TransportType.Product;
        }

        [XmlIgnore]
        public TransportProductClass ProductClass
        {
            get { return _productClass; }
            set { _productClass = value; }
        }

        [XmlIgnore]
        public bool IsProduct
        {
            get { return _ProductRef != null; }
        }

        [XmlIgnore]
        public IBrandedEntity Product
        {
            get { return _product; }
            set
            {
                _product = value;
                _productMix = null;
                _ProductMixRef = null;
                EntityReplicationRefType.Set(ref _ProductRef, value as EntityReplicationType);
            }
        }

        [XmlIgnore]
        public bool IsProductMix
        {
            get { return _ProductMixRef != null; }
        }

        [XmlIgnore]
        public IProductMix ProductMix
        {
            get { return _productMix; }
            set
            {
                _productMix = value;
                _product = null;
                _ProductRef = null;
                EntityReplicationRefType.Set(ref _ProductMixRef, value as EntityReplicationType);
            }
        }

        public override void SetReferences(ISetup setup)
        {
            if (_ProductRef != null)
            {
                Guid id = new Guid(_ProductRef.eridRef);
                _product = (IBrandedEntity)setup.FindProduct(id) ?? setup.FindCropVariety(id);
            }
            if (_ProductMixRef != null)
            {
                _productMix = setup.FindProductMix(new Guid(_ProductMixRef.eridRef));
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);
            if ((_ProductRef != null && _product == null) || (_ProductMixRef != null && _productMix == null))
            {
                errors.Add(ModelUtil.FormValidationError("IProductTransport", "Missing product."));
            }
            return errors.Count == 0;
        }

        internal static TransportBaseType Create(ITransport entity)
        {
            return (TransportBaseType)((TransportProductTransportType)entity).MemberwiseClone();
        }
    }
}
