/*
 * Handles the RFTime keyword, whose integer value is a count of seconds added to the reader's
 * BaseRFDateYear to give the active RF block's RFDateTime.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for RFTimeKeyword.
	/// </summary>
	[Keyword("rftime")]
	[Keyword("RFTime")]
	public class RFTimeKeyword : KeywordIntValue
	{
		#region constructor

		public RFTimeKeyword() : base()
		{
			KeywordName = "RFTime";
		}

		#endregion

		#region methods

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			if(reader.ActiveRFBlock == null)
			{
				ExceptionManager.Throw(new ApplicationException(ModelsImpl.NoRFIDKeyword));
			}

			// Value is whole seconds, so 90061 gives one day, one hour, one minute and one second
			// after the start of the base year.
			TimeSpan timeOffset = new TimeSpan(0, 0, 0, Value, 0);
			DateTime rfTime = reader.BaseRFDateYear + timeOffset;
			reader.ActiveRFBlock.RFDateTime = rfTime;
		}

		#endregion
	}
}
