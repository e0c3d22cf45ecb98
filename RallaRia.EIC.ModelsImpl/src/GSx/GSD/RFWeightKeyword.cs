/*
 * Handles the RFWeight keyword. The base class reads a number in the source unit given here,
 * kilograms, for the yield total mass representation. Store writes the result into the Weight of
 * the active RF block.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for RFWeightKeyword.
	/// </summary>
	[Keyword("RFWeight")]
	[Keyword("rfweight")]
	public class RFWeightKeyword : KeywordVariableNumberValue
	{
		#region constructor

		public RFWeightKeyword()
		{
			KeywordName = "RFWeight";
		}

		#endregion

		#region members

		/// <summary>
		/// Looked up from the unit system's "kg" entry when the keyword instance is created, and
		/// handed to the base class through SourceUnitOfMeasure.
		/// </summary>
		UnitOfMeasure	m_UOM = UnitSystemManager.Instance.UnitOfMeasures["kg"];

		#endregion

		#region properties

		/// <summary>
		/// overridden to return the source uom
		/// </summary>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return m_UOM;
			}
		}

		/// <summary>
		/// overridden to return the representation instance for deconstruction
		/// </summary>
		/// <value>VariableRepresenation</value>
		protected override VariableRepresentation Representation
		{
			get
			{
				// Ties the parsed number to the yield total mass representation used by the base
				// class.
				return RepresentationInstanceList.vrYieldTotalMass;
			}
		}

		#endregion

		#region methods

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			// Weight belongs to an RF block, so this keyword must come after an RFID keyword.
			if(reader.ActiveRFBlock == null)
			{
				ExceptionManager.Throw(new ApplicationException(ModelsImpl.NoRFIDKeyword));
			}

			reader.ActiveRFBlock.Weight = Value;
		}

		#endregion
	}
}
