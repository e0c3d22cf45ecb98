using System;
using System.Globalization;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;


namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{//Beginning of keyword TreatedKeyword;
    [Keyword("Treated")]
    [Keyword("treated")]
	public class TreatedKeyword : GSDKeyword
    {	//Beginning of keyword TreatedKeyword;
		/// <summary>
		/// Untreated is the value kept when Process does not run.
		/// </summary>
		private Treated mTreatedSeed = Treated.Untreated;

		#region	Constructor 
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		///   Constructor: TreatedKeyword
		/// </summary>
		/// ------------------------------------------------------------------------------ 
		public TreatedKeyword() : base()
		{
			 KeywordName = "Treated";
		}   //End of the constructor: TreatedKeyword
				#endregion Constructor 

		#region Process
		/// ------------------------------------------------------------------------------ 
		/// <summary>
		/// Process: This function analyzes the parameters and stores them. 	
		/// </summary>
		/// <param name="parser">The parser object</param>
		/// <param name="parameters">Parameters for the keyword</param>	
		/// <returns>None</returns>
		/// ------------------------------------------------------------------------------ 
		public override void Process(Parser parser, string parameters) 
		{	
			base.Process(parser,parameters);

			try
			{
                // The whole parameter string is parsed, ignoring case, as a Treated name. Any
                // parse failure is reported as an unexpected treated value.
                mTreatedSeed = (Treated)System.Enum.Parse(typeof(Treated), Parameters, true);
			}
			catch
			{
				ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.CurrentCulture,
					ModelsImpl.UnexpectedTreatedValue,
					KeywordName, Parameters)));
			}
		}	//End of the method Process
		#endregion Process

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

            // make sure the load is present, need to initialize
            // to a seeding load if not
            if (reader.ActiveTaskRegion.Load == null)
            {
                // initialize to a seeding load
                reader.ActiveTaskRegion.Load = new SeedingLoad();
            }
            else
            {
                // must be seeding, if not switch to a seeding load here
                if (!(reader.ActiveTaskRegion.Load is SeedingLoad))
                {
                    reader.ActiveTaskRegion.Load = new SeedingLoad();
                }
            }

            // now set the treated value in the load
            ((SeedingLoad)reader.ActiveTaskRegion.Load).Treated = mTreatedSeed;
		}	//End of the method Store
		#endregion Store
	}  //End of the keyword: TreatedKeyword;
}
