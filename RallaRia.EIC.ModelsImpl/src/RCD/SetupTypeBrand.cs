namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.EIC.Models.RCD.Setup;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.EIC.ModelsImpl.Licensing;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeBrand : EntityReplicationNamedStateType, IBrand
    {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int refID;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refIDSpecified;

        public SetupTypeBrand() 
        {
        }
        
        public SetupTypeBrand(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
        }

        #region Property Accessors

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [DisplayName("Reference ID")]
        public int RefID
        {
            get { return refIDSpecified ? refID : -1; }
            set
            {
                refID = value;
                refIDSpecified = value != -1;
                SignalChange();
            }
        }

        #endregion

        #region Non-Generated Code

        internal static void Set(SetupTypeBrand target, SetupTypeBrand source)
        {
            ModelUtil.CopyFields<EntityReplicationNamedStateType>(target, source);
            target.refID = source.refID;
            target.refIDSpecified = source.refIDSpecified;
        }

        internal static SetupTypeBrand Create(IBrand brand)
        {
            SetupTypeBrand type = new SetupTypeBrand();
            Set(type, (SetupTypeBrand)brand);
            return type;
        }
        
        #endregion
    }
}
