using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.UnitSystem;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for SoilTempKeyword.
	/// </summary>
	[Keyword("soiltemp")]
	[Keyword("SoilTemp")]
	public class SoilTempKeyword : KeywordVariableNumberValue
	{
		#region constructor

		public SoilTempKeyword()
		{
			KeywordName = "SoilTemp";
		}

		#endregion

		#region members

		/// <summary>
		/// Raw soil temperatures are read as degrees Celsius and deconstructed through the soil
		/// temperature representation.
		/// </summary>
		UnitOfMeasure	m_UOM = UnitSystemManager.Instance.UnitOfMeasures["C"];

		#endregion

		#region properties

		/// <summary>
		/// unit of measure for keyword based generally on source data and UOM files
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
				return RepresentationInstanceList.vrSoilTemperature;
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

			// Stored in the infrequently changing data map rather than on the task region.
			reader.InfrequentlyChangingDataMap.SetSoilTemp(Value);
		}

		#endregion
	}
}
