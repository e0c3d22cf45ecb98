/*
 * Maps the Serial keyword, in either capitalization, to a string value and copies it onto the
 * reader's machine as its mapping processor serial number.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	/// <summary>
	/// Serial number of the machine
	/// </summary>
	[Keyword("Serial")]
	[Keyword("serial")]
	public class SerialNumberKeyword : KeywordStringValue
	{
		public SerialNumberKeyword() : base()
		{
			KeywordName = "SerialNumber";		
		}

		public override void  Store(GSYReader reader)
		{
			if (reader == null)
			{
				// A null reader is rejected before any state is touched.
				throw new ArgumentNullException("reader");
			}
			reader.Machine.MappingProcessorSerialNumber = Value;
		}
	}
}
