namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using System.Globalization;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the LoadExtent keyword. Sets the seeding load extent of the active window in GSY.
	/// </summary>
	[Keyword("LoadExtent")]
	[Keyword("loadextent")]
	public class LoadExtentKeyword : GSYKeyword
	{
		#region Private Members

		private LoadExtent _loadExtent;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadExtentKeyword"/> class.
		/// </summary>
		public LoadExtentKeyword()
		{
			KeywordName = "LoadExtent";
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

			try
			{
				// Enum.Parse also accepts numeric text, so "2" maps to whatever member has that
				// value. Any parse failure is rethrown as an ArgumentException naming the keyword.
				_loadExtent = (LoadExtent)Enum.Parse(typeof(LoadExtent), Parameters, true);
			}
			catch
			{
				throw new ArgumentException(
					string.Format(
					CultureInfo.CurrentCulture,
					Strings.UnexpectedLoadExtentValue,
					KeywordName,
					Parameters));
			}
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

			// LoadExtent fails unless LoadData created a HarvestLoad earlier.
			if (!(reader.ActiveTaskRegion.Load is HarvestLoad))
			{
				throw new ApplicationException(string.Format(Strings.MissingLoadData, "LoadExtent"));
			}

			HarvestLoad load = (HarvestLoad)reader.ActiveTaskRegion.Load;

			load.LoadExtent = _loadExtent;
		}

		#endregion
	}
}
