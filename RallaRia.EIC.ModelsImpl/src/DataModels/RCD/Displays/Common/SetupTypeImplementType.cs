using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.CodeDom.Compiler;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.ModelsImpl.Licensing;
using ThreadingTimer = System.Threading.Timer;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeImplementType : EntityReplicationNamedStateType, IImplementType
    {
        /// <remarks/>
        [XmlAttribute()]
        public int refID;

        /// <remarks/>
        [XmlIgnore()]
        public bool refIDSpecified;

        public SetupTypeImplementType() {}
        public SetupTypeImplementType(Guid id, Guid hostID,
            LicensedFeatures licensedFeatures) 
            : base(id, hostID, licensedFeatures) {}

        #region IImplementType Members

        /// <summary>
        /// Gets or sets the reference ID.
        /// </summary>
        /// <remarks>If the reference ID is specified, it can create a subset of implements just by this reference ID.
        /// This subset will not be effected if the reference ID is the same as the identifier GUID.</remarks>
        [XmlIgnore]
        [DisplayName("Reference ID")]
        public int RefID
        {
            get
            {
                if (refIDSpecified == false)
                    return -1;

                return refID;
            }
            set
            {
                refID = value;
                refIDSpecified = value != -1;

                SignalChange();
            }
        }

        #endregion

        internal static SetupTypeImplementType Create(IImplementType entity)
        {
            SetupTypeImplementType type = (SetupTypeImplementType)(entity as SetupTypeImplementType).MemberwiseClone();
            return type;
        }

        #region Public methods
        public override void SetReferences()
        {
            base.SetReferences();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion
    }
}
