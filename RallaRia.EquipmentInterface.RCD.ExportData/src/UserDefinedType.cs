/*
 * Represents a user-defined type in the setup data, with an optional parent type, a reference
 * attribute id and a set of named instances. Instances are held in a Hashtable keyed by name, so a
 * name can occur only once and the first one added wins. Reading resolves the parent reference by
 * reading that element into a new object, and reuses instances already in the schema parent's
 * reference data. SchemaParent must be set before DeSerialize whenever the XML carries a parent or
 * instance children, since both paths call into it.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Globalization;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Lookups by name go through the hashtable. Lookups by erid scan every instance.
    /// </summary>
    public class UserDefinedType : UserDefinedTypeBase, ICustomSerializable
    {
        private Setup _schemaParent;

        private UserDefinedType _parent;
        public UserDefinedType Parent
        {
            get { return this._parent; }
            set { this._parent = value; }
        }

        /// <summary>
        /// -1 means unset. Serialize omits the attribute in that case, and DeSerialize changes it
        /// only when the attribute is present.
        /// </summary>
        private int _referenceAttributeId = -1;
        private Hashtable _userDefinedTypeInstances = new Hashtable(16);

        /// <summary>
        /// Returns the live values of the hashtable, not a copy. Its order follows the hashtable
        /// and not the order of insertion.
        /// </summary>
        public ICollection UserDefinedTypeInstances
        {
            get { return this._userDefinedTypeInstances.Values; }
        }

        public Setup SchemaParent
        {
            get { return this._schemaParent; }
            set
            {
                // The value goes to ParamUtils.AuditObjectNull before it is stored.
                ParamUtils.AuditObjectNull("SchemaParent", value);
                this._schemaParent = value;
            }
        }

        public int ReferenceAttributeId
        {
            get { return this._referenceAttributeId; }
            set { this._referenceAttributeId = value; }
        }

        public UserDefinedType() : base() { }

        public UserDefinedType(string name,
                               System.Guid erid,
                               DateTime lastModified,
                               System.Guid sourceNode,
                               bool active,
                               int referenceAttributeId)
            : base(name, erid, lastModified, sourceNode, active)
        {
            this.ReferenceAttributeId = referenceAttributeId;
        }

        public UserDefinedType(string name,
                               DateTime lastModified,
                               System.Guid sourceNode,
                               bool active,
                               int referenceAttributeId)
            : base(name, lastModified, sourceNode, active)
        {
            this.ReferenceAttributeId = referenceAttributeId;
        }

        /// <summary>
        /// A second instance with an existing name is silently ignored. A null Name makes the
        /// Hashtable call throw ArgumentNullException.
        /// </summary>
        public void AddUserDefinedTypeInstance(UserDefinedTypeInstance instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            if (this._userDefinedTypeInstances.Contains(instance.Name) == false)
            {
                this._userDefinedTypeInstances.Add(instance.Name, instance);
            }
        }

        /// <summary>
        /// Removing a name that is not present does nothing.
        /// </summary>
        public void RemoveUserDefinedTypeInstance(string instanceName)
        {
            if (instanceName == null)
            {
                throw new ArgumentNullException("instanceName");
            }

            if (this._userDefinedTypeInstances.Contains(instanceName))
            {
                this._userDefinedTypeInstances.Remove(instanceName);
            }
        }

        public void RemoveUserDefinedTypeInstance(UserDefinedTypeInstance instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            this.RemoveUserDefinedTypeInstance(instance.Name);
        }

        public UserDefinedTypeInstance FindUserDefinedTypeInstance(string instanceName)
        {
            if (instanceName == null)
            {
                throw new ArgumentNullException("instanceName");
            }

            if (this._userDefinedTypeInstances.Contains(instanceName))
            {
                return (UserDefinedTypeInstance)this._userDefinedTypeInstances[instanceName];
            }
            return null;
        }

        /// <summary>
        /// Linear scan by erid. It returns the first match, or null when there is none.
        /// </summary>
        public UserDefinedTypeInstance FindUserDefinedTypeInstance(Guid instanceErid)
        {
            foreach (UserDefinedTypeInstance u in this._userDefinedTypeInstances.Values)
            {
                if (u.Erid == instanceErid)
                {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// Both indexers return null for a missing key and never throw for one, except for a null
        /// name.
        /// </summary>
        public UserDefinedTypeInstance this[string instanceName]
        {
            get { return FindUserDefinedTypeInstance(instanceName); }
        }

        public UserDefinedTypeInstance this[Guid instanceErid]
        {
            get { return FindUserDefinedTypeInstance(instanceErid); }
        }

        #region ICustomSerializable Members
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("UserDefinedType", RcdConstants.SetupXmlNamespace);
            base.Serialize(xmlWriter, versionInfo);

            if (this._parent != null)
            {
                RcdSerialize.WriteAttribute(xmlWriter, "parent", this.Parent.Erid.ToString("B"));
            }
            // The attribute is written with invariant digits, so it is the same under every
            // culture.
            if (this._referenceAttributeId != -1)
            {
                RcdSerialize.WriteAttribute(xmlWriter, "refAttributeID", this.ReferenceAttributeId.ToString(CultureInfo.InvariantCulture.
                    NumberFormat));
            }

            // Instances are written in hashtable order, so their order in the output can differ
            // between runs.
            foreach (UserDefinedTypeInstance c in this.UserDefinedTypeInstances)
            {
                c.Serialize(xmlWriter, versionInfo);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The base part is read first. The parent, the reference attribute id and then the
        /// instance children are read from the same element.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            string parent = xpathNavigator.GetAttribute("parent", String.Empty);
            if (parent != String.Empty)
            {
                XPathNodeIterator nodes;
                // Finds the element whose erid matches the parent attribute via
                // Strings.EridXPathQuery. Only the first node is checked, and a null result leaves
                // the parent unset.
                if((nodes = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, parent))) != null)
                {
                    nodes.MoveNext();
                    if(String.Compare(nodes.Current.GetAttribute("erid", String.Empty), parent,
                        true, CultureInfo.InvariantCulture) == 0)
                    {
                        // The parent is built as a new object each time it is read, and this
                        // parent gets the same SchemaParent set before DeSerialize.
                        UserDefinedType u = new UserDefinedType();
                        u.SchemaParent = this.SchemaParent;
                        // Reading the parent recurses, so that parent's own parent reference is
                        // resolved the same way.
                        u.DeSerialize(nodes.Current, versionInfo);
                        this._parent = u;
                        // Contains on the list decides whether the type is already there, so an
                        // equal type is not added twice.
                        if(this.SchemaParent.UserDefinedTypes.Contains(u) == false)
                        {
                            this.SchemaParent.UserDefinedTypes.Add(u);
                        }
                    }
                }
            }

            String refAttributeID = xpathNavigator.GetAttribute("refAttributeID", String.Empty);
            if (refAttributeID != String.Empty)
            {
                // Convert.ToInt32 parses with the current culture and throws on non-numeric text.
                this._referenceAttributeId = Convert.ToInt32(refAttributeID);
            }

            // Only UserDefinedTypeInstance children are handled. The navigator goes back to this
            // element afterwards so the caller can keep walking its siblings.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "UserDefinedTypeInstance":
                            {
                                UserDefinedTypeInstance u = new UserDefinedTypeInstance();
                                // The instance is linked to this type before it is read, so its
                                // DeSerialize can see its owner.
                                u.SchemaParent = this;
                                u.DeSerialize(xpathNavigator, versionInfo);
                                object o;
                                // If an instance with the same erid is already registered, that
                                // shared object replaces the one just read and is re-linked to
                                // this type.
                                if(this.SchemaParent.ContainsReferenceData(u.Erid, out o,
                                    typeof(UserDefinedTypeInstance)) == true)
                                {
                                    if(o is UserDefinedTypeInstance)
                                    {
                                        u = o as UserDefinedTypeInstance;
                                        u.SchemaParent = this;
                                    }
                                }
                                // If the name is already taken, the instance is not added here but
                                // is still registered below.
                                this.AddUserDefinedTypeInstance(u);
                                // Registering the erid lets later readers of the same instance
                                // find and reuse this object.
                                this.SchemaParent.AddReferenceData(u.Erid, u);
                                break;
                            }
                    }
                } while (xpathNavigator.MoveToNext());
                xpathNavigator.MoveToParent();
            }
        }
        #endregion
    }
}
