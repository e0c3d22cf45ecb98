using System;
using System.IO;
using RallaRia.EIC.Models.RCD.Log;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models;
using RallaRia.EIC.Tools.Util;

namespace RallaRia.EIC.ModelsImpl.RCD.Xpath
{
    /// <summary>
    /// Class for navigating the xml tree of a RCD LogXpathUtil xml block and providing name and id values along with 
    /// checking for if a RCD LogXpathUtil xml block is valid based upon its content.
    /// </summary>
    public class LogXpathUtil : RcdXpathUtil
    {
        #region Constructors
        /// <summary>
        /// Constructs an instance of this navigation class based upon the RCD LogXpathUtil base class qualified namespaces.
        /// </summary>
        public LogXpathUtil(string xml) : base(xml, RCDLogFile.QualifiedNamespaces)
        {
        }

        /// <summary>
        /// Passes the stream to the class using the special constructor that defaults the boolean parameter to false.
        /// </summary>
        public LogXpathUtil(Stream stream)
            : this(stream, false)
        {
        }

        /// <summary>
        /// Passes stream to the base class to create the navigator for use by this class.  Also uses the passed in 
        /// qualified names to create a namespace manager for use by this class.
        /// </summary>
        public LogXpathUtil(Stream stream, bool resetStream)
            : base(stream, resetStream, RCDLogFile.QualifiedNamespaces)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the datetime value attached to the RCD Log block.
        /// </summary>
        public DateTime GetDateTimeStamp()
        {
            // Only the first LogTaskRegion is used; its timeStamp is read as UTC, and a missing
            // attribute or region fails rather than giving a default.
            XPathNodeIterator nodeIterator = GetIterator(TaskRegionPath);
            if (nodeIterator.MoveNext())
            {
                XPathNavigator navigator = nodeIterator.Current;
                // An empty or badly formed timeStamp makes XmlConvert throw a FormatException.
                return XmlConvert.ToDateTime(navigator.GetAttribute(LogDateTimeStampAttributeName, ""), XmlDateTimeSerializationMode.Utc);
            }
            else
            {
                throw new TargetStreamException(ModelsImpl.TaskRegionDateTimeNotExistsError);
            }
        }

