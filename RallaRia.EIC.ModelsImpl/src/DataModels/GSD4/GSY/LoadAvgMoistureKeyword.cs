namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;
	using RallaRia.UnitSystem;

	#endregion

	/// <summary>
	/// Supports the processing of the LoadAvgMoisture keyword. Sets the average moisture of the active window in GSY.
	/// </summary>
	[Keyword("LoadAvgMoisture")]
	[Keyword("loadavgmoisture")]
	public class LoadAvgMoistureKeyword : KeywordVariableNumberValue
	{
		#region Private Members

		private UnitOfMeasure _uomPercent = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadAvgMoistureKeyword"/> class.
		/// </summary>
		public LoadAvgMoistureKeyword()
		{
			KeywordName = "LoadAvgMoisture";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the source unit of measure for the number.
		/// </summary>
		/// <value>The source unit of measure.</value>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			// Average moisture is recorded as a percentage.
			get { return _uomPercent; }
		}

		/// <summary>
		/// Gets the representation for the number.
		/// </summary>
		/// <value>The representation.</value>
		protected override string RepresentationDomainId
		{
			get { return "vrHarvestMoisture"; }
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

			// LoadAvgMoisture fails unless LoadData created a HarvestLoad earlier in the same
			// region.
			if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
			{
				throw new ApplicationException(string.Format(Strings.MissingLoadData, "LoadAvgMoisture"));
			}

			HarvestLoad load = (HarvestLoad)reader.ActiveTaskRegion.Load;

			// The value is stored on the load and does not change the region's moisture settings.
			load.AvgMoisture = Value;
		}

		#endregion
	}
}
