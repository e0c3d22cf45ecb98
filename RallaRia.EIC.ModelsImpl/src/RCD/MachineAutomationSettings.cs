namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.RepresentationSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public abstract class MachineAutomationSettings : ITargetStreamProcessor {
        private const int _turnRadiusRepTag = 160;

        [System.Xml.Serialization.XmlElementAttribute()]
        public VariableRepresentationValueType vrTurnRadius;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte turnSensitivity;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [System.ComponentModel.DisplayName("Turn Radius")]
        public VariableNumber TurnRadius {
            get {
                return ModelUtil.CreateVariableNum(vrTurnRadius);
            }
            set {
                #pragma warning disable 0162,0219
                ModelUtil.VerifyNotNull(value, "TurnRadius");
                ModelUtil.VerifyRepresentation(value, _turnRadiusRepTag, "TurnRadius");
                ModelUtil.SetType(ref vrTurnRadius, value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayName("Turn Sensitivity")]
        public byte TurnSensitivity {
            get {
                return turnSensitivity;
            }
            set {
                turnSensitivity = value;
            }
        }

		/// <exclude/>
        public virtual void SetReferences() {
            ModelUtil.ClearNamespace(vrTurnRadius);
        }

        /// <exclude/>
        public virtual bool ValidateReferences(ICollection<string> errors) {
            if ((vrTurnRadius == null)) {
				#pragma warning disable 0162,0219
                errors.Add(ModelUtil.FormValidationError("IMachineAutomationSettings", string.Format(ModelsImpl.ParamIsNullErrorFmt, "TurnRadius")));
                return false;
            }
            if (!ModelUtil.RepresentationMatches(TurnRadius, _turnRadiusRepTag)) {
				#pragma warning disable 0162,0219
                errors.Add(ModelUtil.FormValidationError("IMachineAutomationSettings.TurnRadius", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(TurnRadius), ModelUtil.GetRepDomainId(_turnRadiusRepTag))));
                return false;
            }
            return true;
        }
        
        protected static void Set(MachineAutomationSettings toSet, MachineAutomationSettings toCopy) {
            toSet.turnSensitivity = toCopy.turnSensitivity;
            toSet.vrTurnRadius = toCopy.vrTurnRadius;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class MachineDefinitionMachineAutomationSettings : MachineAutomationSettings, IMachineAutomationSettings {
        
        internal static void Set(MachineDefinitionMachineAutomationSettings target, MachineDefinitionMachineAutomationSettings source) {
            MachineAutomationSettings.Set(target, source);
        }
        
        internal static MachineDefinitionMachineAutomationSettings Create(IMachineAutomationSettings impl) {
            MachineDefinitionMachineAutomationSettings modelObj = new MachineDefinitionMachineAutomationSettings();
            MachineDefinitionMachineAutomationSettings.Set(modelObj, ((MachineDefinitionMachineAutomationSettings)(impl)));
            return modelObj;
        }
    }
}
