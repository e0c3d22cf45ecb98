using System;
using System.Collections;
using System.Globalization;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>Turnout</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("turnout"), RallaRia.EIC.Models.GSx.FileParser.Keyword("Turnout")]
    public class TurnoutKeyword : KeywordVariableNumberValue
    {
        int _rateID = 0;
        UnitOfMeasure _uomPercent = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

        /// <summary>
        /// Initializes a new instance of the <see cref="TurnoutKeyword"/> class.
        /// </summary>
        public TurnoutKeyword()
        {
            KeywordName = "Turnout";
        }

        #region IGSDKeyword Members
        /// <summary>
        /// Processes the keyword text.
        /// </summary>
        /// <param name="parser">The <see cref="Parser"/> that is calling this method.</param>
        /// <param name="parameters">The keyword value.</param>
        public override void Process(Parser parser, string parameters)
        {
            // base.Process is not called here. Because the line carries two values, this method
            // sets Value and Parameters itself.
            string[] inParam = (parameters).Split(' ');
            ArrayList paramList = Utility.ArrayTakeOutSpaces(inParam);

            // The tokens are the rate ID and then the turnout percentage. For example, "2 85"
            // stores 85 % on section rate 2.
            _rateID = Convert.ToInt32(paramList[0], CultureInfo.InvariantCulture.NumberFormat);
            Value = new VariableNumber(Representation, SourceUnitOfMeasure,
                ConvertToDouble((string)paramList[1]));
            Parameters = parameters.Trim();
        }
        #endregion

        #region IVariableNumberKeyword Members
        /// <summary>
        /// Gets the <see cref="T:UnitOfMeasure"/> used by the keyword value in the file.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomPercent;
            }
        }

        /// <summary>
        /// Gets the variable representation of the keyword value.
        /// </summary>
        protected override VariableRepresentation Representation
        {
            get
            {
                return RepresentationInstanceList.vrTurnout;
            }
        }
        #endregion

        #region IGSDKeyword Members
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

            // The active region is cloned before a turnout change so points that are already
            // assigned keep the earlier turnout.
            if (reader.PointsAssignedToTaskRegion)
            {
                reader.CloneTaskRegion();
            }

            SectionRate determineSectionRate = reader.ActiveTaskRegion.GetSectionRate(_rateID);

            if (null == determineSectionRate)
            {
                throw new System.ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingSectionRateByRate,
                    _rateID, KeywordName));
            }

            determineSectionRate.Turnout = Value;

            // Lets other code know that the file supplied an explicit turnout.
            reader.TurnoutKeywordExists = true;
        }
        #endregion
    }
}
