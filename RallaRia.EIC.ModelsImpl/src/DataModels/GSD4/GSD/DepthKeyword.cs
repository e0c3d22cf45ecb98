namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Collections;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;
    using RallaRia.UnitSystem;
    
    /// <summary>
    /// Represents the Depth keyword.
    /// </summary>
    [Keyword("Depth")]
    [Keyword("depth")]
    public class DepthKeyword : GSDKeyword
    {
        #region Member Variables.

        /// <summary>
        /// Member variable for depth
        /// </summary>
        BaseNumber _value;

        /// <summary>
        /// Member variable for operation id
        /// </summary>
        int _operationID;

        /// <summary>
        /// Member variable for flag indicates whether depth was true
        /// </summary>
        bool _depthOn = true;
        #endregion

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the DepthKeyword class.
        /// </summary>
        public DepthKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Depth";
        }
        #endregion

        #region Methods.
        /// <summary>
        /// Processes parameters specific to this keyword.
        /// </summary>
        /// <param name="parser">Parser to use for the processing.</param>
        /// <param name="parameters">The parameters for the keyword.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);

            string[] paramList = parameters.Split(new char[] { ' ' });
            ArrayList parmList = Utility.ArrayTakeOutSpaces(paramList);
            this._operationID = Convert.ToInt32(parmList[0], CultureInfo.InvariantCulture.NumberFormat);
            // The second token is either the word "off", in any case, or a numeric depth.
            this._depthOn = 0 != string.Compare(parmList[1].ToString(), "off", true, CultureInfo.InvariantCulture);

            UnitOfMeasure defaultUOM = UnitSystemManager.Instance.UnitOfMeasures["mm"];

            if(this._depthOn)
            {
                // The sign of the depth is dropped and the value is stored in millimetres. For
                // example, -150 becomes 150 mm.
                this._value = new BaseNumber(Math.Abs(ConvertToDouble(parmList[1])), defaultUOM);
            }
            else
            {
                // When depth is off, an empty BaseNumber is stored in place of a depth value.
                this._value = new BaseNumber();
            }
        }

        /// <summary>
        /// Stores Depth data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing Depth data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        /// <exception cref="System.ApplicationException">when operation is not defined for an operation ID.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The operation must already exist in the active task region, or Store throws.
            Operation tempOperation = reader.ActiveTaskRegion.GetOperation(this._operationID);
            if (tempOperation == null)
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingOperation, this._operationID, this.KeywordName));
            }

            reader.InfrequentlyChangingDataMap.SetOperationDepth(tempOperation, this._value);
        }
        #endregion
    }
}
