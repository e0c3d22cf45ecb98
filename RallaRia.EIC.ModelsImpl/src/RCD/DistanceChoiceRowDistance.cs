namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.CodeDom.Compiler;
    using RallaRia.EIC.Models.RCD.Setup;
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.EIC.Models.RCD.Util;
    using System.ComponentModel;
    using RallaRia.RepresentationSystem;

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class DistanceChoiceRowDistance : IRowDistance, ITargetStreamProcessor {
        
        [XmlElement()]
        public VariableRepresentationValueType vrNumberOfRows;
        
        [XmlElement()]
        public VariableRepresentationValueType vrRowWidth;
        
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber NumberOfRows {
            get {
                return ModelUtil.Convert(this.vrNumberOfRows);
            }
            set {
                ModelUtil.ExceptionOnNull(value, "NumRows");
                ModelUtil.Assign(ref this.vrNumberOfRows, value);
            }
        }
        
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber RowWidth {
            get {
                return ModelUtil.Convert(this.vrRowWidth);
            }
            set {
                ModelUtil.ExceptionOnNull(value, "RowWidth");
                ModelUtil.Assign(ref this.vrRowWidth, value);
            }
        }
        
        /// <summary>
        ///Check VRs (if any)</summary>
        public void SetReferences() {
            ModelUtil.CheckVrNotInUse(this.vrNumberOfRows);
            ModelUtil.CheckVrNotInUse(this.vrRowWidth);
        }
        
        /// <summary>
        ///Validate references</summary>
        public bool ValidateReferences(ICollection<string> errors) {
            if ((this.NumberOfRows == null)) {
                errors.Add(ModelUtil.Message("IRowDistance", string.Format(ModelsImpl.ParamIsNullErrorFmt, "NumberOfRows")));
                return false;
            }
            if ((this.RowWidth == null)) {
                errors.Add(ModelUtil.Message("IRowDistance", string.Format(ModelsImpl.ParamIsNullErrorFmt, "RowWidth")));
                return false;
            }
            return true;
        }
        
        internal static void CopyTo(DistanceChoiceRowDistance target, DistanceChoiceRowDistance source) {
            target.vrNumberOfRows = source.vrNumberOfRows;
            target.vrRowWidth = source.vrRowWidth;
        }
        
        internal static DistanceChoiceRowDistance From(IRowDistance rhs) {
            DistanceChoiceRowDistance lhs = new DistanceChoiceRowDistance();
            CopyTo(lhs, ((DistanceChoiceRowDistance)(rhs)));
            return lhs;
        }
    }
}
