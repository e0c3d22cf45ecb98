using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>TankMix</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("tankmix"), RallaRia.EIC.Models.GSx.FileParser.Keyword("TankMix")]
    public class TankMixKeyword : GSDKeyword
    {
        int _productID;
        double _baseRate;
        int _baseRateUnits;
        int _targetUnits;

        /// <summary>
        /// Initializes a new instance of the <see cref="TankMixKeyword"/> class.
        /// </summary>
        public TankMixKeyword()
        {
            KeywordName = "TankMix";
        }

        #region IGSDKeyword Members
        /// <summary>
        /// Processes the keyword text.
        /// </summary>
        /// <param name="parser">The <see cref="Parser"/> that is calling this method.</param>
        /// <param name="parameters">The keyword value.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);

            // Tokens are separated by one or more spaces, which are removed, and read in the order
            // product ID, base rate, base rate unit code, target unit code.
            string[] inParam = (parameters).Split(' ');
            ArrayList paramList = Utility.ArrayTakeOutSpaces(inParam);

            _productID = Convert.ToInt32(paramList[0], CultureInfo.InvariantCulture.NumberFormat);
            _baseRate = ConvertToDouble(paramList[1]);
            _baseRateUnits = Convert.ToInt32(paramList[2], CultureInfo.InvariantCulture.NumberFormat);
            _targetUnits = Convert.ToInt32(paramList[3], CultureInfo.InvariantCulture.NumberFormat);

            // A unit code is accepted if it is defined in either RateUnit or TargetUnit; only a
            // code found in neither is rejected.
            if (!Enum.IsDefined(typeof(RateUnit), _baseRateUnits) && !Enum.IsDefined(typeof(TargetUnit), _baseRateUnits))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedRateUnitValue,
                    KeywordName, paramList[2]));
            }

            if (!Enum.IsDefined(typeof(RateUnit), _targetUnits) && !Enum.IsDefined(typeof(TargetUnit), _targetUnits))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedTargetUnitValue,
                    KeywordName, paramList[3]));
            }
        }

        /// <summary>
        /// Stores the parsed keyword information for the specified GSD <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="GSDReader"/> for which this keyword is being parsed.</param>
        /// <exception cref="ArgumentNullException">The argument is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (null == reader)
            {
                throw new ArgumentNullException("reader");
            }

            // If points already belong to the active region, the region is cloned first so a mix
            // change does not alter points that were already recorded.
            if (reader.PointsAssignedToTaskRegion)
            {
                reader.CloneTaskRegion();
            }

            // RateUnit is checked first, so a code defined in both enums is read as a RateUnit.
            UnitOfMeasure baseRateUom = Enum.IsDefined(typeof(RateUnit), _baseRateUnits) ?
                GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)_baseRateUnits) : // uses the built-in unit of measures
                GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit)_baseRateUnits); // uses GSD provided unit of measures
            UnitOfMeasure targetRateUom = Enum.IsDefined(typeof(RateUnit), _targetUnits) ?
                GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)_targetUnits) : // uses the built-in unit of measures
                GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit)_targetUnits); // uses GSD provided unit of measures

            // Placeholder unit for operations created here; the operation ID is -1 and the type is
            // NotApplicable.
            UnitOfMeasure defaultUomForOperation = UnitSystemManager.Instance.UnitOfMeasures["mm"];

            bool mixExists = false;

            TankMix tankMix = new TankMix(_productID, baseRateUom, _baseRate, targetRateUom);

            //create an operation if there is none yet
            if (reader.ActiveTaskRegion.Operation.Count == 0)
            {
                Operation uninitializedOperation = new Operation(-1,
                    OperType.NotApplicable, reader.ActiveTaskRegion, defaultUomForOperation, null);
                reader.ActiveTaskRegion.AddOperation(uninitializedOperation);
            }

            //check if the mix has already exists
            //if it exists than, set the member variables
            foreach (Operation operation in reader.ActiveTaskRegion.Operation)
            {
                // Mixes are matched by product ID only. Every matching operation is updated, and
                // the existing TankMix instance is kept, not replaced.
                if (operation.Product is TankMix && operation.Product.ProductId == _productID)
                {
                    ProductCategory cat = tankMix.ProductCategory;
                    operation.Product.ProductCategory = cat;
                    operation.Product.ProductType = tankMix.ProductType;
                    ((TankMix)operation.Product).SolutionRate = tankMix.SolutionRate;
                    mixExists = true;
                }
            }

            //if it does not already exist then create a new operation and set the mix as its product
            if (!mixExists)
            {
                Operation operation = new Operation(-1,
                    OperType.NotApplicable, reader.ActiveTaskRegion, defaultUomForOperation, null);
                reader.ActiveTaskRegion.AddOperation(operation);
                operation.Product = tankMix;
            }
        }
        #endregion
    }
}
