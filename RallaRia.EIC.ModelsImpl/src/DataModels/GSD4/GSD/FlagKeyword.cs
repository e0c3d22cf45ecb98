namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Collections;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;

    /// <summary>
    /// Represents the Flag keyword.
    /// </summary>
    /// <example>
    /// Flag flagNum flagID
    /// a means of flagging a condition like no spray or avoid. flagD is a index into the predefined list of pertinent flags, with a more specific value to point to customer notes (1001-2000), and a notes value at 2001+ This data is stored in the nodes in the datasets that have their decsr field assigned. That entity's data points are then used to display the customer notes, as indicated by this flag. 
    /// </example>
    [Keyword("flag")]
    [Keyword("Flag")]
    public class FlagKeyword : GSDKeyword
    {
        #region Member Variables.

        /// <summary>
        /// Member variable for display number in case of flag.
        /// </summary>
        int _displayNumber;

        /// <summary>
        /// Member variable for Flag Id.
        /// </summary>
        int _setupFlagId;

        /// <summary>
        /// Member variable to check whether the Flag status is present or not.
        /// </summary>
        bool _status = true;
        #endregion

        #region constructors.

        /// <summary>
        /// Initializes a new instance of the FlagKeyword class.
        /// </summary>
        public FlagKeyword()
        {
            this.KeywordName = "Flag";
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
            this._displayNumber = Convert.ToInt32(parmList[0], CultureInfo.InvariantCulture.NumberFormat);
            // The sign of the display number carries the status. A positive number adds the flag,
            // and zero or a negative number removes it. For example, -3 removes flag 3.
            this._status = this._displayNumber > 0;
            
            this._displayNumber = Math.Abs(this._displayNumber);
            this._setupFlagId = Convert.ToInt32(parmList[1], CultureInfo.InvariantCulture.NumberFormat);
            // This raises the shared point flag counter past the current number when the counter
            // would collide. It is only changed when the counter is at or below the display
            // number. For example, with a counter of 2 and flag 5, the counter becomes 6. With a
            // counter of 7, it is left alone.
            if(PointFlagKeyword.FlagId <= this._displayNumber)        
            {
                PointFlagKeyword.FlagId = this._displayNumber + 1;
            }
        }

        /// <summary>
        /// Stores Flag data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing Flag data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The flag is always added to the season, even when its layer is being removed.
            Flag flag = reader.ProcSeason.AddFlag(this._displayNumber, this._setupFlagId, ShapeType.POINT, FeatureType.NONE);
            if (this._status)
            {
                reader.FlagLayerMap.AddFlagLayer(flag);
            }
            else 
            {
                reader.FlagLayerMap.RemoveFlagLayer(flag.FlagNumber);
            }
        }

        #endregion
    }
}
