/*
 * Parses a Status keyword into an optional operation id and an on/off recording status, then
 * applies that status to operations of the reader's active task region. Process must run before
 * Store, since Store reads only the two fields that Process fills. With two parameters the first
 * is the operation id and the second the status word; with one parameter the id is left as it was,
 * 0 on a fresh instance. Any status word other than "on", compared case-insensitively, gives the
 * off member.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{   /// ----------------------------------------------------------------------------- 
	///<summary> StatusKeyword</summary> 	
	/// ----------------------------------------------------------------------------- 
    [Keyword("Status")]
    [Keyword("status")]
	public class StatusKeyword : GSDKeyword
	{
        /// <summary>
        /// Recording status built from the dtRecordingStatus representation; set by every Process
        /// call and read by Store.
        /// </summary>
        private DefinedTypeValue mstatus;
        /// <summary>
        /// Target operation id; 0 makes Store apply the status to every operation.
        /// </summary>
        private int moperationid;

        ///--------------------------------------------------------------------------------
        /// <summary>
        ///  Constructor: StatusKeyword
        /// </summary>
        ///--------------------------------------------------------------------------------
        public StatusKeyword()
            : base()
        {
			 KeywordName = "Status";
        }   		//End of the constructor: StatusKeyword

		/// <summary>
		/// Process: This function analyzes the parameters and stores them. 	
		/// </summary>
		/// <param name="parser">The parser object</param>
		/// <param name="parameters">Parameters for the keyword</param>	
		/// <returns>None</returns>
		public override void Process(Parser parser, string parameters) 
		{	
			base.Process(parser,parameters);
			    string[] parArray = parameters.Split(' ');
      			ArrayList parameterList = Utility.ArrayTakeOutSpaces(parArray);

                // Position of the status word: 0 when only a status is given, 1 after an id is
                // read. Example: "3 on" gives id 3, then the word at index 1 is "on".
                int counter = 0;
                if (parameterList.Count == 2)
                {
                    moperationid = Convert.ToInt32(parameterList[counter++],System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                if (String.Compare(parameterList[counter++].ToString(), "on", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    DefinedRepresentation dr = RepresentationManager.Instance.Representations["dtRecordingStatus"] as DefinedRepresentation;
                    string keywordval = "dtiRecordingStatusOn";
                    EnumerationMember memberOn = dr.EnumerationMembers[keywordval];
                    mstatus = new DefinedTypeValue
                             (dr, memberOn);
                }
                else
                {
                    DefinedRepresentation dr = RepresentationManager.Instance.Representations["dtRecordingStatus"] as DefinedRepresentation;
                    string keywordval = "dtiRecordingStatusOff";
                    EnumerationMember memberOn = dr.EnumerationMembers[keywordval];
                    mstatus = new DefinedTypeValue
                             (dr, memberOn);
                }
		}	//End of the method Process
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }
            // An explicit id of 0 also takes the apply-to-all branch.
            if (moperationid != 0)
            {
                Operation op = reader.ActiveTaskRegion.GetOperation(moperationid);
                if (op != null)
                {
                    reader.InfrequentlyChangingDataMap.SetOperationStatus(op, mstatus);
                }
                else
                {
                   // A nonzero id with no matching operation in the active task region stops the
                   // import, naming the id and keyword.
                   ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingOperation, moperationid, KeywordName)));
                }
            }
            else
            {
                // If the active task region has no operations, the status is stored nowhere.
                foreach (Operation op in reader.ActiveTaskRegion.Operation)
                {
                    reader.InfrequentlyChangingDataMap.SetOperationStatus(op, mstatus);
                }
            }
        }
	}   //End of the keyword: StatusKeyword
}
