namespace RallaRia.EIC.ModelsImpl.RCD
{
	using RallaRia.EIC.Models.RCD.Setup;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.RepresentationSystem;
	using ModelType = RallaRia.EIC.Models.RCD.Setup.IImplementAutomationSettings;
	using System.Collections.Generic;
	using System;
	using System.Xml.Serialization;
	using DisplayName = System.ComponentModel.DisplayNameAttribute;
	using TypeConverter = System.ComponentModel.TypeConverterAttribute;
	using RallaRia.EIC.Tools.UI.Converters;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ImplementDefinitionImplementAutomationSettings : ImplementAutomationSettings, ModelType, ITargetStreamProcessor
    {
        #region Constants
        private const int _skipPatternRepTag = 1026;
        private const int _coverageSettingRepTag = 1027;
        private const int _turnRadiusRepTag = 161;
        private const int _endTurnOffsetRepTag = 193;
        #endregion
        #region Public Properties

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Skip Pattern")]
        public DefinedTypeValue SkipPattern
        {
            get 
            { 
                return ModelUtil.Get(dtSkipPattern); 
            }
            set
            {
                if(value != null)
                {
                    value.CheckForInvalidRepDomainID(_skipPatternRepTag, "SkipPattern");
                }

                ModelUtil.Set(ref dtSkipPattern, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Headland Coverage Setting")]
        public DefinedTypeValue HeadlandCoverageSetting
        {
            get 
            { 
                return ModelUtil.Get(dtHeadlandCoverageSetting); 
            }
            set
            {
                value.AssertNotNull("HeadlandCoverageSetting");
                value.CheckForInvalidRepDomainID(_coverageSettingRepTag, "HeadlandCoverageSetting");
                ModelUtil.Set(ref dtHeadlandCoverageSetting, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Passable Coverage Setting")]
        public DefinedTypeValue PassableCoverageSetting
        {
            get 
            { 
                return ModelUtil.Get(dtPassableCoverageSetting); 
            }
            set
            {
                value.AssertNotNull("PassableCoverageSetting");
                value.CheckForInvalidRepDomainID(_coverageSettingRepTag, "PassableCoverageSetting");
                ModelUtil.Set(ref dtPassableCoverageSetting, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Turn Radius")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber TurnRadius
        {
            get 
            { 
                return ModelUtil.Get(vrTurnRadius); 
            }
            set
            {
                value.AssertNotNull("TurnRadius");
                value.CheckForInvalidRepDomainID(_turnRadiusRepTag, "TurnRadius");
                ModelUtil.Set(ref vrTurnRadius, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("End Turn Offset")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber EndTurnOffset
        {
            get 
            { 
                return ModelUtil.Get(vrEndTurnOffset); 
            }
            set
            {
                if(value != null)
                {
                    value.CheckForInvalidRepDomainID(_endTurnOffsetRepTag, "EndTurnOffset");
                }
                
                ModelUtil.Set(ref vrEndTurnOffset, value);
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        [DisplayName("Number of Skipped Tracks")]
        public int NumberOfSkippedTracks
        {
            get { return numberOfSkippedTracks; }
            set
            {
                if ((value < 0) || (value > 255))
                    throw new ArgumentOutOfRangeException("NumberOfSkippedTracks");
                numberOfSkippedTracks = (byte)value;
                numberOfSkippedTracksSpecified = true;
            }
        }
        
        /// <remarks/>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementBoundarySequences BoundarySequences
        {
            get { return _BoundarySequences; }
            set
            {
                ((object) value).AssertNotNull("Sequences");
                _BoundarySequences = ImplementAutomationSettingsBoundarySequences.Create(value);
            }
        }
        #endregion

        #region Private API

        internal static void Assign(
            ImplementDefinitionImplementAutomationSettings settings,
            ImplementDefinitionImplementAutomationSettings value)
        {
            settings._BoundarySequences = value._BoundarySequences;
            settings.dtHeadlandCoverageSetting = value.dtHeadlandCoverageSetting;
            settings.dtPassableCoverageSetting = value.dtPassableCoverageSetting;
            settings.dtSkipPattern = value.dtSkipPattern;
            settings.numberOfSkippedTracks = value.numberOfSkippedTracks;
            settings.numberOfSkippedTracksSpecified = value.numberOfSkippedTracksSpecified;
            settings.vrEndTurnOffset = value.vrEndTurnOffset;
            settings.vrTurnRadius = value.vrTurnRadius;
        }


		internal static ImplementDefinitionImplementAutomationSettings Create(
			ModelType value)
		{
            ImplementDefinitionImplementAutomationSettings model = new ImplementDefinitionImplementAutomationSettings();
            Assign(model, (ImplementDefinitionImplementAutomationSettings)value);
			return model;
		}

		/// <remarks/>
        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(ISetup setup)
        {
            if(BoundarySequences != null)
            {
                _BoundarySequences.SetReferences(setup);
            }
            dtHeadlandCoverageSetting.SetDomainID();
            dtPassableCoverageSetting.SetDomainID();
            if (dtSkipPattern != null) dtSkipPattern.SetDomainID();
            if (vrEndTurnOffset != null) vrEndTurnOffset.SetRepresentation();
            vrTurnRadius.SetRepresentation();
        }

        /// <remarks/>
        public bool ValidateReferences(ICollection<string> errors)
        {
            if (_BoundarySequences != null 
                && !_BoundarySequences.ValidateReferences(errors))
                return false;
            if (dtHeadlandCoverageSetting == null)
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "HeadlandCoverageSetting")));
                return false;
            }
            if (dtPassableCoverageSetting == null)
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "PassableCoverageSetting")));
                return false;

            }
            if (vrTurnRadius == null)
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings", string.Format(ModelsImpl.ParamIsNullErrorFmt, "TurnRadius")));
                return false;
            }
            if (!ModelUtil.CheckInvalidRepDomainID(HeadlandCoverageSetting, _coverageSettingRepTag))
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings.HeadlandCoverageSetting",
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainID(HeadlandCoverageSetting), ModelUtil.ToDomainID(_coverageSettingRepTag))));
                return false;
            }
            if (!ModelUtil.CheckInvalidRepDomainID(PassableCoverageSetting, _coverageSettingRepTag))
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings.PassableCoverageSetting", 
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainID(PassableCoverageSetting), ModelUtil.ToDomainID(_coverageSettingRepTag))));
                return false;
            }
            if (!ModelUtil.CheckInvalidRepDomainID(TurnRadius, _turnRadiusRepTag))
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings.TurnRadius", 
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainID(TurnRadius), ModelUtil.ToDomainID(_turnRadiusRepTag))));
                return false;
            }
            if (dtSkipPattern != null && !ModelUtil.CheckInvalidRepDomainID(SkipPattern, _skipPatternRepTag))
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings.SkipPattern",
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainID(SkipPattern), ModelUtil.ToDomainID(_skipPatternRepTag))));
                return false;
            }
            if (vrEndTurnOffset != null
                && !ModelUtil.CheckInvalidRepDomainID(EndTurnOffset, _endTurnOffsetRepTag))
            {
                errors.Add(ModelUtil.FormatError("IImplementAutomationSettings.EndTurnOffset", 
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetDomainID(EndTurnOffset), ModelUtil.ToDomainID(_endTurnOffsetRepTag))));
                return false;
            }
            return true;
        }
        #endregion
    }
}
