namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// Contains the basic information of a machine.
	/// </summary>
	public class Machine : TaggedEntity
	{
		string _model = string.Empty;
		/// <summary>
		/// The machine model
		/// </summary>
		public string Model
		{
			get
			{
				return _model;
			}
			set
			{
				_model = value;
			}
		}

		string _unitSerialNumber = string.Empty;
		/// <summary>
		/// The machine unit serial number.
		/// </summary>
		public string UnitSerialNumber
		{
			get
			{
				return _unitSerialNumber;
			}
			set
			{
				_unitSerialNumber = value;
			}
		}

		/// <summary>
		/// Empty string means unknown; null is not expected.
		/// </summary>
		string _mappingProcessorSerialNumber = string.Empty;
		/// <summary>
		/// Gets and sets the MappingProcessorSerialNumber. Cannot be null, but can be
		/// empty string if you don't know the value.
		/// </summary>
		public string MappingProcessorSerialNumber
		{
			get
			{
				return _mappingProcessorSerialNumber;
			}
			set
			{
				_mappingProcessorSerialNumber = value;
			}
		}

		string _name = string.Empty;
		/// <summary>
		/// The common name for the machine.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

	}
}
