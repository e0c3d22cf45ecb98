using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>SoilTemp</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("soiltemp"), RallaRia.EIC.Models.GSx.FileParser.Keyword("SoilTemp")]
    public class SoilTempKeyword : KeywordVariableNumberValue
    {
        /// <summary>
        /// File values are in degrees Celsius. The base class uses this unit and Representation to
        /// build Value.
        /// </summary>
        UnitOfMeasure _uomCelsius = UnitSystemManager.Instance.UnitOfMeasures["C"];

        /// <summary>
        /// Initializes a new instance of the <see cref="SoilTempKeyword"/> class.
        /// </summary>
        public SoilTempKeyword()
        {
            KeywordName = "SoilTemp";
        }

        #region IVariableNumberKeyword Members
        /// <summary>
        /// Gets the <see cref="T:UnitOfMeasure"/> used by the keyword value in the file.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomCelsius;
            }
        }

        /// <summary>
        /// Gets the variable representation of the keyword value.
        /// </summary>
        protected override VariableRepresentation Representation
        {
            get
            {
                return RepresentationInstanceList.vrSoilTemperature;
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

            // Soil temperature goes into the infrequently changing data map, not onto the task
            // region, so cloning the region is never triggered here.
            reader.InfrequentlyChangingDataMap.SetSoilTemp(Value);
        }
        #endregion
    }
}
