using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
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
    public class SetupTypeMachineType : EntityReplicationNamedStateType, IMachineType
    {
        /// <remarks/>
        [XmlElement("ImplementTypeRef")]
        public EntityReplicationRefType[] _ImplementTypeRef;

        /// <remarks/>
        [XmlAttribute()]
        public int refID;

        /// <remarks/>
        [XmlIgnore()]
        public bool refIDSpecified;

        // Not serialized.

        List<IImplementType> _compatibles = new List<IImplementType>();

        /// <remarks/>
        public SetupTypeMachineType() {}
        public SetupTypeMachineType(Guid id, Guid hostID,
            LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures) {}

        #region IMachine Members

        /// <summary>
        /// Gets or sets the reference ID.
        /// </summary>
        /// <remarks>If the reference ID is specified, it can create a subset of machines just by this reference ID.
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

        /// <summary>
        /// Gets or sets the implement types that this machine type is compatible with.
        /// </summary>
        /// <exception cref="ArgumentNullException">Value cannot be null.</exception>
        [XmlIgnore]
        [DisplayName("Compatible Implement Types")]
        [TypeConverterAttribute(typeof(CollectionConverter<IImplementType>))]
        public IList<IImplementType> CompatibleImplementTypes
        {
            get
            {
                return _compatibles;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "CompatibleImplementTypes");

                SetCompatibleImplementTypes(value);

                SignalChange();
            }
        }

        #endregion

        #region Public methods

        public void SetReferences(IList<IImplementType> implementTypes)
        {
            if (_ImplementTypeRef != null)
            {
                Guid erid = Guid.Empty;

                foreach (EntityReplicationRefType implement in _ImplementTypeRef)
                {
                    erid = new Guid(implement.eridRef);

                    foreach (IImplementType i in implementTypes)
                    {
                        if (erid == i.ID)
                        {
                            _compatibles.Add(i);
                        }
                    }
                }
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (_ImplementTypeRef != null && _ImplementTypeRef.Length != _compatibles.Count)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IMachineType", "Missing compatible implement type."));

                return false;
            }

            return true;
        }

        #endregion

        #region Setters
        internal void SetCompatibleImplementTypes(IList<IImplementType> compatibles)
        {
            this._compatibles = new List<IImplementType>(compatibles);

            EntityReplicationRefType[] erefs = new EntityReplicationRefType[compatibles.Count];
            for (int ii = 0; ii < compatibles.Count; ii++)
            {
                erefs[ii] = EntityReplicationRefType.Create(compatibles[ii]);
            }

            this._ImplementTypeRef = erefs;
        }

        internal static SetupTypeMachineType Create(IMachineType entity)
        {
            SetupTypeMachineType type = (SetupTypeMachineType)(entity as SetupTypeMachineType).MemberwiseClone();
            return type;
        }
        #endregion
    }
}
