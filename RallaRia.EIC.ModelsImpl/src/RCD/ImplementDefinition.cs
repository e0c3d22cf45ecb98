namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD.Setup;
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.EIC.Models.RCD.Util;
    using RallaRia.EIC.SpatialTools;
    using RallaRia.EIC.SpatialTools.Dynamics;
    using RallaRia.EIC.SpatialTools.Matching;
    using RallaRia.EIC.Tools.Util;
    using RallaRia.EIC.SpatialTools.Parsers.RCD.Setup;

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class ImplementDefinition : IImplementDefinition, ITargetStreamProcessor {
        [XmlElement("ImplementSettings")]
        public ImplementSettings _ImplementSettings;
        
        [XmlElement("ImplementAutomationSettings")]
        public ImplementDefinitionImplementAutomationSettings _ImplementAutomationSettings;
        
        [DisplayName("Implement Automation Settings")]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IImplementAutomationSettings AutomationSettings {
            get {
                return this._ImplementAutomationSettings;
            }
            set {
                if ((value != null)) {
                    this._ImplementAutomationSettings = ImplementDefinitionImplementAutomationSettings.From(value);
                }
                else {
                    this._ImplementAutomationSettings = null;
                }
            }
        }
        
        [DisplayName("Implement Settings")]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IImplementSettings ImplementSettings {
            get {
                return this._ImplementSettings;
            }
            set {
                if ((value != null)) {
                    this._ImplementSettings = RallaRia.EIC.ModelsImpl.RCD.ImplementSettings.From(value);
                }
                else {
                    this._ImplementSettings = null;
                }
            }
        }
        
        internal static void CopyTo(ImplementDefinition target, ImplementDefinition source) {
            target._ImplementAutomationSettings = source._ImplementAutomationSettings;
            target.ImplementSettings = source.ImplementSettings;
        }
        
        internal static ImplementDefinition From(IImplementDefinition rhs) {
            ImplementDefinition lhs = new ImplementDefinition();
            CopyTo(lhs, ((ImplementDefinition)(rhs)));
            return lhs;
        }
        
        public void SetReferences() {
            throw new System.NotSupportedException();
        }
        
        /// <summary>
        ///SetReferences</summary>
        public void SetReferences(ISetup setup) {
            if ((this._ImplementSettings != null)) {
                this._ImplementSettings.SetReferences();
            }
            if ((this._ImplementAutomationSettings != null)) {
                this._ImplementAutomationSettings.SetReferences(setup);
            }
        }
        
        /// <summary>
        ///Validate references</summary>
        public bool ValidateReferences(ICollection<string> errors) {
            if ((this._ImplementSettings != null)) {
                if ((this._ImplementSettings.ValidateReferences(errors) == false)) {
                    return false;
                }
            }
            if ((this._ImplementAutomationSettings != null)) {
                if ((this._ImplementAutomationSettings.ValidateReferences(errors) == false)) {
                    return false;
                }
            }
            return true;
        }
    }
}
