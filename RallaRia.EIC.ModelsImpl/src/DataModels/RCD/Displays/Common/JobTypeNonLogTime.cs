using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <summary>
	/// Implemenation of NonLogTime element from the <c>Job</c> element in the RCD Schema.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class JobTypeNonLogTime : EntityReplicationType, RallaRia.EIC.Models.RCD.Setup.IJobNonLogTime
	{
		public VariableRepresentationValueType vrNonLogTime;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public JobTypeNonLogTimeTimeRecordType timeRecordType;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string sessionID;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string rcdNodeID;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime startDate;

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public System.DateTime endDate;


		[System.ComponentModel.DisplayName("Non Log Time")]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore()]
		public RallaRia.RepresentationSystem.VariableNumber NonLogTime
		{
			get
			{
				Debug.Assert(vrNonLogTime != null, "Critical: vrNonLogTime can never be null");
				return ModelUtil.CreateVariableNum(vrNonLogTime);
			}
		}

		[System.ComponentModel.DisplayName("Time Record Type")]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore()]
		public RallaRia.EIC.Models.RCD.Enums.TimeRecordType TimeRecordType
		{
			get
			{
				switch (timeRecordType)
				{
					case JobTypeNonLogTimeTimeRecordType.Preparation:
						return RallaRia.EIC.Models.RCD.Enums.TimeRecordType.Preparation;

					case JobTypeNonLogTimeTimeRecordType.Travel:
						return RallaRia.EIC.Models.RCD.Enums.TimeRecordType.Travel;

					default:
						throw new NotSupportedException(string.Format("Unsupported time record type: {0}", timeRecordType));				
				}			
			}			
		}

		[System.ComponentModel.DisplayName("Session ID")]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore()]
		public Guid SessionID
		{
			get { return string.IsNullOrEmpty(sessionID) ? Guid.Empty : new Guid(sessionID); }
		}

		[System.ComponentModel.DisplayName("RCD Node ID")]
        [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore()]
		public Guid NodeID
		{
			get { return string.IsNullOrEmpty(rcdNodeID) ? Guid.Empty : new Guid(rcdNodeID); }
		}

		[System.ComponentModel.DisplayName("Start Date")]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore()]
		public DateTime StartDate
		{
			get { return startDate; }
		}

		[System.ComponentModel.DisplayName("End Date")]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore()]
        public DateTime EndDate
		{
			get { return endDate; }
		}

        public JobTypeNonLogTime()
        { }
	}
}
