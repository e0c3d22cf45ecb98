namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;

	#endregion

	/// <summary>
	/// Supports the processing of the OperMoistureDelay keyword. Sets the moisture delay in GSY.
	/// </summary>
	[Keyword("opermoisturedelay")]
	[Keyword("OperMoistureDelay")]
	public class OperMoistureDelayKeyword : KeywordVariableNumberValue
	{
		#region Private Members

		private UnitOfMeasure _uomSec = UnitSystemManager.Instance.UnitOfMeasures["sec"];

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="OperMoistureDelayKeyword"/> class.
		/// </summary>
		public OperMoistureDelayKeyword()
		{
			KeywordName = "OperMoistureDelay";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the source unit of measure for the number.
		/// </summary>
		/// <value>The source unit of measure.</value>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get { return _uomSec; }
		}

		/// <summary>
		/// Gets the representation for the number.
		/// </summary>
		/// <value>The representation.</value>
		protected override string RepresentationDomainId
		{
			get { return "vrLatency"; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Stores the keyword processing results in the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// The comparison uses the file value even when an override is set. So a changed file
			// delay still splits the region, even though the stored delay stays the same.
			if (reader.PointsAssignedToTaskRegion &&
				!AreEqual(reader.MoistureRate.Delay, this.Value))
			{
				reader.CloneTaskRegion();
			}

			// The OverrideMoistureDelay parameter, if present, replaces the file value. It is
			// always stored in seconds with vrLatency.
			if (null == reader.Parameters["OverrideMoistureDelay"])
			{
				reader.MoistureRate.Delay = Value;
			}
			else
			{
				// This conversion uses the current culture, unlike ConvertToDouble. Text that is
				// not numeric throws.
				double overrideMoistureDelay = Convert.ToDouble(reader.Parameters["OverrideMoistureDelay"].Value);
				reader.MoistureRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], overrideMoistureDelay);
			}
		}

		#endregion
	}
}
