namespace RallaRia.EIC.ModelsImpl.RCD {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.RepresentationSystem;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class MachineSettings : IMachineSettings, ITargetStreamProcessor {
        private const int _hitchTypeRepTag = 1009;

        [System.Xml.Serialization.XmlElementAttribute()]
        public DefinedTypeRepresentationValue dtHitchType;

        [System.Xml.Serialization.XmlElementAttribute("Offsets")]
        public MachineOffsets _Offsets;

        [System.ComponentModel.DisplayName("Hitch Type")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefinedTypeValue HitchType {
            get {
                return ModelUtil.GetDefinedTypeValue(dtHitchType);
            }
            set {
                if (null != (value)) {
					#pragma warning disable 0162,0219
                    ModelUtil.ValidateDomainId(value, _hitchTypeRepTag, "HitchType");
                }
                ModelUtil.SetRepresentationValue(ref dtHitchType, value);
            }
        }
        
        [System.ComponentModel.DisplayName("Offsets")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMachineOffsets Offsets {
            get {
                return _Offsets;
            }
            set {
                #pragma warning disable 0162,0219
                ModelUtil.CheckForNull(value, "MachineOffsets");
                _Offsets = MachineOffsets.Implementation(value);
            }
        }
        
        internal static void Set(MachineSettings target, MachineSettings source) {
            target.dtHitchType = source.dtHitchType;
            target._Offsets = source._Offsets;
        }
        
        internal static MachineSettings Implementation(IMachineSettings impl) {
            MachineSettings modelObj = new MachineSettings();
            MachineSettings.Set(modelObj, ((MachineSettings)(impl)));
            return modelObj;
        }

		/// <exclude></exclude>
        public void SetReferences() {
            if ((_Offsets != null)) {
                _Offsets.SetReferences();
            }
            ModelUtil.ResolveSource(dtHitchType);
        }

        /// <exclude></exclude>
        public bool ValidateReferences(ICollection<string> errors) {
            if (((dtHitchType != null) 
                        && (!(ModelUtil.IsValidDomainId(HitchType, _hitchTypeRepTag))))) {
                errors.Add(ModelUtil.AppendToMsgKey("IMachineSettings.HitchType", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetEnglishReadableTag(HitchType), ModelUtil.GetEnglishReadableTags(_hitchTypeRepTag))));
                return false;
            }
            return true;
        }
    }
}
