using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Attributes.Grid;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;

// Suppress CS1591 warnings
#pragma warning disable 1591
namespace RallaRia.EIC.ModelsImpl.RCD
{
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class ReferencePointType : IReferencePoint, ITargetStreamProcessor {
        
        [XmlElement()]
        public VariableRepresentationValueType vrLateralOffset;
        
        [XmlElement()]
        public VariableRepresentationValueType vrInlineOffset;
        
        public ReferencePointType() {
        }
        
        public ReferencePointType(VariableNumber inlineOffset, VariableNumber lateralOffset) {
            this.InlineOffset = inlineOffset;
            this.LateralOffset = lateralOffset;
        }
        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        [DisplayName("Inline Offset")]
        public VariableNumber InlineOffset {
            get {
                return ModelUtil.CreateVN(this.vrInlineOffset);
            }
            set {
                ModelUtil.CheckParamNotNull(value, "InlineOffset");
                ModelUtil.SetVN(ref this.vrInlineOffset, value);
            }
        }
        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        [DisplayName("Lateral Offset")]
        public VariableNumber LateralOffset {
            get {
                return ModelUtil.CreateVN(this.vrLateralOffset);
            }
            set {
                ModelUtil.CheckParamNotNull(value, "LateralOffset");
                ModelUtil.SetVN(ref this.vrLateralOffset, value);
            }
        }

        internal static void Set(ReferencePointType dest, ReferencePointType src) {
            dest.vrInlineOffset = src.vrInlineOffset;
            dest.vrLateralOffset = src.vrLateralOffset;
        }

        internal static ReferencePointType Copy(IReferencePoint source) {
            ReferencePointType copy = new ReferencePointType();
            ReferencePointType.Set(copy, ((ReferencePointType)(source)));
            return copy;
        }
        
        public virtual void SetReferences() {
            ModelUtil.SetReferences(this.vrInlineOffset);
            ModelUtil.SetReferences(this.vrLateralOffset);
        }
        
        public virtual bool ValidateReferences(ICollection<string> errors) {
            return true;
        }
    }
}
#pragma warning restore 1591
