namespace RallaRia.EIC.ModelsImpl.RCD
{
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.Tools.UI.Converters;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeChemicalType : EntityReplicationNamedType, IProductType  {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int refAttributeID;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refAttributeIDSpecified;

        public SetupTypeChemicalType() 
        {
            refAttributeID = -1;
            refAttributeIDSpecified = false;
        }
        
        public SetupTypeChemicalType(Guid id, Guid hostID)
            : base(id, hostID)
        {
            refAttributeID = -1;
            refAttributeIDSpecified = false;
        }

        #region Property Accessors

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [DisplayName("Reference ID")]
        public int RefID
        {
            get { return refAttributeIDSpecified ? refAttributeID : -1; }
            set
            {
                refAttributeID = value;
                refAttributeIDSpecified = value != -1;
                SignalChange();
            }
        }

        #endregion

        #region my static functions

        internal static void Set(SetupTypeChemicalType target, SetupTypeChemicalType source)
        {
            EntityReplicationNamedType.Set(target, source);
            target.refAttributeID = source.refAttributeID;
            target.refAttributeIDSpecified = source.refAttributeIDSpecified;
        }

        internal static SetupTypeChemicalType Clone(IProductType product)
        {
            SetupTypeChemicalType type = new SetupTypeChemicalType();
                Set(type, (SetupTypeChemicalType)product);
            return type;
        }

        #endregion
    }
}
