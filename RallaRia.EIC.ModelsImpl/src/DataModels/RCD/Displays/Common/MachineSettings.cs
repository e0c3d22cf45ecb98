using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class MachineSettings : IMachineSettings, IEntityProcessor {

        #region Fields

        /// <remarks/>
        private const int HitchTypeRepTag = 1009;

        /// <remarks/>
        public DefinedTypeRepresentationValue dtHitchType;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Offsets")]
        public MachineOffsets _Offsets;

        #endregion

        #region Public

        ///<summary>Type of hitch used on the machine.</summary>
		[XmlIgnore]
		public DefinedTypeValue HitchType
        {
            get { return ModelUtil.CreateDefinedTypeVal(dtHitchType); }
            set 
            {
                if (value != null)
                {
                    ModelUtil.VerifyRepresentation(value, HitchTypeRepTag, "HitchType");
                }
                ModelUtil.SetType(ref dtHitchType, value); 
            }
        }

        /// <remarks/>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public IMachineOffsets Offsets
        {
            get { return _Offsets; }
            set 
            { 
                ModelUtil.VerifyNotNull(value, "MachineOffsets");
                _Offsets = MachineOffsets.Create(value); 
            }
        }

        #endregion

        #region Internal

        internal static MachineSettings Create(IMachineSettings settings)
        {
            return (MachineSettings)((MachineSettings)settings).MemberwiseClone();
        }

        #endregion


        #region IEntityProcessor

        #region IEntityProcessor Members

        public void SetReferences()
        {
            if (_Offsets != null)
            {
                _Offsets.SetReferences();
            }
            ModelUtil.ClearNamespace(dtHitchType);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if (dtHitchType != null && !ModelUtil.RepresentationMatches(HitchType, HitchTypeRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("IMachineSettings.HitchType", 
                    string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(HitchType),
                        ModelUtil.GetRepDomainId(HitchTypeRepTag))));
                return false;
            }
            return true;
        }

        #endregion

        #endregion
    }
}
