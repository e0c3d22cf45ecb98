/*
 * Handles the SeedSize keyword, storing its string value as the seed size of the active task
 * region's seeding load.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for SeedSizeKeyword.
	/// </summary>
	[Keyword("SeedSize")]
	[Keyword("seedsize")]
	public class SeedSizeKeyword : KeywordStringValue
	{
		#region constructor

		public SeedSizeKeyword()
		{
			KeywordName="SeedSize";
		}

		#endregion

		#region methods

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			// A missing load, or a load of any other kind, is replaced by a new SeedingLoad, which
			// discards the old load and lets the cast below succeed.
			if (!(reader.ActiveTaskRegion.Load is SeedingLoad))
			{
				reader.ActiveTaskRegion.Load = new SeedingLoad();
			}

			((SeedingLoad)reader.ActiveTaskRegion.Load).SeedSize = Value;
		}

		#endregion
	}
}
