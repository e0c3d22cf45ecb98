namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Collections;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;

    /// <summary>
    /// Represents the FixRate keyword.
    /// </summary>
    [Keyword("FixRate")]
    [Keyword("fixrate")]
    public class FixRateKeyword : GSDKeyword
    {
        #region Member Variables.

        /// <summary>
        /// Member variable for fix rate
        /// </summary>
        FixRate _fixRate;

        /// <summary>
        /// Member variable for rate id
        /// </summary>
        int _rateID;
        #endregion

        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the FixRateKeyword class.
        /// </summary>
        public FixRateKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "FixRate";
        }
        #endregion

        #region Methods.
        /// <summary>
        /// Processes parameters specific to this keyword.
        /// </summary>
        /// <param name="parser">Parser to use for the processing.</param>
        /// <param name="parameters">The parameters for the keyword.</param>
        /// <exception cref="System.ArgumentException">when expected fix rate value is not seen.</exception>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);

            string[] paramList = parameters.Split(new char[] { ' ' });
            ArrayList parmList = Utility.ArrayTakeOutSpaces(paramList);
            // The name is checked in lowercase while Parse ignores case. Input that only differs
            // in case is accepted only when the enum member name is lowercase.
            if (!Enum.IsDefined(typeof(FixRate), parmList[1].ToString().ToLower(CultureInfo.InvariantCulture)))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedFixRateValue, this.KeywordName,parmList[1]));
            }

            // The first token is the rate id. It is read only after the fix rate name is accepted.
            this._rateID = Convert.ToInt32(parmList[0], CultureInfo.InvariantCulture.NumberFormat);
            this._fixRate = (FixRate)Enum.Parse(typeof(FixRate), parmList[1].ToString(), true);
        }

        /// <summary>
        /// Stores FixRate data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing FixRate data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        /// <exception cref="System.ApplicationException">when section rates are not defined for a rate.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            SectionRate tempSectionRate = reader.ActiveTaskRegion.GetSectionRate(this._rateID);
            // A missing section rate fails, and so does a returned rate with a different id.
            if (tempSectionRate == null || tempSectionRate.RateId != this._rateID)
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingSectionRateByRate, this._rateID, this.KeywordName));
            }

            // The fix rate setting is written onto the existing section rate. No new rate object
            // is created.
            tempSectionRate.FixRate = this._fixRate;
        }
        #endregion
    }
}
