/*
 * Reads RCD log files through XPath. Besides giving the base class queries for client, farm, field
 * and task names under the config block's Setup, it finds LogTaskRegion elements and looks inside
 * them for Operation and Load elements. Task regions are matched by parsing taskRegionId as a Guid
 * and operations by converting id to an int, so malformed values throw instead of being skipped.
 * Operation and Load are selected by local name in the NsUri namespace, not through the prefixed
 * queries.
 */
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
    public class LogXpathUtil : RcdXpathUtil
    {
        #region Constants

        private const string TaskRegionAttr = "taskRegionId";

        private const string TaskRegionTimeAttr = "timeStamp";

        private const string OpIdAttr = "id";

        private const string OpElem = "Operation";

        private const string LoadElem = "Load";

        /// <summary>
        /// SelectChildren(name, namespaceURI) matches by namespace URI, so Operation and Load
        /// elements are found only when they are in exactly this namespace.
        /// </summary>
        private const string NsUri = "urn:schemas-rallaria-com:RCD:LogFile";

        private static readonly string CommonQuery;

        private static readonly string ClientQuery;

        private static readonly string FarmQuery;

        private static readonly string FieldQuery;

        private static readonly string TaskQuery;

        private static readonly string TaskRegionQuery;

        private static readonly string SequenceDefQuery;

        #endregion Constants

        #region Static CTOR

        static LogXpathUtil()
        {
            CommonQuery = string.Format("/{0}:RCDLogFile/{0}:RCDLogBlock/{0}:ConfigBlock", RCDLogFile.Prefix);
            ClientQuery = string.Format("{0}/{1}:Setup/{2}:Participant/{2}:Client/@name", CommonQuery, RCDLogFile.Prefix, SetupFile.Prefix);
            FarmQuery = string.Format("{0}/{1}:Setup/{2}:Farm/@name", CommonQuery, RCDLogFile.Prefix, SetupFile.Prefix);
            FieldQuery = string.Format("{0}/{1}:Setup/{2}:Field/@name", CommonQuery, RCDLogFile.Prefix, SetupFile.Prefix);
            TaskQuery = string.Format("{0}/{1}:Setup/{2}:Task/@name", CommonQuery, RCDLogFile.Prefix, SetupFile.Prefix);
            TaskRegionQuery = string.Format("{0}/{1}:LogTaskRegion", CommonQuery, RCDLogFile.Prefix);
            SequenceDefQuery = string.Format("{0}/{1}:Setup/{2}:Sequence", CommonQuery, RCDLogFile.Prefix, SetupFile.Prefix);
        }

        #endregion Static CTOR

        #region CTOR

        public LogXpathUtil(string xml) : base(xml, RCDLogFile.QualifiedNamespaces)
        {
        }

        public LogXpathUtil(Stream stream) : this(stream, false) { }

        public LogXpathUtil(Stream stream, bool resetStream) :
            base(stream, resetStream, RCDLogFile.QualifiedNamespaces)
        {
        }

        #endregion CTOR

        #region Properties

        /// <summary>
        /// No field id query is defined for log files, so any read throws NotSupportedException.
        /// </summary>
        public override string FieldID
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Only the first LogTaskRegion is read. Its timeStamp is parsed by XmlConvert in UTC mode,
        /// which throws FormatException when the attribute is absent and GetAttribute returns an
        /// empty string. When there is no task region at all, TargetStreamException is thrown
        /// instead.
        /// </summary>
        public DateTime GetDateTimeStamp()
        {
            XPathNodeIterator taskRegionItr = GetIterator(TaskRegionQuery);
            if (taskRegionItr.MoveNext() && taskRegionItr.Current != null)
            {
                XPathNavigator taskRegionNav = taskRegionItr.Current;
                return XmlConvert.ToDateTime(taskRegionNav.GetAttribute(TaskRegionTimeAttr, ""),
                                             XmlDateTimeSerializationMode.Utc);

            }
            throw new TargetStreamException(Strings.TaskRegionDateTimeNotExistsError);
        }

        /// <summary>
        /// Scans regions in document order. At the first operation whose id matches inside a
        /// matching region, it returns whether that operation has a Load child, so a later
        /// operation with the same id is never checked. It returns false when no region and
        /// operation match.
        /// </summary>
        public bool ContainsLegacyLoadInfo(Guid taskRegionId, int operationId)
        {
            XPathNodeIterator taskRegionItr = GetIterator(TaskRegionQuery);
            while (taskRegionItr.MoveNext())
            {
                if (taskRegionItr.Current != null)
                {
                    XPathNavigator taskRegionNav = taskRegionItr.Current;
                    string regionIdAttr = taskRegionNav.GetAttribute(TaskRegionAttr, "");
                    // Empty ids are skipped first; a non-empty taskRegionId that is not a valid
                    // GUID makes new Guid throw FormatException.
                    if (!string.IsNullOrEmpty(regionIdAttr) &&
                        new Guid(regionIdAttr) == taskRegionId)
                    {
                        XPathNodeIterator opItr = taskRegionNav.SelectChildren(OpElem, NsUri);
                        while (opItr.MoveNext())
                        {
                            if (opItr.Current != null)
                            {
                                XPathNavigator opNav = opItr.Current;
                                string opIdAttr = opNav.GetAttribute(OpIdAttr, "");
                                // Convert.ToInt32 throws FormatException for a non-numeric id and
                                // OverflowException for one outside the int range.
                                if (!string.IsNullOrEmpty(opIdAttr) &&
                                    Convert.ToInt32(opIdAttr) == operationId)
                                {
                                    XPathNodeIterator loadItr = opNav.SelectChildren(LoadElem, NsUri);
                                    return loadItr.MoveNext();
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the same search as ContainsLegacyLoadInfo, but when the first matching operation
        /// has no Load it keeps checking later operations and regions. The two can therefore
        /// disagree: with two operations of id 3 where only the second has a Load,
        /// ContainsLegacyLoadInfo returns false while this returns that load. The result is null
        /// when nothing matches.
        /// </summary>
        public ILoad GetLegacyLoadInfo(Guid taskRegionId, int operationId)
        {
            XPathNodeIterator taskRegionItr = GetIterator(TaskRegionQuery);
            while (taskRegionItr.MoveNext())
            {
                if (taskRegionItr.Current != null)
                {
                    XPathNavigator taskRegionNav = taskRegionItr.Current;
                    string regionIdAttr = taskRegionNav.GetAttribute(TaskRegionAttr, "");
                    if (!string.IsNullOrEmpty(regionIdAttr) &&
                        new Guid(regionIdAttr) == taskRegionId)
                    {
                        XPathNodeIterator opItr = taskRegionNav.SelectChildren(OpElem, NsUri);
                        while (opItr.MoveNext())
                        {
                            if (opItr.Current != null)
                            {
                                XPathNavigator opNav = opItr.Current;
                                string opIdAttr = opNav.GetAttribute(OpIdAttr, "");
                                if (!string.IsNullOrEmpty(opIdAttr) &&
                                    Convert.ToInt32(opIdAttr) == operationId)
                                {
                                    XPathNodeIterator loadItr = opNav.SelectChildren(LoadElem, NsUri);
                                    if (loadItr.MoveNext())
                                    {
                                        // The returned load is built from the navigator of the
                                        // first Load child.
                                        return new Displays.Common.RecordedOperationTypeLoad(loadItr.Current);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Determines if the file contains the optional element sequence def.
        /// </summary>
        public bool ContainsSequence()
        {
            // True as soon as one Sequence element exists under Setup.
            XPathNodeIterator sequenceDefItr = GetIterator(SequenceDefQuery);
            return sequenceDefItr.MoveNext();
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

        /// <summary>
        /// Unlike the spatial catalog classes above, log files also supply a task name query.
        /// </summary>
        protected override string TaskNameQuery
        {
            get { return TaskQuery; }
        }

        #endregion Protected members
    }
}
