/*
 * Parses a Calibration line into a section number and an integer calibration value, then in Store
 * writes that value onto the matching section rate of the reader's active task region. Process
 * must run before Store, because Store reads only the two fields that Process fills.
 */
using System;
using System.Collections;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for CalibrationKeyword.
	/// </summary>
	[Keyword("Calibration")]
    [Keyword("calibration")]	
    public class CalibrationKeyword : GSDKeyword
	{
		private int				m_calibrationValue;
		private int				m_sectionNumber;

		public CalibrationKeyword()
		{
			KeywordName = "Calibration";
		}

		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);

			char[] dels = new char[1];
			dels[0] = ' ';
			string[] paramNames = parameters.Split(dels);

			ArrayList operationParams;
			operationParams = Utility.ArrayTakeOutSpaces(paramNames);

            // Tokens are read by position: the first is the section number and the second the
            // calibration value. A missing token makes the ArrayList indexer throw
            // ArgumentOutOfRangeException.
            m_sectionNumber = Convert.ToInt32(operationParams[0], NumberFormatInfo.InvariantInfo);
            m_calibrationValue = Convert.ToInt32(operationParams[1], NumberFormatInfo.InvariantInfo);
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			SectionRate sectionRate = null;
						
			// When points are already assigned, CreateTaskRegion is called first, so the lookup
			// below uses whichever region is active after that call.
			if (reader.PointsAssignedToTaskRegion)
			{
				reader.CreateTaskRegion();
			}

			sectionRate = reader.ActiveTaskRegion.GetSectionRate(m_sectionNumber);

			if (sectionRate == null)
			{
                ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingSectionRate, m_sectionNumber,  KeywordName)));
			}
			
			sectionRate.Calibration = m_calibrationValue;
		}
	}
}
