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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SetupTypeFertilizerType : EntityReplicationNamedType, IProductType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int refAttributeID;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refAttributeIDSpecified;
        
        public SetupTypeFertilizerType() {
        }
        
        public SetupTypeFertilizerType(Guid id, Guid hostID) : 
                base(id, hostID) {
            this.refAttributeID = -1;
            this.refAttributeIDSpecified = false;
        }
        
        [XmlIgnore()]
        [DisplayName("Reference ID")]
        public int RefID {
            get {
                if ((this.refAttributeIDSpecified == false)) {
                    return -1;
                }
                return this.refAttributeID;
            }
            set {
                this.refAttributeID = value;
                this.refAttributeIDSpecified = (value != -1);
                this.SignalChange();
            }
        }

        internal static void Set(SetupTypeFertilizerType dest, SetupTypeFertilizerType src) {
            EntityReplicationNamedType.Set(dest, src);
            dest.refAttributeID = src.refAttributeID;
            dest.refAttributeIDSpecified = src.refAttributeIDSpecified;
        }

        internal static SetupTypeFertilizerType Copy(IProductType source) {
            SetupTypeFertilizerType copy = new SetupTypeFertilizerType();
            SetupTypeFertilizerType.Set(copy, ((SetupTypeFertilizerType)(source)));
            return copy;
        }
    }
}
#pragma warning restore 1591
