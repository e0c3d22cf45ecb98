/*
 * Handles the RFID keyword: Store opens a new RF block on the reader, named by the string value,
 * which later RFLat, RFLon, RFDate, RFTime and RFWeight keywords write into.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// This is a simple string type
	/// </summary>
	[Keyword("rfid")]
	[Keyword("RFID")]
	public class RFIDKeyword : KeywordStringValue
	{
		#region constructor

		public RFIDKeyword()
		{
			KeywordName = "RFID";
		}

		#endregion

		#region methods

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			reader.CreateRFBlock(Value);
		}

		#endregion
	}
}
