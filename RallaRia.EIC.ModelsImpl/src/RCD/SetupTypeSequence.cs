namespace RallaRia.EIC.ModelsImpl.RCD {
    using RallaRia.EIC.Models.RCD.Setup;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SetupTypeSequence : RallaRia.EIC.ModelsImpl.RCD.SequenceDefinition, RallaRia.EIC.Models.RCD.Setup.ISequence {
        
        public SetupTypeSequence() {
        }

        public SetupTypeSequence(System.Guid id, System.Guid hostID) : 
                base(id, hostID) {
        }
        internal static void Set(SetupTypeSequence toSet, SetupTypeSequence toCopy) {
            SequenceDefinition.Set(toSet, toCopy);
        }
        
        internal static SetupTypeSequence Wrap(ISequence toWrap) {
            SetupTypeSequence converted = new SetupTypeSequence();
            SetupTypeSequence.Set(converted, ((SetupTypeSequence)(toWrap)));
            return converted;
        }
    }
}
