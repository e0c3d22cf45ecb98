using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.RCD {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SequenceDefinitionFunctionDefinition : FunctionDefinition, IFunctionDefinition
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElement("vrFunctionActivationDistance", typeof(VariableRepresentationValueType))]
        [System.Xml.Serialization.XmlElement("vrFunctionActivationTime", typeof(VariableRepresentationValueType))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("_Item1ElementName")]
        public VariableRepresentationValueType _Item1;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        [XmlIgnore]
        public Item1ChoiceType _Item1ElementName;

        public SequenceDefinitionFunctionDefinition()
        {
        }

        // Make sure these match the valueDomain repTag in the RCD XML.
        private const int _fnOffsetDistanceRepTag = 158;
        private const int _fnSeqActivationTimeRepTag = 156;

        [DisplayName("Function Activation Distance")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber FunctionActivationDistance {
            get {
                return ((this._Item1ElementName == Item1ChoiceType.vrFunctionActivationDistance)
                            ? ModelUtil.GetVariableNumber(this._Item1) : null);
            }
            set {
                ModelUtil.CheckForNull(value, "FunctionActivationDistance");
                ModelUtil.CheckRepDomainId(value, _fnOffsetDistanceRepTag, "FunctionActivationDistance");
                ModelUtil.Set(ref this._Item1, value);
                this._Item1ElementName = Item1ChoiceType.vrFunctionActivationDistance;
            }
        }

        [DisplayName("Function Activation Time")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber FunctionActivationTime {
            get {
                return ((this._Item1ElementName == Item1ChoiceType.vrFunctionActivationTime)
                            ? ModelUtil.GetVariableNumber(this._Item1) : null);
            }
            set {
                ModelUtil.CheckForNull(value, "FunctionActivationTime");
                ModelUtil.CheckRepDomainId(value, _fnSeqActivationTimeRepTag, "FunctionActivationTime");
                ModelUtil.Set(ref this._Item1, value);
                this._Item1ElementName = Item1ChoiceType.vrFunctionActivationTime;
            }
        }
        internal static void Set(SequenceDefinitionFunctionDefinition dst,
                                     SequenceDefinitionFunctionDefinition src)
        {
            FunctionDefinition.Set(dst, src);
            dst._Item1 = src._Item1;
            dst._Item1ElementName = src._Item1ElementName;
        }

        internal static SequenceDefinitionFunctionDefinition Copy(
            IFunctionDefinition src)
        {
            SequenceDefinitionFunctionDefinition dst =
                new SequenceDefinitionFunctionDefinition();
            Set(dst, (SequenceDefinitionFunctionDefinition)src);
            return dst;
        }

        public override void SetReferences() {
            base.SetReferences();
            ModelUtil.SetReferences(this._Item1);
        }

        public override bool ValidateReferences(ICollection<string> errors) {
            if (!base.ValidateReferences(errors)) {
                return false;
            }

            if ((_Item1ElementName == Item1ChoiceType.vrFunctionActivationDistance)) {// Hacked to make old tractor loadouts importable.
                if (this.FunctionActivationDistance == null) {
                    errors.Add(ModelUtil.MakeErrorString("IFunctionDefinition", string.Format(ModelsImpl.ParamIsNullErrorFmt, "FunctionActivationDistance")));
                    return false;
                }
                if (!ModelUtil.HasRepDomainId(FunctionActivationDistance, _fnOffsetDistanceRepTag)) {
                    errors.Add(ModelUtil.MakeErrorString("IFunctionDefinition.FunctionActivationDistance",
                        string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                       ModelUtil.GetRepDomainId(this.FunctionActivationDistance),
                                       ModelUtil.GetRepDomainId(_fnOffsetDistanceRepTag))));
                    return false;
                }
                return true;
            }

            if (this.FunctionActivationTime == null) {
                errors.Add(ModelUtil.MakeErrorString("IFunctionDefinition",
                    string.Format(ModelsImpl.ParamIsNullErrorFmt, "FunctionActivationTime")));
                return false;
            }
            if (!ModelUtil.HasRepDomainId(FunctionActivationTime, _fnSeqActivationTimeRepTag)) {
                errors.Add(ModelUtil.MakeErrorString("IFunctionDefinition.FunctionActivationTime",
                    string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt,
                                  ModelUtil.GetRepDomainId(this.FunctionActivationTime),
                                  ModelUtil.GetRepDomainId(_fnSeqActivationTimeRepTag))));
                return false;
            }

            return true;
        }
    }
}
