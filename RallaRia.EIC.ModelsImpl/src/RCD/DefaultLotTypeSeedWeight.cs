namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using RallaRia.EIC.Models.RCD.Setup;
	using System.Collections.Generic;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.RepresentationSystem;
	using RallaRia.RepresentationReference;
	using System.Xml;
	using RallaRia.EIC.Tools.UI.Converters;
	using System.Xml.Serialization;
	using DesignerCategory = System.ComponentModel.DesignerCategoryAttribute;
	using DisplayName = System.ComponentModel.DisplayNameAttribute;
	using TypeConverter = System.ComponentModel.TypeConverterAttribute;
	using ModelType = RallaRia.EIC.Models.RCD.Setup.ISeedWeight;

	[DesignerCategory("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class DefaultLotTypeSeedWeight : ModelType, ITargetStreamProcessor
	{
		#region Constants
		private const int _seedMassRepTag = 30;
		private const int _massPer1000SeedsRepTag = 17;
		#endregion
		#region Members
		private static RepresentationGroup _seedsPerContainerRepGroup =
		    RepresentationGroupInstanceList.rgSeedsPerPackageSeeds;
		private static RepresentationGroup _weightPerContainerRepGroup =
		    RepresentationGroupInstanceList.rgSeedsPerPackageWeight;

		/// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public VariableRepresentationValueType vrSeedsPerContainer;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public VariableRepresentationValueType vrSeedsPerWeight;


        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public VariableRepresentationValueType vrWeightPerContainer;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public VariableRepresentationValueType vrWeightPer1000Seed;
		#endregion

        #region Public Properties

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Seeds per Container")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber SeedsPerContainer
        {
            get { return ModelUtil.Get(vrSeedsPerContainer); }
            set
            {
                if (value != null)
                {
                    value.AssertDomainMemberInGroup(_seedsPerContainerRepGroup, "SeedsPerContainer");
                }
                ModelUtil.Set(ref vrSeedsPerContainer, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Seeds per Weight")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber SeedsPerWeight
        {
            get { return ModelUtil.Get(vrSeedsPerWeight); }
            set
            {
                if (value != null)
                {
                    value.CheckForInvalidRepDomainID(_seedMassRepTag, "SeedsPerWeight");
                }
                ModelUtil.Set(ref vrSeedsPerWeight, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Weight per Container")]
        public VariableNumber WeightPerContainer
        {
            get { return ModelUtil.Get(vrWeightPerContainer); }
            set
            {
                if (value != null)
                {
                    value.AssertDomainMemberInGroup(_weightPerContainerRepGroup, "WeightPerContainer");
                }
                ModelUtil.Set(ref vrWeightPerContainer, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Weight per Thousand Seeds")]
        public VariableNumber WeightPerThousandSeeds
        {
            get { return ModelUtil.Get(vrWeightPer1000Seed); }
            set
            {
                if (value != null)
                {
                    value.CheckForInvalidRepDomainID(_massPer1000SeedsRepTag, "WeightPerThousandSeeds");
                }
                ModelUtil.Set(ref vrWeightPer1000Seed, value);
            }
        }
        #endregion

        #region Internal API

        /// <remarks/>
        public void SetReferences()
        {
            if (vrSeedsPerContainer != null) vrSeedsPerContainer.SetRepresentation();
            if (vrSeedsPerWeight != null) vrSeedsPerWeight.SetRepresentation();
            if (vrWeightPer1000Seed != null) vrWeightPer1000Seed.SetRepresentation();
            if (vrWeightPerContainer != null) vrWeightPerContainer.SetRepresentation();
        }

        /// <remarks/>
        public bool ValidateReferences(ICollection<string> errors)
        {
            if (vrSeedsPerWeight != null 
                && !ModelUtil.CheckInvalidRepDomainID(SeedsPerWeight, _seedMassRepTag))
            {
                errors.Add(ModelUtil.FormatError("ISeedWeight.SeedsPerWeight", 
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainID(SeedsPerWeight), ModelUtil.ToDomainID(_seedMassRepTag))));
                return false;
            }
            if (vrWeightPer1000Seed != null 
                && !ModelUtil.CheckInvalidRepDomainID(WeightPerThousandSeeds, _massPer1000SeedsRepTag))
            {
                errors.Add(ModelUtil.FormatError("ISeedWeight.WeightPerThousandSeeds", 
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainID(WeightPerThousandSeeds), ModelUtil.ToDomainID(_massPer1000SeedsRepTag))));
                return false;
            }
            if (vrSeedsPerContainer != null 
                && !ModelUtil.CheckDomainMemberInGroup(SeedsPerContainer, _seedsPerContainerRepGroup))
            {
                errors.Add(ModelUtil.FormatError("ISeedWeight.SeedsPerContainer", 
                    string.Format(ModelsImpl.DomainIdNotInGroupErrorFmt, ModelUtil.GetDomainID(SeedsPerContainer), _seedsPerContainerRepGroup.DomainID)));
                return false;
            }
            if (vrWeightPerContainer != null 
                && !ModelUtil.CheckDomainMemberInGroup(WeightPerContainer, _weightPerContainerRepGroup))
            {
                errors.Add(ModelUtil.FormatError("ISeedWeight.WeightPerContainer", 
                    string.Format(ModelsImpl.DomainIdNotInGroupErrorFmt, ModelUtil.GetDomainID(WeightPerContainer), _weightPerContainerRepGroup.DomainID)));
                return false;
            }
            return true;
        }

        internal static void Assign(
            DefaultLotTypeSeedWeight model,
            DefaultLotTypeSeedWeight value)
        {
            model.vrSeedsPerContainer = value.vrSeedsPerContainer;
            model.vrSeedsPerWeight = value.vrSeedsPerWeight;
            model.vrWeightPer1000Seed = value.vrWeightPer1000Seed;
            model.vrWeightPerContainer = value.vrWeightPerContainer;
        }

        internal static DefaultLotTypeSeedWeight Create(
            ModelType value)
        {
            DefaultLotTypeSeedWeight model = new DefaultLotTypeSeedWeight();
            Assign(model, (DefaultLotTypeSeedWeight)value);
            return model;
        }
        #endregion
    }
}
