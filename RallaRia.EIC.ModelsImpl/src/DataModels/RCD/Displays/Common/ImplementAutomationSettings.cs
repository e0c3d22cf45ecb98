using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [DesignerCategoryAttribute("code")]
    public class ImplementAutomationSettings 
    {
        #region Fields

        public DefinedTypeRepresentationValue dtSkipPattern;

        public VariableRepresentationValueType vrTurnRadius;

        public DefinedTypeRepresentationValue dtHeadlandCoverageSetting;

        public DefinedTypeRepresentationValue dtPassableCoverageSetting;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BoundarySequences")]
        public ImplementAutomationSettingsBoundarySequences _BoundarySequences;

        public VariableRepresentationValueType vrEndTurnOffset;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte numberOfSkippedTracks;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numberOfSkippedTracksSpecified;

        #endregion        

        #region Public

        /// <remarks/>
        public ImplementAutomationSettings() 
        {
        }


        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementDefinitionImplementAutomationSettings : ImplementAutomationSettings,
        IImplementAutomationSettings, IEntityProcessor
    {
        #region fields

        private const int SkipPatternRepTag = 1026;

        private const int CoverageSettingRepTag = 1027;

        private const int TurnRadiusRepTag = 161;

        private const int EndTurnOffsetRepTag = 193;

        #endregion

        #region Public

        ///<summary>Pattern used for skipping tracks.</summary>
        [XmlIgnore]
        public DefinedTypeValue SkipPattern
        {
            get { return ModelUtil.CreateDefinedTypeVal(dtSkipPattern); }
            set 
            {
                if (value != null)
                {
                    ModelUtil.VerifyRepresentation(value, SkipPatternRepTag, "SkipPattern");
                }
                ModelUtil.SetType(ref dtSkipPattern, value); 
            }
        }

        ///<summary>Coverage setting for headland passes.</summary>
		[XmlIgnore]
		public DefinedTypeValue HeadlandCoverageSetting
        {
            get { return ModelUtil.CreateDefinedTypeVal(dtHeadlandCoverageSetting); }
            set 
            {
                ModelUtil.VerifyNotNull(value, "HeadlandCoverageSetting");
                ModelUtil.VerifyRepresentation(value, CoverageSettingRepTag, "HeadlandCoverageSetting");
                ModelUtil.SetType(ref dtHeadlandCoverageSetting, value); 
            }
        }

        ///<summary>Coverage setting for passable segments.</summary>
		[XmlIgnore]
		public DefinedTypeValue PassableCoverageSetting
        {
            get { return ModelUtil.CreateDefinedTypeVal(dtPassableCoverageSetting); }
            set 
            {
                ModelUtil.VerifyNotNull(value, "PassableCoverageSetting");
                ModelUtil.VerifyRepresentation(value, CoverageSettingRepTag, "PassableCoverageSetting");
                ModelUtil.SetType(ref dtPassableCoverageSetting, value); 
            }
        }

		///<summary>Radius of turn-circles.</summary>
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public VariableNumber TurnRadius
        {
            get { return ModelUtil.CreateVariableNum(vrTurnRadius); }
            set 
            {
                ModelUtil.VerifyNotNull(value, "TurnRadius");
                ModelUtil.VerifyRepresentation(value, TurnRadiusRepTag, "TurnRadius");
                ModelUtil.SetType(ref vrTurnRadius, value); 
            }
        }

        ///<summary>Look-ahead times per swath.</summary>
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public IList<ILookAheadTimes> SwathLookAheadTimes
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        ///<summary>Looka-head time to look at when ending row for entering turn around.</summary>
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		public VariableNumber EndTurnOffset
        {
			get { return ModelUtil.CreateVariableNum(vrEndTurnOffset); }
			set
			{
				if (value != null)
				{
					ModelUtil.VerifyRepresentation(value, EndTurnOffsetRepTag, "EndTurnOffset");
				}
				ModelUtil.SetType(ref vrEndTurnOffset, value);
			}
        }

        ///<summary>Number of tracks skipped.</summary>
        [XmlIgnore]
        public int NumberOfSkippedTracks
        {
            get { return numberOfSkippedTracks; }
            set 
            {
                if (value > byte.MaxValue || value < byte.MinValue)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                numberOfSkippedTracks = (byte)value;
                numberOfSkippedTracksSpecified = true;
            }
        }

        /// <remarks/>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public IImplementBoundarySequences BoundarySequences
        {
            get { return _BoundarySequences; }
            set 
            { 
                ModelUtil.VerifyNotNull(value, "Sequences");
                _BoundarySequences = ImplementAutomationSettingsBoundarySequences.Create(value); 
            }
        }


        #endregion

        #region Internal

        internal static ImplementDefinitionImplementAutomationSettings Create(IImplementAutomationSettings settings)
        {
            return (ImplementDefinitionImplementAutomationSettings)((ImplementDefinitionImplementAutomationSettings)settings).MemberwiseClone();
        }

        #endregion

        #region IEntityProcessor

        #region IEntityProcessor Members

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(ISetup setup)
        {
            if (_BoundarySequences != null)
            {
                _BoundarySequences.SetReferences(setup);
            }
            ClearNamespaces();
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if (_BoundarySequences != null)
            {
                _BoundarySequences.ValidateReferences(errors);
            }

            if (dtHeadlandCoverageSetting == null)
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings",
                                                         string.Format(Strings.ParamIsNullErrorFmt,
                                                                       "HeadlandCoverageSetting")));
            }
            if (dtPassableCoverageSetting == null)
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings",
                                                         string.Format(Strings.ParamIsNullErrorFmt,
                                                                       "PassableCoverageSetting")));
            }

            if (vrTurnRadius == null)
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings",
                                                         string.Format(Strings.ParamIsNullErrorFmt,
                                                                       "TurnRadius")));
            }

            if (!ModelUtil.RepresentationMatches(HeadlandCoverageSetting, CoverageSettingRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings.HeadlandCoverageSetting",
                    string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(HeadlandCoverageSetting),
                        ModelUtil.GetRepDomainId(CoverageSettingRepTag))));
            }

            if (!ModelUtil.RepresentationMatches(PassableCoverageSetting, CoverageSettingRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings.PassableCoverageSetting",
                    string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(PassableCoverageSetting),
                        ModelUtil.GetRepDomainId(CoverageSettingRepTag))));
            }

            if (!ModelUtil.RepresentationMatches(TurnRadius, TurnRadiusRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings.TurnRadius",
                    string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(TurnRadius),
                        ModelUtil.GetRepDomainId(TurnRadiusRepTag))));
            }

            if (dtSkipPattern != null && !ModelUtil.RepresentationMatches(SkipPattern, SkipPatternRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings.SkipPattern",
                    string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(SkipPattern),
                        ModelUtil.GetRepDomainId(SkipPatternRepTag))));
            }

            if (vrEndTurnOffset != null && !ModelUtil.RepresentationMatches(EndTurnOffset, EndTurnOffsetRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementAutomationSettings.EndTurnOffset",
                    string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(EndTurnOffset),
                        ModelUtil.GetRepDomainId(EndTurnOffsetRepTag))));
            }

            return errors.Count == 0;
        }

        #endregion

        #endregion


        #region Private

        private void ClearNamespaces()
        {
            ModelUtil.ClearNamespace(dtHeadlandCoverageSetting);
            ModelUtil.ClearNamespace(dtPassableCoverageSetting);
            ModelUtil.ClearNamespace(dtSkipPattern);
            ModelUtil.ClearNamespace(vrEndTurnOffset);
            ModelUtil.ClearNamespace(vrTurnRadius);
        }

        #endregion
    }





    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementAutomationSettingsBoundarySequences : IImplementBoundarySequences
    {
        #region Fields

        /// <exclude/>
        [System.Xml.Serialization.XmlElementAttribute("Headland")]
        public ImplementAutomationSettingsBoundarySequencesHeadland _Headland;

        /// <exclude/>
        [System.Xml.Serialization.XmlElementAttribute("Passable")]
        public BoundarySequence _Passable;
        #endregion

        #region Public

        /// <remarks/>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public IBoundarySequence HeadlandSequence
        {
            get { return _Headland; }
            set 
            {
                _Headland = (value == null) ? null : ImplementAutomationSettingsBoundarySequencesHeadland.Create(value);
            }
        }

        /// <remarks/>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public IBoundarySequence PassableSequence
        {
            get 
            {
                return _Passable; 
            }
            set 
            {
                _Passable = (value == null) ? null : BoundarySequence.Create(value);
            }
        }

        #endregion

        #region Internal

        internal static ImplementAutomationSettingsBoundarySequences Create(IImplementBoundarySequences sequences)
        {
            return (ImplementAutomationSettingsBoundarySequences)((ImplementAutomationSettingsBoundarySequences)sequences).MemberwiseClone();
        }

        #endregion

        #region IEntityProcessor

        public void SetReferences(ISetup setup)
        {
            if (_Headland != null)
            {
                _Headland.SetReferences(setup);
            }
            if (_Passable != null)
            {
                _Passable.SetReferences(setup);
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if (_Headland != null)
            {
                _Headland.ValidateReferences(errors);
            }
            if (_Passable != null)
            {
                _Passable.ValidateReferences(errors);
            }

            return errors.Count == 0;
        }

        #endregion
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementAutomationSettingsBoundarySequencesHeadland : BoundarySequence
    {
        internal static void Set(ImplementAutomationSettingsBoundarySequencesHeadland toSet, ImplementAutomationSettingsBoundarySequencesHeadland toCopy)
        {
            BoundarySequence.Set(toSet, toCopy);
        }

        internal static ImplementAutomationSettingsBoundarySequencesHeadland Create(IBoundarySequence sequence)
        {
            ImplementAutomationSettingsBoundarySequencesHeadland newValue = new ImplementAutomationSettingsBoundarySequencesHeadland();
            BoundarySequence.Set(newValue, (BoundarySequence)sequence);
            return newValue;
        }
    }

}
