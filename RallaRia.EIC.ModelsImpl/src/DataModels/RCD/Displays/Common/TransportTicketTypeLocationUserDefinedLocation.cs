using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DesignerCategory("code")]
    public class TransportTicketTypeLocationUserDefinedLocation : ITransportUserDefinedLocation, IRcdEntityProcessor, IEntityProcessor
    {
        [XmlElement("FieldRef", typeof(EntityReplicationRefType))]
        [XmlElement("CustomLocation", typeof(string))]
        [XmlElement("LoadDestinationRef", typeof(EntityReplicationRefType))]
        [XmlChoiceIdentifier("_ItemElementName")]
        public object _Item;
        [XmlIgnore]
        public ItemChoiceType1 _ItemElementName;
        private IField _field;
        private IUserDefinedTypeInstance _loadDestination;
        private string _customLocation;

        [XmlIgnore]
        public bool IsField
        {
            get
            {
                return (this._field != null);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IField Field
        {
            get
            {
                return this._field;
            }
        }

        [XmlIgnore]
        public bool IsLoadDestination
        {
            get
            {
                return (this._loadDestination != null);
            }
        }

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IUserDefinedTypeInstance LoadDestination
        {
            get
            {
                return this._loadDestination;
            }
        }

        [XmlIgnore]
        public bool IsCustomLocation
        {
            get
            {
                return !string.IsNullOrEmpty(this._customLocation);
            }
        }

        [XmlIgnore]
        public string CustomLocation
        {
            get
            {
                return this._customLocation;
            }
        }

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(ISetup setup)
        {
            switch (this._ItemElementName)
            {
                case ItemChoiceType1.FieldRef:
                {
                    this._field = setup.FindField(new Guid(((EntityReplicationRefType) this._Item).eridRef));
                    break;
                }
                case ItemChoiceType1.CustomLocation:
                {
                    this._customLocation = this._Item as string;
                    break;
                }
                case ItemChoiceType1.LoadDestinationRef:
                {
                    this._loadDestination = setup.FindUserDefinedTypeInstance(new Guid(((EntityReplicationRefType) this._Item).eridRef));
                    break;
                }
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
    }
}
