using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup", AnonymousType = true)]
    public class SetupTypeUserDefinedTypeUserDefinedTypeInstance : UserDefinedBaseType, RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance
    {
        [XmlAttribute]
        public int refID;

        [XmlIgnore]
        public bool refIDSpecified;

        public SetupTypeUserDefinedTypeUserDefinedTypeInstance()
        {
            this.RefID = -1;
        }

        public SetupTypeUserDefinedTypeUserDefinedTypeInstance(System.Guid id, System.Guid hostID, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
            this.RefID = -1;
        }

        /// <summary>
        /// Gets or sets the RefID.
        /// </summary>
        /// <value>Returns -1 if the permanent id in the data model has not been serialized.</value>
        /// <remarks>
        /// -1 may be considered an invalid RefID.  Valid values are >= 0.
        /// </remarks>

        [XmlIgnore]
        [DisplayName("Reference ID")]
        public int RefID
        {
            get
            {
                if (false == refIDSpecified) return -1;
                return refID;
            }
            set
            {
                this.refID = value;

                refIDSpecified = (value == (-1)) ? false : true;

                SignalChange();
            }
        }

        internal static SetupTypeUserDefinedTypeUserDefinedTypeInstance Create(RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance entity)
        {
            return (SetupTypeUserDefinedTypeUserDefinedTypeInstance)((SetupTypeUserDefinedTypeUserDefinedTypeInstance)entity).MemberwiseClone();
        }

    }
}
