using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>WindSpeed</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("windspeed"), RallaRia.EIC.Models.GSx.FileParser.Keyword("WindSpeed")]
    public class WindSpeedKeyword : KeywordVariableNumberValue
    {
        /// <summary>
        /// Wind speed in the file is in km/h; the base class builds Value with vrWindSpeed.
        /// </summary>
        UnitOfMeasure _uomKmPerHr = UnitSystemManager.Instance.UnitOfMeasures["km1hr-1"];

        /// <summary>
        /// Initializes a new instance of the <see cref="WindSpeedKeyword"/> class.
        /// </summary>
        public WindSpeedKeyword()
        {
            KeywordName = "WindSpeed";
        }

        #region IVariableNumberKeyword Members
        /// <summary>
        /// Gets the <see cref="T:UnitOfMeasure"/> used by the keyword value in the file.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomKmPerHr;
            }
        }

        /// <summary>
        /// Gets the variable representation of the keyword value.
        /// </summary>
        protected override VariableRepresentation Representation
        {
            get
            {
                return RepresentationInstanceList.vrWindSpeed;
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

            // Wind speed is stored in the infrequently changing data map alongside the other
            // weather values.
            reader.InfrequentlyChangingDataMap.SetWindSpeed(Value);
        }
        #endregion
    }
}
