namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Collections;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.Common;
    using RallaRia.EIC.Models.GSx.Enums;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;
    using RallaRia.UnitSystem;

    /// <summary>
    /// Represents the Component Keyword.
    /// </summary>
    /// <example>
    /// Component productID categoryID typeID nameID ratesize rateunit targetunit
    /// This describes a specific component within a tank mix comprised of 2 or more products. Each product has a list of attributes that must be described. The same list of attributes is defined in one place and is never repeated. To supply specific values, this keyword is used. The productID must be of a product defined in a tank mix in this data set. Once defined, the tank mix does not need to be redefined, it can be reused by supplying its unique ProductID in the Operation keyword. The rest of the attributes define the value (value for each attribute available to the operator in the product context editor): 
    /// category - this is an integer value denoting the product category associated with a specific product value.
    /// typeID - this integer is the index to the productype table.
    /// nameID - this integer is the index to the product power table.  
    /// ratesize - this is the rate of the component, specified in terms of whatever context this component was loaded in. For example, if in harvest task, this may specify in kg/m. This rate is then broken down into individual components by percentages in the rateAss table. 
    /// rateunit - this is a unit of measure for the rate of the component, for example kg/m.
    /// targetunit - a unit of measure for the target of the component, for example kg.
    /// </example>
    [Keyword("component")]
        [Keyword("Component")]
    public class ComponentKeyword : GSDKeyword
    {
        #region Member Variables.
        /// <summary>
        /// Member variable for product id.
        /// </summary>
        int _productID;

        /// <summary>
        /// Member variable for category ID
        /// </summary>
        ProductCategory _categoryID;

        /// <summary>
        /// Member variable for product type id
        /// </summary>
        int _productTypeID;

        /// <summary>
        /// Member variable for product name id
        /// </summary>
        int _productNameID;

        /// <summary>
        /// Member variable for base rate.
        /// </summary>
        double _baseRate;

        /// <summary>
        /// Member variable for base rate units.
        /// </summary>
        int _baseRateUnits;

        /// <summary>
        /// Member variable for target units.
        /// </summary>
        int _targetUnits;
        #endregion

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the ComponentKeyword class.
        /// </summary>
        public ComponentKeyword()
        {
            this.KeywordName = "Component";
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Processes parameters specific to this keyword.
        /// </summary>
        /// <param name="parser">Parser to use for the processing.</param>
        /// <param name="parameters">The parameters for the keyword.</param>
        /// <exception cref="System.ArgumentException">when expected productcategory value is not seen.</exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);
            string[] parms = parameters.Split(new char[] { ' ' });
            ArrayList parmList = Utility.ArrayTakeOutSpaces(parms);
            // The category is checked as an integer before anything is assigned. A bad line
            // therefore throws before any field is changed.
            if (!Enum.IsDefined(typeof(ProductCategory), Convert.ToInt32(parmList[1], CultureInfo.InvariantCulture.NumberFormat)))
            {
                throw new ArgumentException(String.Format(Strings.UnexpectedProductCategoryValue, this.KeywordName, parmList[1]));
            }

            this._productID = Convert.ToInt32(parmList[0], CultureInfo.InvariantCulture.NumberFormat);
            // The token already passed the numeric IsDefined check. Enum.Parse on that numeric
            // text gives the same member.
            this._categoryID = (ProductCategory)Enum.Parse(typeof(ProductCategory), parmList[1].ToString(), true);
            this._productTypeID = Convert.ToInt32(parmList[2], CultureInfo.InvariantCulture.NumberFormat);
            this._productNameID = Convert.ToInt32(parmList[3], CultureInfo.InvariantCulture.NumberFormat);
            // The rate is a double read through the base helper. The other fields are read as
            // integers with invariant culture.
            this._baseRate = ConvertToDouble(parmList[4]);
            this._baseRateUnits = Convert.ToInt32(parmList[5], CultureInfo.InvariantCulture.NumberFormat);
            // A unit code is accepted when it belongs to either RateUnit or TargetUnit. Store
            // later uses the same test to choose which conversion to apply.
            if (!Enum.IsDefined(typeof(RateUnit), this._baseRateUnits) && !Enum.IsDefined(typeof(TargetUnit), this._baseRateUnits))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedRateUnitValue, this.KeywordName, parmList[5]));
            }

            this._targetUnits = Convert.ToInt32(parmList[6], CultureInfo.InvariantCulture.NumberFormat);
            if (!Enum.IsDefined(typeof(RateUnit), this._targetUnits) && !Enum.IsDefined(typeof(TargetUnit), this._targetUnits))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedTargetUnitValue, this.KeywordName, parmList[6]));
            }
        }

        /// <summary>
        /// Stores component data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing component data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        /// <exception cref="System.ApplicationException">when tank mix is not defined for a product ID.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // When a code is defined in both enums, RateUnit wins. Here that means the source unit
            // of measure is used.
            UnitOfMeasure uomRateUnit = Enum.IsDefined(typeof(RateUnit), this._baseRateUnits) ? GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)this._baseRateUnits) : GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit)this._baseRateUnits);
            UnitOfMeasure uomIncUnit = Enum.IsDefined(typeof(RateUnit), this._targetUnits) ? GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit)this._targetUnits) : GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit)this._targetUnits);

            bool foundTankMix = false;
            TankMix tempTankMix;

            // Only the first operation whose product is a tank mix with this product id gets the
            // component. The loop stops at the first match.
            foreach (Operation operation in reader.ActiveTaskRegion.Operation)
            {
                if (operation.Product is TankMix && operation.Product.ProductId == this._productID)
                {
                    tempTankMix = (TankMix)operation.Product;
                    foundTankMix = true;

                    // This placeholder has the same product id and units as the tank mix. It is
                    // removed before the real component is added, so the tank mix does not keep
                    // two entries for this product. Whether it matches depends on how TankMix
                    // compares components.
                    TankMixComponent component = new TankMixComponent(operation.Product.ProductId, uomRateUnit, 0, uomIncUnit, ProductCategory.FAMILY, 1, -999);
                    tempTankMix.RemoveComponent(component);

                    tempTankMix.AddComponent(new TankMixComponent(this._productID, uomRateUnit, this._baseRate, uomIncUnit, this._categoryID, this._productTypeID, this._productNameID));
                    break;
                }
            }

            // If no operation in the active task region carries a tank mix with this id, the load
            // fails. The tank mix must be defined before its Component line.
            if (!foundTankMix)
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingTankMix, this._productID, this.KeywordName));
            }
        }

        #endregion
    }
}
