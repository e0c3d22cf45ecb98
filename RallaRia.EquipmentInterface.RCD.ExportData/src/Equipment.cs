namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System;
    using System.Collections;
    using System.Xml;
	using System.Xml.XPath;

	using RallaRia.EquipmentInterface.RCD.Common;
	using RallaRia.Utilities;
	/// <summary>
	/// Base class for equipment in the export setup file
	/// </summary>
	[ Serializable ] public class Equipment : StateNamedEntityReplication, ICustomSerializable, IValidate
	{
		private string _serialNumber = string.Empty;

		//
		// Constructor(s)
		//
		public Equipment()
		{
		}

		public Equipment( string name, DateTime lastModified, Guid sourceNode, bool active, string serialNumber ): base ( name, lastModified, sourceNode, active )
		{
			this.SerialNumber = serialNumber;
		}

		public Equipment( string name, Guid erid, DateTime lastModified , Guid sourceNode, bool active, string serialNumber ): base ( name, erid, lastModified, sourceNode, active )
		{
			this.SerialNumber = serialNumber;
		}

		/// <summary>
		/// This method is responsible for writing this object's attributes to the xmlWriter
		/// </summary>
		/// <param name="xmlWriter">Writer receiving this object's XML</param>
		/// <param name="versionInfo">Version of the setup format</param>
		/// 
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			base.Serialize(xmlWriter, versionInfo);
			RcdSerialize.WriteAttribute(xmlWriter, "serialNumber", _serialNumber);
		}

		/// <summary>
		/// This method is responsible for trying to find and interpret this object's instantiation in XML
		/// </summary>
		/// <param name="xpathNavigator">Pointer to the XML document we can attempt to find this object in</param>
		/// <param name="versionInfo">Version of the setup format</param>
		/// 
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);
			// A missing attribute reads as an empty string, which Validate reports as a null
			// serial number.
			_serialNumber = xpathNavigator.GetAttribute("serialNumber", string.Empty);
		}

		/// <summary>
		/// Validates this Equipment, and returns an ArrayList of ValidationMessages representing any validation errors.  
		/// If there are no errors, returns an empty ArrayList
		/// </summary>
		/// 

        public ArrayList Validate()
        {
            ArrayList msgs = new ArrayList();
            string typeName = this.GetType().Name;
            string fullTypeName = this.GetType().AssemblyQualifiedName;
            base.Validate(msgs);

            // An empty serial number and a whitespace-only one give different messages.
            if (_serialNumber == string.Empty)
            {
                msgs.Add(new ValidationMessage(Severity.Error, typeName, fullTypeName, Strings.SerialNumberNull));
            }
            else
            {
                string str = _serialNumber; 
                str = str.Trim();
                if (str == string.Empty)
                {
                    msgs.Add(new ValidationMessage(Severity.Error, typeName, fullTypeName, Strings.SerialNumberInvalid));
                }
            }
            return msgs;
        }

        /// <summary>
        /// Appends this object's messages to a list the caller owns.
        /// </summary>
        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(this.Validate());
        }

		/// <summary>
		/// R/W property for SerialNumber
		/// </summary>
		public string SerialNumber 
		{
			get
			{
				return _serialNumber;
			}
			set
			{
				// Every assigned value goes through MakeValidStringAttribute before it is stored.
				_serialNumber = StringValidation.MakeValidStringAttribute(value);
			}
		}
	}
}
