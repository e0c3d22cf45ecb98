using System;
using System.Xml.Serialization;
using System.ComponentModel;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:BasicTypes")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [DesignerCategory("code")]
    public abstract class EntityDefinedNamedStateType : EntityDefinedNamedType
    {
        [XmlAttribute()]
        [DefaultValue(true)]
        public bool active;

        protected EntityDefinedNamedStateType(int id, Guid hostID)
            : base(id, hostID)
        {
            this.active = true;
        }

        [XmlIgnore]
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active = value;
                SignalChange();
            }
        }

        protected static void Set(EntityDefinedNamedStateType toSet, EntityDefinedNamedStateType toCopy)
        {
            EntityDefinedNamedType.Set(toSet, toCopy);
            toSet.active = toCopy.active;
        }

        public EntityDefinedNamedStateType()
        {
            this.active = true;
        }
    }
}
