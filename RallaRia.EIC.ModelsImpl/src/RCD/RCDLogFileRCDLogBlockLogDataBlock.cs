namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.Xml.Serialization;
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Tools.UI.Converters;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RCDLogFileRCDLogBlockLogDataBlock : LogDataBlockType, ILogDataBlock, RallaRia.EIC.ModelsImpl.RCD.ITargetStreamProcessor {
        
        [System.Xml.Serialization.XmlIgnore()]
        public string Processor {
            get {
                if ((logDataProcessor == null)) {
                    return "";
                }
                return logDataProcessor.Name;
            }
        }
        public void SetReferences() {
        }
        
        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            return true;
        }
    }
}
