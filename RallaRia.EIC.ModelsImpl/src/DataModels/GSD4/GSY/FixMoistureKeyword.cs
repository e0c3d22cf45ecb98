namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using System.Globalization;
	using FixRate = RallaRia.EIC.Models.GSx.Import.FixRate;
	using GSxModelsFileParser = RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the FixMoisture keyword. Sets the FixMoisture target in GSY.
	/// </summary>
	[GSxModelsFileParser.Keyword("fixmoisture")]
	[GSxModelsFileParser.Keyword("FixMoisture")]
	public class FixMoistureKeyword : GSYKeyword
	{
		#region Private Members

		private FixRate _fixRate = FixRate.None;

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(GSxModelsFileParser.Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			// The lowercased argument is checked against the exact enum member names. So only
			// names declared in lowercase can pass, and numeric text is rejected here before
			// Enum.Parse could accept it.
			if (!Enum.IsDefined(
				typeof(FixRate),
				Parameters.ToLower(CultureInfo.InvariantCulture)))
			{
				throw new ArgumentException(
					string.Format(
					CultureInfo.CurrentCulture,
					Strings.UnexpectedFixRateValue,
					KeywordName,
					Parameters));
			}

			this._fixRate = (FixRate)Enum.Parse(typeof(FixRate), parameters, true);
		}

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

			// A changed fix-rate setting splits off a new region once points exist. An unchanged
			// value keeps the current region.
			if (reader.PointsAssignedToTaskRegion &&
				reader.MoistureRate.FixRate != _fixRate)
			{
				reader.CloneTaskRegion();
			}

			reader.MoistureRate.FixRate = _fixRate;
		}

		#endregion
	}
}
