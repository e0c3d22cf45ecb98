using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class TransportOtherTransportType : TransportBaseType, IOtherTransport, ITransport
    {
        [XmlElement(ElementName="UserDefinedTypeInstanceRef")]
        public EntityReplicationRefType _UserDefinedTypeInstanceRef;
        private IUserDefinedTypeInstance _udtInstance;

        public TransportOtherTransportType()
        {
            this.Type = TransportBaseType.TransportType.Other;
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IUserDefinedTypeInstance UserDefinedTypeInstance
        {
            get
            {
                return this._udtInstance;
            }
            set
            {
                this._udtInstance = value;
                EntityReplicationRefType.Set(ref this._UserDefinedTypeInstanceRef, value as EntityReplicationType);
            }
        }

        public override void SetReferences(ISetup setup)
        {
            if (this._UserDefinedTypeInstanceRef != null)
            {
                Guid id = new Guid(this._UserDefinedTypeInstanceRef.eridRef);
                foreach (IUserDefinedType type in setup.UserDefinedTypes)
                {
                    foreach (IUserDefinedTypeInstance instance in type.Instances)
                    {
                        if (instance.ID == id)
                        {
                            this._udtInstance = instance;
                            break;
                        }
                    }
                    if (this._udtInstance != null)
                    {
                        break;
                    }
                }
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);
            if ((this._UserDefinedTypeInstanceRef != null) && (this.UserDefinedTypeInstance == null))
            {
                errors.Add(ModelUtil.FormValidationError("IOtherTransport", "Missing User Defined Type Instance."));
            }
            return (errors.Count == 0);
        }

        internal static TransportBaseType Create(ITransport entity)
        {
            return (TransportBaseType) ((TransportOtherTransportType) entity).MemberwiseClone();
        }
    }
}
