using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.UnitSystem;
using System.Xml.Schema;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{    
    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]    
    [XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]    
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementSettings : IImplementSettings, IEntityProcessor
    {
        #region Private Fields

        private const int _physicalWidthRepTag = 163;
        private const int _hitchTypeRepTag = 1009;
        private const int _implementInGroundTurnRadiusRepTag = 307;

        [XmlElementAttribute("ImplementWidth")]
        public DistanceChoice _ImplementWidth;

        [XmlElementAttribute("TrackSpacing")]
        public DistanceChoice _TrackSpacing;

        [XmlElementAttribute("Offsets")]
        public ImplementOffsets _Offsets;

        public VariableRepresentationValueType vrPhysicalImplementWidth;

        public DefinedTypeRepresentationValue dtHitchType;

        public VariableRepresentationValueType vrImplementInGroundTurnRadius;

        #endregion
        #region Properties

                        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IDistanceChoice Width
        {
            get { return _ImplementWidth; }
            set 
            { 
                ValidateAndSetWidth(value);
            }
        }

                        
        [XmlIgnore]
        [DisplayName("Physical Implement Width")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber PhysicalWidth
        {
            get {return ModelUtil.CreateVariableNum(vrPhysicalImplementWidth);}
            set
            {
                ValidatePhysicalWidth(value);
                ModelUtil.SetType(ref vrPhysicalImplementWidth, value);                        
            }
        }

                        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Hitch Type")]
        [XmlIgnore]
        public DefinedTypeValue HitchType
        {
            get { return ModelUtil.CreateDefinedTypeVal(dtHitchType); }
            set 
            {
				if(value != null)
				{
					ModelUtil.VerifyRepresentation(value, _hitchTypeRepTag, "dtHitchType"); 
				}
                ModelUtil.SetType(ref dtHitchType, value); 
            }
        }

                        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("In-Ground Turn Radius")]
        public VariableNumber ImplementInGroundTurnRadius
        {
            get { return ModelUtil.CreateVariableNum(vrImplementInGroundTurnRadius); }
            set { ModelUtil.SetType(ref vrImplementInGroundTurnRadius, value); }
        }

                        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Track Spacing")]
        public IDistanceChoice TrackSpacing
        {
            get { return _TrackSpacing; }
            set 
            { 
                ValidateAndSetTrackSpacing(value);
            }
        }

                        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Offsets")]
        public IImplementOffsets Offsets
        {
            get { return _Offsets; }
            set 
            { 
                ModelUtil.VerifyNotNull(value, "ImplementOffsets");
                _Offsets = ImplementOffsets.Create(value);
            }
        }
        internal static void Set(ImplementSettings toSet, ImplementSettings toCopy)
        {
            toSet._ImplementWidth = toCopy._ImplementWidth;
            toSet._Offsets = toCopy._Offsets;
            toSet._TrackSpacing = toCopy._TrackSpacing;
            toSet.vrPhysicalImplementWidth = toCopy.vrPhysicalImplementWidth;
            toSet.dtHitchType = toCopy.dtHitchType;
            toSet.vrImplementInGroundTurnRadius = toCopy.vrImplementInGroundTurnRadius;
        }
        #endregion   

        #region "Create"
        internal static ImplementSettings Create(IImplementSettings settings)
        {
            ImplementSettings impl = new ImplementSettings();
            Set(impl, (ImplementSettings)settings);
            return (impl);
        }
        #endregion

        #region IImplementSettings Member

        public void SetReferences()
        {
            if (_ImplementWidth != null) { _ImplementWidth.SetReferences(); } 
            if (_Offsets != null) { _Offsets.SetReferences(); }             
            if (_TrackSpacing != null) { _TrackSpacing.SetReferences(); }            
            ModelUtil.ClearNamespace(vrPhysicalImplementWidth);
            ModelUtil.ClearNamespace(vrImplementInGroundTurnRadius);
            ModelUtil.ClearNamespace(dtHitchType);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            try
            {   
                ValidateAndSetWidth(Width);                
                ValidateAndSetTrackSpacing(TrackSpacing);
                ValidatePhysicalWidth(PhysicalWidth);
                ValidateHitchType(errors);     
                ValidateImplementInGroundTurnRadius(ImplementInGroundTurnRadius);
            }
            catch (Exception exc)
            {                                                
                errors.Add(exc.Message);                
            }
            return (errors.Count == 0);
        }

        private void ValidateImplementInGroundTurnRadius(VariableNumber value)
        {
            if (ImplementInGroundTurnRadius != null)
            {
                ModelUtil.VerifyRepresentation(value, _implementInGroundTurnRadiusRepTag, "ImplementInGroundTurnRadius");                                
            }
        }

        private void ValidateAndSetWidth(IDistanceChoice value)
        {
            ModelUtil.VerifyNotNull(value, "Width");                
            _ImplementWidth = DistanceChoice.Create(value);            
        }

        private void ValidatePhysicalWidth(VariableNumber value)
        {
            ModelUtil.VerifyNotNull(value, "PhysicalImplementWidth");
            ModelUtil.VerifyRepresentation(value, _physicalWidthRepTag, "PhysicalImplementWidth");                        
        }

        private void ValidateAndSetTrackSpacing(IDistanceChoice value)
        {
            ModelUtil.VerifyNotNull(value, "TrackSpacing");
            _TrackSpacing = DistanceChoice.Create(value);                        
        }

        public bool ValidateHitchType(ICollection<string> errors)
        {            
            if (dtHitchType != null)
            {    
                if (!ModelUtil.RepresentationMatches(HitchType, _hitchTypeRepTag))
                {
                    errors.Add(ModelUtil.FormValidationError("IImplementSettings.HitchType", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                             ModelUtil.GetRepDomainId(HitchType),
                                                             ModelUtil.GetRepDomainId(_hitchTypeRepTag))));
                    return false;
                }
            }            
            return (true);
        }

        #endregion
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]    
    [XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]    
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementOffsets : IImplementOffsets, IEntityProcessor
    {
        #region Private Fields

        private const int LenRepTag = 164;
        private const int FrontOffsetRepTag = 165;
        private const int CuttingEdgeOffsetRepTag = 213;
        private const int CpInlineOffsetRepTag = 169;
        private const int CpLateralOffsetRepTag = 168;
        private const int RcInlineOffsetRepTag = 209;
        private const int RcLateralOffsetRepTag = 210;
        private const int RpInlineOffsetRepTag = 172;
        private const int RpLateralOffsetRepTag = 173;

        public VariableRepresentationValueType vrImplementLength;

        [XmlElementAttribute("ControlPoint")]
        public ReferencePointType _ControlPoint;

        public VariableRepresentationValueType vrImplementFrontOffset;

        [XmlElementAttribute("ReceiverPoint")]
        public ImplementOffsetsReceiverPoint _ReceiverPoint;

        [XmlElementAttribute("RearConnectionPointOffset")]
        public ReferencePointType _RearConnectionPointOffset;

        public VariableRepresentationValueType vrImplementVerticalCuttingEdgeToGroundOffset;

        #endregion

        #region Properties

                        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber Length
        {
            get { return ModelUtil.CreateVariableNum(vrImplementLength); }
            set 
            { 
                ModelUtil.VerifyNotNull(value, "Length");
                ModelUtil.VerifyRepresentation(value, LenRepTag, "Length");                                
                ModelUtil.SetType(ref vrImplementLength, value); 
            }
        }

                        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber FrontOffset
        {
            get { return ModelUtil.CreateVariableNum(vrImplementFrontOffset); }
            set 
            {
                ModelUtil.VerifyNotNull(value, "FrontOffset");
                ModelUtil.VerifyRepresentation(value, FrontOffsetRepTag, "FrontOffset");                                
                ModelUtil.SetType(ref vrImplementFrontOffset, value); 
            }
        }

                        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber VerticalCuttingEdgeToGroundOffset
        {
            get { return ModelUtil.CreateVariableNum(vrImplementVerticalCuttingEdgeToGroundOffset); }
            set 
            {
				if(value != null)
				{
					ModelUtil.VerifyRepresentation(value, CuttingEdgeOffsetRepTag, "VerticalCuttingEdgeToGroundOffset"); 
				}
                ModelUtil.SetType(ref vrImplementVerticalCuttingEdgeToGroundOffset, value); 
            }
        }

                        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IReferencePoint ControlPoint
        {
            get { return _ControlPoint; }
            set 
            {
                ModelUtil.VerifyNotNull(value, "ControlPoint");
                ModelUtil.VerifyRepresentation(value.InlineOffset, CpInlineOffsetRepTag, "ControlPoint");                                
                ModelUtil.VerifyRepresentation(value.LateralOffset, CpLateralOffsetRepTag, "ControlPoint");
                _ControlPoint = ReferencePointType.Create(value); 
            }
        }

                        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IReferencePoint RearConnectionPointOffset
        {
            get { return _RearConnectionPointOffset; }
            set { 
                 if (value != null) 
                 {
                     ModelUtil.VerifyRepresentation(value.InlineOffset, RcInlineOffsetRepTag, "RearConnectionPointOffset");                                                     
                     ModelUtil.VerifyRepresentation(value.LateralOffset, RcLateralOffsetRepTag, "RearConnectionPointOffset");                                                                         
                 }
                _RearConnectionPointOffset = ReferencePointType.Create(value); 
            }
        }

                        
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IReceiverPoint ReceiverPoint
        {
            get { return _ReceiverPoint; }
            set { 
                if (value != null)
                {
                    ModelUtil.VerifyRepresentation(value.InlineOffset, RpInlineOffsetRepTag, "ReceiverPoint");                                                     
                    ModelUtil.VerifyRepresentation(value.LateralOffset, RpLateralOffsetRepTag, "ReceiverPoint");                                                                         
                }
                _ReceiverPoint = ImplementOffsetsReceiverPoint.Create(value); 
            }
        }
        #endregion 

        #region "Create"
        internal static ImplementOffsets Create(IImplementOffsets offsets)
        {          
            return ((ImplementOffsets)(((ImplementOffsets)offsets).MemberwiseClone()));            
        }
        #endregion

        #region IImplementOffsets Member

        public void SetReferences()
        {   
            if (_ControlPoint != null) { _ControlPoint.SetReferences(); }
            if (_RearConnectionPointOffset != null) { _RearConnectionPointOffset.SetReferences(); }
            if (_ReceiverPoint != null) { _ReceiverPoint.SetReferences(); }                    
            ModelUtil.ClearNamespace(vrImplementFrontOffset);
            ModelUtil.ClearNamespace(vrImplementLength);
            ModelUtil.ClearNamespace(vrImplementVerticalCuttingEdgeToGroundOffset);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if (vrImplementLength == null) { errors.Add(ModelUtil.FormValidationError("IImplementOffsets", string.Format(Strings.ParamIsNullErrorFmt, "Length"))); }
            if (vrImplementFrontOffset == null) { errors.Add(ModelUtil.FormValidationError("IImplementOffsets", string.Format(Strings.ParamIsNullErrorFmt, "FrontOffset"))); }
            if (_ControlPoint == null) { errors.Add(ModelUtil.FormValidationError("IImplementOffsets", string.Format(Strings.ParamIsNullErrorFmt, "ControlPoint"))); }

            if (!ModelUtil.RepresentationMatches(Length, LenRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementOffsets.Length", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                         ModelUtil.GetRepDomainId(Length),
                                                         ModelUtil.GetRepDomainId(LenRepTag))));
            }

            if (!ModelUtil.RepresentationMatches(FrontOffset, FrontOffsetRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementOffsets.FrontOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                         ModelUtil.GetRepDomainId(FrontOffset),
                                                         ModelUtil.GetRepDomainId(FrontOffsetRepTag))));
            }

            if (vrImplementVerticalCuttingEdgeToGroundOffset != null)
            {
                if (!ModelUtil.RepresentationMatches(VerticalCuttingEdgeToGroundOffset, CuttingEdgeOffsetRepTag))
                {
                    errors.Add(ModelUtil.FormValidationError("IImplementOffsets.VerticalCuttingEdgeToGroundOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                             ModelUtil.GetRepDomainId(VerticalCuttingEdgeToGroundOffset),
                                                             ModelUtil.GetRepDomainId(CuttingEdgeOffsetRepTag))));
                }
            }

            if (_ControlPoint != null && !ModelUtil.RepresentationMatches(ControlPoint.InlineOffset, CpInlineOffsetRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementOffsets.ControlPoint.InlineOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                         ModelUtil.GetRepDomainId(ControlPoint.InlineOffset),
                                                         ModelUtil.GetRepDomainId(CpInlineOffsetRepTag))));
            }

            if (_ControlPoint != null && !ModelUtil.RepresentationMatches(ControlPoint.LateralOffset, CpLateralOffsetRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementOffsets.ControlPoint.LateralOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                         ModelUtil.GetRepDomainId(ControlPoint.LateralOffset),
                                                         ModelUtil.GetRepDomainId(CpLateralOffsetRepTag))));
            }

            if (_RearConnectionPointOffset != null)
            {
                if (!ModelUtil.RepresentationMatches(RearConnectionPointOffset.InlineOffset, RcInlineOffsetRepTag))
                {
                    errors.Add(ModelUtil.FormValidationError("IImplementOffsets.RearConnectionPointOffset.InlineOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                             ModelUtil.GetRepDomainId(RearConnectionPointOffset.InlineOffset),
                                                             ModelUtil.GetRepDomainId(RcInlineOffsetRepTag))));
                }
            }

            if (_RearConnectionPointOffset != null && !ModelUtil.RepresentationMatches(RearConnectionPointOffset.LateralOffset, RcLateralOffsetRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementOffsets.RearConnectionPointOffset.LateralOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                         ModelUtil.GetRepDomainId(RearConnectionPointOffset.LateralOffset),
                                                         ModelUtil.GetRepDomainId(RcLateralOffsetRepTag))));
            }
            if (_ReceiverPoint != null)
            {
                if (!ModelUtil.RepresentationMatches(ReceiverPoint.InlineOffset, RpInlineOffsetRepTag))
                {
                    errors.Add(ModelUtil.FormValidationError("IImplementOffsets.ReceiverPoint.InlineOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                             ModelUtil.GetRepDomainId(ReceiverPoint.InlineOffset),
                                                             ModelUtil.GetRepDomainId(RpInlineOffsetRepTag))));
                }
            }

            if (_ReceiverPoint != null && !ModelUtil.RepresentationMatches(ReceiverPoint.LateralOffset, RpLateralOffsetRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IImplementOffsets.ReceiverPoint.LateralOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt,
                                                         ModelUtil.GetRepDomainId(ReceiverPoint.LateralOffset),
                                                         ModelUtil.GetRepDomainId(RpLateralOffsetRepTag))));
            }

            if (_ControlPoint != null) { _ControlPoint.ValidateReferences(errors); }
            if (_RearConnectionPointOffset != null) { _RearConnectionPointOffset.ValidateReferences(errors); }
            if (_ReceiverPoint != null) { _ReceiverPoint.ValidateReferences(errors); } 
            return errors.Count == 0;
        }
        #endregion
    }

}
