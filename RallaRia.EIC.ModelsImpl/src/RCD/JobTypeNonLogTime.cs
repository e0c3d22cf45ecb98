using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Tools.Util;
using RallaRia.EIC.Tools.UI.Types;
using RallaRia.EIC.Tools.UI.Converters;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute]
    [DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public class JobTypeNonLogTime : EntityReplicationType, IJobNonLogTime
    {
        [XmlElement()]
        public VariableRepresentationValueType vrNonLogTime;

        [XmlAttribute()]
        public JobTypeNonLogTimeTimeRecordType timeRecordType;

        [XmlAttribute()]
        public string sessionID;

        [XmlAttribute()]
        public string rcdNodeID;

        [XmlAttribute()]
        public System.DateTime startDate;

        [XmlAttribute()]
        public System.DateTime endDate;

        [DisplayName("Non Log Time")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber NonLogTime
        {
            get { return ModelUtil.ConvertToNative(vrNonLogTime); }
        }

        [DisplayName("Time Record Type")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public TimeRecordType TimeRecordType
        {
            get
            {
                switch (timeRecordType)
                {
                    case JobTypeNonLogTimeTimeRecordType.Preparation:

                        return TimeRecordType.Maintenance;
                    case JobTypeNonLogTimeTimeRecordType.Travel:

                        return TimeRecordType.Travel;
                    default:

                        throw new NotSupportedException(string.Format("Unsupported time record type: {0}", timeRecordType));
                }
            }
        }

        [DisplayName("Session ID")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public Guid SessionID
        {
            get
            {
                if (String.IsNullOrEmpty(sessionID))
                {
                    return Guid.Empty;
                }
                return new Guid(sessionID);
            }
        }

        [DisplayName("RCD Node ID")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public Guid NodeID
        {
            get
            {
                if (String.IsNullOrEmpty(rcdNodeID))
                {
                    return Guid.Empty;
                }
                return new Guid(rcdNodeID);
            }
        }

        [DisplayName("Start Date")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public System.DateTime StartDate
        {
            get { return this.startDate; }
        }

        [DisplayName("End Date")]
        [XmlIgnoreAttribute()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public System.DateTime EndDate
        {
            get { return this.endDate; }
        }
    }
}
