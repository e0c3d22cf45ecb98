namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the NoPoints keyword. Allows load processing for a region without location information.
	/// </summary>
	[Keyword("nopoints")]
	[Keyword("NoPoints")]
	public class NoPointsKeyword : GSYKeyword
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="NoPointsKeyword"/> class.
		/// </summary>
		public NoPointsKeyword()
		{
			KeywordName = "NoPoints";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// This flag is never reset here, so it stays on the active region. It may also be
			// carried into a clone.
			reader.ActiveTaskRegion.NoPoints = true;
		}

		#endregion
	}
}
