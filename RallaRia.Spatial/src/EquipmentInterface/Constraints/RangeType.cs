namespace RallaRia.EquipmentInterface.Constraints
{
	/// <summary>
	/// Determines how the numeric range is defined.
	/// </summary>
	public enum RangeType
	{
		/// <summary>
		/// Default value
		/// </summary>
		Undefined,
		/// <summary>
		/// Minimum value (inclusively) defined in the range.
		/// </summary>
		MinInclusive,
		/// <summary>
		/// Minimum value (exclusively) defined in the range.
		/// </summary>
		MinExclusive,
		/// <summary>
		/// Maximum value (exclusively) defined in the range.
		/// </summary>
		MaxExclusive,
		/// <summary>
		/// Maximum value (inclusively) defined in the range.
		/// </summary>
		MaxInclusive
	}
}
