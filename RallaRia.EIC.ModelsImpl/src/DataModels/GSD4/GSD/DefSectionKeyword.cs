namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using System.Collections;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;
    using RallaRia.RepresentationReference;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;

    /// <summary>
    /// Represents the DefSection keyword.
    /// </summary>
    [Keyword("defsection")]
    [Keyword("DefSection")]
    public class DefSectionKeyword : GSDKeyword
    {
        #region Member Variables.

        /// <summary>
        /// Member variable for section id
        /// </summary>
        int _sectionID;

        /// <summary>
        /// Member variable for x location
        /// </summary>
        VariableNumber _xLocation;

        /// <summary>
        /// Member variable for y location
        /// </summary>
        VariableNumber _yLocation;

        /// <summary>
        /// Member variable for section length
        /// </summary>
        VariableNumber _length;
        #endregion

        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the DefSectionKeyword class.
        /// </summary>
        public DefSectionKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "DefSection";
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
            // After the base processing, the section id, X offset, Y offset and width are read by
            // position from the space-split tokens.
            base.Process(parser, parameters);
            string[] paramList = parameters.Split(new char[] { ' ' });

            // Empty tokens from repeated spaces are removed, so positions 0 to 3 are the section
            // id, lateral offset, inline offset and width.
            ArrayList parmList = Utility.ArrayTakeOutSpaces(paramList);

            /*--- DefSection Unit is always in mm */
            UnitOfMeasure defaultUOM = UnitSystemManager.Instance.UnitOfMeasures["mm"];

            // All three measures must be whole numbers, because Convert.ToInt32 rejects decimal
            // text. They are stored in millimetres.
            this._sectionID = Convert.ToInt32(parmList[0], CultureInfo.InvariantCulture.NumberFormat);
            this._xLocation = new VariableNumber(RepresentationInstanceList.vrLateralOffset, defaultUOM, Convert.ToInt32(parmList[1], CultureInfo.InvariantCulture.NumberFormat));
            this._yLocation = new VariableNumber(RepresentationInstanceList.vrInlineOffset, defaultUOM, Convert.ToInt32(parmList[2], CultureInfo.InvariantCulture.NumberFormat));
            this._length = new VariableNumber(RepresentationInstanceList.vrSectionWidth, defaultUOM, Convert.ToInt32(parmList[3], CultureInfo.InvariantCulture.NumberFormat));
        }

        /// <summary>
        /// Stores defsection data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing defsection data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            /*--- Create a new section with a section reference value of null. */
            Section tempSection = new Section(this._sectionID, reader.ActiveTaskRegion, null);

            tempSection.Length = this._length;
            tempSection.XLocation = this._xLocation;
            tempSection.YLocation = this._yLocation;
            
            // A section is added each time the keyword is stored. Whether a repeated section id
            // replaces or duplicates an earlier one depends on AddSection.
            reader.ActiveTaskRegion.AddSection(tempSection);
        }
        #endregion
    }
}
