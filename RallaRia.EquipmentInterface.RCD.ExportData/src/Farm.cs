/*
 * Farm is written as a Farm element in the setup namespace, with an optional clientRef attribute
 * holding its client's erid, and the base class handles the shared name and state fields. On
 * reading, the client is first looked up in SchemaParent's reference data. If it is not found
 * there, the client element whose erid matches is read, added to SchemaParent.Clients and
 * registered under its erid. Validation adds a warning when no client is set.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Globalization;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// A farm that may belong to a client; a missing client is only a warning.
    /// </summary>
    [Serializable]
    public class Farm : StateNamedEntityReplication, ICustomSerializable, IValidate
    {
        private Setup _schemaParent;
        private Client _client;

        #region Properties
        /// <summary>
        /// Get/set the reference to the SchemaParent instance.
        /// </summary>
        public Setup SchemaParent
        {
            get { return _schemaParent; }
            set { ParamUtils.AuditObjectNull("SchemaParent", value); _schemaParent = value; }
        }

        public Client Client
        {
            get { return this._client; }
            set { this._client = value; }
        }
        #endregion

        #region Constructors
        public Farm() { }

        public Farm(string name, DateTime lastModified, System.Guid sourceNode, bool active)
            : base(name, lastModified, sourceNode, active) { }

        public Farm(string name, System.Guid erid, DateTime lastModified, System.Guid sourceNode, bool active,
            Client client) : base(name, erid, lastModified, sourceNode, active)
        {
            this.Client = client;
        }
        #endregion

        #region ICustomSerializable Members
        public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("Farm", RcdConstants.SetupXmlNamespace);
            // The attribute must go before base.Serialize, because XmlWriter cannot add attributes
            // to an element once child content has been written.
            if (this._client != null)
            {
                // The "B" format writes the GUID in braces, and the erid lookup on reading
                // compares against that text.
                RcdSerialize.WriteAttribute(xmlWriter, "clientRef", this._client.Erid.ToString("B"));
            }
            base.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();
        }

        public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);
            // XPathNavigator.GetAttribute returns an empty string when the attribute is missing,
            // so a farm without a client skips the whole lookup.
            String clientRef = xpathNavigator.GetAttribute("clientRef", string.Empty);
            if (clientRef != String.Empty)
            {
                object o;
                // SchemaParent must be set before DeSerialize whenever clientRef is present.
                if (this.SchemaParent.ContainsReferenceData(new Guid(clientRef), out o, typeof(Client)))
                {
                    this._client = o as Client;
                    // A client that is already registered is reused, so no second Client object is
                    // built for the same erid.
                    return;
                }
                // A client not yet known is read from its element, found by erid, and registered.
                XPathNodeIterator nodes = RcdSerialize.NavigateTo(xpathNavigator,
                    string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, clientRef));
                nodes.MoveNext();
                // The comparison ignores case, so the erid still matches if the GUID text differs
                // only in letter case.
                if (String.Compare(nodes.Current.GetAttribute("erid", String.Empty), clientRef, true,
                    CultureInfo.InvariantCulture) == 0)
                {
                    Client client = new Client();
                    // The new client gets this farm's SchemaParent before it is read, so its own
                    // DeSerialize has the same parent to work with.
                    client.SchemaParent = this.SchemaParent;
                    client.DeSerialize(nodes.Current, versionInfo);
                    this._client = client;
                    // The Contains check keeps the client from being added to Clients twice.
                    if (this.SchemaParent.Clients.Contains(client) == false)
                    {
                        this.SchemaParent.Clients.Add(client);
                    }
                    this.SchemaParent.AddReferenceData(client.Erid, client);
                }
            }
        }
        #endregion

        #region IValidate Members
        public new ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            // The base checks run first, and the client warning is added after their messages.
            base.Validate(validationMessages);
            if (this.Client == null)
            {
                validationMessages.Add(new ValidationMessage(Severity.Warning, this.GetType().Name,
                    this.GetType().AssemblyQualifiedName, Strings.ClientNull));
            }
            return validationMessages;
        }

        public new void Validate(ArrayList validationMessages)
        {
            // This overload adds this farm's messages to the caller's list, so several entities
            // can report into one list.
            validationMessages.AddRange(this.Validate());
        }
        #endregion
    }
}
