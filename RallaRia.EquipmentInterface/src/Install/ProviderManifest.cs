/*
 * Holds a provider manifest as a DataSet with one table, ProviderEntry, that has five string
 * columns and one row per provider. The constructor creates the table and adds it to Tables. The
 * table overrides NewRowFromBuilder, so every row it makes, including rows loaded into it, is a
 * ProviderEntryRow. That row exposes its columns through read-only typed getters.
 */
using System;
using System.Data;

namespace RallaRia.EquipmentInterface.Install
{
    /// <summary>
    /// Typed DataSet of the provider manifest (schema: ProviderManifest.xsd), with the members
    /// ProviderDetails calls.
    /// </summary>
    [Serializable]
    public class ProviderManifest : DataSet
    {
        /// <summary>
        /// The set's only table, created in the constructor.
        /// </summary>
        private ProviderEntryDataTable _providerEntry;

        public ProviderManifest()
        {
            DataSetName = "ProviderManifest";
            Namespace = "http://tempuri.org/ProviderManifest.xsd";
            _providerEntry = new ProviderEntryDataTable();
            Tables.Add(_providerEntry);
        }

        public ProviderEntryDataTable ProviderEntry
        {
            get { return _providerEntry; }
        }

        /// <summary>
        /// One row per provider.
        /// </summary>
        public class ProviderEntryDataTable : DataTable
        {
            public ProviderEntryDataTable() : base("ProviderEntry")
            {
                // Each column name here is the exact key a ProviderEntryRow getter looks up, so
                // renaming a column breaks that getter.
                Columns.Add("ProviderID", typeof(string));
                Columns.Add("ProviderName", typeof(string));
                Columns.Add("InstanceNode", typeof(string));
                Columns.Add("AssemblyName", typeof(string));
                Columns.Add("ClassName", typeof(string));
            }

            protected override Type GetRowType()
            {
                return typeof(ProviderEntryRow);
            }

            /// <summary>
            /// Rows created through NewRow, and rows loaded into the table, come from this method,
            /// which keeps the casts in the row class valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ProviderEntryRow(builder);
            }

            /// <summary>
            /// Clone and Copy use this method, so copies keep the typed table.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new ProviderEntryDataTable();
            }
        }

        /// <summary>
        /// A provider row.
        /// </summary>
        public class ProviderEntryRow : DataRow
        {
            /// <summary>
            /// The constructor is internal, so rows can only be created through the table.
            /// </summary>
            internal ProviderEntryRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The getters only read. A column with no value holds DBNull, and casting DBNull to
            /// string throws InvalidCastException.
            /// </summary>
            public string ProviderID
            {
                get { return (string)this["ProviderID"]; }
            }

            public string ProviderName
            {
                get { return (string)this["ProviderName"]; }
            }

            public string InstanceNode
            {
                get { return (string)this["InstanceNode"]; }
            }

            public string AssemblyName
            {
                get { return (string)this["AssemblyName"]; }
            }

            public string ClassName
            {
                get { return (string)this["ClassName"]; }
            }
        }
    }
}
