namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.RepresentationReference;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;

    /// <summary>
    /// This represents the Humidity Keyword.
    /// </summary>
    [Keyword("humidity")]
    [Keyword("Humidity")]
    public class HumidityKeyword : KeywordVariableNumberValue
    {
        /// <summary>
        /// Member variable for percentage unit of measure.
        /// </summary>
        UnitOfMeasure _uomPercent = UnitSystemManager.Instance.UnitOfMeasures["prcnt"]; //--- Default

        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the HumidityKeyword class.
        /// </summary>
        public HumidityKeyword()
        {
            this.KeywordName = "Humidity";
        }

        #endregion

        #region Properties.
        /// <summary>
        /// Gets unit of measure.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            // Humidity values are always read as percentages.
            get { return this._uomPercent; }
        }

        /// <summary>
        /// Gets possible values of Relative Humidity representation.
        /// </summary>
        protected override VariableRepresentation Representation
        {
            // Parsed values are tied to the relative humidity representation, which the base class
            // uses to build Value.
            get { return RepresentationInstanceList.vrRelativeHumidity; }
        }

        #endregion
        #region Methods.

        /// <summary>
        /// Stores Humidity data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing Humidity data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)                
            {
                throw new ArgumentNullException("reader");
            }

            // Humidity goes to the infrequently changing data map rather than directly to the task
            // region.
            reader.InfrequentlyChangingDataMap.SetHumidity(this.Value);
        }
        #endregion
    }
}
