namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the GPSTime keyword.
	/// </summary>
	[Keyword("gpstime")]
	[Keyword("GPSTime")]
	public class GPSTimeKeyword : KeywordIntValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GPSTimeKeyword"/> class.
		/// </summary>
		public GPSTimeKeyword()
		{
			KeywordName = "GPSTime";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			// GPSTime must parse as an integer but stores nothing.
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
		}

		#endregion
	}
}
