/*
 * Handles the RFDate keyword, which needs an RF block opened earlier by RFID. Store records the
 * start of the value's year on the reader as BaseRFDateYear, which RFTime adds its seconds to. It
 * then either sets the active block's RFDateTime to that year start or moves an existing
 * RFDateTime into a new year.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for RFDateKeyword
	/// </summary>
	[Keyword("RFDate")]
	[Keyword("rfdate")]
	public class RFDateKeyword : KeywordDateValue
	{
		#region constructor

		public RFDateKeyword() 
			:base()
		{
			KeywordName = "RFDate";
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

			reader.BaseRFDateYear = new DateTime(Value.Date.Year, 1, 1, 0, 0, 0, 0);

			if (!reader.ActiveRFBlock.RFDateTimeSpecified)
			{
				reader.ActiveRFBlock.RFDateTime = reader.BaseRFDateYear;
			}
			else
			{
				DateTime time = reader.ActiveRFBlock.RFDateTime;

				// Keeps the time elapsed since the start of the stored timestamp's own year, for
				// example 59 days 10 hours, and re-applies it from the start of reader.BaseYear's
				// year.
				TimeSpan timeToAdd = time - new DateTime(time.Year, 1, 1, 0, 0, 0, 0);

				time = new DateTime(reader.BaseYear.Year, 1, 1, 0, 0, 0, 0);
				time += timeToAdd;

				reader.ActiveRFBlock.RFDateTime = time;
			}
		}

		#endregion
	}
}
