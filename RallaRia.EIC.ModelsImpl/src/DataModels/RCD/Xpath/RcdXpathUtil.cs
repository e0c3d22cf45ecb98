/*
 * Base for reading client, farm, field and task names out of an RCD XML document by XPath. Each
 * subclass supplies the queries and the prefix-to-namespace pairs they rely on. The constructors
 * hand the XML or stream to the base XpathUtil and then register those pairs in a namespace
 * manager, which is exposed to the base through the NamespaceManager override. Each name property
 * runs its query through GetFirstName again on every read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using RallaRia.Core.Util;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
    /// <summary>
    /// Utility methods for getting data from an RCD xml document.
    /// The xml can either come from a setup-file (.xml), export-file(.xml) or log-file(.jdl)
    /// </summary>
    public abstract class RcdXpathUtil : RallaRia.Core.Util.XpathUtil
    {
        /// <summary>
        /// Assigned only by Init during construction and never replaced afterward.
        /// </summary>
        private XmlNamespaceManager _nsManager;

        public abstract string FieldID { get; }
        protected abstract string ClientNameQuery { get; }
        protected abstract string FarmNameQuery { get; }
        protected abstract string FieldNameQuery { get; }

        protected RcdXpathUtil(string xml, IEnumerable<XmlQualifiedName> names)
            : base(xml)
        {
            Init(names);
        }

        protected RcdXpathUtil(Stream stream, bool resetStream, IEnumerable<XmlQualifiedName> names)
            : base(stream, resetStream)
        {
            Init(names);
        }

        public virtual bool IsValid
        {
            // All four lookups run on each read, and a null or empty result from any of them makes
            // the document invalid; TaskName plays no part.
            get { return !string.IsNullOrEmpty(FieldID) &&
                         !string.IsNullOrEmpty(ClientName) &&
                         !string.IsNullOrEmpty(FarmName) &&
                         !string.IsNullOrEmpty(FieldName);
            }
        }

        public string ClientName
        {
            get { return GetFirstName(ClientNameQuery); }
        }

        public string FarmName
        {
            get { return GetFirstName(FarmNameQuery); }
        }

        public string FieldName
        {
            get { return GetFirstName(FieldNameQuery); }
        }

        public string TaskName
        {
            get
            {
                // Subclasses that keep the empty default query get the literal "{none}" instead of
                // a lookup.
                if (String.IsNullOrEmpty(TaskNameQuery))
                    return "{none}";

                return GetFirstName(TaskNameQuery);
            }
        }

        protected virtual string TaskNameQuery
        {
            get { return ""; }
        }

        protected override XmlNamespaceManager NamespaceManager
        {
            get { return _nsManager; }
        }

        private void Init(IEnumerable<XmlQualifiedName> names)
        {
            // Built on the navigator's name table so that prefixes resolve against the same
            // atomized names as the loaded document; each entry maps its Name as the prefix to its
            // Namespace as the URI, and a null names sequence throws when enumerated.
            _nsManager = new XmlNamespaceManager(Navigator.NameTable);
            foreach (var name in names)
            {
                _nsManager.AddNamespace(name.Name, name.Namespace);
            }
        }
    }
}
