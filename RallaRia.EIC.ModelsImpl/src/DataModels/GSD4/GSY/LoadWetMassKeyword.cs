namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;
	using RallaRia.UnitSystem;

	#endregion

	/// <summary>
	/// Supports the processing of the LoadWetMass keyword. Sets the uncompensated wet mass of the combine harvester in GSY.
	/// </summary>
	[Keyword("LoadWetMass")]
	[Keyword("loadwetmass")]
	public class LoadWetMassKeyword : KeywordVariableNumberValue
	{
		#region Private Members

		private UnitOfMeasure _uomLb = UnitSystemManager.Instance.UnitOfMeasures["lb"];

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadWetMassKeyword"/> class.
		/// </summary>
		public LoadWetMassKeyword()
		{
			KeywordName = "LoadWetMass";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the source unit of measure for the number.
		/// </summary>
		/// <value>The source unit of measure.</value>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			// The wet mass is read in pounds.
			get { return _uomLb; }
		}

		/// <summary>
		/// Gets the representation for the number.
		/// </summary>
		/// <value>The representation.</value>
		protected override string RepresentationDomainId
		{
			get { return "vrYieldWetMass"; }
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

			// LoadWetMass fails unless LoadData created a HarvestLoad earlier.
			if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
			{
				throw new ApplicationException(string.Format(Strings.MissingLoadData, "LoadWetMass"));
			}

			HarvestLoad load = (HarvestLoad)reader.ActiveTaskRegion.Load;

			load.WetMass = Value;
		}
		#endregion
	}
}
