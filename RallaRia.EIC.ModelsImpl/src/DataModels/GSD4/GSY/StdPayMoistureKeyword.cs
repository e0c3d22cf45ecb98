/*
 * Reads the standard payable moisture as a variable number, declaring its source unit as "prcnt"
 * and its domain as "vrStandardPayableMoisture", then stores the value on the reader's crop.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	[Keyword("stdpaymoisture")]
	[Keyword("StdPayMoisture")]
	public class StdPayMoistureKeyword : KeywordVariableNumberValue
	{
		/// <summary>
		/// Looked up once per instance, when the keyword object is constructed.
		/// </summary>
		private UnitOfMeasure _uomPercent
			= UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

		public StdPayMoistureKeyword()
			: base()
		{
			KeywordName = "StdPayMoisture";
		}

		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get { return _uomPercent; }
		}

		protected override String RepresentationDomainId
		{
			get { return "vrStandardPayableMoisture"; }
		}

		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			reader.Crop.StdMoisture = Value;
		}
	}
}
