namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the Contract keyword. Sets the seeding contract of the active TaskRegion.
	/// </summary>
	[Keyword("contract")]
	[Keyword("Contract")]
	public class ContractKeyword : KeywordIntValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ContractKeyword"/> class.
		/// </summary>
		public ContractKeyword()
		{
			KeywordName = "Contract";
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

			// Contract needs a HarvestLoad created by an earlier LoadData line. If it is missing,
			// or the load is a SeedingLoad, the import fails.
			if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
			{
				throw new ApplicationException(string.Format(Strings.MissingLoadData, "Contract"));
			}

			HarvestLoad load = (HarvestLoad)reader.ActiveTaskRegion.Load;

			load.Contract = Value;
		}

		#endregion
	}
}
