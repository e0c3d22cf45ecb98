namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the LoadData keyword. Creates the active TaskRegion.
	/// </summary>
	[Keyword("loaddata")]
	[Keyword("LoadData")]
	public class LoadDataKeyword : KeywordIntValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadDataKeyword"/> class.
		/// </summary>
		public LoadDataKeyword()
		{
			KeywordName = "LoadData";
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

			// Any existing load, including a SeedingLoad from LoadNumber, is replaced without a
			// clone. LoadData must therefore come before the other Load* keywords that require a
			// HarvestLoad.
			reader.ActiveTaskRegion.Load = new HarvestLoad();
			reader.ActiveTaskRegion.Load.LoadNumber = Value;
		}

		#endregion
	}
}
