/*
 * Reads an operation number and a carrier value from a Carrier line. In Store it sets Carrier on
 * that operation of the active task region, and fails with a MissingOperation message when the
 * region has no such operation.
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
	/// Summary description for CarrierKeyword.
	/// </summary>
	[Keyword("Carrier")]
    [Keyword("carrier")]	
    public class CarrierKeyword : GSDKeyword

	{
		private int				m_carrierValue;
		private int				m_operationNumber;

		public CarrierKeyword() : base()
		{
			KeywordName = "Carrier";
		}

		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);

			char[] dels = new char[1];
			dels[0] = ' ';
			string[] paramNames = parameters.Split(dels);

			ArrayList operationParams;
			operationParams = Utility.ArrayTakeOutSpaces(paramNames);
			int index = 0;
			// index++ reads token 0 as the operation number and leaves index at 1 for the carrier
			// value; any extra tokens are ignored.
			m_operationNumber = Convert.ToInt32(operationParams[index++], NumberFormatInfo.InvariantInfo);
			m_carrierValue = Convert.ToInt32(operationParams[index], NumberFormatInfo.InvariantInfo);

            // Parameters is set only after both numbers convert, so a line that fails conversion
            // leaves it unchanged.
            Parameters = parameters;
        }

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}
			// Unlike CalibrationKeyword, Store creates no new task region here, even when points
			// are already assigned.
			Operation op = reader.ActiveTaskRegion.GetOperation(m_operationNumber);

			if (op == null)
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingOperation, m_operationNumber,  KeywordName)));
			}

			op.Carrier = m_carrierValue;
		}
	}
}
