using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.ComponentModel.Design;
using System.CodeDom.Compiler;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.ModelsImpl.Licensing;
using ThreadingTimer = System.Threading.Timer;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeProductsCrop : EntityDefinedNamedStateType, ICrop
    {
        /// <remarks/>
        [XmlElement("CropWeight")]
        public SetupTypeProductsCropCropWeight _CropWeight;

        /// <remarks/>
        [XmlElement("StandardPayableMoisture")]
        public SetupTypeProductsCropStandardPayableMoisture _StandardPayableMoisture;

        /// <remarks/>
        [XmlElement("CropVariety")]
        public SetupTypeProductsCropCropVariety[] _CropVariety;

        /// <remarks/>
        [XmlElement("MinimumMoisture")]
        public SetupTypeProductsCropMinimumMoisture _MinimumMoisture;

        /// <remarks/>
        [XmlElement("MaximumMoisture")]
        public SetupTypeProductsCropMaximumMoisture _MaximumMoisture;

        /// <remarks/>
        [XmlElement("MinimumYield")]
        public SetupTypeProductsCropMinimumYield _MinimumYield;

        /// <remarks/>
        [XmlElement("MaximumYield")]
        public SetupTypeProductsCropMaximumYield _MaximumYield;

        /// <remarks/>
        [XmlAttribute()]
        public int legacyId;

        /// <remarks/>
        [XmlIgnore()]
        public bool legacyIdSpecified;

        // Not serialized.
        const int YieldBalePerAreaRepTag = 35;
        const int YieldWetMassPerAreaRepTag = 37;
        const int YieldWetVolumePerAreaRepTag = 39;
        const int HarvestMoistureRepTag = 6;
        const int SpMoistureRepTag = 75;
        const int CropWeightBaleRepTag = 7;
        const int CropWeightVolume = 8;

        List<ICropVariety> _varieties = new List<ICropVariety>();

        /// <remarks/>
        public SetupTypeProductsCrop() {}

        public SetupTypeProductsCrop(int id, Guid hostId, LicensedFeatures licensedFeatures)
            : base(id, hostId, licensedFeatures)
        {
            legacyId = -1;
            legacyIdSpecified = false;
        }

        #region ICrop Members

        /// <summary>
        /// Gets or sets the legacy tag value. 
        /// Set to -1 to clear the value. Legacy tag must be within the range of the
        /// feature property tag numbers, therefore a minimum value of 0. 
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Must be within supplied ranges.</exception>
        [XmlIgnore]
        public int LegacyTag
        {
            get
            {
                return legacyId;
            }
            set
            {
                if (value < -1)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                legacyId = value;
                legacyIdSpecified = value != -1;

                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the maximum crop yield.
        /// </summary>
        /// <exception cref="ArgumentException">The representation of the value is not compatible with the crop weight.</exception>
        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MaxYield
        {
            get
            {
                return ModelUtil.CreateVariableNum(_MaximumYield);
            }
            set
            {
                if (value == null)
                {
                    _MaximumYield = null;
                }
                else
                {
                    ModelUtil.VerifyRepresentation(value, new int[] { YieldBalePerAreaRepTag, YieldWetMassPerAreaRepTag, YieldWetVolumePerAreaRepTag }, "MaxYield");

                    _MaximumYield = new SetupTypeProductsCropMaximumYield();
                    ModelUtil.SetType(_MaximumYield, value);
                }
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the minimum crop yield.
        /// </summary>
        /// <exception cref="ArgumentException">The representation of the value is not compatible with the crop weight.</exception>
        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MinYield
        {
            get
            {
                return ModelUtil.CreateVariableNum(_MinimumYield);
            }
            set
            {
                if (value == null)
                {
                    _MinimumYield = null;
                }
                else
                {
                    ModelUtil.VerifyRepresentation(value, new int[] { YieldBalePerAreaRepTag, YieldWetMassPerAreaRepTag, YieldWetVolumePerAreaRepTag }, "MinYield");

                    _MinimumYield = new SetupTypeProductsCropMinimumYield();
                    ModelUtil.SetType(_MinimumYield, value);
                }
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the maximum moisture range for the crop.
        /// </summary>
        /// <exception cref="ArgumentException">The representation of the value is not compatible with the crop weight.</exception>
        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MaxMoisture
        {
            get
            {
                return ModelUtil.CreateVariableNum(_MaximumMoisture);
            }
            set
            {
                if (value == null)
                {
                    _MaximumMoisture = null;
                }
                else
                {
                    ModelUtil.VerifyRepresentation(value, HarvestMoistureRepTag, "MaxMoisture");

                    _MaximumMoisture = new SetupTypeProductsCropMaximumMoisture();
                    ModelUtil.SetType(_MaximumMoisture, value);
                }
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the minimum moisture range for the crop.
        /// </summary>
        /// <exception cref="ArgumentException">The representation of the value is not compatible with the crop weight.</exception>
        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber MinMoisture
        {
            get
            {
                return ModelUtil.CreateVariableNum(_MinimumMoisture);
            }
            set
            {
                if (value == null)
                {
                    _MinimumMoisture = null;
                }
                else
                {
                    ModelUtil.VerifyRepresentation(value, HarvestMoistureRepTag, "MinMoisture");

                    _MinimumMoisture = new SetupTypeProductsCropMinimumMoisture();
                    ModelUtil.SetType(_MinimumMoisture, value);
                }
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the crop weight.
        /// </summary>
        /// <exception cref="ArgumentNullException">Value cannot be null.</exception>
        /// <exception cref="ArgumentException">The representation of the value is not compatible with the crop weight.</exception>
        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber Weight
        {
            get
            {
                return ModelUtil.CreateVariableNum(_CropWeight);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "Weight");

                ModelUtil.VerifyRepresentation(value, new int[] { CropWeightBaleRepTag, CropWeightVolume }, "Weight");

                _CropWeight = new SetupTypeProductsCropCropWeight();
                ModelUtil.SetType(_CropWeight, value);

                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the standard payable moisture for the crop.
        /// </summary>
        /// <exception cref="ArgumentException">The representation of the value is not compatible with the crop weight.</exception>
        [XmlIgnore]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber StandardPayableMoisture
        {
            get
            {
                return ModelUtil.CreateVariableNum(_StandardPayableMoisture);
            }
            set
            {
                if (value == null)
                {
                    _StandardPayableMoisture = null;
                }
                else
                {
                    ModelUtil.VerifyRepresentation(value, SpMoistureRepTag, "StandardPayableMoisture");

                    _StandardPayableMoisture = new SetupTypeProductsCropStandardPayableMoisture();
                    ModelUtil.SetType(_StandardPayableMoisture, value);
                }
                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the crop varieties.
        /// </summary>
        /// <exception cref="ArgumentNullException">Value cannot be null.</exception>
        [XmlIgnore]
        [TypeConverterAttribute(typeof(CollectionConverter<ICropVariety>))]
        public IList<ICropVariety> Varieties
        {
            get
            {
                return _varieties;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "Varieties");

                SetVarieties(value);

                SignalChange();
            }
        }

        #endregion

        #region RcdEntity Members

        /// <summary>
        /// Sets the reference IDs.
        /// </summary>
        /// <param name="setup">The setup.</param>
        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);

            ModelUtil.SetReferences(_CropVariety, setup);

            _varieties = ModelUtil.CreateList<ICropVariety>(_CropVariety);

            ModelUtil.ClearNamespace(_CropWeight);
            ModelUtil.ClearNamespace(_MaximumMoisture);
            ModelUtil.ClearNamespace(_MinimumMoisture);
            ModelUtil.ClearNamespace(_MaximumYield);
            ModelUtil.ClearNamespace(_MinimumYield);
            ModelUtil.ClearNamespace(_StandardPayableMoisture);
        }

        /// <summary>
        /// Validates the reference IDs.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <returns>True if there are no errors.</returns>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            ModelUtil.ValidateReferences(_CropVariety, errors);

            // Weight is a required property.

            if (Weight == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICrop", string.Format(Strings.ParamIsNullErrorFmt, "Weight")));
            }

            // Validate the representations.

            if (!ModelUtil.RepresentationMatches(Weight, CropWeightBaleRepTag) &&
                !ModelUtil.RepresentationMatches(Weight, CropWeightVolume))
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICrop.Weight", string.Format(
                    Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(Weight),
                    ModelUtil.GetRepDomainIDs(new int[] { CropWeightBaleRepTag, CropWeightVolume }, '/'))));
            }

            if (_MaximumYield != null &&
                !ModelUtil.RepresentationMatches(MaxYield, YieldBalePerAreaRepTag) &&
                !ModelUtil.RepresentationMatches(MaxYield, YieldWetMassPerAreaRepTag) &&
                !ModelUtil.RepresentationMatches(MaxYield, YieldWetVolumePerAreaRepTag))
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICrop.MaxYield", string.Format(
                    Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(MaxYield),
                    ModelUtil.GetRepDomainIDs(new int[] { YieldBalePerAreaRepTag,
                    YieldWetMassPerAreaRepTag, YieldWetVolumePerAreaRepTag }, '/'))));
            }

            if (_MinimumYield != null &&
                !ModelUtil.RepresentationMatches(MinYield, YieldBalePerAreaRepTag) &&
                !ModelUtil.RepresentationMatches(MinYield, YieldWetMassPerAreaRepTag) &&
                !ModelUtil.RepresentationMatches(MinYield, YieldWetVolumePerAreaRepTag))
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICrop.MinYield", string.Format(
                    Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(MinYield),
                    ModelUtil.GetRepDomainIDs(new int[] { YieldBalePerAreaRepTag,
                    YieldWetMassPerAreaRepTag, YieldWetVolumePerAreaRepTag }, '/'))));
            }

            if (_MaximumMoisture != null && !ModelUtil.RepresentationMatches(MaxMoisture, HarvestMoistureRepTag))
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICrop.MaxMoisture", string.Format(
                    Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(MaxMoisture), ModelUtil.GetRepDomainId(HarvestMoistureRepTag))));
            }

            if (_MinimumMoisture != null && !ModelUtil.RepresentationMatches(MinMoisture, HarvestMoistureRepTag))
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICrop.MinMoisture", string.Format(
                    Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(MinMoisture), ModelUtil.GetRepDomainId(HarvestMoistureRepTag))));
            }

            if (_StandardPayableMoisture != null && !ModelUtil.RepresentationMatches(StandardPayableMoisture, SpMoistureRepTag))
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICrop.StandardPayableMoisture", string.Format(
                    Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(StandardPayableMoisture),
                    ModelUtil.GetRepDomainId(SpMoistureRepTag))));
            }

            return errors.Count == 0;
        }
        #endregion

        #region ICrop Methods

        /// <summary>
        /// Adds the variety to the list of crop varieties.
        /// </summary>
        /// <param name="variety">The variety to add.</param>
        public void AddVariety(ICropVariety variety)
        {
            if (!ContainsVariety(variety))
            {
                List<ICropVariety> varieties = new List<ICropVariety>(Varieties);
                varieties.Add(variety);

                Varieties = varieties;
            }
        }

        /// <summary>
        /// Removes the variety from the list of crop varieties.
        /// </summary>
        /// <param name="variety">The variety to remove.</param>
        public void RemoveVariety(ICropVariety variety)
        {
            ICropVariety v = null;
            if (ContainsVariety(variety, out v))
            {
                List<ICropVariety> varieties = new List<ICropVariety>(Varieties);
                varieties.Remove(v);

                Varieties = varieties;
            }
        }

        /// <summary>
        /// Determines whether this crop contains the specified variety based on the name.
        /// </summary>
        /// <param name="variety">The variety.</param>
        /// <returns>true if the specified variety exists; otherwise, false.</returns>
        public bool ContainsVariety(ICropVariety variety)
        {
            ICropVariety v = null;

            return ContainsVariety(variety, out v);
        }

        #endregion

        #region Setters

        internal void SetVarieties(IList<ICropVariety> cropVarieties)
        {
            _varieties = new List<ICropVariety>(cropVarieties);

            ModelUtil.CopyToArray<SetupTypeProductsCropCropVariety, ICropVariety>(
                ref _CropVariety, _varieties, SetupTypeProductsCropCropVariety.Create, true);
        }

        #endregion

        internal static SetupTypeProductsCrop Create(ICrop entity)
        {
            return (SetupTypeProductsCrop)((SetupTypeProductsCrop)entity).MemberwiseClone();
        }

        #region Private methods

        private bool ContainsVariety(INamedEntity<Guid> variety,
            out ICropVariety foundVariety)
        {
            foundVariety = null;

            if (variety != null)
            {
                foreach (ICropVariety cv in Varieties)
                {
                    if (variety.ID == cv.ID && variety.Name == cv.Name)
                    {
                        foundVariety = cv;
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropCropWeight : VariableRepresentationValueType
    {
        /// <remarks/>
        public SetupTypeProductsCropCropWeight()
        {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropStandardPayableMoisture : VariableRepresentationValueType
    {
        /// <remarks/>
        public SetupTypeProductsCropStandardPayableMoisture()
        {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeProductsCropCropVariety : CropVarietyType, ICropVariety
    {
        /// <remarks/>
        public SetupTypeProductsCropCropVariety() { }
        public SetupTypeProductsCropCropVariety(Guid id, Guid hostID,
            LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures) { }

        internal static SetupTypeProductsCropCropVariety Create(ICropVariety entity)
        {
            SetupTypeProductsCropCropVariety cv = (SetupTypeProductsCropCropVariety)(entity as SetupTypeProductsCropCropVariety).MemberwiseClone();
            return cv;
        }

        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);

            if (brandRef != null)
            {
                foreach (IBrand brand in setup.Brands)
                {
                    if (brand.ID == new Guid(brandRef))
                    {
                        Brand = brand;
                        break;
                    }
                }
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (brandRef != null && Brand == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ICropVariety", "Missing brand."));

                return false;
            }

            return true;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMinimumMoisture : VariableRepresentationValueType
    {
        /// <remarks/>
        public SetupTypeProductsCropMinimumMoisture()
        {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMaximumMoisture : VariableRepresentationValueType
    {
        /// <remarks/>
        public SetupTypeProductsCropMaximumMoisture()
        {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMinimumYield : VariableRepresentationValueType
    {
        /// <remarks/>
        public SetupTypeProductsCropMinimumYield()
        {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public class SetupTypeProductsCropMaximumYield : VariableRepresentationValueType
    {
        /// <remarks/>
        public SetupTypeProductsCropMaximumYield()
        {
        }
    }

}
