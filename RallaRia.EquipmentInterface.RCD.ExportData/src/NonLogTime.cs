/*
 * Holds one non-logging time record for a logging session and node: a record type, a start and end
 * date and a time value, along with the shared fields of the EntityReplication base. Serialize
 * writes it as a NonLogTime element with attributes and one vrNonLogTime child, and DeSerialize
 * reads the same layout back from an XPathNavigator positioned on that element. Both methods hand
 * the base fields to the base class first.
 */
#region

using System;
using System.Xml;
using System.Xml.XPath;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;

#endregion

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    [Serializable]
    public class NonLogTime : EntityReplication,ICustomSerializable
    {
        /// <summary>
        /// The parameterless constructor leaves these defaults in place: empty GUIDs and year-1
        /// dates, which equal DateTime.MinValue.
        /// </summary>
        private Guid _loggingSession = Guid.Empty;
        private Guid _rcdNode = Guid.Empty;
        private DateTime _startDate = new System.DateTime(1, 1, 1);
        private DateTime _endDate = new System.DateTime(1, 1, 1);
        private TimeRecordType _timeRecordType;
        /// <summary>
        /// Stays null until it is assigned or DeSerialize finds a vrNonLogTime child.
        /// </summary>
        private VariableNumber _time;
        
        #region Properties
        public TimeRecordType TimeRecordType
        {
            get { return _timeRecordType; }
            set { _timeRecordType = value; }
        }

        public Guid LoggingSession
        {
            get { return _loggingSession; }
            set { _loggingSession = value; }
        }

        public Guid RcdNode
        {
            get { return _rcdNode; }
            set { _rcdNode = value; }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        public VariableNumber Time
        {
            get { return _time; }
            set { _time = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the field defaults so that DeSerialize can fill the instance afterwards.
        /// </summary>
        public NonLogTime() {}
        public NonLogTime(
                            DateTime lastModified,
                            Guid sourceNode,
                            TimeRecordType timeRecordType,
                            Guid loggingSession,
                            Guid rcdNode,
                            DateTime startDate,
                            DateTime endDate,
                            VariableNumber time
                         ): base(lastModified, sourceNode)
        {
            TimeRecordType = timeRecordType;
            LoggingSession = loggingSession;
            RcdNode = rcdNode;
            StartDate = startDate;
            EndDate = endDate;
            Time = time;
        }

        /// <summary>
        /// Differs from the previous constructor only in also handing erid to the base constructor.
        /// </summary>
        public NonLogTime(
                            Guid erid,
                            DateTime lastModified,
                            Guid sourceNode,
                            TimeRecordType timeRecordType,
                            Guid loggingSession,
                            Guid rcdNode,
                            DateTime startDate,
                            DateTime endDate,
                            VariableNumber time
                         ) : base(erid, lastModified, sourceNode)
        {
            TimeRecordType = timeRecordType;
            LoggingSession = loggingSession;
            RcdNode = rcdNode;
            StartDate = startDate;
            EndDate = endDate;
            Time = time;
        }


        #endregion Constructors

        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("NonLogTime", "urn:schemas-rallaria-com:RCD:Setup");
            // Called after the start tag, so whatever the base writes belongs to this NonLogTime
            // element.
            base.Serialize(xmlWriter, versionInfo);
            RcdSerialize.WriteAttribute(xmlWriter, "timeRecordType", TimeRecordType.ToString());
            RcdSerialize.WriteAttribute(xmlWriter, "sessionID", LoggingSession.ToString("B"));
            RcdSerialize.WriteAttribute(xmlWriter, "rcdNodeID", RcdNode.ToString("B"));
            RcdSerialize.WriteDateTimeAttribute(xmlWriter, "startDate", StartDate);
            RcdSerialize.WriteDateTimeAttribute(xmlWriter, "endDate", EndDate);
            // Written last because XmlWriter cannot add attributes once element content has
            // started.
            RcdSerialize.WriteVRElement(xmlWriter, "vrNonLogTime", Time);
            xmlWriter.WriteEndElement();
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo) 
        {
            base.DeSerialize(xpathNavigator, versionInfo);
            // A missing attribute yields an empty string, which makes Enum.Parse throw, so
            // timeRecordType is required. Matching ignores case, so any casing of a member name
            // parses.
            string strTimeRecordType = xpathNavigator.GetAttribute("timeRecordType", String.Empty);
            _timeRecordType = (TimeRecordType)Enum.Parse(typeof(TimeRecordType), strTimeRecordType, true);
            // Reads the braced "B" format that Serialize writes. An absent attribute throws a
            // FormatException instead of giving Guid.Empty.
            _loggingSession = XmlConvert.ToGuid(xpathNavigator.GetAttribute("sessionID", String.Empty));
            _rcdNode = XmlConvert.ToGuid(xpathNavigator.GetAttribute("rcdNodeID", String.Empty));
            // Local mode converts the parsed value to local time, so offsets written in the text
            // are not kept.
            _startDate = XmlConvert.ToDateTime(xpathNavigator.GetAttribute("startDate", String.Empty),
                                               XmlDateTimeSerializationMode.Local);
            _endDate = XmlConvert.ToDateTime(xpathNavigator.GetAttribute("endDate", String.Empty),
                                             XmlDateTimeSerializationMode.Local);

            
            // Scans every child element and skips unknown names. If several vrNonLogTime children
            // exist, the last one wins.
            if (xpathNavigator.MoveToFirstChild()) 
            {
                do 
                {
                    string strLocalName = xpathNavigator.LocalName;
                    switch (strLocalName)
                    {
                        case "vrNonLogTime":
                            _time = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                    }

                } while (xpathNavigator.MoveToNext());
                // Returns the navigator to the element so the caller's position is unchanged. This
                // runs only when a child was entered, because a failed MoveToFirstChild leaves the
                // navigator where it was.
                xpathNavigator.MoveToParent();
            }
        }
    }
}
