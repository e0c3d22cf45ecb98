namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the Altitude keyword. Sets the altitude field in GSY.
	/// </summary>
	[Keyword("altitude")]
	[Keyword("Altitude")]
	public class AltitudeKeyword : GSYKeyword
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AltitudeKeyword"/> class.
		/// </summary>
		public AltitudeKeyword()
		{
			KeywordName = "Altitude";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			// Altitude is parsed but stores nothing. Only the null check runs.
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
		}

		#endregion
	}
}
