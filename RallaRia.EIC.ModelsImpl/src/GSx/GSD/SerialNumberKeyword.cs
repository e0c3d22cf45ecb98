/*
 * Handles the SerialNumber keyword by copying its string value onto the reader's machine as the
 * mapping processor serial number; it needs no RF block.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// This is a simple string type
	/// </summary>
	[Keyword("serialnumber")]
	[Keyword("SerialNumber")]
	public class SerialNumberKeyword : KeywordStringValue
	{
		#region constructor

		public SerialNumberKeyword()
		{
			KeywordName = "SerialNumber";
		}

		#endregion

		#region methods

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			reader.Machine.MappingProcessorSerialNumber = Value;

		}

		#endregion
	}
}
