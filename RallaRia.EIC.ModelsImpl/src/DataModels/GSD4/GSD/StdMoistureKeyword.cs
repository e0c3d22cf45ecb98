using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>StdMoisture</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("stdmoisture"), RallaRia.EIC.Models.GSx.FileParser.Keyword("StdMoisture")]
    public class StdMoistureKeyword : KeywordVariableNumberValue
    {
        /// <summary>
        /// File values are percentages; the base class builds Value from this unit and
        /// vrStandardPayableMoisture.
        /// </summary>
        UnitOfMeasure _uomPercent = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

        /// <summary>
        /// Initializes a new instance of the <see cref="StdMoistureKeyword"/> class.
        /// </summary>
        public StdMoistureKeyword()
        {
            KeywordName = "StdMoisture";
        }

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
                return RepresentationInstanceList.vrStandardPayableMoisture;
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

            // Standard moisture is crop data, shared by the whole task rather than kept per task
            // region.
            reader.Crop.StdMoisture = Value;
        }
        #endregion
    }
}
