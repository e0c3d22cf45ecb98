using System;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Collections;
using RallaRia.Exceptions;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{   /// ----------------------------------------------------------------------------- 
	///<summary> TankMixKeyword</summary> 	
	/// ----------------------------------------------------------------------------- 
    [Keyword("tankmix")]
    [Keyword("TankMix")]
	public class TankMixKeyword : GSDKeyword
	{
        /// <summary>
        /// The four values are read by position: tank mix id, solution rate, the unit code for the
        /// solution rate, and the rate unit code.
        /// </summary>
        private int mTankMixId;
        private double mSolutionRate;
        private int mTargetUnit;
        private int mRateUnit;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TankMixKeyword() : base()
		{
			 KeywordName = "TankMix";
		}
        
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
		
            mTankMixId = Convert.ToInt32(parameterList[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			mSolutionRate = ConvertToDouble(parameterList[1]);
			mTargetUnit = Convert.ToInt32(parameterList[2], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			mRateUnit = Convert.ToInt32(parameterList[3], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

			// Each code may belong to either the RateUnit or the TargetUnit enumeration; it is
			// rejected only when neither one defines it.
			if (!Enum.IsDefined(typeof(RateUnit), mTargetUnit) && !Enum.IsDefined(typeof(TargetUnit), mTargetUnit))
			{
                ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.CurrentCulture,
				ModelsImpl.UnexpectedRateUnitValue,
				KeywordName, parameterList[2])));
			}

			if (!Enum.IsDefined(typeof(RateUnit), mRateUnit) && !Enum.IsDefined(typeof(TargetUnit), mRateUnit))
			{
				ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.CurrentCulture,
				ModelsImpl.UnexpectedTargetUnitValue,
				KeywordName, parameterList[3])));
			}
		}	//End of the method Process


        /// <summary>
        /// Store: This function store the values processed by the 
        ///        keyword.
        /// </summary>
        /// <param name="reader">The GSDReader object</param>
        /// <returns>None</returns>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // A new tank mix must not change a region that already has points, so a fresh task
            // region is started first.
            if (reader.PointsAssignedToTaskRegion)
            {
                reader.CreateNewTaskRegion();
            }

            UnitOfMeasure sourceUnit;
            // RateUnit is checked first, so a code that both enumerations define is always read as
            // a RateUnit.
            if (System.Enum.IsDefined(typeof(RateUnit), mTargetUnit))
            {
                sourceUnit = GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)mTargetUnit);
            }
            else
            {
                sourceUnit = GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit)mTargetUnit);
            }

            UnitOfMeasure targetUnit;
            if (System.Enum.IsDefined(typeof(RateUnit), mRateUnit))
            {
                targetUnit = GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)mRateUnit);
            }
            else
            {
                targetUnit = GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit)mRateUnit);
            }

            //  The tank mix is added in the same task region.  If the tank mix TRID
            //  does not exist in the catalog, it is added to the catalog.  If the 
            //  solution rate is different from the one in the catalog, the one defined
            //  in the GSD file is used.

            // if no operations have been stored then create a dummy one so that we can store the product
            bool foundProduct = false;

            // With no operations there is nothing to match against, so a placeholder operation
            // with id -1 is added. That placeholder has no product, so the loop below does not
            // match it, and a second operation is added to hold the product.
            if (reader.ActiveTaskRegion.Operation.Count == 0)
            {
                Operation dummyOp = new Operation(
                    -1, OperType.Other_Field_Work, reader.ActiveTaskRegion, UnitSystemManager.Instance.UnitOfMeasures["mm"], null);
                reader.ActiveTaskRegion.AddOperation(dummyOp);
            }

            TankMix product = new TankMix(mTankMixId, sourceUnit, mSolutionRate, targetUnit);

            // Only the first operation whose tank mix has the same id is updated: it takes the
            // category, type and solution rate from the file. The loop stops there.
            foreach (Operation op in reader.ActiveTaskRegion.Operation)
            {
                //  Verify if a product already exists in the ActiveTaskRegion for each Operation object.
                if (op.Product is TankMix)
                {
                    //  Assume the tank mix does not exists in the catalog until proven otherwise.
                    if (op.Product.ProductId == mTankMixId)
                    {
                        //  If the tank mix doesn’t exist in the catalog, add it.
                        //  If it does exist, use the rate in the GSD file.
                        op.Product.ProductCategory = ((TankMix)product).ProductCategory;
                        op.Product.ProductType = ((TankMix)product).ProductType;
                        ((TankMix)op.Product).SolutionRate = product.SolutionRate;
                        foundProduct = true;
                        break;
                    }
                }
            }
            //  This product is not in the task.  The tank mix does not exist in the catalog.
            if (foundProduct == false)
            {
                // When nothing matches, the product goes on a new operation with id -1 in the
                // active task region.
                Operation op = new Operation(
                    -1, OperType.Other_Field_Work, reader.ActiveTaskRegion, UnitSystemManager.Instance.UnitOfMeasures["mm"], null);
                reader.ActiveTaskRegion.AddOperation(op);
                op.Product = product;
            }
        }
    }
}
