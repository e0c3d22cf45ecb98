namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using System.Collections;
	using System.Globalization;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the Flag keyword. Creates flag data in GSY.
	/// </summary>
	[Keyword("Flag")]
	[Keyword("flag")]
	public class FlagKeyword : GSYKeyword
	{
		#region Private Members

		private int _displayNumber;
		private int _setupFlagId;
		private bool _status = true;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="FlagKeyword"/> class.
		/// </summary>
		public FlagKeyword()
		{
			KeywordName = "Flag";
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

			string[] split = parameters.Split(' ');
			// At least two tokens are required. If there are fewer, the index below throws.
			ArrayList parms = Utility.ArrayTakeOutSpaces(split);

			// Flag number and status.
			_displayNumber = Convert.ToInt32(parms[0],
				CultureInfo.InvariantCulture.NumberFormat);
			_status = _displayNumber > 0;
			_displayNumber = Math.Abs(_displayNumber);

			// 0 based index which references the setup file's flag information.
			_setupFlagId = Convert.ToInt32(parms[1],
				CultureInfo.InvariantCulture.NumberFormat);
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

			// The flag is added to the season for both on and off. Only the layer map differs.
			Flag flag = reader.ProcSeason.AddFlag(
				_displayNumber, _setupFlagId, ShapeType.Unknown, FeatureType.Unknown);

			if (_status)
			{
				reader.FlagLayerMap.AddFlagLayer(flag);
			}
			else
			{
				reader.FlagLayerMap.RemoveFlagLayer(flag.FlagNumber);
			}
		}

		#endregion
	}
}
