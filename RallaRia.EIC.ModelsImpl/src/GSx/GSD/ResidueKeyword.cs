/*
 * Handles the Residue keyword. Process turns the parameter text into a ResidueType, ignoring case,
 * and Store writes it onto the active task region. A task region break is requested first when the
 * residue changes and the region already has points.
 */
using System;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Sets the residue type of the active task region.
	/// </summary>
	[Keyword("residue")]
	[Keyword("Residue")]
	public class ResidueKeyword : GSDKeyword
	{
		#region constructor

		public ResidueKeyword()
		{
			KeywordName = "Residue";
		}

		#endregion

		#region members

		/// <summary>
		/// Has no initializer, so it holds the enum's default until Process parses a value.
		/// </summary>
		ResidueType m_ResidueType;

		#endregion

		#region methods

		public override void Process( Parser parser, string parameters )
		{
			base.Process( parser, parameters );

			try
			{
				m_ResidueType = (ResidueType) Enum.Parse( typeof( ResidueType ), Parameters, true );
			}
			catch
			{
				ExceptionManager.Throw(new ArgumentException(String.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedResidueTypeValue, KeywordName, Parameters)) );
			}

		}

		public override void Store( GSDReader reader )
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			//only break the task region when the residue actually changed
			if(reader.ActiveTaskRegion.Residue != m_ResidueType)
			{
				// With no points assigned yet, no break is requested and the new residue simply
				// replaces the old one on the same region.
				if(reader.PointsAssignedToTaskRegion)
				{
					reader.HandleTaskRegionBreakChange();
				}
			}

			// Set after any break, so it applies to the region that is active afterwards.
			reader.ActiveTaskRegion.Residue = m_ResidueType;
		}

		#endregion
	}
}
