namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI.Converters;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public abstract class SequenceDefinition : EntityReplicationNamedType, ITargetStreamProcessor {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FunctionDefinition")]
        public SequenceDefinitionFunctionDefinition[] _FunctionDefinition;
        
        protected SequenceDefinition() {
        }

        protected SequenceDefinition(System.Guid id, System.Guid hostID) : 
                base(id, hostID) {
        }

        [System.ComponentModel.DisplayName("Function Definitions")]
        [System.ComponentModel.TypeConverter(typeof(CollectionConverter<RallaRia.EIC.Models.RCD.Setup.IFunctionDefinition>))]
        [System.Xml.Serialization.XmlIgnore()]
        public System.Collections.Generic.IList<RallaRia.EIC.Models.RCD.Setup.IFunctionDefinition> FunctionDefinitions {
            get {
                return ModelUtil.Convert<RallaRia.EIC.Models.RCD.Setup.IFunctionDefinition>(_FunctionDefinition);
            }
            set {
                ModelUtil.NullCheck(value, "FunctionDefinitions");
                _FunctionDefinition = new SequenceDefinitionFunctionDefinition[value.Count];
                for(int i = 0; (i < value.Count); i++) {
                    _FunctionDefinition[i] = SequenceDefinitionFunctionDefinition.Wrap(value[i]);
                }
                this.SignalChange();
            }
        }
        


        // ensures child objects have a reference
        // to the parent
        public override void SetReferences() {
            base.SetReferences();
            if ((this._FunctionDefinition != null)) {
                SequenceDefinitionFunctionDefinition[] items = this._FunctionDefinition;
                for(int i = 0; (i 
                            < items.Length); i++) {
                    SequenceDefinitionFunctionDefinition item = items[i];
                    item.SetReferences();
                }
            }
        }
        
        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if ((base.ValidateReferences(errors) == false)) {
                return false;
            }
            if ((_FunctionDefinition != null)) {
                foreach (SequenceDefinitionFunctionDefinition item in _FunctionDefinition) {
                    if ((item.ValidateReferences(errors) == false)) {
                        return false;
                    }
                }
            }
            return true;
        }
        protected static void Set(SequenceDefinition toSet, SequenceDefinition toCopy) {
            EntityReplicationNamedType.Set(toSet, toCopy);
            toSet._FunctionDefinition = toCopy._FunctionDefinition;
        }
    }
}
