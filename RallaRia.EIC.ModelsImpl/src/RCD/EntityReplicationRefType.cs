namespace RallaRia.EIC.ModelsImpl.RCD {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Tools.UI.Converters;
    
    [Serializable()]
    [XmlType(Namespace="urn:schemas-rallaria-com:BasicTypes")]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [XmlInclude(typeof(JobFieldRefType))]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    public class EntityReplicationRefType {
        
        [XmlAttribute()]
        public string eridRef;
        
        public static System.Guid ExtractID(RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType type) {
            if ((type == null)) {
                return System.Guid.Empty;
            }
            if ((type.eridRef != null)) {
                return new System.Guid(type.eridRef);
            }
            else {
                return System.Guid.Empty;
            }
        }
        
        internal static void SetValue(ref RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType toSet, EntityReplicationType toCopy) {
            if ((toSet == null)) {
                toSet = new RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType();
            }
            if ((toCopy != null)) {
                toSet.eridRef = toCopy.erid;
            }
            else {
                toSet = null;
            }
        }
        
        internal static RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType FromInterface(RallaRia.EIC.Models.RCD.INamedEntity<System.Guid> instance) {
            RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType serializable = new RallaRia.EIC.ModelsImpl.RCD.EntityReplicationRefType();
            serializable.eridRef = ModelUtil.EncodeGuidAsString(instance.ID);
            return serializable;
        }
    }
}
