namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the Model keyword. Sets the Machine type in GSY.
	/// </summary>
	[Keyword("Model")]
	[Keyword("model")]
	public class ModelKeyword : KeywordStringValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelKeyword"/> class.
		/// </summary>
		public ModelKeyword()
		{
			KeywordName = "Model";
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

			// The model text is stored as given and may be empty.
			reader.Machine.Model = Value;
		}
		#endregion
	}
}
