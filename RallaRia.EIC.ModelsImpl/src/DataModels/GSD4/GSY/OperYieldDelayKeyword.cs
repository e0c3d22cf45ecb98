namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;

	#endregion

	/// <summary>
	/// Supports the processing of the OperYieldDelay keyword. Sets the yield monitor delay in GSY.
	/// </summary>
	[Keyword("operyielddelay")]
	[Keyword("OperYieldDelay")]
	public class OperYieldDelayKeyword : KeywordVariableNumberValue
	{
		#region Private Members

		private UnitOfMeasure _uomSec = UnitSystemManager.Instance.UnitOfMeasures["sec"];

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="OperYieldDelayKeyword"/> class.
		/// </summary>
		public OperYieldDelayKeyword()
		{
			KeywordName = "OperYieldDelay";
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
				!AreEqual(reader.WetMassRate.Delay, this.Value))
			{
				reader.CloneTaskRegion();
			}

			// The OverrideYieldDelay parameter, if present, replaces the file value. It is always
			// stored in seconds with vrLatency.
			if (null == reader.Parameters["OverrideYieldDelay"])
			{
				reader.WetMassRate.Delay = Value;
			}
			else
			{
				// This conversion uses the current culture, unlike ConvertToDouble. Text that is
				// not numeric throws.
				double overrideDelay = Convert.ToDouble(reader.Parameters["OverrideYieldDelay"].Value);
				reader.WetMassRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], overrideDelay);
			}
		}

		#endregion
	}
}
