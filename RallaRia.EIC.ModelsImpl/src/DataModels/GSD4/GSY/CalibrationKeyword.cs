namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using System.Globalization;
	using RallaRia.EIC.Models.GSx.FileParser;

	#endregion

	/// <summary>
	/// Supports the processing of the Calibration keyword. Sets the sensor calibration number in GSY.
	/// </summary>
	[Keyword("Calibration")]
	[Keyword("calibration")]
	public class CalibrationKeyword : GSYKeyword
	{
		#region Private Members

		private int _value;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CalibrationKeyword"/> class.
		/// </summary>
		public CalibrationKeyword()
		{
			KeywordName = "Calibration";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the specified keyword parameters.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="parameters">keyword parameters.</param>
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);
			// The calibration must be an integer. A decimal value throws during parsing.
			_value = Convert.ToInt32(Parameters, CultureInfo.InvariantCulture.NumberFormat);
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

			// If points were already recorded under the old calibration, those points are kept in
			// their own region. The new value goes into a clone, so earlier data is not
			// recalculated with it.
			if (reader.PointsAssignedToTaskRegion &&
				reader.WetMassRate.Calibration != _value)
			{
				reader.CloneTaskRegion();
			}

			// The calibration is always written, even when unchanged or when no points exist yet.
			// In that case the current region is updated in place.
			reader.WetMassRate.Calibration = _value;
		}

		#endregion
	}
}
