using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Represents the LoadQuantity keyword.
	/// </summary>
	[Keyword("LoadQuantity")]
	[Keyword("loadquantity")]
	public class LoadQuantityKeyword : KeywordVariableNumberValue
	{
		/// <summary>
		/// Quantity values are read in bags unless the keyword states another unit.
		/// </summary>
		private UnitOfMeasure _uomSource = UnitSystemManager.Instance.UnitOfMeasures["bag"];

		/// <summary>
		/// Creates an instance of the LoadQuantity keyword.
		/// </summary>
		public LoadQuantityKeyword()
		{
			KeywordName = "LoadQuantity";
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
			get { return RepresentationInstanceList.vrSeedLoadQuantity; }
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

			// A non-seeding active load is replaced without being committed, so any harvest values
			// on it are discarded.
			if (!(reader.ActiveTaskRegion.Load is SeedingLoad))
			{
				reader.ActiveTaskRegion.Load = new SeedingLoad();
			}

			SeedingLoad sLoad = (SeedingLoad)reader.ActiveTaskRegion.Load;
			sLoad.LoadQuantity = Value;
		}

		#endregion
	}
}
