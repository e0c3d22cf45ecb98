/*
 * Holds one job of a setup export and converts it to and from a Job XML element in the setup
 * namespace. Serialize writes the base entity data and the job attributes, then a Notes element,
 * the non-log times, the job task and the job field references as children. DeSerialize reads the
 * same attributes and walks the child elements by name, attaching each child object to this job.
 * It also registers the job task with the owning Setup, so SchemaParent must be set before a
 * JobTask child is read.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Summary description for Job.
    /// </summary>
    [Serializable]
    public class Job : NamedEntityReplication, ICustomSerializable
    {
        #region Constructors

        public Job()
        {
        }

        public Job(string name, DateTime lastModified, Guid sourceNode)
            : base(name, lastModified, sourceNode)
        {
        }

        public Job(string name, Guid erid, DateTime lastModified, Guid sourceNode)
            : base(name, erid, lastModified, sourceNode)
        {
        }

        #endregion

        #region Public Properties

        private Setup _schemaParent;
        public Setup SchemaParent
        {
            get { return _schemaParent; }
            set { _schemaParent = value; }
        }

        //Jobstatus
        private JobStatus _jobStatus;
        public JobStatus JobStatus
        {
            get { return _jobStatus; }
            set { _jobStatus = value; }
        }
        private int _jobSequence;
        public int JobSequence
        {
            get { return _jobSequence; }
            set { _jobSequence = value; }
        }

        /// <summary>
        /// Starts empty, and every assignment through this setter passes through
        /// StringValidation.MakeValidStringAttribute; DeSerialize writes the field directly and
        /// stores the text unchanged.
        /// </summary>
        private string _notes = string.Empty;
        public string Notes
        {
            get { return _notes; }
            set { _notes = StringValidation.MakeValidStringAttribute(value); }
        }

        /// <summary>
        /// Year 1, January 1, the same value as DateTime.MinValue; it stays so when DeSerialize
        /// finds no plannedDate attribute.
        /// </summary>
        private DateTime _plannedDate = new DateTime(1, 1, 1);
        public DateTime PlannedDate
        {
            get { return _plannedDate; }
            set { _plannedDate = value; }
        }

        private JobTask _jobTask;
        public JobTask JobTask
        {
            get { return _jobTask; }
            set { _jobTask = value; }
        }

        /// <summary>
        /// These collections are created with the job and exposed without setters, so callers add
        /// to them rather than replace them; DeSerialize appends to them.
        /// </summary>
        private NonLogTimeCollection _nonLogTimes = new NonLogTimeCollection();
        public NonLogTimeCollection NonLogTimes
        {
            get { return _nonLogTimes; }
        }

        private JobFieldRefCollection _jobFieldRefs = new JobFieldRefCollection();
        public JobFieldRefCollection JobFieldRefs
        {
            get { return _jobFieldRefs; }
        }
        #endregion

        #region ICustomSerializable Members

        #region Serialize

        /// <summary>
        /// Serializes a Job object to an XmlWriter.  The serialization is
        /// specified by the version. 
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("Job", Strings.SetupNamespaceUri);
            base.Serialize(xmlWriter, versionInfo);
            // The attributes come before the Notes child because XmlWriter accepts attributes on
            // the open element only until child content starts.
            RcdSerialize.WriteDateTimeAttribute(xmlWriter, "plannedDate", PlannedDate);
            // Written as the enum member name, which DeSerialize parses back without regard to
            // case.
            RcdSerialize.WriteAttribute(xmlWriter, "status", JobStatus.ToString());
            // Formatted with the invariant culture so that XmlConvert.ToInt32 can read it back
            // whatever the current culture is.
            RcdSerialize.WriteAttribute(xmlWriter, "jobSequence", JobSequence.ToString(CultureInfo.InvariantCulture.NumberFormat));
            xmlWriter.WriteStartElement("Notes", Strings.SetupNamespaceUri);
            xmlWriter.WriteString(Notes);
            xmlWriter.WriteEndElement();
            foreach (NonLogTime nonLogTime in NonLogTimes)
            {
                nonLogTime.Serialize(xmlWriter, versionInfo);
            }
            // Throws when no JobTask is set.
            JobTask.Serialize(xmlWriter, versionInfo);
            foreach (JobFieldRef jobFieldRef in JobFieldRefs)
            {
                jobFieldRef.Serialize(xmlWriter, versionInfo);
            }
            xmlWriter.WriteEndElement();
        }

        #endregion

        #region DeSerialize
        /// <summary>
        /// DeSerializes a Job element to a Job object.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {

            base.DeSerialize(xpathNavigator, versionInfo);
            // An absent status attribute yields an empty string and leaves _jobStatus at its
            // default; a name that matches no JobStatus member makes Enum.Parse throw.
            string jobStatusString = xpathNavigator.GetAttribute("status", string.Empty);
            if (jobStatusString != string.Empty)
            {
                _jobStatus = (JobStatus)Enum.Parse(typeof(JobStatus), jobStatusString, true);
            }
            string plannedDateString = xpathNavigator.GetAttribute("plannedDate", string.Empty);
            if (plannedDateString != string.Empty)
            {
                // Local mode converts the parsed value to local time, so a value that carries a
                // UTC offset is shifted to this machine's time zone.
                _plannedDate = XmlConvert.ToDateTime(plannedDateString, XmlDateTimeSerializationMode.Local);
            }
            // Unlike status, jobSequence is required: XmlConvert throws on an empty value.
            _jobSequence = XmlConvert.ToInt32(xpathNavigator.GetAttribute("jobSequence", string.Empty));

            // Children are matched by local name only, and text nodes and unknown elements fall
            // through the switch. MoveToParent puts the navigator back on the Job element so the
            // caller's position is kept.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "Notes":
                            _notes = xpathNavigator.Value;
                            break;
                        case "NonLogTime":
                            NonLogTime nonLogTime = new NonLogTime();
                            nonLogTime.DeSerialize(xpathNavigator, versionInfo);
                            NonLogTimes.Add(nonLogTime);
                            break;
                        case "JobTask":
                            // A later JobTask element replaces an earlier one. Each is registered
                            // in the Setup's reference data under its Erid, which requires
                            // SchemaParent to be non-null.
                            _jobTask = new JobTask();
                            _jobTask.SchemaParent = this;
                            _jobTask.DeSerialize(xpathNavigator, versionInfo);
                            SchemaParent.AddReferenceData(_jobTask.Erid, _jobTask);
                            break;
                        case "JobFieldDefinition":
                            JobFieldRef jobFieldRef = new JobFieldRef();
                            jobFieldRef.SchemaParent = this;
                            jobFieldRef.DeSerialize(xpathNavigator, versionInfo);
                            JobFieldRefs.Add(jobFieldRef);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());
                xpathNavigator.MoveToParent();
            }
        }

        #endregion
        #endregion


    }

}
