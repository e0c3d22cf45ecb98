using System;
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
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class EquipmentType : EntityReplicationNamedStateType, ITargetStreamProcessor {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string serialNumber;
        
        protected EquipmentType() : 
                base() {
        }
        
        protected EquipmentType(Guid id, Guid hostID) : 
                base(id, hostID) {
        }
        
        protected static void Set(EquipmentType toSet, EquipmentType toCopy) {
            EntityReplicationNamedStateType.Set(toSet, toCopy);
            toSet.serialNumber = toCopy.serialNumber;
        }
        
        public override void SetReferences() {
            throw new NotSupportedException();
        }
        
        public virtual void SetReferences(ISetup setup) {
            base.SetReferences();
        }
    }
}
#pragma warning restore 1591