        /// <summary>
        /// Checks if the legacy load block is present for a particular task region and operation type.
        /// </summary>
        /// <param name="taskRegionId">TR to check against.</param>
        /// <param name="operationId">Operation type to check against.</param>
        /// <returns>True if contained, false if not.</returns>
        public bool ContainsLegacyLoadInfo(Guid taskRegionId, int operationId)
        {
            XPathNodeIterator taskRegionIterator = GetIterator(TaskRegionPath);
            while (taskRegionIterator.MoveNext())
            {
                XPathNavigator taskRegionNavigator = taskRegionIterator.Current;
                string taskId = taskRegionNavigator.GetAttribute(TaskRegionIdAttributeName, "");

                if (!string.IsNullOrEmpty(taskId))
                {
                    // Filter the loadblock search to the right taskregion
                    if (new Guid(taskId) == taskRegionId)
                    {
                        XPathNodeIterator operationIterator = taskRegionNavigator.SelectChildren(RcdOperationElementName, RcdNamespace);

                        while (operationIterator.MoveNext())
                        {
                            XPathNavigator operationNavigator = operationIterator.Current;
                            string operationIdValue = operationNavigator.GetAttribute(OperationIdAttributeName, "");

                            if (!string.IsNullOrEmpty(operationIdValue))
                            {
                                // Check that it is the right operation type
                                if (Convert.ToInt32(operationIdValue) == operationId)
                                {
                                    // Check that we found a legacy <Load> block
                                    XPathNodeIterator loadInfoIterator = operationNavigator.SelectChildren(RcdLoadElementName, RcdNamespace);
                                    // A non-numeric operation id throws from Convert.ToInt32
                                    // before this is reached.
                                    return loadInfoIterator.MoveNext();
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the legacy load information based upon a task region and operation type.
        /// </summary>
        /// <param name="taskRegionId">TR to search within.</param>
        /// <param name="operationId">Operation type to seacrh within.</param>
        /// <returns>Strongly typed ILoad interafce</returns>
        public ILoad GetLegacyLoadInfo(Guid taskRegionId, int operationId)
        {
            XPathNodeIterator taskRegionIterator = GetIterator(TaskRegionPath);
            while (taskRegionIterator.MoveNext())
            {
                XPathNavigator taskRegionNavigator = taskRegionIterator.Current;
                string taskId = taskRegionNavigator.GetAttribute(TaskRegionIdAttributeName, "");

                if (!string.IsNullOrEmpty(taskId))
                {
                    // Filter the loadblock search to the right taskregion
                    if (new Guid(taskId) == taskRegionId)
                    {
                        XPathNodeIterator operationBlockIterator = taskRegionNavigator.SelectChildren(RcdOperationElementName, RcdNamespace);

                        while (operationBlockIterator.MoveNext())
                        {
                            XPathNavigator operationNavigator = operationBlockIterator.Current;
                            string operationIdValue = operationNavigator.GetAttribute(OperationIdAttributeName, "");

                            if (!string.IsNullOrEmpty(operationIdValue))
                            {
                                // Check that it is the right operation type
                                if (Convert.ToInt32(operationIdValue) == operationId)
                                {
                                    // Check that we found a legacy <Load> block
                                    XPathNodeIterator loadInfoIterator = operationNavigator.SelectChildren(RcdLoadElementName, RcdNamespace);
                                    // Unlike ContainsLegacyLoadInfo, a matching operation without
                                    // a Load keeps the search going, so a later matching operation
                                    // or region can still supply one.
                                    if (loadInfoIterator.MoveNext())
                                    {
                                        // Wraps only the first Load element under the operation.
                                        return new RecordedOperationTypeLoad(loadInfoIterator.Current);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // We didn't find a legacy <Load> block, return null.
            return null;
        }

        /// <summary>
        /// Sees if the RCD xml contains any sequence blocks.
        /// </summary>
        /// <returns>True if has sequence, false if not.</returns>
        public bool ContainsSequence()
        {
            // Counting stops mattering after the first node; a single MoveNext would give the same
            // answer.
            int numSequences = 0;
            XPathNodeIterator nodeIterator = GetIterator(SequencePath);
            while (nodeIterator.MoveNext())
            {
                numSequences++;
            }

            return (numSequences != 0);
        }

        #endregion

        #region Overriden Properties

        /// <summary>
        /// Not supported for Log files.
        /// </summary>
        public override string FieldID
        {
            //Log files do not have a field ID because the field levle may no longer exist at the import layer
            //in GC 4.0.  We use the FM Field Name for the import
            get
            {
                // Log files have no field id, so any caller of IsValid on this type gets this
                // exception.
                throw new NotSupportedException();
            }
        }

        protected override string ClientNameQuery
        {
            get { return _ClientNameQuery;}
        }

        protected override string FarmNameQuery
        {
            get { return _FarmNameQuery;}
        }

        protected override string FieldNameQuery
        {
            get { return _FieldNameQuery;}
        }

        protected override string TaskNameQuery
        {
            get { return _TaskNameQuery; }
        }
        #endregion

        #region Private Members
        private const string TaskRegionIdAttributeName = "taskRegionId";
        private const string LogDateTimeStampAttributeName = "timeStamp";
        private const string OperationIdAttributeName = "id";
        private const string RcdOperationElementName = "Operation";
        private const string RcdLoadElementName = "Load";
        /// <summary>
        /// Child selection uses this URI directly and not the prefix map, so it must match the
        /// namespace of the log file's elements.
        /// </summary>
        private const string RcdNamespace = "urn:schemas-rallaria-com:RCD:LogFile";
        #endregion
        #region Static Members
        private static readonly string ConfigBlockPath;
        private static readonly string _ClientNameQuery;
        private static readonly string _FarmNameQuery;
        private static readonly string _FieldNameQuery;
        private static readonly string _TaskNameQuery;
        private static readonly string TaskRegionPath;
        private static readonly string SequencePath;
        static LogXpathUtil()
        {
            // Every query hangs off the single ConfigBlock of the first RCDLogBlock path, and
            // setup elements use the SetupFile prefix inside the log prefix.
            LogXpathUtil.ConfigBlockPath = string.Format("/{0}:RCDLogFile/{0}:RCDLogBlock/{0}:ConfigBlock", RCDLogFile.Prefix);
            _ClientNameQuery = string.Format("{0}/{1}:Setup/{2}:Participant/{2}:Client/@name", ConfigBlockPath, RCDLogFile.Prefix, SetupFile.Prefix);
            _FarmNameQuery = string.Format("{0}/{1}:Setup/{2}:Farm/@name", ConfigBlockPath, RCDLogFile.Prefix, SetupFile.Prefix);
            _FieldNameQuery = string.Format("{0}/{1}:Setup/{2}:Field/@name", ConfigBlockPath, RCDLogFile.Prefix, SetupFile.Prefix);
            _TaskNameQuery = string.Format("{0}/{1}:Setup/{2}:Task/@name", ConfigBlockPath, RCDLogFile.Prefix, SetupFile.Prefix);
            // Task regions are direct children of the ConfigBlock, not of Setup.
            TaskRegionPath = string.Format("{0}/{1}:LogTaskRegion", ConfigBlockPath, RCDLogFile.Prefix);
            SequencePath = string.Format("{0}/{1}:Setup/{2}:Sequence", ConfigBlockPath, RCDLogFile.Prefix, SetupFile.Prefix);
        }
        #endregion
    }
}
