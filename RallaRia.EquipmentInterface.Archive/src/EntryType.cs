namespace RallaRia.EquipmentInterface.Archive
{
	/// <summary>
	/// The type of archive entry documentation or guidance
	/// </summary>
	public enum EntryType
	{
		/// <summary>
		/// IsValid rejects None, so every packed entry needs Documentation or Guidance.
		/// </summary>
		None = 0,
		Documentation,
		Guidance
	}
}
