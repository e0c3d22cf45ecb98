/*
 * Reads setup files through XPath and gives the base class queries for client, farm, field and
 * task names under SetupFile/Setup. The same static setup builds two queries for the operational
 * values of tasks and of job tasks, which CheckInvalidOperationalValues scans for comma-separated
 * lists. Because FieldID is not supported, validity depends only on the names.
 */
using System.IO;
using System.Linq;
using System.Xml.XPath;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
    public class SetupXpathUtil : RcdXpathUtil
    {
        #region Constants

        private static readonly string CommonQuery;

        private static readonly string ClientQuery;

        private static readonly string FarmQuery;

        private static readonly string FieldQuery;

        private static readonly string TaskQuery;

        private static readonly string OperationalValueQuery;

        private static readonly string JobTaskOperationalValueQuery;

        #endregion Constants

        #region Static CTOR

        static SetupXpathUtil()
        {
            CommonQuery = string.Format("/{0}:SetupFile/{0}:Setup", SetupFile.Prefix);
            ClientQuery = string.Format("{0}/{1}:Participant/{1}:Client/@name", CommonQuery, SetupFile.Prefix);
            FarmQuery = string.Format("{0}/{1}:Farm/@name", CommonQuery, SetupFile.Prefix);
            FieldQuery = string.Format("{0}/{1}:Field/@name", CommonQuery, SetupFile.Prefix);
            TaskQuery = string.Format("{0}/{1}:Task/@name", CommonQuery, SetupFile.Prefix);
            // Both value queries use a literal rep prefix instead of SetupFile.Prefix, so the
            // namespace manager these queries run with must be able to resolve rep.
            OperationalValueQuery = string.Format("{0}/{1}:Task/{1}:Operation/{1}:OperationalValue/rep:VariableRepresentationValue/@value",
                                                    CommonQuery, SetupFile.Prefix);
            JobTaskOperationalValueQuery = string.Format("{0}/{1}:Job/{1}:JobTask/{1}:Operation/{1}:OperationalValue/rep:VariableRepresentationValue/@value",
                                                    CommonQuery, SetupFile.Prefix);
        }

        #endregion Static CTOR

        #region CTOR

        public SetupXpathUtil(string xml) : base(xml, SetupFile.QualifiedNamespaces)
        {
        }

        public SetupXpathUtil(Stream stream) : this(stream, false) { }

        public SetupXpathUtil(Stream stream, bool resetStream) :
            base(stream, resetStream, SetupFile.QualifiedNamespaces)
        {
        }

        #endregion CTOR

        #region Properties

        /// <summary>
        /// Determines whether any task or job task operational value holds
        /// several comma-separated values.
        /// </summary>
        public bool ContainsInvalidOperationalValues
        {
            get
            {
                // The || short-circuits, so job task values are scanned only when no task value
                // contained a comma.
                return CheckInvalidOperationalValues(OperationalValueQuery) || CheckInvalidOperationalValues(JobTaskOperationalValueQuery);
            }
        }

        public override string FieldID
        {
            // Setup files have no field id query, so any read throws NotSupportedException.
            get { throw new System.NotSupportedException(); }
        }

        /// <summary>
        /// A setup file has no field id, so it is valid when it names a client, a farm and a field.
        /// </summary>
        public override bool IsValid
        {
            // ClientName, FarmName and FieldName come from the base class through the three name
            // queries overridden below.
            get { return !string.IsNullOrEmpty(ClientName) &&
                         !string.IsNullOrEmpty(FarmName) &&
                         !string.IsNullOrEmpty(FieldName);
            }
        }

        #endregion Properties

        #region Protected members

        protected override string ClientNameQuery
        {
            get { return ClientQuery; }
        }

        protected override string FarmNameQuery
        {
            get { return FarmQuery; }
        }

        protected override string FieldNameQuery
        {
            get { return FieldQuery; }
        }

        protected override string TaskNameQuery
        {
            get { return TaskQuery; }
        }

        #endregion Protected members

        #region Private members

        /// <summary>
        /// Returns true at the first selected value attribute that contains a comma. For example,
        /// "10,20" gives true, while "10.5" or an empty value is passed over; the result is false
        /// when no value matches.
        /// </summary>
        private bool CheckInvalidOperationalValues(string operationValueQuery)
        {
            var operationItr = GetIterator(operationValueQuery);
            while (operationItr.MoveNext())
            {
                if (operationItr.Current != null)
                {
                    string opValue = operationItr.Current.Value;
                    if (!string.IsNullOrEmpty(opValue) && opValue.Contains(","))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion Private methods
   }
}
