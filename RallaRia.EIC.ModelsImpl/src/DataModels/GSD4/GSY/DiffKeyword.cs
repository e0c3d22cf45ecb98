namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the Diff keyword.
	/// </summary>
	[Keyword("Diff")]
	[Keyword("diff")]
	public class DiffKeyword : GSYKeyword
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="DiffKeyword"/> class.
		/// </summary>
		public DiffKeyword()
		{
			KeywordName = "Diff";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			// Diff is accepted so the line is recognised. It stores nothing.
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
		}

		#endregion
	}
}
