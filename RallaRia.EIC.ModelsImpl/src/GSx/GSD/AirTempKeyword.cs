/*
 * Parses an AirTemp or airtemp keyword's numeric parameter into a VariableNumber tied to the air
 * temperature representation. It then hands that number to the reader's infrequently changing
 * data.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
    [Keyword("AirTemp")]
    [Keyword("airtemp")]
    public class AirTempKeyword : KeywordVariableNumberValue
    {
        /// <summary>
        /// This is looked up when each instance is constructed, by the key "C"; the base Process
        /// pairs it with the parsed value.
        /// </summary>
        private UnitOfMeasure sourceUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["C"];

        public AirTempKeyword()
            : base()
        {
            base.KeywordName = "AirTemp";
        }
        
        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            get { return sourceUnitOfMeasure; }
        }
        
        protected override VariableRepresentation Representation
        {
            get { return RepresentationInstanceList.vrAirTemperature; }
        }

        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // Value is still null here unless Process ran first.
            reader.InfrequentlyChangingDataMap.SetAirTemp(this.Value);
        }        
    }
}
