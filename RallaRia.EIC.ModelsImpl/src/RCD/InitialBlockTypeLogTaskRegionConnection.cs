using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.ModelsImpl.RCD.Xpath;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class InitialBlockTypeLogTaskRegionConnection : IConnection, ITargetStreamProcessor
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fromConnectorRef;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string toConnectorRef;

        /// <remarks/>
        private IConnector _to;

        /// <remarks/>
        private IConnector _from;

        public InitialBlockTypeLogTaskRegionConnection()
        {
        }

        public InitialBlockTypeLogTaskRegionConnection(IConnector to, IConnector from)
        {
            ModelUtil.ThrowIfNull(to, "to");
            ModelUtil.ThrowIfNull(from, "from");

            _to = to;
            _from = from;
        }

        [XmlIgnore]
        [DisplayName("To Connector")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IConnector To
        {
            get
            {
                return _to;
            }
        }

        [XmlIgnore]
        [DisplayName("From Connector")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IConnector From
        {
            get
            {
                return _from;
            }
        }

        public void SetReferences()
        {
            throw new System.NotSupportedException();
        }

        public void SetReferences(IList<IEquipmentConfiguration> equipConfigs)
        {
            foreach (IEquipmentConfiguration eq in equipConfigs)
            {
                foreach (IConnector conn in eq.Connectors)
                {
                    if (conn.ID == new System.Guid(toConnectorRef))
                    {
                        _to = conn;
                        if (_from != null)
                        {
                            return;
                        }
                        continue;
                    }
                    if (conn.ID == new System.Guid(fromConnectorRef))
                    {
                        _from = conn;
                        if (_to != null)
                        {
                            return;
                        }
                    }
                }
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
    }
}
