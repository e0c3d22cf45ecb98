using System;
using System.Collections;
using System.Globalization;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{  //Beginning of keyword TurnoutKeyword;
    [Keyword("Turnout")]
    [Keyword("turnout")]
	public class TurnoutKeyword : KeywordVariableNumberValue
    {   
        private int mSectionNumber;
		private UnitOfMeasure mSrcUom = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

		#region	Constructor 
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: TurnoutKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public TurnoutKeyword() : base()
		{
			 KeywordName = "Turnout";
		}   //End of the constructor: TurnoutKeyword
        #endregion	Constructor 
				#region Process
        /// <summary>
        /// Process: This function analyzes the parameters and stores them. 	
        /// </summary>
        /// <param name="parser">The parser object</param>
        /// <param name="parameters">Parameters for the keyword</param>	
        /// <returns>None</returns>
        public override void Process(Parser parser, string parameters)
        {
            string[] parArray = parameters.Split(' ');
            ArrayList parameterList = Utility.ArrayTakeOutSpaces(parArray);
            // The section number comes first and the turnout percentage second. base.Process is
            // not called, so Parameters is set here by hand.
            mSectionNumber = Convert.ToInt32(parameterList[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            //Construct a variable number based on the value and the unit of measure.
            Value = new VariableNumber(
                Representation, SourceUnitOfMeasure, ConvertToDouble(parameterList[1]));
            Parameters = parameters.Trim();
        }     	//End of the method Process
		#endregion Process
		/// <summary>
		/// The unit of measure that is specified in the GSD file for this variable number.
		/// </summary>
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return mSrcUom;
			}
		}

		/// <summary>
		/// The unit of measure that will be used in the model for this variable number.
		/// </summary>		
		protected override VariableRepresentation Representation
		{
			get
			{
				return RepresentationInstanceList.vrTurnout;
			}
		}
				#region Store
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		/// Store: This function store the values processed by the 
		///        keyword.
		/// </summary>
		/// <param name="reader">The GSDReader object</param>
		/// <returns>None</returns>
		/// ------------------------------------------------------------------------------ 
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            SectionRate sr;

            // Get the current section rate for the 
            // section specified in the keyword.  If there
            // is no current rate, throw an error (rates must
            // be set before turnout).

            if (reader.PointsAssignedToTaskRegion)
            {
                reader.CreateNewTaskRegion();
            }

            sr = reader.ActiveTaskRegion.GetSectionRate(mSectionNumber);

            // Turnout needs a section rate that was already set for this section in the active
            // region; without one, the line is an error.
            if (sr == null)
            {
                ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture,
                    ModelsImpl.MissingSectionRateByRate, mSectionNumber, KeywordName)));
            }

            sr.Turnout = Value;

            // set a flag that the turnout keyword exists

            reader.TurnoutKeywordExists = true;
        }	//End of the method Store
        #endregion Store
    }  //End of the keyword: TurnoutKeyword
}
