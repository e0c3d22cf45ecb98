namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	#region using

	using System;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;

	#endregion

	/// <summary>
	/// Supports the processing of the OperName keyword. Sets the current operator of the active TaskRegion.
	/// </summary>
	[Keyword("OperName")]
	[Keyword("opername")]
	public class OperNameKeyword : KeywordIntValue
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="OperNameKeyword"/> class.
		/// </summary>
		public OperNameKeyword()
		{
			KeywordName = "OperName";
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

			// A new Operator is created on every OperName line, so only the tag survives. This
			// keyword never starts a new region.
			reader.ActiveTaskRegion.Operator = new Operator();
			reader.ActiveTaskRegion.Operator.Tag = Value;
		}

		#endregion
	}
}
