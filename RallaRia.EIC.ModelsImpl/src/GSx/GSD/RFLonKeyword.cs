/*
 * Handles the RFLon keyword by writing its parsed double into the Longitude of the RF block most
 * recently opened by RFID.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for RFLonKeyword.
	/// </summary>
	[Keyword("RFLon")]
	[Keyword("rflon")]
	public class RFLonKeyword : KeywordDoubleValue
	{
		#region constructor

		public RFLonKeyword()
		{
			KeywordName = "RFLon";
		}

		#endregion

		#region methods

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			// With no RFID seen yet there is no block to write into, so it is reported with the
			// NoRFIDKeyword message.
			if(reader.ActiveRFBlock == null)
			{
				ExceptionManager.Throw(new ApplicationException(ModelsImpl.NoRFIDKeyword));
			}

			reader.ActiveRFBlock.Longitude = Value;
		}

		#endregion
	}
}
