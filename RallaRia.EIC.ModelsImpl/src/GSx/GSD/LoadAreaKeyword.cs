using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadArea keyword.
	/// </summary>
	[Keyword("LoadArea")]
	[Keyword("loadarea")]
	public class LoadAreaKeyword : KeywordVariableNumberValue
	{
		/// <summary>
		/// Area values are read in hectares unless the keyword states another unit.
		/// </summary>
		private UnitOfMeasure _uomSource = UnitSystemManager.Instance.UnitOfMeasures["ha"];

		/// <summary>
		/// Creates an instance of the LoadArea keyword.
		/// </summary>
		public LoadAreaKeyword()
		{
			KeywordName = "LoadArea";
		}

		#region Overrides of KeywordVariableNumberValue

		/// <summary>
		/// Unless this method is overridden, this should be the default system's source unit of measure
		/// for this variable value (a default can be specified in the keyword's .mdf).
		/// </summary>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get { return _uomSource; }
		}

		/// <summary>
		/// Returns the variable representation.
		/// </summary>
		protected override VariableRepresentation Representation
		{
			get { return RepresentationInstanceList.vrLoadArea; }
		}

		/// <summary>
		/// Glues the input end of the File Parser - translating an IParseItem into a UI type (store based as an example)
		/// into the UI instance(s) of that form's type.
		/// </summary>
		/// <param name="reader">Not used for the GSDReader.</param>
		public override void Store(GSDReader reader)
		{
			if (null == reader)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			// The direct cast throws if the active load is not a harvest load, so a LoadData line
			// must come before this keyword in the file.
			HarvestLoad hLoad = (HarvestLoad)reader.ActiveTaskRegion.Load;
			hLoad.Area = Value;
		}

		#endregion
	}
}
