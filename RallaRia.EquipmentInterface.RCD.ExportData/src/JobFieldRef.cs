/*
 * Links a job to one field, together with that field's status, sequence, planned area, notes and
 * an optional prescription reference. Serialize writes a JobFieldDefinition element with the
 * field's erid as a reference. DeSerialize reads it back and resolves the field through the owning
 * job's own parent, so SchemaParent and its parent must be set before DeSerialize runs. Child
 * elements are read in any order, and unknown ones are skipped.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System;
	using System.Xml;
	using System.Xml.XPath;
	using RallaRia.Utilities;
	using RallaRia.RepresentationSystem;
	using RallaRia.EquipmentInterface.RCD.Common;
	using System.Globalization;

	[Serializable]
	public class JobFieldRef : ICustomSerializable
	{
		private string _notes = string.Empty;
		private Job				_schemaParent;
		private Field			_field;
		private JobStatus	_jobFieldStatus;
		private int				_fieldSequence;
		private VariableNumber _vrPlannedFieldArea;
		private JobPrescriptionRef _prescriptionRef;

		public VariableNumber PlannedFieldArea
		{
			get{ return _vrPlannedFieldArea; }
			set{ _vrPlannedFieldArea = value; }
		}

		public Job SchemaParent
		{
			get{ return _schemaParent; }
			set{ _schemaParent = value; }
		}

		public JobStatus JobFieldStatus
		{
			get{ return _jobFieldStatus; }
			set{ _jobFieldStatus = value; }
		}

		public Field Field
		{
			get{ return _field; }
			set{ _field = value; }
		}

		public int FieldSequence
		{
			get{ return _fieldSequence; }
			set{ _fieldSequence = value; }
		}

		public string Notes
		{
			get{ return _notes; }
			// Values set here pass through MakeValidStringAttribute; DeSerialize writes _notes
			// directly, so text read from XML skips this step.
			set{ _notes = StringValidation.MakeValidStringAttribute(value); }
		}

		public JobPrescriptionRef PrescriptionRef
		{
			get{ return _prescriptionRef; }
			set{ _prescriptionRef = value; }
		}

		public JobFieldRef()
		{
		}

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("JobFieldDefinition", "urn:schemas-rallaria-com:RCD:Setup");
			// Field must be set because its Erid is read here; the status is written by enum name
			// for Enum.Parse to read back.
			RcdSerialize.WriteAttribute(xmlWriter, "eridRef", Field.Erid.ToString("B"));
			RcdSerialize.WriteAttribute(xmlWriter, "status", this.JobFieldStatus.ToString());
			// Invariant formatting matches what XmlConvert.ToInt32 expects on reading.
			RcdSerialize.WriteAttribute(xmlWriter, "fieldSequence", this.FieldSequence.ToString(CultureInfo.InvariantCulture.NumberFormat));
			RcdSerialize.WriteVRElement(xmlWriter, "vrPlannedFieldArea", _vrPlannedFieldArea);
			xmlWriter.WriteStartElement("Notes", "urn:schemas-rallaria-com:RCD:Setup");
			xmlWriter.WriteString(Notes);
			xmlWriter.WriteEndElement();
			// The prescription reference is optional and writes its own element only when present.
			if(null != PrescriptionRef)
			{
				this.PrescriptionRef.Serialize(xmlWriter, versionInfo);
			}
			xmlWriter.WriteEndElement();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			Guid fieldErid = XmlConvert.ToGuid(xpathNavigator.GetAttribute("eridRef", string.Empty));
			_field = SchemaParent.SchemaParent.FindField(fieldErid);
			string _status = xpathNavigator.GetAttribute("status", string.Empty);
			// Parsing ignores case; a name that is not a JobStatus member throws.
			_jobFieldStatus = (JobStatus)Enum.Parse(typeof(JobStatus), _status, true);

			// A missing attribute gives an empty string, which XmlConvert.ToInt32 rejects with an
			// exception.
			_fieldSequence = XmlConvert.ToInt32(xpathNavigator.GetAttribute("fieldSequence", string.Empty));

			if(xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						case "vrPlannedFieldArea":
							_vrPlannedFieldArea = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case	"Notes":
							_notes = xpathNavigator.Value;
							break;
						case "PrescriptionLayerRef":
							PrescriptionRef = new JobPrescriptionRef();
							PrescriptionRef.DeSerialize(xpathNavigator, versionInfo);
							break;
					}
				}while(xpathNavigator.MoveToNext());

				// Returns the navigator to this element so the caller's position is unchanged.
				xpathNavigator.MoveToParent();
			}
		}
	}
}
