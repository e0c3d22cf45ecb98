/*
 * Handles the Satellites keyword; Store only checks its reader argument and records nothing, so
 * the keyword is accepted and its value dropped.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for SatellitesKeyword.
	/// </summary>
	[Keyword("satellites")]
	[Keyword("Satellites")]
	public class SatellitesKeyword : GSDKeyword
	{
		#region constructor

		public SatellitesKeyword()
		{
			KeywordName = "Satellites";
		}

		#endregion 

		#region methods

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}
		}

		#endregion
	}
}
