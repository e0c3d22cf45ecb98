namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the LoadDest keyword. Set the seeding load destination of the active window in GSY.
	/// </summary>
	[Keyword("loaddest")]
	[Keyword("LoadDest")]
	public class LoadDestKeyword : KeywordIntValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadDestKeyword"/> class.
		/// </summary>
		public LoadDestKeyword()
		{
			KeywordName = "LoadDest";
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

			// LoadDest fails unless LoadData created a HarvestLoad earlier.
			if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
			{
				throw new ApplicationException(string.Format(Strings.MissingLoadData, "LoadDest"));
			}

			HarvestLoad load = (HarvestLoad)reader.ActiveTaskRegion.Load;

			load.Destination = Value;
		}

		#endregion
	}
}
