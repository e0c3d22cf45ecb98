namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Collections;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.Enums;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;

    /// <summary>
    /// Represents the Carrier keyword.
    /// </summary>
        [Keyword("carrier")]
        [Keyword("Carrier")]
    public class CarrierKeyword : GSDKeyword
    {
        #region Member Variables.

        /// <summary>
        /// Member variable for carrier id
        /// </summary>
        int _carrierID;

        /// <summary>
        /// Member variable for operation id
        /// </summary>
        int _operationID;

        #endregion

        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the CarrierKeyword class.
        /// </summary>
        public CarrierKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Carrier";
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
            // The base class handles the shared keyword processing before the operation and
            // carrier ids are read from the parameter text.
            base.Process(parser, parameters);

            // Splitting on single spaces leaves empty entries where spaces repeat, so they are
            // removed before the parameters are read by position.
            string[] paramList = parameters.Split(new char[] { ' ' });
            ArrayList parmList = Utility.ArrayTakeOutSpaces(paramList);
            int pos = 0;

            // The first token is the operation id and the second is the carrier id. If either
            // token is missing, the indexer throws, and if a token is not an integer, Convert
            // throws.
            this._operationID = Convert.ToInt32(parmList[pos++], CultureInfo.InvariantCulture.NumberFormat);
            this._carrierID = Convert.ToInt32(parmList[pos], CultureInfo.InvariantCulture.NumberFormat);
            // The raw text is kept after a successful parse, so it only holds parameters that
            // parsed.
            Parameters = parameters;
        }

        /// <summary>
        /// Stores carrier data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing carrier data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        /// <exception cref="System.ApplicationException">when operation is not defined for an operation ID or carrier ID.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The operation has to be defined in the active task region before this keyword is
            // stored. Otherwise the carrier has nowhere to go and loading stops with an exception.
            Operation tempOperation = reader.ActiveTaskRegion.GetOperation(this._operationID);
            if (tempOperation == null)
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingOperation, this._operationID, this.KeywordName));
            }

            tempOperation.Carrier = this._carrierID;
        }
        #endregion
    }
}
