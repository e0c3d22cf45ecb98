namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;
	using RallaRia.UnitSystem;

	#endregion

	/// <summary>
	/// Supports the processing of the LoadArea keyword. Sets the seeding load total area of the active window in GSY.
	/// </summary>
	[Keyword("LoadArea")]
	[Keyword("loadarea")]
	public class LoadAreaKeyword : KeywordVariableNumberValue
	{
		#region Private Members

		private UnitOfMeasure _uomAc = UnitSystemManager.Instance.UnitOfMeasures["ac"];

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadAreaKeyword"/> class.
		/// </summary>
		public LoadAreaKeyword()
		{
			KeywordName = "LoadArea";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the source unit of measure for the number.
		/// </summary>
		/// <value>The source unit of measure.</value>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			// The card records load area in acres.
			get { return _uomAc; }
		}

		/// <summary>
		/// Gets the representation for the number.
		/// </summary>
		/// <value>The representation.</value>
		protected override string RepresentationDomainId
		{
			get { return "vrLoadArea"; }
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

			// LoadArea fails unless LoadData created a HarvestLoad earlier in the same region.
			if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
			{
				throw new ApplicationException(string.Format(Strings.MissingLoadData, "LoadArea"));
			}

			HarvestLoad load = (HarvestLoad)reader.ActiveTaskRegion.Load;

			// The area is stored as read, with no conversion.
			load.Area = Value;
		}

		#endregion
	}
}
