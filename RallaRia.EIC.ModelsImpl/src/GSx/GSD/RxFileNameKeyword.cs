using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for RxFileNameKeyword.
	/// </summary>
	[Keyword("RxFileName")]
	[Keyword("rxfilename")]
	public class RxFileNameKeyword : GSDKeyword
	{
		#region constructor

		public RxFileNameKeyword()
		{
			KeywordName = "RxFileName";
		}

		#endregion

		#region members

		int				m_OperationID;
		string			m_ID = string.Empty;

		#endregion

		#region methods

		public override void Process( Parser parser, string parameters )
		{
			base.Process( parser, parameters );
			//break up the parameters
			string[] parms = parameters.Split( ' ' );
			ArrayList list = Utility.ArrayTakeOutSpaces(parms);

			// Expects "operationId fileName"; a missing second token or a non-numeric first one
			// throws here.
			m_OperationID = Convert.ToInt32(list[0], CultureInfo.InvariantCulture.NumberFormat);
			m_ID = list[1].ToString();
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}

			// The operation id is looked up first in the active task region; when it is not found
			// there, the name is kept on the task instead.
			Operation op = reader.ActiveTaskRegion.GetOperation(m_OperationID);

			if (op == null)
			{
				//mapping processor level file name
				reader.Task.StoreRxFileName(m_OperationID, m_ID);
				return;
			}

			//if we're here, we're at the Task/WorkingData/OperationData level
			//store the file name
			op.RxFileName = m_ID;
		}

		#endregion
	}
}
