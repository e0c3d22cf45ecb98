/*
 * Handles the RecordControl keyword, which sets the record control mode of the active task region.
 * Process parses the parameter text into RecordControlType, ignoring case. Store applies the
 * parsed mode, first asking the reader to break the task region when the mode changes and points
 * are already assigned to it.
 */
using System;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for RecordControlKeyword.
	/// </summary>
	[Keyword("recordcontrol")]
	[Keyword("RecordControl")]
	public class RecordControlKeyword : GSDKeyword
	{
		#region constructor

		public RecordControlKeyword()
		{
			KeywordName = "RecordControl";
		}

		#endregion

		#region members

		/// <summary>
		/// Starts at Yes, and keeps that value if parsing in Process fails.
		/// </summary>
		RecordControlType m_RecordControlType = RecordControlType.Yes;

		#endregion

		#region methods

		public override void Process( Parser parser, string parameters )
		{
			base.Process( parser, parameters );

			try
			{
				m_RecordControlType = (RecordControlType) Enum.Parse( typeof( RecordControlType ), Parameters, true );
			}
			catch
			{
				// Any text that Enum.Parse rejects is reported as an ArgumentException naming the
				// keyword and the text.
				ExceptionManager.Throw(new ArgumentException(String.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedRateControlTypeValue, KeywordName, Parameters)) );
			}
		}

		public override void Store( GSDReader reader )
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			// A break is requested only when the mode really changes and the current region
			// already holds points.
			if(reader.ActiveTaskRegion.RecordControl != m_RecordControlType)
			{
				if(reader.PointsAssignedToTaskRegion)
				{
					reader.HandleTaskRegionBreakChange();
				}
			}

			// Set after any break, so it lands on whichever region is active once
			// HandleTaskRegionBreakChange returns.
			reader.ActiveTaskRegion.RecordControl = m_RecordControlType;
		}

		#endregion
	}
}
