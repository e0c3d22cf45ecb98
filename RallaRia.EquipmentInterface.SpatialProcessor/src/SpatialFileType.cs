namespace RallaRia.EquipmentInterface.SpatialProcessor
{
	/// <summary>
	/// The numeric values are written into headers and must stay stable.
	/// </summary>
	public enum SpatialFileType
    {
		/// <summary>Shape file type</summary>
        SHAPE_FILE_TYPE = 0,

		/// <summary>Data file type</summary>
		DATA_FILE_TYPE = 1
    }
}
