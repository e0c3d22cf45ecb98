/*
 * Copies an integer Contract value onto the active task region's load, which must be a
 * HarvestLoad.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for ContractKeyword.
	/// </summary>
	[Keyword("Contract")]
    [Keyword("contract")]

	public class ContractKeyword : KeywordIntValue
	{
		public ContractKeyword()
		{
			KeywordName = "Contract";
		}

		public override void Store(GSDReader reader)
		{
			// Store casts Load to HarvestLoad, so a load of another type throws
			// InvalidCastException.
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			((HarvestLoad) reader.ActiveTaskRegion.Load).Contract = Value;
		}
	}
}
