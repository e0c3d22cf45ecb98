/*
 * Extends Equipment with a machine type, an optional model GUID and an optional MachineDefinition,
 * and reads and writes them as a Machine element in the RCD setup namespace. On reading, the
 * machineTypeRef GUID is resolved first against the reference data of SchemaParent and then by an
 * XPath query over the document. A type found by the query is added to SchemaParent, so later
 * machines with the same reference find it in the reference data. SchemaParent must be set before
 * DeSerialize, and MachineType before Serialize, since both are dereferenced.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System;
	using System.Collections;
	using System.Xml;
	using System.Xml.XPath;
	using System.Globalization;

	using RallaRia.EquipmentInterface.RCD.Common;
	using RallaRia.Utilities;
	
	[ Serializable ] public class Machine : Equipment, ICustomSerializable, IValidate
	{
		private Guid _machineModelRef = Guid.Empty;
		private MachineType _machineType;
		private MachineDefinition _machineDefinition;
		private Setup _schemaParent;

		public Machine()
		{
		}

		public Machine( string name, DateTime lastModified , Guid sourceNode, bool active, string serialNumber, MachineType machineType ) : base ( name, lastModified, sourceNode, active, serialNumber )
		{
			this.MachineType = machineType;
		}

		public Machine( string name, Guid erid, DateTime lastModified , Guid sourceNode, bool active, string serialNumber, MachineType machineType ) : base ( name, erid, lastModified, sourceNode, active, serialNumber )
		{
			this.MachineType = machineType;
		}

		#region ICustomSerializable Members

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("Machine", "urn:schemas-rallaria-com:RCD:Setup");
			
			base.Serialize(xmlWriter, versionInfo);
			// The B format writes the GUID in braces. The model reference is written only when it
			// differs from Guid.Empty, which marks it as absent.
			RcdSerialize.WriteAttribute(xmlWriter, "machineTypeRef", MachineType.Erid.ToString("B"));
			if (this._machineModelRef != Guid.Empty)
			{
				RcdSerialize.WriteAttribute(xmlWriter, "machineModelRef", MachineModelERID.ToString("B"));
			}

			if (this.MachineDefinition != null)
			{
				this.MachineDefinition.Serialize(xmlWriter, versionInfo);
			}

			xmlWriter.WriteEndElement();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{

			base.DeSerialize(xpathNavigator, versionInfo);
			string str = xpathNavigator.GetAttribute("machineTypeRef", string.Empty);
			// A missing machineTypeRef yields an empty string, which the Guid constructor rejects
			// with a FormatException.
			Guid guid = new Guid( str );
			if ( (xpathNavigator.GetAttribute("machineModelRef", string.Empty)) != string.Empty)
			{
				_machineModelRef = XmlConvert.ToGuid(xpathNavigator.GetAttribute("machineModelRef", string.Empty));
			}

			object referencedObject;
			// The reference data on SchemaParent serves as a lookup by GUID; on a miss the code
			// falls back to searching the XML.
			if (!this.SchemaParent.ContainsReferenceData(guid, out referencedObject, typeof(MachineType)))
			{
				// Go see if we have the MachineType in the xpath	
				XPathNodeIterator machineTypes = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, str));
				if (machineTypes != null)
				{
					machineTypes.MoveNext();
					// Only the first node returned is considered, and its erid is compared with
					// the reference ignoring case because GUID text can differ in letter case.
					if (string.Compare(machineTypes.Current.GetAttribute("erid", string.Empty), str, true, CultureInfo.InvariantCulture) == 0)
					{	
						MachineType machineType = new MachineType();
						machineType.DeSerialize(machineTypes.Current, versionInfo);
						this._machineType = machineType;
						// Adding to MachineTypes only when absent, and registering the reference
						// data, lets later machines that share this GUID take the lookup branch
						// instead of reading the XML again.
						if (!this.SchemaParent.MachineTypes.Contains(machineType))
						{
							this.SchemaParent.MachineTypes.Add(machineType);
						}
					this.SchemaParent.AddReferenceData(machineType.Erid, machineType);
					}
				}
			}
			else
			{
				// as yields null if the registered object is not a MachineType. Like the
				// assignment above, this bypasses the MachineType setter, so a failed lookup
				// leaves the type null for Validate to report.
				this._machineType = referencedObject as MachineType;
			}
			// Scans the children the same way ImplementOffsets does; the last MachineDefinition
			// child wins, and the navigator is returned to the Machine element.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "MachineDefinition":
							MachineDefinition machineDefinition = new MachineDefinition();
							machineDefinition.DeSerialize(xpathNavigator, versionInfo);
							this._machineDefinition = machineDefinition;
							break;
					}
				}
				while (xpathNavigator.MoveToNext());
				xpathNavigator.MoveToParent();
			}
		}

        /// <summary>
        /// Adds the Equipment checks from the base class, then an error when no machine type was
        /// set or resolved.
        /// </summary>
        public ArrayList Validate()
        {
            ArrayList msgs = new ArrayList();
            string typeName = this.GetType().Name;
            string fullTypeName = this.GetType().AssemblyQualifiedName;

            base.Validate(msgs);
            if (this.MachineType == null)
            {
                msgs.Add(new ValidationMessage(Severity.Error, typeName, fullTypeName, Strings.MachineTypeNull));
            }

            return msgs;
        }

        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(this.Validate());
        }
		#endregion

		public MachineType MachineType
		{
			get
			{
				return _machineType;
			}
			set
			{
				ParamUtils.AuditObjectNull("MachineType", value);
				_machineType = value;
			}
		}
		public Guid MachineModelERID
		{
			get
			{
				return _machineModelRef;
			}
			set
			{
				_machineModelRef = value;
			}
		}

		public MachineDefinition MachineDefinition
		{
			get
			{
				return _machineDefinition;
			}
			set
			{
				_machineDefinition = value;
			}
		}

		public Setup SchemaParent
		{
			get
			{
				return _schemaParent;
			}
			set
			{
				ParamUtils.AuditObjectNull("SchemaParent", value);
				_schemaParent = value;
			}
		}

	}
}
