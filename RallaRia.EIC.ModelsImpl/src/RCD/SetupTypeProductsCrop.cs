namespace RallaRia.EIC.ModelsImpl.RCD
{
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Models;
    using RallaRia.RepresentationSystem;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using RallaRia.EIC.Tools.UI;
    using RallaRia.EIC.Tools.UI.Converters;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Xml.Schema;
    using System.ComponentModel.Design.Serialization;
    using System.ComponentModel.Design;
    using System.Collections;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeProductsCrop : EntityDefinedNamedStateType, ICrop
    {

        /// <remarks/>
        [XmlElementAttribute("CropWeight")]
        public SetupTypeProductsCropCropWeight _CropWeight;

        /// <remarks/>
        [XmlElementAttribute("StandardPayableMoisture")]
        public SetupTypeProductsCropStandardPayableMoisture _StandardPayableMoisture;

        /// <remarks/>
        [XmlElementAttribute("CropVariety")]
        public SetupTypeProductsCropCropVariety[] _CropVariety;

        /// <remarks/>
        [XmlElementAttribute("MinimumMoisture")]
        public SetupTypeProductsCropMinimumMoisture _MinimumMoisture;

        /// <remarks/>
        [XmlElementAttribute("MaximumMoisture")]
        public SetupTypeProductsCropMaximumMoisture _MaximumMoisture;

        /// <remarks/>
        [XmlElementAttribute("MinimumYield")]
        public SetupTypeProductsCropMinimumYield _MinimumYield;

        /// <remarks/>
        [XmlElementAttribute("MaximumYield")]
        public SetupTypeProductsCropMaximumYield _MaximumYield;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public int legacyId;

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool legacyIdSpecified;

        const int _yieldBalePerAreaRepTag = 35;
        const int _yieldWetMassPerAreaRepTag = 37;
        const int _yieldWetVolumePerAreaRepTag = 39;
        const int _harvestMoistureRepTag = 6;
        const int _spMoistureRepTag = 75;
        const int _cropWeightBaleRepTag = 7;
        const int _cropWeightVolume = 8;
        
        public SetupTypeProductsCrop() {
        }
        
        public SetupTypeProductsCrop(Int32 id, Guid hostID) :
                base(id, hostID) {
            this.legacyId = -1;
            this.legacyIdSpecified = false;
        }
        
        [XmlIgnore,
        DisplayName("Legacy Tag")]
        public int LegacyTag
        {
            get
            {
                return legacyId;
            }
            set
            {
                if (value < -1)
                    throw new ArgumentOutOfRangeException("LegacyTag");
                legacyId = value;
                legacyIdSpecified = !(value == -1);
                SignalChange();
            }
        }
        
        [XmlIgnore,
        DisplayName("Maximum Yield"),
        TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MaxYield
        {
            get { return _MaximumYield.ToVariableNumberType(); }
            set
            {
                if (value == null)
                    _MaximumYield = null;
                else
                {
                    value.ValidateRepDomain(
                        new int[] {
                            _yieldBalePerAreaRepTag,
                            _yieldWetMassPerAreaRepTag,
                            _yieldWetVolumePerAreaRepTag
                        },
                        "MaxYield"
                    );
                    _MaximumYield = new SetupTypeProductsCropMaximumYield();
                    _MaximumYield.SetVariableNumberType(value);
                }
                SignalChange();
            }
        }
        
        [XmlIgnore,
        DisplayName("Minimum Yield"),
        TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MinYield
        {
            get { return _MinimumYield.ToVariableNumberType(); }
            set
            {
                if (value == null)
                    _MinimumYield = null;
                else
                {
                    value.ValidateRepDomain(
                        new int[] {
                            _yieldBalePerAreaRepTag,
                            _yieldWetMassPerAreaRepTag,
                            _yieldWetVolumePerAreaRepTag
                        },
                        "MinYield"
                    );
                    _MinimumYield = new SetupTypeProductsCropMinimumYield();
                    _MinimumYield.SetVariableNumberType(value);
                }
                SignalChange();
            }
        }
        
        [XmlIgnore,
        DisplayName("Maximum Moisture"),
        TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MaxMoisture
        {
            get { return _MaximumMoisture.ToVariableNumberType(); }
            set
            {
                if (value == null)
                    _MaximumMoisture = null;
                else
                {
                    value.ValidateRepDomain(_harvestMoistureRepTag, "MaxMoisture");
                    _MaximumMoisture = new SetupTypeProductsCropMaximumMoisture();
                    _MaximumMoisture.SetVariableNumberType(value);
                }
                SignalChange();
            }
        }
        
        [XmlIgnore,
        DisplayName("Minimum Moisture"),
        TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MinMoisture
        {
            get { return _MinimumMoisture.ToVariableNumberType(); }
            set
            {
                if (value == null)
                    _MinimumMoisture = null;
                else
                {
                    value.ValidateRepDomain(_harvestMoistureRepTag, "MinMoisture");
                    _MinimumMoisture = new SetupTypeProductsCropMinimumMoisture();
                    _MinimumMoisture.SetVariableNumberType(value);
                }
                SignalChange();
            }
        }
        
        [XmlIgnore,
        DisplayName("Weight"),
        TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber Weight
        {
            get { return _CropWeight.ToVariableNumberType(); }
            set
            {
                value.ValidateNotNull("Weight");
                value.ValidateRepDomain(
                    new int[] {
                        _cropWeightBaleRepTag,
                        _cropWeightVolume
                    },
                    "Weight"
                );

                _CropWeight = new SetupTypeProductsCropCropWeight();
                _CropWeight.SetVariableNumberType(value);
                SignalChange();
            }
        }
        
        [XmlIgnore,
        DisplayName("Standard Payable Moisture"),
        TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber StandardPayableMoisture
        {
            get { return _StandardPayableMoisture.ToVariableNumberType(); }
            set
            {
                if (value == null)
                    _StandardPayableMoisture = null;
                else
                {
                    value.ValidateRepDomain(_spMoistureRepTag, "StandardPayableMoisture");
                    _StandardPayableMoisture = new SetupTypeProductsCropStandardPayableMoisture();
                    _StandardPayableMoisture.SetVariableNumberType(value);
                }
                SignalChange();
            }
        }

        [XmlIgnore,
        TypeConverter(typeof(CollectionConverter<ICropVariety>))]
        public IList<ICropVariety> Varieties
        {
            get { return ((ICropVariety[])_CropVariety).ToIList<ICropVariety>(); }
            set
            {
                value.ValidateNotNull("Varieties");
                if (value.Count == 0)
                    _CropVariety = null;
                else
                    ModelUtil.AssignArray<SetupTypeProductsCropCropVariety, ICropVariety>(
                        ref _CropVariety,
                        value,
                        new ModelUtil.ElementCreator<ICropVariety, SetupTypeProductsCropCropVariety>(SetupTypeProductsCropCropVariety.CreateFrom));
                SignalChange();
            }
        }
        
        public void SetReferences(ISetup setup)
        {
            if (_CropVariety != null)
                foreach (var variety in _CropVariety)
                    variety.SetReferences(setup);
            _CropWeight.Set();
            _MaximumMoisture.Set();
            _MinimumMoisture.Set();
            _MaximumYield.Set();
            _MinimumYield.Set();
            _StandardPayableMoisture.Set();
        }
        
        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
                return false;

            if (_CropVariety != null)
                foreach (var variety in _CropVariety)
                    if (!variety.ValidateReferences(errors))
                        return false;

            if (Weight == null)
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "ICrop", string.Format(ModelsImpl.ParamIsNullErrorFmt, "Weight")));
                return false;
            }
            if (!Weight.HasRepDomain(_cropWeightBaleRepTag) && !Weight.HasRepDomain(_cropWeightVolume))
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "ICrop.Weight", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, Weight.ToValueString(), new int[] { _cropWeightBaleRepTag, _cropWeightVolume }.Format('/'))));
                return false;
            }
            if (_MaximumYield != null &&
                !MaxYield.HasRepDomain(_yieldBalePerAreaRepTag) &&
                !MaxYield.HasRepDomain(_yieldWetMassPerAreaRepTag) &&
                !MaxYield.HasRepDomain(_yieldWetVolumePerAreaRepTag))
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "ICrop.MaxYield", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, MaxYield.ToValueString(), new int[] { _yieldBalePerAreaRepTag, _yieldWetMassPerAreaRepTag, _yieldWetVolumePerAreaRepTag }.Format('/'))));
                return false;
            }
            if (_MinimumYield != null &&
                !MinYield.HasRepDomain(_yieldBalePerAreaRepTag) &&
                !MinYield.HasRepDomain(_yieldWetMassPerAreaRepTag) &&
                !MinYield.HasRepDomain(_yieldWetVolumePerAreaRepTag))
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "ICrop.MinYield", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, MinYield.ToValueString(), new int[] { _yieldBalePerAreaRepTag, _yieldWetMassPerAreaRepTag, _yieldWetVolumePerAreaRepTag }.Format('/'))));
                return false;
            }
            if (_MaximumMoisture != null && !MaxMoisture.HasRepDomain(_harvestMoistureRepTag))
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "ICrop.MaxMoisture", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, MaxMoisture.ToValueString(), ModelUtil.FormatRepDomain(_harvestMoistureRepTag))));
                return false;
            }
            if (_MinimumMoisture != null && !MinMoisture.HasRepDomain(_harvestMoistureRepTag))
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "ICrop.MinMoisture", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, MinMoisture.ToValueString(), ModelUtil.FormatRepDomain(_harvestMoistureRepTag))));
                return false;
            }
            if (_StandardPayableMoisture != null && !StandardPayableMoisture.HasRepDomain(_spMoistureRepTag))
            {
                errors.Add(ModelUtil.FormatError(ID.ToString(), "ICrop.StandardPayableMoisture", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, StandardPayableMoisture.ToValueString(), ModelUtil.FormatRepDomain(_spMoistureRepTag))));
                return false;
            }
            return true;
        }
        
        public void AddVariety(ICropVariety variety)
        {
            if (!ContainsVariety(variety))
                Varieties = new List<ICropVariety>(Varieties) { variety };
        }

        public void RemoveVariety(ICropVariety variety)
        {
            ICropVariety existing = null;
            if (FindVariety(variety, ref existing))
            {
                List<ICropVariety> varieties = new List<ICropVariety>(Varieties);
                varieties.Remove(existing);
                Varieties = varieties;
            }
        }

        public bool ContainsVariety(ICropVariety variety)
        {
            ICropVariety existing = null;
            return this.FindVariety(variety, ref existing);
        }

        internal static void CreateFrom(SetupTypeProductsCrop target, SetupTypeProductsCrop source)
        {
            EntityDefinedNamedStateType.Set(target, source);
            target._CropVariety = source._CropVariety;
            target._CropWeight = source._CropWeight;
            target.legacyId = source.legacyId;
            target.legacyIdSpecified = source.legacyIdSpecified;
            target._MaximumMoisture = source._MaximumMoisture;
            target._MaximumYield = source._MaximumYield;
            target._MinimumMoisture = source._MinimumMoisture;
            target._MinimumYield = source._MinimumYield;
            target._StandardPayableMoisture = source._StandardPayableMoisture;
        }

        internal static SetupTypeProductsCrop CreateFrom(ICrop crop)
        {
            SetupTypeProductsCrop copy = new SetupTypeProductsCrop();
            SetupTypeProductsCrop.CreateFrom(copy, (SetupTypeProductsCrop)crop);
            return copy;
        }

        bool FindVariety(ICropVariety variety, ref ICropVariety found)
        {
            found = null;
            foreach (ICropVariety current in this.Varieties)
            {
                if (variety.ID == current.ID && variety.Name == current.Name)
                {
                    found = current;
                    return true;
                }
            }
            return false;
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropCropWeight : VariableRepresentationValueType {
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropStandardPayableMoisture : VariableRepresentationValueType {
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMinimumMoisture : VariableRepresentationValueType {
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMaximumMoisture : VariableRepresentationValueType {
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMinimumYield : VariableRepresentationValueType {
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMaximumYield : VariableRepresentationValueType {
    }
}
